/*
 * Loads the current person's active offered courses into a public list when that person is a
 * student. On the first load, if the list ends up empty, it shows a warning label.
 */
using System;
using System.Collections.Generic;
using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class StudentOfferedCourses : System.Web.UI.UserControl
    {
        /// <summary>
        /// Starts as an empty list so the Count check still works when no person is found or the
        /// person is not a student.
        /// </summary>
        public List<OfferedCourse> offeredCourseList = new List<OfferedCourse>();

        protected void Page_Load(object sender, EventArgs e)
        {
            // The warning is reset and the list filled only on the first request.
            if (!IsPostBack)
            {
                RestartPage();

               
                FillStudentOfferedCourses();

            }
        }

        private void RestartPage()
        {
            lblOfferedCoursesWarning.Text = string.Empty;
            lblOfferedCoursesWarning.Visible = false;
        }

        private void FillStudentOfferedCourses()
        {
            Person currentPerson = SharepointHelper.GetCurrentPerson();
            if (currentPerson != null)
                if (currentPerson.isStudent)
                {
                    // A Student is built with the person's Id and loaded before its active courses
                    // are requested.
                    Student currentStudent = new Student();
                    currentStudent.Id = currentPerson.Id;
                    currentStudent.Load();

                    offeredCourseList = currentStudent.GetOfferedCourses(EOfferedCourseStatus.Active);
                }
                
            if (offeredCourseList.Count == 0)
            {
                lblOfferedCoursesWarning.Text = Constants.STUDENT_OFFERED_COURSES__NO_COURSE_TEXT;
                lblOfferedCoursesWarning.CssClass = Constants.CSS_CLASS__WARNING;
                lblOfferedCoursesWarning.Visible = true; 
            }

        }

        public string GetWebUrl(Guid guid)
        {
            string url = string.Empty;
            url = SharepointHelper.GetWebURLFromGuid(guid);
            return url;
        }
    }
}
