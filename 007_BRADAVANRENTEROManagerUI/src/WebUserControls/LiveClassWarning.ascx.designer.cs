namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class LiveClassWarning
    {
        protected global::System.Web.UI.WebControls.MultiView mvLiveClassWarning;
        protected global::System.Web.UI.WebControls.View vLiveClassList;
        protected global::System.Web.UI.WebControls.Label lblLiveClassListWarning;
        protected global::System.Web.UI.WebControls.Label lblLiveClassRequestListWarning;
        protected global::System.Web.UI.WebControls.GridView gvLiveClassRequest;
        protected global::System.Web.UI.WebControls.Button btnAddLiveClassRequest;
        protected global::System.Web.UI.WebControls.View vLiveClassForm;
        protected global::System.Web.UI.WebControls.Label lblLiveClassRequestFormWarning;
        protected global::System.Web.UI.WebControls.TextBox txtTitle;
        protected global::System.Web.UI.WebControls.TextBox txtStart;
        protected global::System.Web.UI.WebControls.DropDownList ddlStartHour;
        protected global::System.Web.UI.WebControls.DropDownList ddlStartMinute;
        protected global::System.Web.UI.WebControls.TextBox txtDue;
        protected global::System.Web.UI.WebControls.DropDownList ddlDueHour;
        protected global::System.Web.UI.WebControls.DropDownList ddlDueMinute;
        protected global::System.Web.UI.WebControls.TextBox txtDescription;
        protected global::System.Web.UI.WebControls.HiddenField hdnLiveClassRequest;
        protected global::System.Web.UI.WebControls.Button btnSaveLiveClass;
        protected global::System.Web.UI.WebControls.Button btnCancelLiveClassForm;
    }
}
