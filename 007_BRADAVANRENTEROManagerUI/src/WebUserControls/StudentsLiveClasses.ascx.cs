#region Using Directives

using System;
using System.Collections.Generic;
using BRADAVAN.RENTERO.Manager.DAL;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

#endregion

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    /// <summary>
    /// Lists the live classes of a student's active offered courses up to DueDate, with a warning
    /// when there are none.
    /// </summary>
    public class StudentsLiveClasses : System.Web.UI.UserControl
    {
        #region Private Members

        protected Label lblLiveClassWarning;

        //Private member for the PersonId
        private int m_PersonId;

        /// <summary>
        /// Page_Load only appends. A list set from outside before load gets the new items added to
        /// it.
        /// </summary>
        private List<LiveClassCalendarItem> m_liveClassItemList = new List<LiveClassCalendarItem>();

        private DateTime m_dueDate;

        #endregion

        #region Public Members

        /// <summary>
        /// Gets or sets the Person Id
        /// </summary>
        public int PersonId
        {
            get { return m_PersonId; }
            set { m_PersonId = value; }
        }

        public List<LiveClassCalendarItem> LiveClassItemList
        {
            get { return m_liveClassItemList; }
            set { m_liveClassItemList = value; }
        }

        /// <summary>
        /// DateTime.MinValue means unset, and SetDueDate replaces it on load.
        /// </summary>
        public DateTime DueDate
        {
            get { return m_dueDate; }
            set { m_dueDate = value; }

        }

        #endregion

        #region Event Implementation

        /// <summary>
        /// Initial Call on the Page Event Handler
        /// </summary>
        /// <param name="sender">Sender of the Event</param>
        /// <param name="e">Event Arguments</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            #region Initializing

            //Restart the page body
            RestartPage();

            //Set due date of call
            SetDueDate();

            #endregion

            // Runs on every request, postbacks included.
            FillStudentsLiveClassesGridView();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Restarts the page
        /// </summary>
        private void RestartPage()
        {
            lblLiveClassWarning.Text = string.Empty;
            lblLiveClassWarning.Visible = false;
        }

        /// <summary>
        /// Sets the due date if it has not been set
        /// </summary>
        private void SetDueDate()
        {
            //Set due date if not set
            if (DueDate == DateTime.MinValue)
            {
                // Example: a limit of 7 gives the moment of the request plus seven days.
                DueDate = System.DateTime.Now.AddDays(Constants.LIVECALENDAR___NEXT_LIVE_CLASS_DAY_LIMIT);
            }
        }

        /// <summary>
        /// Show students live class
        /// </summary>
        private void FillStudentsLiveClassesGridView()
        {
            Person person = null;
            List<OfferedCourse> offeredCourses = new List<OfferedCourse>();

            #region get Student

            // A PersonId above 0 selects that person; otherwise the current SharePoint user is
            // used.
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

            #endregion

            #region Get Students Courses

            // A null person or a non-student leaves the list empty and leads to the warning below.
            if (person != null)
            {
                bool isStudent = false;
                isStudent = person.isStudent;

                if (isStudent == true)
                {
                    Student student = new Student();
                    student.Id = person.Id;
                    student.Load();

                    List<OfferedCourse> offeredCourse = student.GetOfferedCourses(EOfferedCourseStatus.Active);
                    offeredCourses.AddRange(offeredCourse);

                }
            }
            #endregion

            #region Get Live Classes of the Courses
            foreach (OfferedCourse o in offeredCourses)
            {
                List<LiveClassCalendarItem> lecItems;

                // Each course adds its items up to DueDate.
                lecItems = o.GetLiveClassList(DueDate);
                LiveClassItemList.AddRange(lecItems);
            }
            #endregion

            //If no live class takes place before the date set, display the message

            if (LiveClassItemList.Count == 0)
            {


                string message = string.Empty;
                // Example: the short due date, a space, then the not-found text.
                message = string.Format("{0} {1}", DueDate.ToShortDateString(), Constants.LIVE_CLASS__NO_LIVE_CLASS_TILL_FOUND);

                lblLiveClassWarning.Text = message;
                lblLiveClassWarning.CssClass = Constants.CSS_CLASS__WARNING;
                lblLiveClassWarning.Visible = true;
            }


            // Sorts with the items' own default comparison.
            LiveClassItemList.Sort();
        }


        /// <summary>
        /// Creates the default due date to seek new files
        /// </summary>
        private void CreateDefaultDueDate()
        {
            DateTime temp;
            temp = new DateTime();

            DueDate = temp;
            temp = DateTime.Now;
            DueDate = temp.AddDays(Constants.STUDENT_PAGE__DUE_DAY_LIMIT);


        }

        #endregion
    }
}
