/*
 * Handles the Button2 postback by choosing one of three label messages from the value held in the
 * hidden field hdnTrueFalse.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace BRADAVAN.RENTERO.Manager.UI.Samples
{
    public partial class OpenMessageBox : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
 
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            // Only the exact strings "5" and "3" get their own message; any other value, including
            // an empty one, falls through to the last branch.
            if (hdnTrueFalse.Value.Equals("5"))
            {
                lblGoccum.Text = "Tamam seçmişsin goççuum.";
            }
            else if (hdnTrueFalse.Value.Equals("3"))
            {
                lblGoccum.Text = "İptal seçmişsin goççuum.";
            }
            else
            {
                lblGoccum.Text = "Sen ne seçtin goççuum.";   
            }

        }
    }
}
