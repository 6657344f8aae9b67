#region using

using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BRADAVAN.RENTERO.Manager.DAL;
using BRADAVAN.RENTERO.Manager.Exceptions;

#endregion

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    #region DirectorHorizontalMenu Class
    /// <summary>
    /// Horizontal menu class for director and his/her assistants
    /// </summary>
    public class DirectorHorizontalMenu : System.Web.UI.UserControl
    {
        #region Fields
        protected System.Web.UI.WebControls.Menu directorMainMenu;
        #endregion

        #region Page Events
        #region Page Load
        protected void Page_Load(object sender, EventArgs e)
        {
            // Items are set only on the first request. Later postbacks keep what the menu
            // restored, so a change in registration shows only on a fresh load.
            if (!IsPostBack)
            {
                SetMenuItems();
            }
        } 
        #endregion
        #endregion

        #region Privates
        #region Methods
        /// <summary>
        /// Sets the menu items.
        /// </summary>
        private void SetMenuItems()
        {
            MenuItem personalSiteMenuItem = directorMainMenu.FindItem("PersonalSite");

            // FindItem returns null when no item has the value path "PersonalSite"; the menu is
            // then left as it is.
            if (personalSiteMenuItem != null)
            {
                // IsRegisteredUser and PersonalSiteUrl each query SharepointHelper again on every
                // read.
                if (IsRegisteredUser)
                {
                    personalSiteMenuItem.NavigateUrl = PersonalSiteUrl;
                    personalSiteMenuItem.Enabled = true;
                }
                else
                {
                    // NavigateUrl is not touched here, so the item keeps the link it already had
                    // but cannot be clicked.
                    personalSiteMenuItem.Enabled = false;
                }
            }
        }


        #endregion
        #endregion

        #region Properties

        /// <summary>
        /// Gets the personal site URL.
        /// </summary>
        /// <value>The personal site URL.</value>
        public string PersonalSiteUrl
        {
            get
            {
                //Gets url of current user's personal site
                string siteUrl = SharepointHelper.GetPersonalSiteUrl();

                //if site url empty, return default url
                if (string.IsNullOrEmpty(siteUrl))
                {
                    // A user with no personal site yet is sent to the create-site link instead of
                    // an empty URL.
                    siteUrl = Constants.MENU_LINK__CREATE_SITE; 
                }

                return siteUrl;
            }
        }

        /// <summary>
        /// Determines if the current user is a registered user or not. User is assumed to be registered user if the user is a person in the people library of RENTERO
        /// If the user is a person but it is not defined as either student, instructor or director in the tables, it is also assumed to be not a registered user.
        /// </summary>
        /// <value><c>true</c> if this is registered user; otherwise, <c>false</c>.</value>
        public bool IsRegisteredUser
        {
            get
            {
                Person currPerson = SharepointHelper.GetCurrentPerson();

                // Only a non-null Person counts; no role is checked here.
                bool isRegisteredUser = (!(currPerson == null)); //Could be extended.
                return isRegisteredUser;
            }
        }

        #endregion
    }
    #endregion
}
