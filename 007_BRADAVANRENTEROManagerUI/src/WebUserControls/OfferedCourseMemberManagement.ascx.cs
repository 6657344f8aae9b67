/*
 * Walks a user through a MultiView: from an organization tree and course list, to the course's
 * offered classes, to a student or instructor page where members are searched for, added and
 * removed. Child controls report choices through events that Page_Load rewires on every request,
 * and the handlers pass each choice on and switch the active view. The chosen offered course Id
 * lives in hdnOfferedCourseId, which each add or delete reads to rebuild the course for its member
 * list. Add and delete act only when hdnStudent or hdnInstructor holds
 * Constants.POPUP__USER_SELECT_OK.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BRADAVAN.RENTERO.Manager.UI.Events;
using BRADAVAN.RENTERO.Manager.DAL;
using BRADAVAN.RENTERO.Manager.Exceptions;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class OfferedCourseMemberManagement : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Handlers added in code are not kept between requests, so they are attached again on
            // each load, before the child controls raise their postback events.
            this.OrganizationTree1.SelectedOrganizationChanged += new OrganizationSelectedEventHandler(OrganizationTree1_SelectedOrganizationChanged);
            this.CourseList1.CourseSelected += new CourseSelectedEventHandler(CourseList1_CourseSelected);
            this.OfferedCourseList1.OfferedCourseSelected += new OfferedCourseSelectedEventHandler(OfferedCourseList1_OfferedCourseSelected);
            this.StudentSelector1.SearchCompleted+=new SearchEventHandler(StudentSelector1_SearchCompleted);
            this.InstructorSelector1.SearchCompleted += new SearchEventHandler(InstructorSelector1_SearchCompleted);
            
            // Button captions are reapplied on every request, postbacks included.
            SetConstants();

            if (!IsPostBack)
            {
                // Only the first load starts at the first view and sets the list mode; after that
                // the MultiView keeps its active view across postbacks.
                this.offeredCourseMemberMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
                OfferedCourseList1.OfferedCourseListType = EOfferedCourseList.AddMemberToOfferedCourse;
            }
        }

        private void InstructorSelector1_SearchCompleted(object sender, SearchEventArgs e)
        {
            bool resultsIsOk = false;

            // HasData decides both the warning and whether btnAddInstructors shows, so the add
            // button appears only after a search that found someone.
            resultsIsOk = DataManager.HasData(e.SearchResult);

            if (!resultsIsOk)
            {
                lblOfferedCourseInstructorWarning.Text = Constants.OFFERED_COURSE_INSTRUCTOR__NO_SEARCH_RESULT_MESSAGE;
                lblOfferedCourseInstructorWarning.CssClass = Constants.CSS_CLASS__WARNING;
                lblOfferedCourseInstructorWarning.Visible = true;
            }
            else
            {
                lblOfferedCourseInstructorWarning.Text = string.Empty;
                lblOfferedCourseInstructorWarning.Visible = false;
            }

            this.btnAddInstructors.Visible = resultsIsOk;
        }

        private void StudentSelector1_SearchCompleted(object sender, SearchEventArgs e)
        {
            bool resultsIsOk = false;

            // Follows the same rule as the instructor search: no results shows the warning and
            // hides btnAddStudents.
            resultsIsOk = DataManager.HasData(e.SearchResult);

            if (!resultsIsOk)
            {
                lblOfferedCourseStudentWarning.Text = Constants.OFFERED_COURSE_STUDENT__NO_SEARCH_RESULT_MESSAGE;
                lblOfferedCourseStudentWarning.CssClass = Constants.CSS_CLASS__WARNING;
                lblOfferedCourseStudentWarning.Visible = true;
            }
            else
            {
                lblOfferedCourseStudentWarning.Text = string.Empty;
                lblOfferedCourseStudentWarning.Visible = false;
            }

            this.btnAddStudents.Visible = resultsIsOk;
        }

        private void SetConstants()
        {
            this.btnDeleteStudents.Text = Constants.BUTTON_TEXT__DELETE;
            this.btnDeleteInstructors.Text = Constants.BUTTON_TEXT__DELETE;
            this.btnAddInstructors.Text = Constants.BUTTON_TEXT__ADDSELECTED_INSTRUCTORS;
            this.btnAddStudents.Text = Constants.BUTTON_TEXT__ADDSELECTED_STUDENTS;
            this.previousCourseButton.Text = Constants.BUTTON_TEXT__BACK;
            this.btnPreviousCourse_Student.Text = Constants.BUTTON_TEXT__BACK;
            this.btnPreviousCourse_Instructor.Text = Constants.BUTTON_TEXT__BACK;
        }

        void OfferedCourseList1_OfferedCourseSelected(object sender, OfferedCourseEventArgs e)
        {
            OfferedCourse selectedOfferedCourse = new OfferedCourse();

            // Kept in a hidden field because later add and delete postbacks rebuild the offered
            // course from it; the Id goes through its string form before Load.
            this.hdnOfferedCourseId.Value = e.OfferedCourse.Id.ToString();
            selectedOfferedCourse.Id = int.Parse(this.hdnOfferedCourseId.Value);
            selectedOfferedCourse.Load();

            // Instructor choices switch to view index 3 and student choices to index 2, each after
            // giving the loaded course to that side's member list and selector. Any other event
            // type only stores the Id and loads the course.
            if (e.OfferedCourseEventType == EOfferedCourseEventType.InstructorSelected)
            {
                this.offeredCourseInstructorList.OfferedCourse = selectedOfferedCourse;
                this.InstructorSelector1.OfferedCourse = selectedOfferedCourse;
                this.offeredCourseMemberMultiView.ActiveViewIndex = 3;
            }
            else if(e.OfferedCourseEventType == EOfferedCourseEventType.StudentSelected)
            {
                this.offeredCourseStudentList.OfferedCourse = selectedOfferedCourse;
                this.StudentSelector1.OfferedCourse = selectedOfferedCourse;
                this.offeredCourseMemberMultiView.ActiveViewIndex = 2;
            }
        }

        void OrganizationTree1_SelectedOrganizationChanged(object sender, OrganizationEventArgs e)
        {
            // Changing the organization only retargets the course list; the active view stays
            // where it is.
            this.CourseList1.Organization = e.Organization;
        }

        void CourseList1_CourseSelected(object sender, CourseEventArgs e)
        {
            this.OfferedCourseList1.Course = e.Course;
            this.hdnCourseId.Value = e.Course.Id.ToString();

            // OfferedCourseList1.Course was set just above, so the row count reflects that course.
            // With no rows, a Turkish alert saying the course has no opened class is registered as
            // a startup script and the view does not change.
            if (OfferedCourseList1.offeredCourseRowCount > 0)
            {
                offeredCourseMemberMultiView.ActiveViewIndex = 1;
            }
            else
            {
                Page.ClientScript.RegisterStartupScript(typeof(OfferedCourseManagement), "closeThickBox", "alert('Seçilen ders için açılmış sınıf bulunmamaktadır.');", true);
            }
        }

        protected void btnAddStudents_Click(object sender, EventArgs e)
        {
            try
            {
                AddStudent();
            }
            catch (Exception ex)
            {
                // Any failure from AddStudent is rethrown wrapped with this control.
                throw new RENTEROException(ex, this);
            }
        }
        private void AddStudent()
        {
            // Nothing happens unless hdnStudent holds Constants.POPUP__USER_SELECT_OK, and an
            // empty hdnOfferedCourseId also skips the add without a message.
            if (this.hdnStudent.Value == Constants.POPUP__USER_SELECT_OK)
            {
                OfferedCourse offeredCourse = new OfferedCourse();

                int result = 0;

                if (!String.IsNullOrEmpty(this.hdnOfferedCourseId.Value))
                {
                    offeredCourse.Id = Int32.Parse(this.hdnOfferedCourseId.Value);

                    // A result above 0 counts as success. For example, a result of 2 clears the
                    // selector grid and shows the assigned message, while 0 leaves the selection
                    // and shows the failure message.
                    result = offeredCourse.AddStudent(this.StudentSelector1.SelectedPersonIds);

                    if (result > 0)
                    {
                        this.StudentSelector1.clearDataGridData();
                        lblOfferedCourseStudentWarning.Visible = true;
                        lblOfferedCourseStudentWarning.CssClass = Constants.CSS_CLASS__SUCCESS;
                        lblOfferedCourseStudentWarning.Text = Constants.OFFERED_COURSE_STUDENT__ASSIGNED;
                    }
                    else
                    {
                        lblOfferedCourseStudentWarning.Visible = true;
                        lblOfferedCourseStudentWarning.CssClass = Constants.CSS_CLASS__ERROR;
                        lblOfferedCourseStudentWarning.Text = Constants.OFFERED_COURSE_STUDENT__ASSIGNED_FAIL;
                    }

                    // Reassigned after either outcome; this course object has only its Id set and
                    // Load is not called on it.
                    this.offeredCourseStudentList.OfferedCourse = offeredCourse;
                }
            }
        }

        protected void btnAddInstructors_Click(object sender, EventArgs e)
        {
            try
            {
                AddInstructor();
            }
            catch (Exception ex)
            {
                throw new RENTEROException(ex, this);
            }
        }
        private void AddInstructor()
        {
            // Mirrors AddStudent, but is gated by hdnInstructor and reports on the instructor
            // label. Here too the course given to offeredCourseInstructorList has only its Id set.
            if (this.hdnInstructor.Value == Constants.POPUP__USER_SELECT_OK)
            {
                OfferedCourse offeredCourse = new OfferedCourse();

                int result = 0;

                if (!String.IsNullOrEmpty(this.hdnOfferedCourseId.Value))
                {
                    offeredCourse.Id = Int32.Parse(this.hdnOfferedCourseId.Value);

                    result = offeredCourse.AddInstructor(this.InstructorSelector1.SelectedPersonIds);

                    if (result > 0)
                    {
                        this.InstructorSelector1.clearDataGridData();
                        lblOfferedCourseInstructorWarning.Visible = true;
                        lblOfferedCourseInstructorWarning.CssClass = Constants.CSS_CLASS__SUCCESS;
                        lblOfferedCourseInstructorWarning.Text = Constants.OFFERED_COURSE_INSTRUCTOR__ASSIGNED;
                    }
                    else
                    {
                        lblOfferedCourseInstructorWarning.Visible = true;
                        lblOfferedCourseInstructorWarning.CssClass = Constants.CSS_CLASS__ERROR;
                        lblOfferedCourseInstructorWarning.Text = Constants.OFFERED_COURSE_INSTRUCTOR__ASSIGNED_FAIL;
                    }

                    this.offeredCourseInstructorList.OfferedCourse = offeredCourse;
                }
            }
        }

        protected void btnDeleteStudents_Click(object sender, EventArgs e)
        {
            if (this.hdnStudent.Value == Constants.POPUP__USER_SELECT_OK)
            {
                // An empty selection only shows a warning, so DeleteStudent runs only with at
                // least one selected person.
                if (this.offeredCourseStudentList.SelectedPersonIds.Count == 0)
                {
                    lblOfferedCourseStudentWarning.Text = Constants.OFFERED_COURSE_STUDENT__NO_STUDENT_SELECTED_MESSAGE;
                    lblOfferedCourseStudentWarning.CssClass = Constants.CSS_CLASS__WARNING;
                    lblOfferedCourseStudentWarning.Visible = true;
                }
                else
                {
                    try{
                        DeleteStudent();
                    }
                    catch(Exception ex){
                        // DeleteStudent has already set the error label before rethrowing, and the
                        // exception is wrapped again here with this control.
                        throw new RENTEROException (ex,this);
                    }
                 }
            }
        }
        private void DeleteStudent()
        {
            try
            {
                // The member list removes its own selected members; the success label is set only
                // if that call returns without throwing.
                this.offeredCourseStudentList.DeleteSelectedMembers();

                lblOfferedCourseStudentWarning.Visible = true;
                lblOfferedCourseStudentWarning.CssClass = Constants.CSS_CLASS__SUCCESS;
                lblOfferedCourseStudentWarning.Text = Constants.OFFERED_COURSE_STUDENT__REMOVED;

            }
            catch (Exception)
            {
                lblOfferedCourseStudentWarning.Visible = true;
                lblOfferedCourseStudentWarning.CssClass = Constants.CSS_CLASS__ERROR;
                lblOfferedCourseStudentWarning.Text = Constants.OFFERED_COURSE_STUDENT__REMOVED_FAIL;

                // A bare throw keeps the original stack trace, and the course reload below is
                // skipped on failure.
                throw;
            }

            OfferedCourse offeredCourse = new OfferedCourse();
            // INVALID_UNIQUE_ID_VALUE is only a starting value: with an empty hdnOfferedCourseId
            // the course is never loaded or given to the list.
            offeredCourse.Id = Constants.INVALID_UNIQUE_ID_VALUE;

            if (this.hdnOfferedCourseId.Value != String.Empty)
            {
                offeredCourse.Id = Int32.Parse(this.hdnOfferedCourseId.Value);
                // Reloaded only after a successful delete, so the list receives the course as it
                // stands after the removal.
                offeredCourse.Load();

                this.offeredCourseStudentList.OfferedCourse = offeredCourse;
            }
        }

        protected void btnDeleteInstructors_Click(object sender, EventArgs e)
        {
            if (this.hdnInstructor.Value == Constants.POPUP__USER_SELECT_OK)
            {
                // Applies the same checks as btnDeleteStudents_Click, using the instructor hidden
                // field, list and label.
                if (this.offeredCourseInstructorList.SelectedPersonIds.Count == 0)
                {
                    lblOfferedCourseInstructorWarning.Text = Constants.OFFERED_COURSE_INSTRUCTOR__NO_INSTRUCTOR_SELECTED_MESSAGE;
                    lblOfferedCourseInstructorWarning.CssClass = Constants.CSS_CLASS__WARNING;
                    lblOfferedCourseInstructorWarning.Visible = true;
                }
                else
                {
                    try
                    {
                        DeleteInstructor();
                    }
                    catch (Exception ex)
                    {
                        throw new RENTEROException(ex, this);
                    }
                }
            }
        }
        private void DeleteInstructor()
        {
            try
            {
                // Mirrors DeleteStudent: it shows success or error text on the instructor label,
                // rethrows on failure, then reloads the course into offeredCourseInstructorList.
                this.offeredCourseInstructorList.DeleteSelectedMembers();

                lblOfferedCourseInstructorWarning.Visible = true;
                lblOfferedCourseInstructorWarning.Text = Constants.OFFERED_COURSE_INSTRUCTOR__REMOVED;
                lblOfferedCourseInstructorWarning.CssClass = Constants.CSS_CLASS__SUCCESS;

            }
            catch (Exception)
            {
                lblOfferedCourseInstructorWarning.Visible = true;
                lblOfferedCourseInstructorWarning.Text = Constants.OFFERED_COURSE_INSTRUCTOR__REMOVED_FAIL;
                lblOfferedCourseInstructorWarning.CssClass = Constants.CSS_CLASS__ERROR;

                throw;
            }

            OfferedCourse offeredCourse = new OfferedCourse();
            offeredCourse.Id = Constants.INVALID_UNIQUE_ID_VALUE;

            if (this.hdnOfferedCourseId.Value != String.Empty)
            {
                offeredCourse.Id = Int32.Parse(this.hdnOfferedCourseId.Value);
                offeredCourse.Load();

                this.offeredCourseInstructorList.OfferedCourse = offeredCourse;
            }
        }

        protected void nextCourseButton_Click(object sender, EventArgs e)
        {
            // Uses the same row-count check as CourseList1_CourseSelected for the course currently
            // bound. The alert shares that script key and type, so it is registered at most once
            // per page.
            if (OfferedCourseList1.offeredCourseRowCount > 0)
            {
                offeredCourseMemberMultiView.ActiveViewIndex = 1;
            }
            else 
            {
                Page.ClientScript.RegisterStartupScript(typeof(OfferedCourseManagement), "closeThickBox", "alert('Seçilen ders için açılmış sınıf bulunmamaktadır.');", true);
            }
        }

        protected void previousOfferedCourseButton_Click(object sender, EventArgs e)
        {
            // Goes back to the first view; the chosen course and the hidden fields are left as
            // they are.
            this.offeredCourseMemberMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
        }

        protected void btnPreviousOfferedCourse_Click(object sender, EventArgs e)
        {
            // Returns to the offered class list and resets both member pages, so a later visit
            // starts without old search results, messages or add buttons.
            this.offeredCourseMemberMultiView.ActiveViewIndex = 1;
            this.StudentSelector1.clearDataGridData();
            this.InstructorSelector1.clearDataGridData();

            this.lblOfferedCourseInstructorWarning.Visible = false;
            this.lblOfferedCourseInstructorWarning.Text = string.Empty;

            this.lblOfferedCourseStudentWarning.Visible = false;
            this.lblOfferedCourseStudentWarning.Text = string.Empty;

            // These stay hidden until a new search with results shows them again.
            this.btnAddInstructors.Visible = false;
            this.btnAddStudents.Visible = false;
        }
    }
}
