namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class InstructorAssignmentGrades
    {
        protected global::System.Web.UI.WebControls.MultiView mvInstructorAssignments;

        protected global::System.Web.UI.WebControls.View vInstructorOfferedCourses;

        protected global::System.Web.UI.WebControls.Label lblInstructorOfferedCourses;

        protected global::System.Web.UI.WebControls.GridView gvInstructorAssignments;

        protected global::System.Web.UI.WebControls.View vInstructorAssignments;

        protected AssignmentGrades AssignmentGrades1;

        protected global::System.Web.UI.WebControls.HiddenField hdnOfferedCourseGuid;

        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
