namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
	public partial class GradeSchemaTest
	{
		protected global::System.Web.UI.WebControls.MultiView gradeSchemaMultiView;
		protected global::System.Web.UI.WebControls.View gradeSchemaListView;
		protected global::System.Web.UI.WebControls.Label gradeSchemaListWarningLabel;
		protected global::System.Web.UI.WebControls.GridView gradeSchemaGridView;
		protected global::System.Web.UI.WebControls.HiddenField gradeSchemaListHiddenField;
		protected global::System.Web.UI.WebControls.Button createNewGradeSchemaButton;
		protected global::System.Web.UI.WebControls.View gradeSchemaPointListView;
		protected global::System.Web.UI.WebControls.Label gradeSchemaWarningLabel;
		protected global::System.Web.UI.WebControls.Label gradeSchemaNameLabel;
		protected global::System.Web.UI.WebControls.TextBox gradeSchemaNameTextBox;
		protected global::System.Web.UI.WebControls.Label lblPassingGrade;
		protected global::System.Web.UI.WebControls.TextBox txtPassingGrade;
		protected global::System.Web.UI.WebControls.HiddenField gradeSchemaHiddenField;
		protected global::System.Web.UI.WebControls.Label gradeSchemaPointListWarningLabel;
		protected global::System.Web.UI.WebControls.GridView gradeSchemaPointGridView;
		protected global::System.Web.UI.WebControls.HiddenField gradeSchemaPointListHiddenField;
		protected global::System.Web.UI.WebControls.Button previousStepGradeSchemaPointButton;
		protected global::System.Web.UI.WebControls.Button saveGradeSchemaButton;
		protected global::System.Web.UI.WebControls.Button createNewGradeSchemaPointButton;
		protected global::System.Web.UI.WebControls.View gradeSchemaPointFormView;
		protected global::System.Web.UI.WebControls.Label gradeSchemaPointWarningLabel;
		protected global::System.Web.UI.WebControls.Label gradeSchemaPointValueLabel;
		protected global::System.Web.UI.WebControls.TextBox gradeSchemaPointValueTextBox;
		protected global::System.Web.UI.WebControls.Label gradeSchemaPointStartPointLabel;
		protected global::System.Web.UI.WebControls.TextBox gradeSchemaPointStartPointTextBox;
		protected global::System.Web.UI.WebControls.Label gradeSchemaPointEndPointLabel;
		protected global::System.Web.UI.WebControls.TextBox gradeSchemaPointEndPointTextBox;
		protected global::System.Web.UI.WebControls.TextBox gradeSchemaPointHiddenTextBox;
		protected global::System.Web.UI.WebControls.HiddenField gradeSchemaPointHiddenField;
		protected global::System.Web.UI.WebControls.Button saveGradeSchemaPointButton;
		protected global::System.Web.UI.WebControls.Button cancelGradeSchemaPointFormButton;
	}
}
