using System.Web.UI;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    /// <summary>Opens the organization search (SearchOrganization.aspx) in a frame; the page's pick calls the host's setValues(name, id).</summary>
    public class PopupControl : UserControl
    {
    }
}
