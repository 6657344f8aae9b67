/*
 * Finds the administration web at a fixed relative path and sets up the schema and CAML
 * repositories on it. InitializeServiceManagement creates the schema repository first and the CAML
 * repository second. Each repository is given that web's site URL and web URL, found through a
 * default SiteManager. CreateRepository leaves a repository that already exists untouched. Every
 * address getter opens the web, reads a URL string and disposes the web through using.
 */
using Microsoft.SharePoint;
using BRADAVAN.Sharepoint.SiteServices;

namespace BRADAVAN.Sharepoint.ServiceManagement
{
    public static class ServiceManager
    {

        public static void InitializeServiceManagement()
        {
            // Runs in order: if creating the schema repository throws, the CAML repository is
            // never attempted.
            CreateSchemaRepository();
            CreateCAMLRepository();       
        }

        public static string GetCurrentBRADAVANApplicationDomainSiteAddress()
        {
            SiteManager siteManager = new SiteManager();
            // This path is the web name returned by GetBRADAVANApplicationWebName with a leading
            // slash; the using disposes the web after its URL string is read.
            using (SPWeb web = siteManager.GetWeb("/BradavanApplicationAdministrationCenter"))
            {
                return web.Site.Url;   
            }
        }
        public static string GetCurrentBRADAVANApplicationDomainWebAddress()
        {
            SiteManager siteManager = new SiteManager();
            using (SPWeb web = siteManager.GetWeb("/BradavanApplicationAdministrationCenter"))
            {
                return web.Url;
            }
        }
        /// <summary>
        /// Works like the current-site variant, but resolves the web against the given site address
        /// instead of the default SiteManager.
        /// </summary>
        public static string GetBRADAVANApplicationDomainWebAddress(string siteAddress)
        {
            SiteManager siteManager = new SiteManager(siteAddress);
            using (SPWeb web = siteManager.GetWeb("/BradavanApplicationAdministrationCenter"))
            {
                return web.Url;
            }
        }
        public static string GetBRADAVANApplicationWebName()
        {
            return "BradavanApplicationAdministrationCenter";
        }

        private static void CreateCAMLRepository()
        {
            CAMLRepository camlRepository = GetCAMLRepository();
            camlRepository.CreateRepository();
        }
        private static void CreateSchemaRepository()
        {
            SchemaRepository schemaRepository = GetSchemaRepository();
            schemaRepository.CreateRepository();
        }

        private static CAMLRepository GetCAMLRepository()
        {
            // The administration web is opened twice, once to read the site URL and once to read
            // the web URL.
            return new CAMLRepository(GetCurrentBRADAVANApplicationDomainSiteAddress(), GetCurrentBRADAVANApplicationDomainWebAddress());
        }
        private static SchemaRepository GetSchemaRepository()
        {
            return new SchemaRepository(GetCurrentBRADAVANApplicationDomainSiteAddress(), GetCurrentBRADAVANApplicationDomainWebAddress());
        }
    }
}
