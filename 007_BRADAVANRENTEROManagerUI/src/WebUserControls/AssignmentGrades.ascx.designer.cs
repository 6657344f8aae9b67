namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class AssignmentGrades
    {
        protected global::System.Web.UI.WebControls.GridView gvGrades;
        protected DataExporter DataExporter1;
    }
}
