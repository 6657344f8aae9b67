using System;
using System.Data;

using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;

using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    /// <summary>
    /// This user control creates a brief assignment list that consists of assignments waiting for
    /// a learner to respond.
    /// </summary>
    public partial class AssignmentListBrief : System.Web.UI.UserControl
    {
        #region Properties

        private int m_PersonId;
        /// <summary>
        /// The ID of the student whose assignments need to be shown in the grid view.
        /// </summary>
        public int PersonId
        {
            get
            {
                return m_PersonId;
            }
            set
            {
                m_PersonId = value;
            }
        }

        private OfferedCourse m_assignemntOfferedCourse;
        /// <summary>
        /// The course refers to an offered course from which the assignment belongs
        /// </summary>
        public OfferedCourse AssignmentOfferedCourse
        {
            get
            {
                return m_assignemntOfferedCourse;
            }
            set
            {
                m_assignemntOfferedCourse = value;
            }
        }

        private DateTime m_dueDate;
        /// <summary>
        /// This property governs the due date. It will be used to filter the assignment list.
        /// </summary>
        public DateTime DueDate
        {
            get
            {
                return m_dueDate;
            }
            set
            {
                m_dueDate = value;
            }
        }

        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // Any warning is cleared before the grid is refilled on each load, postbacks included.
            RestartPage();
            FillAssignmentListGrid();
        }

        private void FillAssignmentListGrid()
        {
            Person person = null;

            //Set due date if not set, as the live class lists do
            if (DueDate == DateTime.MinValue)
            {
                DueDate = DateTime.Now.AddDays(180);
            }

            // A positive PersonId shows that person; zero or negative falls back to the signed-in
            // user.
            if (PersonId > 0)
            {
                person = new Person();
                person.Id = PersonId;
                person.Load();
            }
            else
            {
                person = SharepointHelper.GetCurrentPerson();
            }

            // When no person is found, the grid stays unbound and no warning appears.
            if (person != null)
            {
                DataSet myAssignments = SLKAssignmentHelper.GetAllAssignmentsByLearner(person, DueDate);

                assignmentListGridView.DataSource = myAssignments;
                assignmentListGridView.DataBind();

                // The warning text uses DueDate, which by now holds the 180-day default when none
                // was set.
                bool isThereAnyAssignment = DataManager.HasData(myAssignments);

                if (isThereAnyAssignment == false)
                {
                    string warning = string.Empty;
                    warning = string.Format("{0} {1}",
                                            DueDate.ToShortDateString(),
                                            Constants.STUDENT_ASSIGNMENT__NO_ASSIGNMENT_TEXT);
                    lblAssignmentWarning.Text = warning;
                    lblAssignmentWarning.CssClass = Constants.CSS_CLASS__WARNING;
                    lblAssignmentWarning.Visible = true;
                }
            }
        }

        private void RestartPage()
        {
            lblAssignmentWarning.Visible = false;
            lblAssignmentWarning.Text = string.Empty;
        }

        /// <summary>
        /// dataGuid must be a GUID string, otherwise the Guid constructor throws. Returns HTML for
        /// a course link, or the constant text when no offered course matches.
        /// </summary>
        public string GetWebUrl(string dataGuid)
        {
            OfferedCourse oc = null;

            var webURL = string.Empty;
            var courseLink = string.Empty;

            var objectId = new Guid(dataGuid);

            oc = SharepointHelper.GetOfferedCourseFromGuid(objectId);

            if (oc != null)
            {
                webURL = SharepointHelper.GetWebURLFromGuid(objectId);

                // The property keeps the course from the most recent call, so with several rows
                // the last one wins.
                AssignmentOfferedCourse = oc;

                if (oc != null)
                {
                    courseLink = string.Format("<a href=\"{0}\">{1}</a>", webURL, oc.Course.Name);
                }
            }
            else
            {
                courseLink = Constants.STUDENT_PAGE___WEB_DOES_NOT_EXIST;
            }

            return courseLink;
        }
    }
}
