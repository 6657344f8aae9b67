namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class SearchUser
    {
        protected global::System.Web.UI.WebControls.Panel pnlAdvanced;
        protected UserManagement UserManagement1;
        protected global::System.Web.UI.WebControls.GridView gwPersons;
        protected global::System.Web.UI.WebControls.Button btnChangePasswords;
    }
}
