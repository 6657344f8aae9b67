namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class CourseMainMenu
    {
        protected global::System.Web.UI.WebControls.Menu offeredCourseMainMenu;
    }
}
