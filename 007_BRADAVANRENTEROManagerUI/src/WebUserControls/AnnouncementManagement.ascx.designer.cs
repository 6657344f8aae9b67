namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class AnnouncementManagement
    {
        protected global::System.Web.UI.WebControls.MultiView multiViewAnnouncement;

        protected global::System.Web.UI.WebControls.View viewAnnouncementList;

        protected global::System.Web.UI.WebControls.Label lblAnnouncementWarning;

        protected AnnouncementList AnnouncementList1;

        protected global::System.Web.UI.WebControls.HiddenField hiddenId;

        protected global::System.Web.UI.WebControls.Button buttonCreate;

        protected global::System.Web.UI.WebControls.View viewAnnouncementInfo;

        protected AnnouncementInfo AnnouncementInfo1;

        protected global::System.Web.UI.WebControls.Button buttonSave;

        protected global::System.Web.UI.WebControls.Button buttonBack;
    }
}
