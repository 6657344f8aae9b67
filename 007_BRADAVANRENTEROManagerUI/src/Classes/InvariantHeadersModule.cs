using System.Globalization;
using System.Threading;
using System.Web;

namespace BRADAVAN.RENTERO.Manager.UI.Classes
{
    /// <summary>
    /// Reads the request's headers in the invariant culture before the site's culture (tr-TR, web.config) is used:
    /// Mono's FastCGI server cases header names in the current culture, and in Turkish "COOKIE" is not "Cookie"
    /// (web.config httpModules, first).
    /// </summary>
    public class InvariantHeadersModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.BeginRequest += delegate
            {
                CultureInfo culture = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                try { application.Context.Request.Headers.Get(0); }
                finally { Thread.CurrentThread.CurrentCulture = culture; }
            };
        }

        public void Dispose() { }
    }
}
