namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class MemberActivitiesOverview
    {
        protected DateFilter dateFilterAnnouncement;
        protected AnnouncementListBrief AnnouncementListBrief1;
        protected DateFilter dateFilterAssignments;
        protected AssignmentListBrief AssignmentListBrief1;
        protected DateFilter dateFilterLiveClass;
        protected StudentsLiveClasses LiveClassListBrief1;
    }
}
