namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class DataExporter
    {
        protected global::System.Web.UI.WebControls.DropDownList ddlExportFormats;
        protected global::System.Web.UI.WebControls.Button btnExport;
    }
}
