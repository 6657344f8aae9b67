using System;
using System.Data;

using System.Web;
namespace BRADAVAN.RENTERO.Manager.UI.Classes
{
    public class ExportDataFormatter
    {
        /// <summary>
        /// Writes only the first table of the set as CSV: a header line of column names, then one
        /// line per row. Every line ends in CRLF. A set with no tables throws.
        /// </summary>
        public static string FormatCSV(DataSet ds)
        {
            string returnString = string.Empty;
            try
            {
                DataTable dt = ds.Tables[0];
                int colCount = dt.Columns.Count;

                for (int i = 0; i < colCount; i++)
                {
                    // Column names use the same quoting as values, so a name holding a comma stays
                    // one field.
                    returnString += CsvValue(dt.Columns[i].ToString());
                    // The separator goes only between fields, never after the last, e.g. three
                    // columns give "a,b,c".
                    if (i < colCount - 1)
                    {
                        returnString += ",";
                    }
                }
                returnString += "\r\n";

                foreach (DataRow dataRow in dt.Rows)
                {
                    for (int i = 0; i < colCount; i++)
                    {
                        returnString += CsvValue(dataRow[i].ToString());
                        if (i < colCount - 1)
                        {
                            returnString += ",";
                        }
                    }
                    returnString += "\r\n";
                }
            }
            catch(Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return returnString;
        }

        /// <summary>
        /// Renders the first table as an HTML table with a header row of column names. Every cell
        /// is HTML-encoded, so markup in the data shows as text.
        /// </summary>
        public static string FormatHtmlTable(DataSet ds)
        {
            string returnString = string.Empty;
            int i = 0;
            try
            {
                returnString += "<table>";
                DataTable dt = ds.Tables[0];

                returnString += "<tr>";
                foreach (DataColumn dcol in dt.Columns)
                {
                    returnString += "<td>";
                    returnString += HttpUtility.HtmlEncode(dcol.ColumnName);
                    returnString += "</td>";
                    i++;
                }
                returnString += "</tr>";
                // i is the cell position within the current row, so it restarts at 0 before the
                // data rows and after each row.
                i = 0;
                foreach (DataRow drow in dt.Rows)
                {
                    returnString += "<tr>";
                    foreach (DataColumn dcol in dt.Columns)
                    {
                        returnString += "<td>";
                        returnString += HttpUtility.HtmlEncode(drow[i].ToString());
                        returnString += "</td>";
                        i++;
                    }
                    returnString += "</tr>";
                    i = 0;
                }
                returnString += "</table>";
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return returnString;
        }

        /// <summary>
        /// A value holding a separator, quote or line break goes in quotes, its quotes doubled.
        /// </summary>
        private static string CsvValue(string value)
        {
            if (value.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) < 0)
            {
                return value;
            }
            // For example, the value say "hi", x becomes "say ""hi"", x".
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
