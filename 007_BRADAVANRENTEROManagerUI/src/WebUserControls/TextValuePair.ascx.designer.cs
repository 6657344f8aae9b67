namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class TextValuePair
    {
        protected global::System.Web.UI.WebControls.TextBox txtText;

        protected global::System.Web.UI.WebControls.HiddenField hdnValue;
    }
}
