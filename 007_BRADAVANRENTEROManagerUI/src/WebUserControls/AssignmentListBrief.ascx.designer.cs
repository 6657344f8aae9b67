namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class AssignmentListBrief
    {
        protected global::System.Web.UI.WebControls.Label lblAssignmentWarning;

        protected global::System.Web.UI.WebControls.GridView assignmentListGridView;
    }
}
