/*
 * A sample page whose load handler does nothing and whose button handler reads the Text and Value
 * pair of the ucOrganization control into two locals.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using System.Web.UI.HtmlControls;

namespace BRADAVAN.RENTERO.Manager.UI.Samples
{
	public partial class OpenPopup : System.Web.UI.Page
	{
		protected void Page_Load(object sender, EventArgs e)
		{
		}

		protected void Button1_Click(object sender, EventArgs e)
		{
			string text = ucOrganization.Text;
			string value = ucOrganization.Value;
		}
	}
}
