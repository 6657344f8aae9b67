/*
 * Page hosting the UserManagement user control from its designer partial; load does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BRADAVAN.RENTERO.Manager.UI
{
    public partial class TestPerson : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
