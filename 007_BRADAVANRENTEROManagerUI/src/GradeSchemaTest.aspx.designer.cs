namespace BRADAVAN.RENTERO.Manager.UI
{
    public partial class GradeSchemaTest
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::BRADAVAN.RENTERO.Manager.UI.WebUserControls.GradeSchemaTest GradeSchemaManagement1;
    }
}
