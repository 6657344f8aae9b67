/*
 * A user control that exposes personal-site facts about the current user to its markup; each
 * property calls the helper again when read.
 */
using System;
using System.Web.UI;
using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class CreatePersonalSite : UserControl
    {
        public bool IsRegisteredUser
        {
            get
            {
                Person person = SharepointHelper.GetCurrentPerson();
                return (person != null);
            }
        }

        public string PersonalSiteForCurrentUser
        {
            get { return SharepointHelper.GetPersonalSiteUrl(); }
        }

        /// <summary>
        /// True for any non-empty URL from the helper; both null and empty count as having no site.
        /// </summary>
        public bool DoesUserHavePersonalSite
        {
            get
            {
                string personalSiteUrl = SharepointHelper.GetPersonalSiteUrl();
                bool hasUrl = !string.IsNullOrEmpty(personalSiteUrl);
                return hasUrl;
            }
        }

        public string CreatePersonalSiteUrl
        {
            get
            {
                string personalSiteHostUrl = SharepointHelper.GetPersonalSiteHostUrl();
                string url = string.Empty;
                // No slash is inserted, so the host URL must end with one: x/ gives
                // x/_layouts/MySite.aspx.
                url = string.Format("{0}_layouts/MySite.aspx", personalSiteHostUrl);
                return url;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
