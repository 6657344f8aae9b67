/*
 * Sets up the student menu on every load: the PersonalSite item is enabled only when
 * SharepointHelper finds a current Person, and it then links to that person's site URL, or to the
 * site-creation link when no URL is returned.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public class StudentHorizontalMenu : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.Menu studentMainMenu;

        public string PersonalSiteUrl
        {
            get
            {
                string personalSiteUrl;
                personalSiteUrl = SharepointHelper.GetPersonalSiteUrl();
                if (string.IsNullOrEmpty(personalSiteUrl))
                {
                    // A null or empty URL falls back to the create-site link, so an enabled item
                    // always has a target.
                    personalSiteUrl = Constants.MENU_LINK__CREATE_SITE;
                }
                return personalSiteUrl;
            }
        }

        public bool IsRegisteredUser
        {
            get
            {
                Person person = SharepointHelper.GetCurrentPerson();
                bool isRegisteredUser = person == null ? false : true;
                return isRegisteredUser;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            SetMenuItems();
        }

        private void SetMenuItems()
        {
            // FindItem returns null when the menu has no item with this value path, and then the
            // menu is left unchanged.
            MenuItem menuPersonal = studentMainMenu.FindItem("PersonalSite");
            if (menuPersonal != null)
            {
                if (IsRegisteredUser)
                {
                    menuPersonal.NavigateUrl = PersonalSiteUrl;
                    menuPersonal.Enabled = true;
                }
                else
                {
                    menuPersonal.Enabled = false;
                }
            }
        }
    }
}
