/*
 * Code-behind for a user control that lets the user download a DataSet as a CSV, Excel or XML
 * file. The DataSet is assigned through DataSource and kept in ViewState, so it survives until the
 * export button is clicked on a later postback. The click handler parses the selected format name
 * back into the enum and formats the data as a string. It then passes that string to a writer that
 * replaces the whole HTTP response with a file attachment and ends the request.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BRADAVAN.RENTERO.Manager.UI.Classes;
using System.Data;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class DataExporter : System.Web.UI.UserControl
    {
        /// <summary>
        /// The dropdown shows these member names, and the click handler parses the posted text back
        /// with Enum.Parse. Renaming a member therefore changes both the displayed text and the
        /// accepted value.
        /// </summary>
        enum EExportDataFormat
        {
            Excel = 1, CSV = 2, XML = 3
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                FillFormats();
            }
            btnExport.Text = Constants.BUTTON_TEXT_EXPORT;
            
        }
        /// <summary>
        /// Stored in ViewState so the data is still there when the export postback arrives. If
        /// nothing was assigned, the getter returns a new empty DataSet, so an export still
        /// produces a file.
        /// </summary>
        public DataSet DataSource
        {
            get
            {
                DataSet ds = new DataSet();
                if (this.ViewState["DataSource"] != null)
                {
                    ds = (DataSet)ViewState["DataSource"];
                }

                return ds;
            }
            set
            {
                this.ViewState["DataSource"] = value;
            }
        }
        private void FillFormats()
        {
            // Enum.GetNames returns the names in value order, so the list reads Excel, CSV, XML.
            ddlExportFormats.DataSource = Enum.GetNames(typeof(EExportDataFormat));
            ddlExportFormats.DataBind();
        }
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Enum.Parse is case-sensitive here, so the selected value must match a member name
            // exactly.
            switch ((EExportDataFormat)Enum.Parse(typeof(EExportDataFormat),ddlExportFormats.SelectedValue))
            {
                case EExportDataFormat.CSV:
                    string returnCsvData = ExportDataFormatter.FormatCSV(DataSource);
                    GetCSV(returnCsvData);
                    break;
                case EExportDataFormat.Excel:
                    string htmlString = ExportDataFormatter.FormatHtmlTable(DataSource);
                    GetExcel(htmlString);
                    break;
                case EExportDataFormat.XML:
                    // The declaration names the same windows-1254 encoding that GetXML sets on the
                    // response, so the declared and actual encodings agree.
                    string xmlString = "<?xml version='1.0' encoding='windows-1254'?>";
                    xmlString += DataSource.GetXml();
                    GetXML(xmlString);
                    break;
            }
            
        }
        /// <summary>
        /// GetExcel and GetXML follow the same steps and differ only in extension and content type.
        /// Buffering is turned on after clearing the response, so nothing is sent until Flush.
        /// </summary>
        private void GetCSV(string csv)
        {
            Response.Clear();

            Response.Buffer = true;

            string style = "attachment;filename=";

            // The file name is day, month and year joined by underscores with no zero padding,
            // followed by the extension.
            style += string.Format("{0}_{1}_{2}.{3}", DateTime.Now.Day, DateTime.Now.Month, DateTime.Now.Year, "csv");
            Response.AddHeader("content-disposition", style);

            Response.ContentType = "application/csv";
            Response.ContentEncoding = System.Text.Encoding.GetEncoding("windows-1254");
            Response.Charset = "windows-1254";
            Response.Output.Write(csv);
            Response.Flush();
            // Ending the response stops normal page processing, so the control's markup is not
            // appended to the downloaded file.
            Response.End();
        }
        private void GetExcel(string htmlString)
        {
            Response.Clear();

            Response.Buffer = true;

            string style = "attachment;filename=";

            // The Excel export is an HTML table served with an Excel content type and an .xls
            // name, so Excel opens the HTML as a spreadsheet.
            style += string.Format("{0}_{1}_{2}.{3}", DateTime.Now.Day, DateTime.Now.Month, DateTime.Now.Year, "xls");
            Response.AddHeader("content-disposition", style);

            Response.ContentType = "application/vnd.ms-excel";
            Response.ContentEncoding = System.Text.Encoding.GetEncoding("windows-1254");
            Response.Charset = "windows-1254";
            Response.Output.Write(htmlString);
            Response.Flush();
            Response.End();
        }
        private void GetXML(string xmlString)
        {
            Response.Clear();

            Response.Buffer = true;

            string style = "attachment;filename=";

            style += string.Format("{0}_{1}_{2}.{3}", DateTime.Now.Day, DateTime.Now.Month, DateTime.Now.Year, "xml");
            Response.AddHeader("content-disposition", style);

            Response.ContentType = "text/xml";
            Response.ContentEncoding = System.Text.Encoding.GetEncoding("windows-1254");
            Response.Charset = "windows-1254";
            Response.Output.Write(xmlString);
            Response.Flush();
            Response.End();
        }
    }
}
