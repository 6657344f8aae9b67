namespace BRADAVAN.RENTERO.Manager.UI.WebControls
{
    public partial class UserManagement
    {
        protected global::System.Web.UI.WebControls.MultiView MultiView2;
        protected global::System.Web.UI.WebControls.View View3;
        protected global::System.Web.UI.WebControls.Label lblName;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::System.Web.UI.WebControls.Label lblLastname;
        protected global::System.Web.UI.WebControls.TextBox txtLastname;
        protected global::System.Web.UI.WebControls.Label lblUsername;
        protected global::System.Web.UI.WebControls.TextBox txtUsername;
        protected global::System.Web.UI.WebControls.Label lblSipAddress;
        protected global::System.Web.UI.WebControls.TextBox txtSipAddress;
        protected global::System.Web.UI.WebControls.Label lblPassword;
        protected global::System.Web.UI.WebControls.TextBox txtPassword;
        protected global::System.Web.UI.WebControls.Label lblEMail;
        protected global::System.Web.UI.WebControls.TextBox txtEmail;
        protected global::System.Web.UI.WebControls.Label lblAddress;
        protected global::System.Web.UI.WebControls.TextBox txtAddress;
        protected global::System.Web.UI.WebControls.Label lblPhoneNo;
        protected global::System.Web.UI.WebControls.TextBox txtPhone;
        protected global::System.Web.UI.WebControls.Label lblOrganization;
        protected global::System.Web.UI.WebControls.TextBox txtOrganizationName;
        protected global::BRADAVAN.RENTERO.Manager.UI.WebUserControls.PopupControl ucPopupControl;
        protected global::System.Web.UI.WebControls.CheckBoxList chklist;
        protected global::System.Web.UI.WebControls.Panel pnlLevel;
        protected global::System.Web.UI.WebControls.Label lblStudentLevel;
        protected global::System.Web.UI.WebControls.DropDownList ddlLevels;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator requiredFieldLevel;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.WebControls.HiddenField hdnOrganizationId;
        protected global::System.Web.UI.WebControls.HiddenField hdnPersonId;
        protected global::System.Web.UI.WebControls.HiddenField hdnUserSelection;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.View View1;
        protected global::BRADAVAN.RENTERO.Manager.UI.WebUserControls.SearchUser SearchUser1;
    }
}
