namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class OfferedListForCourse
    {
        protected global::System.Web.UI.WebControls.GridView offeredListGridView;
    }
}
