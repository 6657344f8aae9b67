/*
 * A user control whose code-behind does nothing on load; what it displays comes from its markup,
 * not from code here.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class DirectorVerticalMenu : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
