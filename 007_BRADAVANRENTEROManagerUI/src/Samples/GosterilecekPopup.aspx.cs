/*
 * On a button click, hands the selected list box item's text and value to the parent window's
 * setValues function through a startup script.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace BRADAVAN.RENTERO.Manager.UI.Samples
{
    public class GosterilecekPopup : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected ListBox ListBox1;
        protected Button Button1;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            ListItem t = this.ListBox1.SelectedItem;
            // With no selected item, no script is registered.
            if (t == null) return;

            // Both strings are JavaScript-encoded, so quotes in them cannot end the single-quoted
            // arguments early.
            this.Page.ClientScript.RegisterStartupScript(typeof(GosterilecekPopup), "closeThickBox", "self.parent.setValues('" + HttpUtility.JavaScriptStringEncode(t.Text) + "', '" + HttpUtility.JavaScriptStringEncode(t.Value) + "');", true);
        }
    }
}
