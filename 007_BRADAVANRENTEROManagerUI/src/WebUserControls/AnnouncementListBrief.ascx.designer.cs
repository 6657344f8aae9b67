namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class AnnouncementListBrief
    {
        protected global::System.Web.UI.WebControls.Label lblAnnouncementWarning;

        protected global::System.Web.UI.WebControls.GridView gvAnnouncements;
    }
}
