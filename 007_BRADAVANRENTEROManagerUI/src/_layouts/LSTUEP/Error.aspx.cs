/*
 * Code-behind for a page with one form field and a Page_Load that does nothing.
 */
using System;
using Microsoft.SharePoint;

namespace BRADAVAN.RENTERO.Manager.UI._layouts.LSTUEP
{
    public class Error : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
