/*
 * Lists the offered courses of one course in a grid and reports user actions on them through
 * OfferedCourseSelected. OfferedCourseListType, set before load, decides whether the add-member
 * columns or the edit/delete columns are shown. Assigning Course runs the search, keeps the row
 * count in a hidden field so it survives postbacks, binds the grid and clears the selection. Row
 * commands and row selection load the chosen offered course and raise the event with it. The
 * remaining helpers format values for the grid markup.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

using BRADAVAN.RENTERO.Manager.UI.Events;
using BRADAVAN.RENTERO.Manager.DAL;

using System.Resources;


namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class OfferedCourseList : System.Web.UI.UserControl
    {
        /// <summary>
        /// Raised with the loaded offered course and, for row commands, the kind of action chosen.
        /// </summary>
        public event OfferedCourseSelectedEventHandler OfferedCourseSelected;

        private Course m_course = null;

        private EOfferedCourseList m_offeredCourseListType;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Indexes refer to column positions in the grid markup: column 4 is hidden in both
            // modes, 5 and 6 show only when adding members, and 7 and 8 only when editing. Any
            // other list type leaves the columns as the markup declares them.
            if(this.OfferedCourseListType==EOfferedCourseList.AddMemberToOfferedCourse)
            {
                gwCourses.Columns[4].Visible = false;
                gwCourses.Columns[5].Visible = true;
                gwCourses.Columns[6].Visible = true;
                
                gwCourses.Columns[7].Visible = false;
                gwCourses.Columns[8].Visible = false;
            }
            else if (this.OfferedCourseListType == EOfferedCourseList.EditOfferedCourse)
            {
                gwCourses.Columns[4].Visible = false;
                gwCourses.Columns[5].Visible = false;
                gwCourses.Columns[6].Visible = false;

                gwCourses.Columns[7].Visible = true;
                gwCourses.Columns[8].Visible = true;
            }
            if (!IsPostBack)
            {
                // Starts the count at "0" on first load, so offeredCourseRowCount has a number to
                // parse before any course is assigned.
                hdnOfferedCourseRowCount.Value = "0";
            }

        }

        public EOfferedCourseList OfferedCourseListType
        {
            get { return m_offeredCourseListType; }
            set{m_offeredCourseListType=value;}
        }

        public Course Course
        {
            get
            {
                return m_course;
            }
            set
            {
                m_course = value;
                // The setter runs the search immediately, and a null course fails inside
                // FillOfferedCourses.
                FillOfferedCourses(value);
            }
        }

        public OfferedCourse SelectedOfferedCourse
        {
            get
            {
                OfferedCourse os = new OfferedCourse();
                // A row must be selected and "Id" must be one of the grid's data key names; with
                // no selection, SelectedDataKey is null and this throws.
                os.Id = int.Parse(gwCourses.SelectedDataKey["Id"].ToString());
                os.Load();
                return os;
            }
        }

        private void FillOfferedCourses(Course course)
        {

            DataSet ds = OfferedCourse.Search(
                new SearchOfferedCourseParameters(true)
                {
                    CourseId=course.Id
                });

            // A null result counts as zero rows; otherwise only the first table is counted, so 3
            // rows store "3".
            if (ds != null)
            {
                hdnOfferedCourseRowCount.Value = ds.Tables[0].Rows.Count.ToString();
            }
            else
            {
                hdnOfferedCourseRowCount.Value = "0";
            }


            gwCourses.DataSource = ds;
            gwCourses.DataBind();
            // Clearing after the bind drops a selection left over from an earlier course, whose
            // row index could now point at a different offered course.
            this.ClearFields();
        }

        /// <summary>
        /// Raises the event only when a handler is attached.
        /// </summary>
        protected virtual void OnOfferedCourseSelected(OfferedCourseEventArgs e)
        {
            if (this.OfferedCourseSelected != null)
            {
                this.OfferedCourseSelected(this, e);
            }
        }

        protected void gwCourses_SelectedIndexChanged(object sender, EventArgs e)
        {
            OfferedCourseEventArgs ockea = new OfferedCourseEventArgs();

            ockea.OfferedCourse = this.SelectedOfferedCourse;

            // Invoked directly, so a handler must be attached before a row is selected. The event
            // type is left at its default here, unlike in the row commands.
            this.OfferedCourseSelected(this, ockea);

        }

        public void ClearFields()
        {
            // Sets the selected index to the unselect constant.
            gwCourses.SelectedIndex = Constants.GRID_VIEW__UNSELECT_INDEX;
        }

        /// <summary>
        /// Maps the stored active flag to display text: the yes value gives the active text, the no
        /// value gives the not-active text, and any other number gives an empty string. Non-numeric
        /// input makes int.Parse throw.
        /// </summary>
        protected string ConvertToActiveValue(string activeValue)
        {
            string retVal = string.Empty;
            int value = Constants.VALUE__OFFEREDCOURSE_ACTIVE_NOT_SET;
            value = int.Parse(activeValue);
            if (value == Constants.VALUE__OFFEREDCOURSE_ACTIVE_YES)
                retVal = Constants.TEXT__OFFEREDCOURSE_ACTIVE;
            else if (value == Constants.VALUE__OFFEREDCOURSE_ACTIVE_NO)
                retVal = Constants.TEXT__OFFEREDCOURSE_NOT_ACTIVE;
            else
                retVal = "";
            return retVal;

        }

        public int offeredCourseRowCount
        {
            // Reads the count left by the last fill, so it reflects that search even on later
            // postbacks.
            get { return Convert.ToInt32(hdnOfferedCourseRowCount.Value); }
        }

        protected void gwCourses_RowCommand(object sender,GridViewCommandEventArgs e)
        {
            // Only these four commands are handled; any other command, such as the grid's own
            // Select, passes through untouched.
            if (e.CommandName == Constants.ROW_COMMAND_VALUE__ADD_INSTRUCTOR_TO_COURSE ||
                e.CommandName == Constants.ROW_COMMAND_VALUE__ADD_STUDENT_TO_COURSE ||
                e.CommandName == Constants.ROW_COMMAND_VALUE__EDIT_OFFERED_COURSE ||
                e.CommandName == Constants.ROW_COMMAND_VALUE__DELETE_OFFERED_COURSE)
            {
                OfferedCourseEventArgs offeredCourseEventArgs = new OfferedCourseEventArgs();
                // CommandArgument must hold the offered course id as an integer.
                int offeredCourseId = System.Convert.ToInt32(e.CommandArgument);
                OfferedCourse offeredCourse = new OfferedCourse();
                offeredCourse.Id = offeredCourseId;
                offeredCourse.Load();
                offeredCourseEventArgs.OfferedCourse = offeredCourse;

                // The outer test guarantees that exactly one case matches, so the event type is
                // always set before the event is raised.
                switch (e.CommandName)
                {
                    case Constants.ROW_COMMAND_VALUE__ADD_INSTRUCTOR_TO_COURSE: offeredCourseEventArgs.OfferedCourseEventType = EOfferedCourseEventType.InstructorSelected;
                        break;
                    case Constants.ROW_COMMAND_VALUE__ADD_STUDENT_TO_COURSE: offeredCourseEventArgs.OfferedCourseEventType = EOfferedCourseEventType.StudentSelected;
                        break;
                    case Constants.ROW_COMMAND_VALUE__EDIT_OFFERED_COURSE: offeredCourseEventArgs.OfferedCourseEventType = EOfferedCourseEventType.EditSelected;
                        break;
                    case Constants.ROW_COMMAND_VALUE__DELETE_OFFERED_COURSE: offeredCourseEventArgs.OfferedCourseEventType = EOfferedCourseEventType.DeleteSelected;
                        break;
                }

                // Also invoked directly, so a subscribed handler is required.
                OfferedCourseSelected(this, offeredCourseEventArgs);
            }
        }

        /// <summary>
        /// Grid view nesnesi boş ise string.empty nesnesi döndürür.
        /// aksi halde tarihi döndürür.
        /// </summary>
        /// <param name="objGrid"></param>
        /// <returns></returns>
        protected string CheckNull(object objGrid)
        {
            // Only DBNull gives an empty string. Any other value must parse as a date in the
            // current culture and is shown as its short date; a C# null is not caught here.
            if (objGrid == System.DBNull.Value)
            {
                return string.Empty;
            }
            else
            {
                return DateTime.Parse(objGrid.ToString()).ToShortDateString();
            }
        }

        /// <summary>
        /// dataguid'e karşılık gelen web url'ini bulur.
        /// </summary>
        /// <param name="dataGuid"></param>
        /// <returns></returns>
        public string GetWebUrl(string dataGuid)
        {
            string returnValue = string.Empty;

            // A null or empty value gives an empty string; anything else must be in a valid Guid
            // format, or the Guid constructor throws.
            if (!string.IsNullOrEmpty(dataGuid))
            {
                Guid dataGuidObj = new Guid(dataGuid);
                returnValue = SharepointHelper.GetWebURLFromGuid(dataGuidObj);
            }

            return returnValue;
        }
    }
}
