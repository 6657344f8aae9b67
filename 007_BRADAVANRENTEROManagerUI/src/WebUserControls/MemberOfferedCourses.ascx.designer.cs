namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class MemberOfferedCourses
    {
        protected global::System.Web.UI.WebControls.Label lblMemberOfferedCourses;
        protected global::System.Web.UI.WebControls.GridView gwCourses;
    }
}
