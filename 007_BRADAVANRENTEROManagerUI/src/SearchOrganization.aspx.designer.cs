namespace BRADAVAN.RENTERO.Manager.UI
{
    public partial class SearchOrganization
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Label lblOrganizationName;

        protected global::System.Web.UI.WebControls.TextBox txtOrganizationName;

        protected global::System.Web.UI.WebControls.Button btnSearch;

        protected global::System.Web.UI.WebControls.GridView gwOrganizations;

        protected global::System.Web.UI.WebControls.Button btnOK;
    }
}
