namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class SearchOrganization
    {
        protected global::System.Web.UI.WebControls.Label lblOrganizationName;

        protected global::System.Web.UI.WebControls.TextBox txtOrganizationName;

        protected global::System.Web.UI.WebControls.Button btnSearch;

        protected global::System.Web.UI.WebControls.GridView gwOrganizations;

        protected global::System.Web.UI.WebControls.Button btnOK;
    }
}
