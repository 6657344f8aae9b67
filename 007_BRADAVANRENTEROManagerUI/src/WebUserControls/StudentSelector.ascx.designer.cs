namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class StudentSelector
    {
        protected global::System.Web.UI.WebControls.HiddenField hdnOfferedCourseId;
        protected global::System.Web.UI.WebControls.TextBox txtOrganizationName;
        protected PopupControl PopupControl1;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::System.Web.UI.WebControls.TextBox txtLastname;
        protected global::System.Web.UI.WebControls.DropDownList ddlLevel;
        protected global::System.Web.UI.WebControls.HiddenField hdnOrganizationId;
        protected global::System.Web.UI.WebControls.Button btnSearch;
        protected global::System.Web.UI.WebControls.GridView gwPersons;
    }
}
