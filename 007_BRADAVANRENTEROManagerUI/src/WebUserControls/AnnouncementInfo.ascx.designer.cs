namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class AnnouncementInfo
    {
        protected global::System.Web.UI.WebControls.HiddenField hiddenAnnouncementId;

        protected global::System.Web.UI.WebControls.Label labelTitle;

        protected global::System.Web.UI.WebControls.TextBox textBoxTitle;

        protected global::System.Web.UI.WebControls.Label labelExpiry;

        protected global::System.Web.UI.WebControls.TextBox textBoxExpiry;

        protected global::System.Web.UI.WebControls.Label labelBody;

        protected global::Microsoft.SharePoint.WebControls.InputFormTextBox textBoxBody;

        protected global::System.Web.UI.WebControls.CheckBox checkBoxDirector;

        protected global::System.Web.UI.WebControls.Label labelDirector;

        protected global::System.Web.UI.WebControls.CheckBox checkBoxInstructor;

        protected global::System.Web.UI.WebControls.Label labelInstructor;

        protected global::System.Web.UI.WebControls.CheckBox checkBoxStudent;

        protected global::System.Web.UI.WebControls.Label labelStudent;
    }
}
