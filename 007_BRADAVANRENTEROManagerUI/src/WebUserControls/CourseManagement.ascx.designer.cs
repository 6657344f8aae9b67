namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
	public partial class CourseManagement
	{
		protected global::System.Web.UI.WebControls.MultiView courseMultiView;
		protected global::System.Web.UI.WebControls.View courseListView;
		protected global::BRADAVAN.RENTERO.Manager.UI.WebUserControls.OrganizationTree OrganizationTree1;
		protected global::System.Web.UI.WebControls.Label lblMessage;
		protected global::BRADAVAN.RENTERO.Manager.UI.WebUserControls.CourseList CourseList1;
		protected global::System.Web.UI.WebControls.Button btnNew;
		protected global::System.Web.UI.WebControls.HiddenField hdnCourse;
		protected global::System.Web.UI.WebControls.View courseFormView;
		protected global::System.Web.UI.WebControls.Label lblFormWarning;
		protected global::System.Web.UI.WebControls.Label lblOrganizationName;
		protected global::System.Web.UI.WebControls.TextBox txtOrganizationName;
		protected global::System.Web.UI.WebControls.Label lblName;
		protected global::System.Web.UI.WebControls.TextBox txtCourseName;
		protected global::System.Web.UI.WebControls.Label lblDescription;
		protected global::Microsoft.SharePoint.WebControls.InputFormTextBox txtInformation;
		protected global::System.Web.UI.WebControls.Label lblGradeSchema;
		protected global::System.Web.UI.WebControls.DropDownList ddlGradeSchema;
		protected global::System.Web.UI.WebControls.Label lblLevel;
		protected global::System.Web.UI.WebControls.DropDownList ddlLevel;
		protected global::System.Web.UI.WebControls.Button btnSave;
		protected global::System.Web.UI.WebControls.Button btnCancel;
		protected global::System.Web.UI.WebControls.HiddenField hdnTrueFalse;
		protected global::System.Web.UI.WebControls.HiddenField hdnOrganizationId;
		protected global::System.Web.UI.WebControls.HiddenField hdnCourseId;
		protected global::System.Web.UI.WebControls.HiddenField hdnCourseDelete;
	}
}
