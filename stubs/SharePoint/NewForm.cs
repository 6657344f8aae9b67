// Stands in for SharePoint's new-item form of a survey list or an announcement list ({list folder}/NewForm.aspx,
// registered in web.config): the survey's questions (its choice fields) as radio buttons, or the announcement's fields
// (title, body, expiry date) as text boxes; an answer is saved as an item of the list (its author the current user),
// then the browser goes back to the "Source" URL (the list's web without one).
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
            bool survey = list.BaseTemplate == SPListTemplateType.Survey;
            // Survey questions are limited to choice fields shown as radio buttons, and any other
            // list gets a plain text box per field. SharePoint's own form renders each field type
            // with its own control.
            SPField[] questions = survey ? list.Fields.OfType<SPFieldChoice>().ToArray() : list.Fields.ToArray();
            DateTime date;
            bool answered = context.Request.HttpMethod == "POST" && questions.All(q => string.IsNullOrEmpty(context.Request.Form[q.InternalName])
                ? !q.Required : q.Type != SPFieldType.DateTime || DateTime.TryParse(context.Request.Form[q.InternalName], out date));
            if (answered)
            {
                SPListItem item = list.Items.Add();
                foreach (SPField question in questions)
                {
                    string value = context.Request.Form[question.InternalName];
                    item[question.InternalName] = question.Type != SPFieldType.DateTime ? value : string.IsNullOrEmpty(value) ? null : (object)DateTime.Parse(value);
                }
                item.Update();
                context.Response.Redirect(context.Request.QueryString["Source"] ?? list.ParentWeb.ServerRelativeUrl);
                return;
            }
            StringBuilder html = new StringBuilder("<!DOCTYPE html>\n<html>\n<head><title>" + HttpUtility.HtmlEncode(list.Title) + "</title></head>\n<body>\n<form method=\"post\">\n");
            if (context.Request.HttpMethod == "POST") html.Append(survey ? "<p class=\"red\">Zorunlu soruları cevaplayınız.</p>\n" : "<p class=\"red\">Zorunlu alanları geçerli değerlerle doldurunuz.</p>\n");
            foreach (SPField question in questions)
            {
                string name = HttpUtility.HtmlAttributeEncode(question.InternalName), value = HttpUtility.HtmlEncode(context.Request.Form[question.InternalName]);
                html.Append("<p>" + HttpUtility.HtmlEncode(question.Title) + (question.Required ? " *" : "") + "</p>\n");
                if (question.Type == SPFieldType.Note) html.AppendFormat("<textarea name=\"{0}\">{1}</textarea>\n", name, value);
                else if (!survey) html.AppendFormat("<input type=\"text\" name=\"{0}\" value=\"{1}\" />\n", name, value);
                else foreach (string choice in ((SPFieldChoice)question).Choices)
                    html.AppendFormat("<label><input type=\"radio\" name=\"{0}\" value=\"{1}\" />{1}</label><br />\n", name, HttpUtility.HtmlAttributeEncode(choice));
            }
            context.Response.Write(html.Append("<input type=\"submit\" value=\"Kaydet\" />\n</form>\n</body>\n</html>\n"));
        }

        private static SPList FindList(SPWeb web, string folder)
        {
            return web.Lists.FirstOrDefault(l => (l.BaseTemplate == SPListTemplateType.Survey || l.BaseTemplate == SPListTemplateType.Announcements) && string.Equals(l.RootFolder.ServerRelativeUrl, folder, StringComparison.OrdinalIgnoreCase))
                ?? web.Webs.Select(w => FindList(w, folder)).FirstOrDefault(l => l != null);
        }
    }
}
