// Stands in for SharePoint serving a web's own URLs, after the user is known:
// - the web's URL (with or without a trailing "/" or "default.aspx"): the host page (WebPartPage) with that web as the
//   current web, holding the user control that web.config's appSetting "WebPageControl" names (a class web's home page);
// - a page of the web, {web URL}/Sayfalar/{name}.aspx: the host page with the control that the appSetting
//   "Sayfalar/{name}.aspx" names (an empty page when it names none; a page without such a setting is not there);
// - a list's URL ({list URL} or {list URL}/AllItems.aspx): its items as a table (who, when, the field values);
// - a document library's file ({library URL}/{file name}): its bytes;
// - {site}/_layouts/MySite.aspx: makes the signed-in user's personal site, the web /personal/{login}, and goes there.
// A list or a file is served to those who may read the list, 403 to others.
using System;
using System.Configuration;
using System.Linq;
using System.Text;
using System.Web;

namespace Microsoft.SharePoint.WebPartPages
{
    public class WebPageModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.PostAuthenticateRequest += delegate { Serve(application); };
        }

        private static void Serve(HttpApplication application)
        {
            HttpContext context = application.Context;
            string path = context.Request.Path;
            if (path.EndsWith("/default.aspx", StringComparison.OrdinalIgnoreCase)) path = path.Substring(0, path.Length - "default.aspx".Length);
            path = "/" + path.Trim('/');
            if (path.Equals("/_layouts/MySite.aspx", StringComparison.OrdinalIgnoreCase))
            {
                context.Response.Redirect(MySite(context).ServerRelativeUrl, false);
                application.CompleteRequest();
                return;
            }
            SPWeb web = new SPSite().RootWeb;
            for (SPWeb child; (child = web.Webs.FirstOrDefault(w => path.Equals(w.ServerRelativeUrl, StringComparison.OrdinalIgnoreCase)
                || path.StartsWith(w.ServerRelativeUrl + "/", StringComparison.OrdinalIgnoreCase))) != null; ) web = child;
            string page = path.Substring(web.ServerRelativeUrl.TrimEnd('/').Length).TrimStart('/');
            if (page.Length == 0 ? !web.IsRootWeb : page.StartsWith("Sayfalar/", StringComparison.OrdinalIgnoreCase) && ConfigurationManager.AppSettings[page] != null)
            {
                string query = context.Request.QueryString.ToString();
                context.RewritePath("/_layouts/Host.aspx", "", "control=" + HttpUtility.UrlEncode(ConfigurationManager.AppSettings[page.Length == 0 ? "WebPageControl" : page])
                    + "&web=" + HttpUtility.UrlEncode(web.ServerRelativeUrl) + (query.Length > 0 ? "&" + query : ""));
                return;
            }
            SPList list = web.Lists.FirstOrDefault(l => (path + "/").StartsWith(l.RootFolder.ServerRelativeUrl + "/", StringComparison.OrdinalIgnoreCase));
            if (list == null) return;
            string rest = path.Substring(list.RootFolder.ServerRelativeUrl.Length).TrimStart('/');
            bool allItems = rest.Length == 0 || rest.Equals("AllItems.aspx", StringComparison.OrdinalIgnoreCase);
            SPListItem file = allItems || list.BaseTemplate != SPListTemplateType.DocumentLibrary ? null
                : list.Items.FirstOrDefault(i => path.Equals(i["FileRef"] as string, StringComparison.OrdinalIgnoreCase));
            if (!allItems && file == null) return; // the list's other pages (NewForm.aspx) are handlers of their own
            if (!list.DoesUserHavePermissions(SPBasePermissions.ViewListItems)) throw new HttpException(403, "Erişim reddedildi.");
            if (file != null)
            {
                context.Response.ContentType = MimeMapping.GetMimeMapping(path);
                context.Response.BinaryWrite(file.FileContent ?? new byte[0]);
            }
            else context.Response.Write(AllItems(list));
            application.CompleteRequest();
        }

        /// <summary>The list's items as a table: who made each and when, then the value of each of its fields.</summary>
        private static string AllItems(SPList list)
        {
            string title = HttpUtility.HtmlEncode(list.Title);
            StringBuilder html = new StringBuilder("<!DOCTYPE html>\n<html>\n<head><title>" + title + "</title></head>\n<body>\n<h1>" + title + "</h1>\n<table>\n<tr><th>Oluşturan</th><th>Oluşturulma</th>");
            foreach (SPField field in list.Fields) html.Append("<th>" + HttpUtility.HtmlEncode(field.Title) + "</th>");
            html.Append("</tr>\n");
            foreach (SPListItem item in list.Items)
            {
                string author = (item["Author"] as string ?? "").Split(new[] { ";#" }, StringSplitOptions.None).Last();
                html.Append("<tr><td>" + HttpUtility.HtmlEncode(author) + "</td><td>" + HttpUtility.HtmlEncode(string.Format("{0:g}", item["Created"])) + "</td>");
                foreach (SPField field in list.Fields) html.Append("<td>" + HttpUtility.HtmlEncode(string.Format("{0}", item[field.InternalName])) + "</td>");
                html.Append("</tr>\n");
            }
            return html.Append("</table>\n</body>\n</html>\n").ToString();
        }

        /// <summary>The signed-in user's personal site, the web /personal/{login}, made on the first call.</summary>
        private static SPWeb MySite(HttpContext context)
        {
            if (!context.User.Identity.IsAuthenticated) throw new HttpException(403, "Erişim reddedildi.");
            string login = context.User.Identity.Name.Substring(context.User.Identity.Name.LastIndexOf('\\') + 1);
            lock (SPSite.Sync)
            {
                SPWeb root = new SPSite().RootWeb;
                SPWeb personal = root.Webs.FirstOrDefault(w => w.Name == "personal") ?? root.Webs.Add("personal");
                return personal.Webs.FirstOrDefault(w => string.Equals(w.Name, login, StringComparison.OrdinalIgnoreCase)) ?? personal.Webs.Add(login);
            }
        }

        public void Dispose() { }
    }
}
