using System;
using Microsoft.SharePoint;

namespace BRADAVAN.RENTERO.Manager.DAL
{
    /// <summary>
    /// The webs of the classes: each under its course's web (the root web when the course has none).
    /// </summary>
    public static partial class SharepointHelper
    {
        private const uint WEB_LCID = 1055;

        /// <summary>
        /// Creates the web at the server-relative URL under the web its URL names as parent; its Guid, Guid.Empty when it cannot be made.
        /// </summary>
        public static Guid CreateWeb(string webUrl, string title, string description)
        {
            // Stays Guid.Empty when anything fails, such as an existing URL or a missing parent,
            // as the catch below swallows every exception.
            Guid webGuid = Guid.Empty;
            try
            {
                SPSecurity.RunWithElevatedPrivileges(delegate()
                {
                    // "/a/b/c" opens "/a/b" and adds "c" under it; a URL without '/' makes
                    // Substring throw.
                    int index = webUrl.LastIndexOf('/');
                    using (SPSite site = new SPSite(SPContext.Current.Site.ID))
                    using (SPWeb parentWeb = site.OpenWeb(webUrl.Substring(0, index)))
                    using (SPWeb web = parentWeb.Webs.Add(webUrl.Substring(index + 1), title, description, WEB_LCID, null, false, false))
                        webGuid = web.ID;
                });
            }
            catch (Exception)
            {
            }
            return webGuid;
        }

        public static string GetWebURLFromGuid(Guid webId)
        {
            using (SPWeb web = SPContext.Current.Site.OpenWeb(webId))
                return web.Url;
        }
    }
}
