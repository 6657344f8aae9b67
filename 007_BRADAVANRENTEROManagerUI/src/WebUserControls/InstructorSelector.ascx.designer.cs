namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class InstructorSelector
    {
        protected global::System.Web.UI.WebControls.HiddenField hdnOfferedCourseId;
        protected global::System.Web.UI.WebControls.Label lblOrganization;
        protected global::System.Web.UI.WebControls.TextBox txtOrganizationName;
        protected PopupControl PopupControl1;
        protected global::System.Web.UI.WebControls.Label lblName;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::System.Web.UI.WebControls.Label lblLastname;
        protected global::System.Web.UI.WebControls.TextBox txtLastname;
        protected global::System.Web.UI.WebControls.HiddenField hdnOrganizationId;
        protected global::System.Web.UI.WebControls.Button btnSearch;
        protected global::System.Web.UI.WebControls.GridView gwPersons;
    }
}
