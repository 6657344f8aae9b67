// Stands in for Microsoft.SharePoint.WebControls.InputFormTextBox (SharePoint's text box of input forms) and for
// Microsoft.SharePoint.Utilities (SPUtility): a plain ASP.NET TextBox, and the namespace the UI imports.
namespace Microsoft.SharePoint.WebControls
{
    public class InputFormTextBox : System.Web.UI.WebControls.TextBox { }
}

namespace Microsoft.SharePoint.Utilities
{
    public static class SPUtility { }
}
