namespace BRADAVAN.RENTERO.Manager.UI
{
    public partial class TestOfferedCourse
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::BRADAVAN.RENTERO.Manager.UI.WebUserControls.OfferedCourseManagement OfferedCourseManagement1;
    }
}
