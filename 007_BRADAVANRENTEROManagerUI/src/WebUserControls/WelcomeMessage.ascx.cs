/*
 * User control code-behind with an empty load handler. It declares no controls or logic of its own
 * beyond UserControl.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public class WelcomeMessage : System.Web.UI.UserControl
    {
        #region Page Events
        protected void Page_Load(object sender, EventArgs e)
        {

        } 
        #endregion
    }
}
