using System.Web.UI.WebControls;
using BRADAVAN.RENTERO.Manager.DAL;
using BRADAVAN.RENTERO.Manager.UI.Classes;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class AssignmentManagement
    {
        protected MultiView assignmentMultiView;
        protected View assignmentListView;
        protected Label assignmentListWarningLabel;
        protected GridView assignmentGridView;
        protected Button btnSaveWeights;
        protected HiddenField assignmentListHiddenField;
        protected View assignmentStatusInstructorListView;
        protected Label assignmentStatusInstructorListWarningLabel;
        protected GridView assignmentStatusInstructorGridView;
        protected DataExporter DataExporterInstructor;
        protected Button previousStepAssignmentStatusInstructorGridViewButton;
        protected View assignmentStatusStudentListView;
        protected Label assignmentStatusStudentListWarningLabel;
        protected GridView assignmentStatusStudentGridView;
        protected DataExporter DataExporterStudent;
        protected Button previousStepAssignmentStatusStudentGridViewButton;
    }
}
