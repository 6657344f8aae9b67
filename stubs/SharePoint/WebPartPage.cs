// Stands in for the SharePoint page that holds web parts (the host's part): registered in web.config for
// _layouts/Host.aspx, it loads the user control named by its "control" query-string value (a path under the web
// root, e.g. WebUserControls/WelcomeScreen.ascx) into its form, the control's file name being its ID; other
// query-string values set the control's public properties of those names (e.g. &DueDate=2009-12-31). Without a control
// it is an empty page.
using System.IO;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Microsoft.SharePoint.WebPartPages
{
    public class WebPartPage : Page, System.Web.SessionState.IRequiresSessionState
    {
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            string path = "~/" + Request.QueryString["control"];
            HtmlHead head = new HtmlHead();
            head.Controls.Add(new HtmlTitle { Text = "RENTERO" });
            HtmlForm form = new HtmlForm { ID = "form1" };
            Control control = path == "~/" ? new Control() : LoadControl(path); // an empty page when it names no control
            control.ID = Path.GetFileNameWithoutExtension(path);
            foreach (string key in Request.QueryString.AllKeys)
            {
                // a property named in the query string gets its value, as a page's markup gives its controls theirs
                System.Reflection.PropertyInfo property = key == null ? null : control.GetType().GetProperty(key);
                if (property != null && property.CanWrite)
                    property.SetValue(control, System.ComponentModel.TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(Request.QueryString[key]));
            }
            form.Controls.Add(control);
            Controls.Add(new LiteralControl("<!DOCTYPE html>\n<html>\n"));
            Controls.Add(head);
            Controls.Add(new LiteralControl("\n<body>\n"));
            Controls.Add(form);
            Controls.Add(new LiteralControl("\n</body>\n</html>\n"));
        }
    }
}
