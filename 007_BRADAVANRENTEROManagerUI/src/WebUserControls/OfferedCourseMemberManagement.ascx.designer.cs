namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class OfferedCourseMemberManagement
    {
        protected global::System.Web.UI.WebControls.MultiView offeredCourseMemberMultiView;
        protected global::System.Web.UI.WebControls.View courseListView;
        protected OrganizationTree OrganizationTree1;
        protected CourseList CourseList1;
        protected global::System.Web.UI.WebControls.HiddenField hdnCourseId;
        protected global::System.Web.UI.WebControls.View offeredCourseListView;
        protected OfferedCourseList OfferedCourseList1;
        protected global::System.Web.UI.WebControls.HiddenField hdnOfferedCourseId;
        protected global::System.Web.UI.WebControls.Button previousCourseButton;
        protected global::System.Web.UI.WebControls.View offeredCourseStudentListView;
        protected global::System.Web.UI.WebControls.Label lblOfferedCourseStudentWarning;
        protected StudentSelector StudentSelector1;
        protected global::System.Web.UI.WebControls.Button btnAddStudents;
        protected CourseMembersList offeredCourseStudentList;
        protected global::System.Web.UI.WebControls.HiddenField hdnStudent;
        protected global::System.Web.UI.WebControls.Button btnPreviousCourse_Student;
        protected global::System.Web.UI.WebControls.Button btnDeleteStudents;
        protected global::System.Web.UI.WebControls.View offeredCourseInstructorListView;
        protected global::System.Web.UI.WebControls.Label lblOfferedCourseInstructorWarning;
        protected InstructorSelector InstructorSelector1;
        protected global::System.Web.UI.WebControls.Button btnAddInstructors;
        protected CourseMembersList offeredCourseInstructorList;
        protected global::System.Web.UI.WebControls.HiddenField hdnInstructor;
        protected global::System.Web.UI.WebControls.Button btnPreviousCourse_Instructor;
        protected global::System.Web.UI.WebControls.Button btnDeleteInstructors;
    }
}
