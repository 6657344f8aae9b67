/*
 * Backs a welcome menu. On each request it records whether SharePoint reports a current user and
 * which Person record, if any, belongs to them. It also offers a password reset by e-mail. The
 * e-mail box is emptied on the first request and after every reset attempt.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BRADAVAN.RENTERO.Manager.DAL;
using Microsoft.SharePoint;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class WelcomeMenu : System.Web.UI.UserControl
    {
        private bool m_IsUserAuthenticated = false;
        
        private Person m_CurrentPerson;

        protected System.Web.UI.HtmlControls.HtmlGenericControl divisionForgotPassword;
        protected System.Web.UI.WebControls.Label labelEmail;
        protected System.Web.UI.WebControls.TextBox textBoxEmail;
        protected System.Web.UI.WebControls.Button buttonCreatePassword;

        public bool IsUserAuthenticated
        {
            get { return m_IsUserAuthenticated; }
            set { m_IsUserAuthenticated = value; }
        }

        public Person CurrentPerson
        {
            get { return m_CurrentPerson; }
            set { m_CurrentPerson = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Initialize();
            }

            IsUserAuthenticated = DetectUser();

            AssignCurrentUsersRoles();
        }

        private bool DetectUser()
        {
            bool retVal;

            // Authenticated only means the current web has a non-null CurrentUser.
            if (SharepointHelper.CurrentWeb.CurrentUser != null)
            {
                retVal = true;
            }
            else
            {
                retVal = false;
            }

            return retVal;
        }

        private void AssignCurrentUsersRoles()
        {
            Person person = SharepointHelper.GetCurrentPerson();
            
            // When no Person is found, CurrentPerson is not assigned and stays null for that
            // request.
            if (person != null)
            {
                CurrentPerson = person;
            }
        }

        protected void CreatePassword(object sender, EventArgs e)
        {
            // urlToUser l girilen mail adresi ilk bulunan kisinin sifre sifirlamasina iliski link gelir.
           System.Collections.Generic.List<Person> persons = Person.Search(new SearchPersonParameters() { Email = this.textBoxEmail.Text }, true);
            // With no match nothing is reset. The box is cleared either way, so the response looks
            // the same whether or not the address was found.
            if (persons.Count > 0)
            {
                persons[0].resetPassword();
            }
            this.textBoxEmail.Text = string.Empty;
        }

        private void Initialize()
        {
            this.textBoxEmail.Text = string.Empty;
        }
    }
}
