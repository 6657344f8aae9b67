namespace BRADAVAN.RENTERO.Manager.UI
{
    public partial class TestCourseList
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::BRADAVAN.RENTERO.Manager.UI.WebUserControls.OrganizationTree OrganizationTree1;
        protected global::BRADAVAN.RENTERO.Manager.UI.WebUserControls.CourseList CourseList1;
    }
}
