namespace BRADAVAN.RENTERO.Manager.UI.Samples
{
    public partial class OpenMessageBox
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.HiddenField hdnTrueFalse;

        protected global::System.Web.UI.WebControls.Button Button2;

        protected global::System.Web.UI.WebControls.Label lblGoccum;
    }
}
