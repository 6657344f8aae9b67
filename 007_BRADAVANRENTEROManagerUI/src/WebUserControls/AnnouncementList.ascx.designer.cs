namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class AnnouncementList
    {
        protected global::System.Web.UI.WebControls.GridView gridViewAnnouncement;
    }
}
