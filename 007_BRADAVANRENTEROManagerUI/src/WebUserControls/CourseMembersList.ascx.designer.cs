namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class CourseMembersList
    {
        protected global::System.Web.UI.WebControls.GridView gwCourseMembers;
        protected global::System.Web.UI.WebControls.HiddenField hdnOfferedCourseId;
    }
}
