// Stands in for Microsoft.SharePoint.SPContext and SPSecurity: the SharePoint context of the current request (the
// signed-in ASP.NET user; the web named by the "web" query-string value, the root web otherwise) and elevated code.
using System.Web;

namespace Microsoft.SharePoint
{
    public class SPContext
    {
        private SPContext(string webUrl)
        {
            Site = new SPSite();
            Web = string.IsNullOrEmpty(webUrl) ? Site.RootWeb : Site.OpenWeb(webUrl);
        }

        public static SPContext Current
        {
            get
            {
                HttpContext http = HttpContext.Current;
                if (http == null) return null;
                SPContext context = http.Items[typeof(SPContext)] as SPContext;
                if (context == null) http.Items[typeof(SPContext)] = context = new SPContext(http.Request.QueryString["web"]);
                return context;
            }
        }

        public SPSite Site { get; private set; }
        public SPWeb Web { get; private set; }
    }

    public static class SPSecurity
    {
        public delegate void CodeToRunElevated();

        [System.ThreadStatic] private static int elevated;

        internal static bool Elevated { get { return elevated > 0; } }

        public static void RunWithElevatedPrivileges(CodeToRunElevated code)
        {
            elevated++;
            try { code(); }
            finally { elevated--; }
        }
    }
}
