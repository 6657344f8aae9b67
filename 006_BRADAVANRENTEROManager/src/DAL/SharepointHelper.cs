using System.Collections.Generic;
using System.IO;
using Microsoft.SharePoint;

namespace BRADAVAN.RENTERO.Manager.DAL
{
    public static partial class SharepointHelper
    {
        private const string PERSONAL_SITES = "/personal/";

        public static SPWeb CurrentWeb
        {
            get { return SPContext.Current.Web; }
        }

        public static Person CurrentPerson
        {
            get { return GetCurrentPerson(); }
        }

        /// <summary>
        /// The RENTERO person of the signed-in user (login name without its domain), null when there is none.
        /// </summary>
        public static Person GetCurrentPerson()
        {
            SPUser user = CurrentWeb.CurrentUser;
            if (user == null)
            {
                return null;
            }
            // "DOMAIN\jdoe" gives "jdoe"; a name without '\' is kept whole, as LastIndexOf's -1
            // plus one is 0.
            string userName = user.LoginName.Substring(user.LoginName.LastIndexOf('\\') + 1);
            List<Person> persons = Person.Search(new SearchPersonParameters() { UserName = userName }, true);
            // With several matches the first is taken.
            return persons.Count > 0 ? persons[0] : null;
        }

        /// <summary>
        /// The URL of the current person's personal site (the web personal/user name), empty when it has none.
        /// </summary>
        public static string GetPersonalSiteUrl()
        {
            Person person = GetCurrentPerson();
            if (person != null)
            {
                try
                {
                    // Only FileNotFoundException gives the empty result; any other error
                    // propagates.
                    using (SPWeb web = CurrentWeb.Site.OpenWeb(PERSONAL_SITES + person.UserName))
                        return web.Url;
                }
                catch (FileNotFoundException)
                {
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// The URL of the site that holds the personal sites, ending with "/".
        /// </summary>
        public static string GetPersonalSiteHostUrl()
        {
            // Site.Url has no trailing slash, so one is appended.
            return CurrentWeb.Site.Url + "/";
        }
    }
}
