/*
 * Connects three date filters to brief lists of assignments, live classes and announcements. On
 * each request it rewires the filters' DateSelected events, because handlers added in code are not
 * kept across postbacks, and gives each list its filter's current date. A DateSelected raised
 * later in the same request overwrites that date with the picked one.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BRADAVAN.RENTERO.Manager.UI.Events;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class MemberActivitiesOverview : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            this.dateFilterAnnouncement.DateSelected += new DateSelectedEventHandler(dateFilterAnnouncement_DateSelected);
            this.dateFilterLiveClass.DateSelected += new DateSelectedEventHandler(dateFilterLiveClass_DateSelected);
            this.dateFilterAssignments.DateSelected += new DateSelectedEventHandler(dateFilterAssignments_DateSelected);

            FillConstants();

            // Set on every request so the lists follow the filters' dates even when no date was
            // just picked.
            this.AssignmentListBrief1.DueDate = dateFilterAssignments.SelectedDate;
            this.LiveClassListBrief1.DueDate = dateFilterLiveClass.SelectedDate;
            this.AnnouncementListBrief1.FromDate = dateFilterAnnouncement.SelectedDate;
        }

        void dateFilterAssignments_DateSelected(object sender, DateEventArgs e)
        {
            AssignmentListBrief1.DueDate = e.Date;
        }

        void dateFilterLiveClass_DateSelected(object sender, DateEventArgs e)
        {
            LiveClassListBrief1.DueDate = e.Date;
        }

        void dateFilterAnnouncement_DateSelected(object sender, DateEventArgs e)
        {
            AnnouncementListBrief1.FromDate = e.Date;
        }

        private void FillConstants()
        {

        }
    }
}
