/*
 * Shows the current person's assignment grades for the current offered course when that person is
 * a student in it. On the first request Page_Load takes the person and the course from
 * SharepointHelper and checks membership only when both exist. It then fills
 * MemberOfferedCourseGradeBook1 with grades fetched by the course's web GUID and the person's id.
 * Nothing is reloaded on postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class OfferedCourseAssignmentGrades : System.Web.UI.UserControl
    {
        protected AssignmentGrades AssignmentGrades1;

        private bool m_isStudentInCourse;
        private bool m_isInstructorInCourse;

        protected MemberOfferedCourseGradeBook MemberOfferedCourseGradeBook1;
        private Person m_currentPerson;
        private OfferedCourse m_currentOfferedCourse;

        #region Properties

        public bool IsStudentInCourse
        {
            get { return m_isStudentInCourse; }
            set { m_isStudentInCourse = value; }
        }

        public bool IsInstructorInCourse
        {
            get { return m_isInstructorInCourse; }
            set { m_isInstructorInCourse = value; }
        }

        public Person CurrentPerson
        {
            get { return m_currentPerson; }
            set { m_currentPerson = value; }
        }

        public OfferedCourse CurrentOfferedCourse
        {
            get { return m_currentOfferedCourse; }
            set { m_currentOfferedCourse = value; }
        }

        #endregion

        #region Page Events

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
                SetFirstPage();
        }

        #endregion

        private void SetFirstPage()
        {
            SetPerson();

            SetOfferedCourse();

            // When either value is missing, both membership flags keep their default false, so no
            // grade book is filled.
            if (CurrentPerson != null && CurrentOfferedCourse != null)
            {
                CheckOfferedCourseMembership();
            }

            if (IsStudentInCourse)
                SetStudentGradeBook();
        }

        private void SetPerson()
        {
            CurrentPerson = SharepointHelper.CurrentPerson;
        }

        private void SetOfferedCourse()
        {
            CurrentOfferedCourse = SharepointHelper.CurrentOfferedCourse;
        }

        private void CheckOfferedCourseMembership()
        {
            // Instructor and student membership are checked separately; only the student flag
            // affects what this control shows.
            IsInstructorInCourse = CurrentOfferedCourse.CheckMember(CurrentPerson.Id, EPerson.Instructor);
            IsStudentInCourse = CurrentOfferedCourse.CheckMember(CurrentPerson.Id, EPerson.Student);
        }

        private void SetStudentGradeBook()
        {
            System.Data.DataSet dsAssignmentGrades = SLKAssignmentHelper.GetAssignmentGradesByStudent(CurrentOfferedCourse.SPWebGuid, CurrentPerson.Id);

            // IsInOfferedCourse must be set before OfferedCourseGrades, because that setter
            // creates the grade book's controls and reads the flag to pick the title style.
            MemberOfferedCourseGradeBook1.IsInOfferedCourse = true;
            MemberOfferedCourseGradeBook1.OfferedCourseGrades = dsAssignmentGrades;
        }
    }
}
