namespace BRADAVAN.RENTERO.Manager.UI.Samples
{
	public partial class OpenPopup
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm form1;
		protected global::BRADAVAN.RENTERO.Manager.UI.WebUserControls.TextValuePair ucOrganization;
		protected global::BRADAVAN.RENTERO.Manager.UI.WebUserControls.PopupControl ucPopupControl;
	}
}
