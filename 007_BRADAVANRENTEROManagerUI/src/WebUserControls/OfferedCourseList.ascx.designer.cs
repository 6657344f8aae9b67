namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class OfferedCourseList
    {
        protected global::System.Web.UI.WebControls.GridView gwCourses;
        protected global::System.Web.UI.WebControls.HiddenField hdnOfferedCourseRowCount;
    }
}
