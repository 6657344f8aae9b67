/*
 * Shows an organization's courses in a grid and reports which course the user picked. Assigning
 * Organization runs Course.Search for that organization's Id with an empty name and passes the
 * DataSet to Courses. Courses binds the grid and clears any selection. Page_Load shows or hides
 * columns 1 to 4 according to CourseListType, so that property has to be set before the load
 * event. Selecting a row, or issuing an edit or delete row command, loads the full Course by Id
 * and raises CourseSelected with it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BRADAVAN.RENTERO.Manager.DAL;
using BRADAVAN.RENTERO.Manager.UI.Events;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public class CourseList : System.Web.UI.UserControl
    {
        #region Fields&Properties
        public event CourseSelectedEventHandler CourseSelected;
        /// <summary>
        /// Kept so the getter returns the organization last assigned; the grid itself is filled
        /// when the value is assigned.
        /// </summary>
        private Organization m_Organization;

        private ECourseList m_CourseListType;

        protected GridView gwCourses;

        public Organization Organization
        {
            get
            { return m_Organization; }
            set
            {
                m_Organization = value;

                // Filling happens inside the setter, so every assignment goes to the data layer;
                // assigning null fails at organization.Id inside FillCourses.
                FillCourses(value);
            }
        }

        public System.Data.DataSet Courses
        {
            set
            {
                gwCourses.DataSource = value;
                gwCourses.DataBind();
                // GridView keeps its SelectedIndex across a rebind, which could mark a different
                // row of the new data, so the selection is reset after each bind.
                ClearFields();
            }
        }

        /// <summary>
        /// Read only in Page_Load, where it decides which of columns 1 to 4 are visible.
        /// </summary>
        public ECourseList CourseListType
        {
            get
            {
                return m_CourseListType;
            }
            set
            {
                m_CourseListType = value;
            }
        }

        #endregion





        #region Methods
        public void ClearFields()
        {
            this.gwCourses.SelectedIndex = Constants.GRID_VIEW__UNSELECT_INDEX;
        }
        #endregion

        #region Events

        /// <summary>
        /// Column 0 is never touched, and SelectCourse matches no branch, so in that mode every
        /// column keeps the visibility set in markup.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (CourseListType == ECourseList.EditCourse)
            {
                this.gwCourses.Columns[1].Visible = false;
                this.gwCourses.Columns[2].Visible = true;
                this.gwCourses.Columns[3].Visible = true;
                this.gwCourses.Columns[4].Visible = false;
            }
            else if (CourseListType == ECourseList.AddCourse)
            {

                this.gwCourses.Columns[1].Visible = false;
                this.gwCourses.Columns[2].Visible = false;
                this.gwCourses.Columns[3].Visible = false;
                this.gwCourses.Columns[4].Visible = true;
            }
            else if (CourseListType == ECourseList.DeleteCourse)
            {
                this.gwCourses.Columns[1].Visible = false;
                this.gwCourses.Columns[2].Visible = false;
                this.gwCourses.Columns[3].Visible = true;
                this.gwCourses.Columns[4].Visible = false;
            }
        }


        private void FillCourses(Organization organization)
        {
            System.Data.DataSet ds = Course.Search(
                new SearchCourseParameters() { OrganizationId = organization.Id, Name = string.Empty });
            
            Courses = ds;
        }

        protected virtual void OnCourseSelected(CourseEventArgs e)
        {
            if (CourseSelected != null)
            {
                CourseSelected(this, e);
            }
        }
        /// <summary>
        /// Needs the grid's DataKeyNames to include Id, because the key is read by that name and
        /// parsed as an int. CourseEventType is not set here, so handlers see that field's default
        /// value.
        /// </summary>
        protected void gwCourses_SelectedIndexChanged(object sender, EventArgs e)
        {
            Course selectedCourse = new Course();
            selectedCourse.Id = int.Parse(gwCourses.SelectedDataKey["Id"].ToString());
            selectedCourse.Load();
            CourseEventArgs eArgs = new CourseEventArgs();
            eArgs.Course = selectedCourse;
            OnCourseSelected(eArgs);
        }
        #endregion

        protected void gwCourses_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Any other command name falls through without raising CourseSelected; CommandArgument
            // must hold the course Id as an integer or Convert.ToInt32 throws.
            if (e.CommandName == Constants.ROW_COMMAND_VALUE__EDIT_COURSE || e.CommandName == Constants.ROW_COMMAND_VALUE__DELETE_COURSE)
            {
                Course selectedCourse = new Course();
                selectedCourse.Id = Convert.ToInt32(e.CommandArgument);
                selectedCourse.Load();
                CourseEventArgs eArgs = new CourseEventArgs();
                eArgs.Course = selectedCourse;

                switch (e.CommandName)
                {
                    case Constants.ROW_COMMAND_VALUE__EDIT_COURSE:
                        eArgs.CourseEventType = ECourseEventType.EditSelected;
                        break;
                    case Constants.ROW_COMMAND_VALUE__DELETE_COURSE:
                        eArgs.CourseEventType = ECourseEventType.DeleteSelected;
                        break;
                }
                OnCourseSelected(eArgs);
            }
        }

    }

    #region enum
    public enum ECourseList
    {
        SelectCourse, EditCourse, AddCourse, DeleteCourse
    }

    public enum EOfferedCourseList
    {
        SelectOfferedCourse, EditOfferedCourse, AddMemberToOfferedCourse
    }
    #endregion enum

    
}
