namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class InstructorsOfferedCoursesList
    {
        protected global::System.Web.UI.WebControls.HiddenField hiddenInstructorId;
    }
}
