/*
 * A two-view user control for instructors. The first view lists the instructor's offered courses.
 * Choosing a row stores the course GUID in a hidden field, passes it to the nested
 * AssignmentGrades control and switches to the second view. Because the GUID is held only in that
 * hidden field, every later postback hands it to the child again. Cancel clears the field and
 * returns to the list.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class InstructorAssignmentGrades : System.Web.UI.UserControl
    {
        /// <summary>
        /// On postbacks, the child's WebGuid is set from the hidden field only when the field is
        /// non-empty, which is not the case before any selection or after Cancel. A non-GUID value
        /// would make the Guid constructor throw.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                SetConstants();
                BindOfferedCourses();
                this.mvInstructorAssignments.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
            }
            else if (this.hdnOfferedCourseGuid.Value != string.Empty)
                this.AssignmentGrades1.WebGuid = new Guid(this.hdnOfferedCourseGuid.Value);
        }

        private void SetConstants()
        {
            this.lblInstructorOfferedCourses.Text = Constants.INSTRUCTOR_ASSIGNMENT__SELECT_OFFERED_COURSE_TEXT;
            this.lblInstructorOfferedCourses.CssClass = Constants.CSS_CLASS__WARNING;
            this.lblInstructorOfferedCourses.Visible = true;
        }

        private void BindOfferedCourses()
        {
            // The grid is bound only for a resolved person flagged as an instructor; for anyone
            // else it is left as it was.
            Person person = SharepointHelper.CurrentPerson;

            if (person != null)
            {
                if (person.isInstructor)
                {
                    DataSet ds;
                    Instructor instructor = new Instructor();
                    instructor.Id = person.Id;
                    instructor.Load();
                    ds = instructor.GetOfferedCoursesDataSet(EOfferedCourseStatus.EngelsizUniversite);

                    this.gvInstructorAssignments.DataSource = ds;
                    this.gvInstructorAssignments.DataBind();
                }
            }
        }

        protected void gvInstructorAssignments_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == Constants.ROW_COMMAND_VALUE__SELECT_OFFERED_COURSE)
            {
                // The command argument must be a GUID string, or the constructor throws before any
                // state changes.
                Guid offeredCourseGuid = new Guid(e.CommandArgument.ToString());
                this.hdnOfferedCourseGuid.Value = e.CommandArgument.ToString();

                this.AssignmentGrades1.SetGuid(offeredCourseGuid);

                // Index 1 is the second view in the MultiView.
                this.mvInstructorAssignments.ActiveViewIndex = 1;
            }
        }

        public string ShowOnlyDate(object dateObject)
        {
            string justDate = string.Empty;

            // Only a boxed DateTime is formatted; DBNull, strings and other types give an empty
            // string. The round trip through text uses the current culture in both directions.
            if (dateObject.GetType() == typeof(DateTime))
            {
                string t = dateObject.ToString();

                justDate = Convert.ToDateTime(t).ToShortDateString();
            }

            return justDate;
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            RestartFields();
            BindOfferedCourses();
            this.mvInstructorAssignments.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
        }

        private void RestartFields()
        {
            this.hdnOfferedCourseGuid.Value = string.Empty;
        }

        public string GetWebUrl(string dataGuid)
        {
            string url = string.Empty;
            Guid guid = new Guid(dataGuid);

            url = SharepointHelper.GetWebURLFromGuid(guid);

            return url;
        }
    }
}
