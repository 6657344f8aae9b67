namespace BRADAVAN.RENTERO.Manager.UI
{
    public partial class TestUserManagement
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::BRADAVAN.RENTERO.Manager.UI.WebUserControls.UserManagement UserManagement1;
    }
}
