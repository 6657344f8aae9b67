using System;
using System.Collections;
using System.Configuration;
using System.Web;
using BRADAVAN.Data;

namespace BRADAVAN.RENTERO.Manager.DAL
{
    internal static class Global
    {
        [ThreadStatic]
        private static Hashtable threadProviders;

        /// <summary>
        /// Both properties hand back the same provider for the rest of the request or thread, so
        /// work on one database shares a single connection and transaction.
        /// </summary>
        public static SqlDataProvider renteroDbProvider { get { return GetProvider("RENTERO"); } }
        public static SqlDataProvider slkDbProvider { get { return GetProvider("SLK"); } }

        /// <summary>
        /// The provider (one connection, one transaction) of the named database for the current request, or for the
        /// current thread outside a web request: requests never share one.
        /// </summary>
        private static SqlDataProvider GetProvider(string name)
        {
            // A ThreadStatic field initializer would run on one thread only, so the table is
            // created lazily on each thread's first use.
            IDictionary providers = HttpContext.Current != null ? HttpContext.Current.Items : (threadProviders = threadProviders ?? new Hashtable());
            // The type-name prefix keeps these entries apart from other keys in HttpContext.Items.
            string key = typeof(Global).FullName + "." + name;
            SqlDataProvider provider = providers[key] as SqlDataProvider;
            // The name must exist under connectionStrings in config; otherwise
            // ConnectionStrings[name] is null and this throws NullReferenceException.
            if (provider == null) providers[key] = provider = new SqlDataProvider(ConfigurationManager.ConnectionStrings[name].ConnectionString);
            return provider;
        }
    }
}
