namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class InstructorHorizontalMenu
    {
        protected global::System.Web.UI.WebControls.Menu studentMainMenu;
    }
}
