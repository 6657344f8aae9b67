namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class InstructorLiveClassListBrief
    {
        protected global::System.Web.UI.WebControls.Label lblInstructorLiveClassWarning;
    }
}
