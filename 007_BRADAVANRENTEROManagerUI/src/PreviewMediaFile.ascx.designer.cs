namespace BRADAVAN.RENTERO.Manager.UI
{
    public partial class PreviewMediaFile
    {
        protected global::System.Web.UI.WebControls.GridView mediaGridView;
    }
}
