// Stands in for SharePoint's new-item form of a survey list ({list folder}/NewForm.aspx, registered in web.config):
// the survey's questions (its choice fields) as radio buttons; an answer is saved as an item of the survey list
// (its author the current user), then the browser goes back to the "Source" URL.
using System;
using System.Linq;
using System.Text;
using System.Web;

namespace Microsoft.SharePoint.WebPartPages
{
    public class NewFormPage : IHttpHandler
    {
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            string folder = context.Request.Path.Substring(0, context.Request.Path.LastIndexOf('/'));
            SPList list = FindList(SPContext.Current.Site.RootWeb, folder);
            if (list == null) throw new HttpException(404, "No list at " + folder);
            if (!list.DoesUserHavePermissions(SPBasePermissions.AddListItems)) throw new HttpException(403, "Erişim reddedildi.");
            SPFieldChoice[] questions = list.Fields.OfType<SPFieldChoice>().ToArray();
            bool answered = context.Request.HttpMethod == "POST" && questions.All(q => !q.Required || !string.IsNullOrEmpty(context.Request.Form[q.InternalName]));
            if (answered)
            {
                SPListItem item = list.Items.Add();
                foreach (SPFieldChoice question in questions) item[question.InternalName] = context.Request.Form[question.InternalName];
                item.Update();
                context.Response.Redirect(context.Request.QueryString["Source"] ?? list.RootFolder.ServerRelativeUrl);
                return;
            }
            StringBuilder html = new StringBuilder("<!DOCTYPE html>\n<html>\n<head><title>" + HttpUtility.HtmlEncode(list.Title) + "</title></head>\n<body>\n<form method=\"post\">\n");
            if (context.Request.HttpMethod == "POST") html.Append("<p class=\"red\">Zorunlu soruları cevaplayınız.</p>\n");
            foreach (SPFieldChoice question in questions)
            {
                html.Append("<p>" + HttpUtility.HtmlEncode(question.Title) + (question.Required ? " *" : "") + "</p>\n");
                foreach (string choice in question.Choices)
                    html.AppendFormat("<label><input type=\"radio\" name=\"{0}\" value=\"{1}\" />{1}</label><br />\n", HttpUtility.HtmlAttributeEncode(question.InternalName), HttpUtility.HtmlAttributeEncode(choice));
            }
            context.Response.Write(html.Append("<input type=\"submit\" value=\"Kaydet\" />\n</form>\n</body>\n</html>\n"));
        }

        private static SPList FindList(SPWeb web, string folder)
        {
            return web.Lists.FirstOrDefault(l => l.BaseTemplate == SPListTemplateType.Survey && string.Equals(l.RootFolder.ServerRelativeUrl, folder, StringComparison.OrdinalIgnoreCase))
                ?? web.Webs.Select(w => FindList(w, folder)).FirstOrDefault(l => l != null);
        }
    }
}
