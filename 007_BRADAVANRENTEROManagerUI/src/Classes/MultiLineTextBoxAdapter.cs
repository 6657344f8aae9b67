using System.Web;
using System.Web.UI;
using System.Web.UI.Adapters;
using System.Web.UI.WebControls;

namespace BRADAVAN.RENTERO.Manager.UI.Classes
{
    /// <summary>
    /// Writes a multi-line text box's text right after the newline that follows &lt;textarea&gt;, as ASP.NET does: Mono
    /// indents it, and a browser posts the indent back as part of the text, one more at every save.
    /// </summary>
    public class MultiLineTextBoxAdapter : ControlAdapter
    {
        protected override void Render(HtmlTextWriter writer)
        {
            int indent = writer.Indent;
            if (((TextBox)Control).TextMode == TextBoxMode.MultiLine) writer.Indent = 0;
            base.Render(writer);
            writer.Indent = indent;
        }
    }

    /// <summary>
    /// Gives every request's browser the adapter of the site's text boxes (web.config httpModules; Mono's browser
    /// capabilities read no adapters from App_Browsers).
    /// </summary>
    public class MultiLineTextBoxModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.BeginRequest += delegate
            {
                System.Collections.IDictionary adapters = application.Context.Request.Browser.Adapters;
                lock (adapters) adapters[typeof(TextBox)] = typeof(MultiLineTextBoxAdapter);
            };
        }

        public void Dispose() { }
    }
}
