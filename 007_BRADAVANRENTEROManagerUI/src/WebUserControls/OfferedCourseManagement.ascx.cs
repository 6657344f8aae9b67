/*
 * Drives a MultiView screen for managing offered courses. Picking an organization feeds
 * CourseList1, picking a course lists its offered courses, and edit or new opens the form view.
 * The hidden fields hdnCourseId and hdnOfferedCourseId carry the current course and offered course
 * across postbacks. The OfferedCourse getter rebuilds an object from those fields and the form,
 * and its setter copies an object into the form. Saving inserts when hdnOfferedCourseId is empty,
 * then names the record, creates its web and stores the returned Guid with a second update.
 * Otherwise saving updates the existing record.
 */
#region using

using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mail;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BRADAVAN.RENTERO.Manager.DAL;
using BRADAVAN.RENTERO.Manager.UI.Classes;
using BRADAVAN.RENTERO.Manager.UI.Events;
using BRADAVAN.RENTERO.Manager.Exceptions;

#endregion

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public class OfferedCourseManagement : System.Web.UI.UserControl
    {
        #region Fields
        /// <summary>
        /// Switched by index: 1 after a course is picked, a save or a delete, 2 to open the form,
        /// and MULTI_VIEW__FIRST_VIEW_INDEX on the first load and on back.
        /// </summary>
        protected MultiView offeredCourseMultiView;
        protected View courseListView;
        protected OrganizationTree OrganizationTree1;
        protected CourseList CourseList1;
        /// <summary>
        /// Holds the chosen course id across postbacks. New, save and delete parse it, so they
        /// throw if no course was picked.
        /// </summary>
        protected HiddenField hdnCourseId;
        protected View offeredCourseListView;
        protected Label lblOfferedCourseWarning;
        protected OfferedCourseList OfferedCourseList1;
        /// <summary>
        /// Empty means the form is for a new offered course. An id here makes btnSave update that
        /// record and makes the OfferedCourse getter reload it first.
        /// </summary>
        protected HiddenField hdnOfferedCourseId;
        protected HiddenField hdnCourseList;
        protected Button btnPreviousCourse;
        protected Button btnNew;
        protected View offeredCourseFormView;
        protected Panel pnlOfferedCourseInfo;
        protected Label lblOfferedCourseFormWarning;
        protected Label lblCourseName;
        protected TextBox txtCourseName;
        protected Panel pnlWebUrl;
        protected Label lblOfferedName;
        protected TextBox txtOfferedName;
        protected Label lblDescription;
        protected Microsoft.SharePoint.WebControls.InputFormTextBox txtDescription;
        protected Label lblStartDate;
        protected TextBox txtStartDate;
        protected Label lblEndDate;
        protected TextBox txtEndDate;
        protected Label lblActive;
        protected RadioButton rbActive;
        protected RadioButton rbNotActive;
        /// <summary>
        /// btnSave_Click acts only when this equals POPUP__USER_SELECT_OK; any other value makes
        /// the click do nothing.
        /// </summary>
        protected HiddenField hdnCoursePopup;
        protected Button btnSave;
        protected Button btnCancel;

        /// <summary>
        /// Per-instance cache. A postback builds a new control, so this starts null and the getter
        /// creates a fresh object.
        /// </summary>
        OfferedCourse m_OfferedCourse = null;
        #endregion

        #region Page's Events

        protected void Page_Load(object sender, EventArgs e)
        {
            // Texts are assigned on every request, postbacks included.
            SetConstants();

            // Handlers are attached on every load, because subscriptions do not survive between
            // requests. Without them, postback events from the child controls would not reach this
            // control.
            OfferedCourseList1.OfferedCourseSelected += new OfferedCourseSelectedEventHandler(OfferedCourseList1_OfferedCourseSelected);
            CourseList1.CourseSelected += new CourseSelectedEventHandler(CourseList1_CourseSelected);
            OrganizationTree1.SelectedOrganizationChanged += new OrganizationSelectedEventHandler(OrganizationTree1_SelectedOrganizationChanged);

            // List mode and the first view are set only on the first request; later, the MultiView
            // keeps its active index itself.
            if (!IsPostBack)
            {
                this.OfferedCourseList1.OfferedCourseListType = EOfferedCourseList.EditOfferedCourse;
                this.offeredCourseMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
            }

        } 
        #endregion

        #region Events

        #region Offered Course Selected Event

        /// <summary>
        /// Handles the OfferedCourseSelected event of the OfferedCourseList1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="BRADAVAN.RENTERO.Manager.UI.Events.OfferedCourseEventArgs"/> instance containing the event data.</param>
        void OfferedCourseList1_OfferedCourseSelected(object sender, OfferedCourseEventArgs e)
        {
            // The panel is shown and both warnings hidden before the event type is checked, so a
            // delete also leaves pnlOfferedCourseInfo visible.
            ShowHideOfferedCourseInformation(true);
            this.lblOfferedCourseWarning.Visible = false;
            this.lblOfferedCourseFormWarning.Visible = false;
            try
            {
                //If edit offered course selected
                if (e.OfferedCourseEventType == EOfferedCourseEventType.EditSelected)
                {
                    // The setter fills the form and hdnOfferedCourseId from the chosen record
                    // before view 2 shows the form.
                    this.OfferedCourse = e.OfferedCourse;
                    this.offeredCourseMultiView.ActiveViewIndex = 2;
                }

                //Else delete offered course selected
                else if (e.OfferedCourseEventType == EOfferedCourseEventType.DeleteSelected)
                {
                    // The delete result is reported through lblOfferedCourseWarning rather than by
                    // an exception.
                    DeleteOfferedCourse(e);

                }

            }
            catch (Exception ex)
            {
                // Any failure, such as a failed load, is wrapped with this control in a
                // RENTEROException and rethrown.
                throw new RENTEROException(ex, this);
            }
        }
        #endregion
        #endregion

        #region Methods
        /// <summary>
        /// Deletes the offered course.
        /// </summary>
        /// <param name="e">The OfferedCourseEventArgs that includes offered course to be deleted</param>
        private void DeleteOfferedCourse(OfferedCourseEventArgs e)
        {
            bool isDeleted = false;
            OfferedCourse offeredCourse = e.OfferedCourse;
            // Delete reports success as a bool. True rebuilds the list and shows view 1; false
            // only sets the error message and leaves the view unchanged.
            isDeleted = offeredCourse.Delete();

            if (isDeleted)
            {
                lblOfferedCourseWarning.Visible = true;
                lblOfferedCourseWarning.CssClass = Constants.CSS_CLASS__SUCCESS;
                lblOfferedCourseWarning.Text = Constants.MESSAGE__FEEDBACK_DELETE;
                // Reloading the course refreshes OfferedCourseList1 so the deleted row is gone.
                // This throws if hdnCourseId is empty.
                ShowOfferedCourses(Convert.ToInt32(hdnCourseId.Value));
                offeredCourseMultiView.ActiveViewIndex = 1;
            }
            else
            {
                lblOfferedCourseWarning.Visible = true;
                lblOfferedCourseWarning.CssClass = Constants.CSS_CLASS__ERROR;
                lblOfferedCourseWarning.Text = Constants.MESSAGE__FEEDBACK_FAIL;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the offered course.
        /// </summary>
        /// <value>The offered course.</value>
        public OfferedCourse OfferedCourse
        {
            // Every read rebuilds the object from request state: the cached or new instance,
            // reloaded when hdnOfferedCourseId is set, then overwritten with form values. A read
            // can therefore hit the database, and it throws if txtStartDate is not a date.
            get
            {

                if (m_OfferedCourse == null)
                {
                    m_OfferedCourse = new OfferedCourse();
                }

                if (!string.IsNullOrEmpty(hdnOfferedCourseId.Value))
                {
                    m_OfferedCourse.Id = int.Parse(hdnOfferedCourseId.Value);
                    // Load runs before the form values are copied, so the user's edits replace the
                    // stored description, dates, name and status.
                    m_OfferedCourse.Load();
                }

                //Get selected course id
                if (!string.IsNullOrEmpty(hdnCourseId.Value))
                {
                    m_OfferedCourse.CourseId = int.Parse(hdnCourseId.Value);
                }

                m_OfferedCourse.Description = this.txtDescription.Text;
                // Parse uses the current culture, the same culture ToShortDateString uses in
                // FillOfferedCourse, so a round trip matches; an empty start date throws here.
                m_OfferedCourse.StartDate = DateTime.Parse(txtStartDate.Text);
                if (!string.IsNullOrEmpty(this.txtEndDate.Text))
                {
                    m_OfferedCourse.EndDate = DateTime.Parse(this.txtEndDate.Text);
                }
                else
                {
                    // An empty end date becomes DateTime.MaxValue, which FillOfferedCourse turns
                    // back into an empty box.
                    m_OfferedCourse.EndDate = DateTime.MaxValue;
                }

                // The name is taken from the text box only when Id is positive; SaveOfferedCourse
                // assigns a generated name after inserting.
                if (m_OfferedCourse.Id > 0)
                {
                    m_OfferedCourse.OfferedName = this.txtOfferedName.Text;
                }



                // If neither radio button is checked, IsActive keeps its current value, such as
                // the one just loaded.
                if (rbActive.Checked)
                {
                    m_OfferedCourse.IsActive = Constants.VALUE__OFFEREDCOURSE_ACTIVE_YES;
                }

                if (rbNotActive.Checked)
                {
                    m_OfferedCourse.IsActive = Constants.VALUE__OFFEREDCOURSE_ACTIVE_NO;
                }



                return m_OfferedCourse;
            }
            // Stores the instance and pushes its values into the form, including
            // hdnOfferedCourseId, so the next read reloads that record.
            set
            {
                m_OfferedCourse = value;
                FillOfferedCourse(value);

            }
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Generates the name of the offered.
        /// </summary>
        /// <param name="offeredCourse">The offered course.</param>
        /// <returns>
        /// The string
        /// </returns>
        private string GenerateOfferedName(OfferedCourse offeredCourse)
        {
            // Uses offeredCourse.Id as it stands, so SaveOfferedCourse calls this only after Save
            // has returned a positive id.
            string offeredName = string.Empty;
            string courseCode = string.Empty;
            string startYear = string.Empty;
            string startMonth = string.Empty;
            string offereCourseId = string.Empty;


            courseCode = offeredCourse.Course.Id.ToString();
            offereCourseId = offeredCourse.Id.ToString();
            startYear = offeredCourse.StartDate.Year.ToString();
            // Padded to two digits, so March gives "03".
            startMonth = offeredCourse.StartDate.Month.ToString("00");

            // Parts are joined with no separator; for example, course 12, start March 2024 and id
            // 7 give "12" + "2024" + "03" + "7" = "122024037".
            offeredName = string.Format("{0}{1}{2}{3}", courseCode, startYear, startMonth, offereCourseId);

            return offeredName;
        }

        /// <summary>
        /// Fills the offered course.
        /// </summary>
        /// <param name="offeredCourse">The offered course.</param>
        private void FillOfferedCourse(OfferedCourse offeredCourse)
        {
            // The course name comes from a separate load of CourseId.
            FillCourseInfoForOfferedCourse(offeredCourse.CourseId);

            // Writing the id here is what later routes btnSave to UpdateOfferedCourse instead of
            // SaveOfferedCourse.
            hdnOfferedCourseId.Value = offeredCourse.Id.ToString();

            txtDescription.Text = offeredCourse.Description;
            txtStartDate.Text = offeredCourse.StartDate.ToShortDateString();
            // DateTime.MaxValue marks "no end date" and is shown as an empty box.
            if (offeredCourse.EndDate == DateTime.MaxValue)
            {
                txtEndDate.Text = string.Empty;
            }
            else
            {
                txtEndDate.Text = offeredCourse.EndDate.ToShortDateString();
            }

            txtOfferedName.Text = offeredCourse.OfferedName;
            // Shown for existing records; ClearFields hides it for new ones.
            pnlWebUrl.Visible = true;

            // Each radio button is set by an exact match, so an IsActive equal to neither constant
            // leaves both unchecked.
            rbActive.Checked = offeredCourse.IsActive == Constants.VALUE__OFFEREDCOURSE_ACTIVE_YES;
            rbNotActive.Checked = offeredCourse.IsActive == Constants.VALUE__OFFEREDCOURSE_ACTIVE_NO;


        }

        /// <summary>
        /// Fills the course info for offered course.
        /// </summary>
        /// <param name="courseId">The course id.</param>
        private void FillCourseInfoForOfferedCourse(int courseId)
        {
            // Loaded only to show the course name.
            Course course = new Course();
            course.Id = courseId;
            course.Load();

            txtCourseName.Text = course.Name;
        }
        #endregion

        #region Controls Events

        #region Course List Control Events

        protected void CourseList1_CourseSelected(object sender, CourseEventArgs e)
        {
            // The id is stored before anything else, so later new, save and delete postbacks can
            // reuse it.
            hdnCourseId.Value = e.Course.Id.ToString();
            ShowOfferedCourses(e.Course.Id);
            ShowHideOfferedCourseInformation(false);
            ShowHideOfferedCourseList(true);
            lblOfferedCourseWarning.Visible = false;
            this.offeredCourseMultiView.ActiveViewIndex = 1;
        }

        /// <summary>
        /// Shows the courses.
        /// </summary>
        /// <param name="courseId">The course id.</param>
        /// <exception cref="RENTEROException">If course can not be loaded.</exception>
        private void ShowOfferedCourses(int courseId)
        {
            // A failed load is wrapped in a RENTEROException and rethrown.
            try
            {
                Course course = new Course();
                course.Id = courseId;
                course.Load();
                // Assigning Course tells OfferedCourseList1 which course's offered courses to
                // list.
                OfferedCourseList1.Course = course;
            }
            catch (Exception ex)
            {

                throw new RENTEROException(ex, this);
            }
        }

        /// <summary>
        /// Sets the constants.
        /// </summary>
        private void SetConstants()
        {
            btnNew.Text = Constants.BUTTON_TEXT__OFFEREDCOURSE_NEW;
            btnSave.Text = Constants.BUTTON_TEXT__SAVE;
            rbActive.Text = Constants.TEXT__OFFEREDCOURSE_ACTIVE;
            rbNotActive.Text = Constants.TEXT__OFFEREDCOURSE_NOT_ACTIVE;
            lblOfferedName.Text = Constants.TEXT__OFFEREDCOURSE_OFFEREDNAME;
            lblActive.Text = Constants.TEXT__OFFEREDCOURSE_STATUS;
            lblCourseName.Text = Constants.TEXT__COURSE_NAME;
            lblDescription.Text = Constants.TEXT__OFFEREDCOURSE_DESCRIPTION;
            lblStartDate.Text = Constants.TEXT__OFFEREDCOURSE_STARTDATE;
            lblEndDate.Text = Constants.TEXT__OFFEREDCOURSE_ENDDATE;


            btnPreviousCourse.Text = Constants.BUTTON_TEXT__BACK;
            btnCancel.Text = Constants.BUTTON_TEXT__CANCEL;

        }

        #endregion

        #region Organization Tree Events


        /// <summary>
        /// Handles the SelectedOrganizationChanged event of the OrganizationTree1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="BRADAVAN.RENTERO.Manager.UI.Events.OrganizationEventArgs"/> instance containing the event data.</param>
        protected void OrganizationTree1_SelectedOrganizationChanged(object sender, OrganizationEventArgs e)
        {
            #region Init
            // Hands the organization to CourseList1, hides the form panel and the offered list,
            // and shows the new button; the active view is not changed.
            CourseList1.Organization = e.Organization;

            ShowHideOfferedCourseInformation(false);
            ShowHideNewOfferedCourseButton(true);
            ShowHideOfferedCourseList(false);
            #endregion
        }


        #endregion

        #region Helper Methods
        /// <summary>
        /// Shows the hide offered course information.
        /// </summary>
        /// <param name="showOfferedCourseInformation">if set to <c>true</c> [show offered course information].</param>
        private void ShowHideOfferedCourseInformation(bool showOfferedCourseInformation)
        {
            pnlOfferedCourseInfo.Visible = showOfferedCourseInformation;
        }

        /// <summary>
        /// Shows the hide new offered course button.
        /// </summary>
        /// <param name="showNewOfferedCourseButton">if set to <c>true</c> [show new offered course button].</param>
        private void ShowHideNewOfferedCourseButton(bool showNewOfferedCourseButton)
        {
            btnNew.Visible = showNewOfferedCourseButton;
        }

        /// <summary>
        /// Shows the hide offered course list.
        /// </summary>
        /// <param name="showOfferedCourseList">if set to <c>true</c> [show offered course list].</param>
        private void ShowHideOfferedCourseList(bool showOfferedCourseList)
        {
            OfferedCourseList1.Visible = showOfferedCourseList;
        }

        #endregion

        #endregion

        #region Buttons Events
        #region New Button Event

        /// <summary>
        /// Handles the Click event of the btnNew control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // Emptying hdnOfferedCourseId here routes the next save to SaveOfferedCourse.
            ClearFields();
            pnlOfferedCourseInfo.Visible = true;


            // Needs a course picked first; an empty hdnCourseId makes int.Parse throw.
            FillCourseInfoForOfferedCourse(int.Parse(hdnCourseId.Value));

            offeredCourseMultiView.ActiveViewIndex = 2;

        }

        /// <summary>
        /// Clears the fields.
        /// </summary>
        private void ClearFields()
        {
            // txtOfferedName is not cleared; for a new record the getter ignores it because Id is
            // not positive.
            hdnOfferedCourseId.Value = string.Empty;
            txtDescription.Text = string.Empty;
            txtEndDate.Text = string.Empty;
            txtStartDate.Text = string.Empty;
            // A new offered course defaults to active.
            rbActive.Checked = true;
            rbNotActive.Checked = false;

            pnlWebUrl.Visible = false;
        }
        #endregion

        #region SAVE Button Events
        /// <summary>
        /// Handles the Click event of the btnSave control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            //if popup returns
            if (hdnCoursePopup.Value == Constants.POPUP__USER_SELECT_OK)
            {
                // Only the course name and start date are checked for content, not date format; a
                // bad date throws in the getter and is wrapped at the catch below.
                if (!ValidateFields())
                {
                    lblOfferedCourseFormWarning.Text = Constants.OFFERED_COURSE__INSUFFICIENT_VALUE_STRING;
                    lblOfferedCourseFormWarning.CssClass = Constants.CSS_CLASS__WARNING;
                    lblOfferedCourseFormWarning.Visible = true;


                }
                else
                {
                    try
                    {
                        // The empty or filled hidden id chooses between update and insert.
                        if (hdnOfferedCourseId.Value != string.Empty)
                        {
                            UpdateOfferedCourse();
                        }
                        else
                        {
                            SaveOfferedCourse();
                        }

                        // Shows the message written by the save or update before switching to the
                        // list view.
                        lblOfferedCourseWarning.Visible = true;
                        ShowOfferedCourses(int.Parse(hdnCourseId.Value));

                        offeredCourseMultiView.ActiveViewIndex = 1;

                    }
                    catch (Exception ex)
                    {
                        // Wraps any failure, including parse errors from the getter, in a
                        // RENTEROException.
                        throw new RENTEROException(ex, this);
                    }
                }
            }

        }
        /// <summary>
        /// Saves the offered course to database
        /// </summary>
        private void SaveOfferedCourse()
        {
            // Replaced by Save's return; only a positive value counts as success.
            int offeredCourseId = Constants.UNSUCCESSFUL_OPERATION_VALUE;
            OfferedCourse offeredCourse;

            // Reading the property builds the object from the form; with hdnOfferedCourseId empty,
            // nothing is loaded.
            offeredCourse = this.OfferedCourse;

            // The record is inserted before its generated name and web exist.
            offeredCourseId = offeredCourse.Save();

            //if operation successful
            if (offeredCourseId > 0)
            {
                bool isSuccess = false;

                String offeredName = String.Empty;
                String userSitePath = String.Empty;
                string courseName = string.Empty;
                string templateUrl = string.Empty;
                string webUrl = string.Empty;
                Guid spWebGuid = Guid.Empty;

                //Generate a unique name for offered course
                offeredName = GenerateOfferedName(offeredCourse);
                // The name is set in memory here and reaches storage only through the Update
                // below.
                offeredCourse.OfferedName = offeredName;



                #region Create SPWeb and SPWebGuid for Offered Course Portlet Site
                // The web URL is the course's URL plus the generated name, for example
                // ".../courseweb" + "/" + "122024037".
                offeredCourse.WebUrl = offeredCourse.Course.WebUrl + "/" + offeredCourse.OfferedName;
                // Returns the new web's Guid; Guid.Empty is treated as failure.
                spWebGuid = offeredCourse.UpdateForWeb();

                if(spWebGuid==Guid.Empty)
                {
                    lblOfferedCourseWarning.Text = Constants.SAVE_UNSUCCESSFUL_MESSAGE;
                    lblOfferedCourseWarning.CssClass = Constants.CSS_CLASS__ERROR;
                    // Returning here skips the Update and leaves pnlOfferedCourseInfo visible, so
                    // the name, URL and Guid are not written by this method.
                    return;
                }
                
                offeredCourse.SPWebGuid = spWebGuid;
                // A second write stores the name, web URL and Guid on the already inserted record.
                isSuccess = offeredCourse.Update();
                
                lblOfferedCourseWarning.Text = isSuccess ? Constants.SAVE_SUCCESSFUL_MESSAGE : Constants.SAVE_UNSUCCESSFUL_MESSAGE;
                lblOfferedCourseWarning.CssClass = isSuccess ? Constants.CSS_CLASS__SUCCESS : Constants.CSS_CLASS__ERROR;

                #endregion

            }
            else
            {
                lblOfferedCourseWarning.Text = Constants.SAVE_UNSUCCESSFUL_MESSAGE;
                lblOfferedCourseWarning.CssClass = Constants.CSS_CLASS__ERROR;
            }

            // Hides the form on both the success and failure paths reached here.
            pnlOfferedCourseInfo.Visible = false;


        }


        /// <summary>
        /// Updates the offered course.
        /// </summary>
        private void UpdateOfferedCourse()
        {
            OfferedCourse offeredCourse;
            bool isSuccess = false;
            // The getter reloads the stored record and then overwrites it with the form values.
            offeredCourse = this.OfferedCourse;

            // The edited record is written back, and the returned bool picks the message and its
            // CSS class.
            isSuccess = offeredCourse.Update();
            
            lblOfferedCourseWarning.Text = isSuccess ? Constants.SAVE_SUCCESSFUL_MESSAGE : Constants.SAVE_UNSUCCESSFUL_MESSAGE;
            lblOfferedCourseWarning.CssClass = isSuccess ? Constants.CSS_CLASS__SUCCESS : Constants.CSS_CLASS__ERROR;

            // The form is hidden whatever the result.
            pnlOfferedCourseInfo.Visible = false;

        }
        /// <summary>
        /// Handles the Click event of the btnPreviousCourse control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void btnPreviousCourse_Click(object sender, EventArgs e)
        {
            // Back to the first view; hidden fields and form values are kept.
            this.offeredCourseMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
        }

        /// <summary>
        /// Handles the Click event of the btnCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Returns to the offered course list without saving; form values stay in the controls.
            this.offeredCourseMultiView.ActiveViewIndex = 1;
            this.lblOfferedCourseFormWarning.Text = string.Empty;
            lblOfferedCourseFormWarning.Visible = false;
        }
        #endregion

        #endregion

        #region Validation Events


        #region Validation Events
        /// <summary>
        /// Validate the controls on the page 
        /// </summary>
        /// <returns></returns>
        private bool ValidateFields()
        {
            // &= evaluates every check even after one fails, so each text box is validated and can
            // be marked.
            bool result = true;
            result &= FormValidator.ValidateTextBox(this.txtCourseName);
            result &= FormValidator.ValidateTextBox(this.txtStartDate);
            return result;
        }
        #endregion 
        #endregion
    }
}
