/*
 * Records on each load whether SharePoint reports a current user for the context web, exposing it
 * as IsUserAuthenticated.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using System.Xml.Xsl;
using System.Xml.XPath;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class WelcomeScreen : System.Web.UI.UserControl
    {
        private bool m_IsUserAuthenticated;

        public bool IsUserAuthenticated
        {
            get
            {
                return m_IsUserAuthenticated;
            }
            set
            {
                m_IsUserAuthenticated = value;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // CurrentUser is null for anonymous access, making the flag false; it is recomputed on
            // every load, replacing any value a host set before.
            if (SPContext.Current.Web.CurrentUser != null)
            {
                m_IsUserAuthenticated = true;
            }
            else
            {
                m_IsUserAuthenticated = false;
            }
        }
    }
}
