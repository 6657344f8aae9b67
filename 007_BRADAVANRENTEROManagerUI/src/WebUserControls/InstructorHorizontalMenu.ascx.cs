/*
 * A user control that, on every load, points the menu item with value PersonalSite at the current
 * user's personal site. When no site URL exists it points at the create-site link instead, and it
 * disables the item for users with no person record.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class InstructorHorizontalMenu : UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            SetMenuItems();
        }

        public string PersonalSiteUrl
        {
            get
            {
                string url = SharepointHelper.GetPersonalSiteUrl();

                if (string.IsNullOrEmpty(url))
                {
                    url = Constants.MENU_LINK__CREATE_SITE;
                }

                return url;
            }
        }

        public bool IsRegisteredUser
        {
            get
            {
                Person person = SharepointHelper.GetCurrentPerson();
                bool isRegisteredUser = (person != null);

                return isRegisteredUser;
            }
        }

        private void SetMenuItems()
        {
            // FindItem takes a value path, so this finds only a top-level item; if none matches,
            // nothing changes.
            MenuItem item = studentMainMenu.FindItem("PersonalSite");

            if (item != null)
            {
                if (IsRegisteredUser)
                {
                    item.NavigateUrl = PersonalSiteUrl;
                    item.Enabled = true;
                }
                else
                {
                    item.Enabled = false;
                }
            }
        }
    }
}
