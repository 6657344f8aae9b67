// Stands in for SharePoint serving a web's own page: a request for a web's URL (with or without a trailing "/" or
// "default.aspx") is answered by the host page (WebPartPage) with that web as the current web, holding the control
// that web.config's appSetting "WebPageControl" names (the user control a class web's home page holds).
using System;
using System.Configuration;
using System.IO;
using System.Web;

namespace Microsoft.SharePoint.WebPartPages
{
    public class WebPageModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.BeginRequest += delegate { Rewrite(application.Context); };
        }

        private static void Rewrite(HttpContext context)
        {
            string path = context.Request.Path;
            if (path.EndsWith("/default.aspx", StringComparison.OrdinalIgnoreCase)) path = path.Substring(0, path.Length - "default.aspx".Length);
            path = "/" + path.Trim('/');
            if (path == "/") return;
            try { path = new SPSite().OpenWeb(path).ServerRelativeUrl; }
            catch (FileNotFoundException) { return; }
            string query = context.Request.QueryString.ToString();
            context.RewritePath("/_layouts/Host.aspx", "", "control=" + HttpUtility.UrlEncode(ConfigurationManager.AppSettings["WebPageControl"])
                + "&web=" + HttpUtility.UrlEncode(path) + (query.Length > 0 ? "&" + query : ""));
        }

        public void Dispose() { }
    }
}
