/*
 * Signs a user in by checking the username and password with the AD manager and then issuing the
 * forms authentication ticket.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Microsoft.SharePoint;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class LoginForm : UserControl
    {
        protected System.Web.UI.WebControls.TextBox txtUsername;
        protected System.Web.UI.WebControls.TextBox txtPassword;
        protected System.Web.UI.WebControls.Button btnLogin;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void BtnLoginClick(object sender, EventArgs e)
        {
            // On success RedirectFromLoginPage sets a non-persistent cookie and sends the user to
            // ReturnUrl or the default page. A failed check shows no message. The using block
            // disposes the manager in both cases.
            using (AD.Manager.ADManager adManager = new AD.Manager.ADManager())
                if (adManager.userAuthenticate(txtUsername.Text, txtPassword.Text))
                    FormsAuthentication.RedirectFromLoginPage(txtUsername.Text, false);
        }
    }
}
