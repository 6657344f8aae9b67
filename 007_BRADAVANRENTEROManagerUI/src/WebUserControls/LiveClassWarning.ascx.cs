/*
 * Shows a two-view panel: the first lists upcoming live classes and the current person's live
 * class requests, and the second is a form to add or edit a request. SetFirstPage gathers what the
 * first view needs into public fields and labels. Those fields are not kept between requests, so
 * every handler that returns to the list view calls it again. Saving either adds a new request
 * item to the live class calendar or edits an existing one, depending on whether
 * hdnLiveClassRequest holds a list item id. FillLiveClassRequestForm sets that id and
 * RestartLiveClassForm clears it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BRADAVAN.RENTERO.Manager.DAL;
using BRADAVAN.RENTERO.Manager.UI.Classes;
using System.Collections.Generic;
using Microsoft.SharePoint;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class LiveClassWarning : System.Web.UI.UserControl
    {
        /// <summary>
        /// Filled by SetNextLiveClasses with items up to the day limit; it stays null until that
        /// runs.
        /// </summary>
        public List<LiveClassCalendarItem> calendarItems;
        public string courseName;
        /// <summary>
        /// Stays false unless there is a current person and a current offered course, and
        /// CheckMember reports student membership.
        /// </summary>
        public bool isStudentInOfferedCourse;
        public bool isInLiveClassListPage;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {

                SetFirstPage();
                mvLiveClassWarning.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
            }
        }

        /// <summary>
        /// SetNextLiveClasses must run before SetCalendarItemWarning, which reads calendarItems to
        /// decide whether to show the empty-list message.
        /// </summary>
        private void SetFirstPage()
        {
            SetNextLiveClasses();
            SetLiveClassRequests();
            SetCalendarItemWarning();
            SetCourseName();
            SetIsStudentValue();
            SetIsInLiveClassPage();
        }

        /// <summary>
        /// Takes the text after the last '/' in the request path and compares it with the page
        /// constant; for example, "/sites/a/Pages/x.aspx" gives "x.aspx". A path with no '/' yields
        /// index -1, so Substring(0) compares the whole path. Any exception leaves the flag false.
        /// </summary>
        private void SetIsInLiveClassPage()
        {
            try
            {
                int i;
                string compare = string.Empty;
                compare = Request.Path;
                i = compare.LastIndexOf('/');
                string pageName = compare.Substring(i + 1);
                if (pageName == Constants.MENU_LINK__LIVE_CLASS_WARNING_PAGE)
                {
                    isInLiveClassListPage = true;
                }
                else
                {
                    isInLiveClassListPage = false;
                }
            }
            catch (Exception)
            {
                isInLiveClassListPage = false;
            }
        }

        private void SetNextLiveClasses()
        {
            DateTime endDate;
            SPWeb web = SharepointHelper.CurrentWeb;
            // The upper bound is now plus the configured number of days; the same constant appears
            // in the empty-list message.
            endDate = DateTime.Now.AddDays(Constants.LIVECALENDAR___NEXT_LIVE_CLASS_DAY_LIMIT);

            calendarItems = SharepointHelper.GetNextLiveClasses(web, endDate);
        }

        private void SetLiveClassRequests()
        {
            DataTable dtLiveClassRequests;
            SPWeb web = SharepointHelper.CurrentWeb;
            Person currentPerson = SharepointHelper.CurrentPerson;
            // Without a current person, neither the request grid nor its warning label is touched.
            if (currentPerson != null)
            {
                dtLiveClassRequests = SharepointHelper.GetLiveClassRequestItems(web, currentPerson);

                bool hasData = false;
                hasData = DataManager.HasData(dtLiveClassRequests);

                if (!hasData)
                {
                    lblLiveClassRequestListWarning.Text = Constants.COURSE_LIVE_CLASS__NO_LIVE_CLASS_REQUEST_FOUND;
                    lblLiveClassRequestListWarning.CssClass = Constants.CSS_CLASS__WARNING;
                    lblLiveClassRequestListWarning.Visible = true;
                }
                // The grid is bound even when there is no data, so its rows always reflect the
                // latest query.
                gvLiveClassRequest.DataSource = dtLiveClassRequests;
                gvLiveClassRequest.DataBind();
            }
        }

        private void SetCalendarItemWarning()
        {
            // A null list shows no warning; only an empty one does.
            if (calendarItems != null)
            {
                if (calendarItems.Count == 0)
                {
                    string message = string.Empty;
                    // The day count is put in front of the message text; with a limit of 7, the
                    // label reads "7" followed by the constant.
                    message = Constants.LIVECALENDAR___NEXT_LIVE_CLASS_DAY_LIMIT.ToString() + Constants.LIVE_CLASS__NO_LIVE_CLASS_FOUND;

                    lblLiveClassListWarning.Text = message;
                    lblLiveClassListWarning.CssClass = Constants.CSS_CLASS__WARNING;
                    lblLiveClassListWarning.Visible = true;
                }
            }
        }

        private void SetIsStudentValue()
        {
            Person currentPerson = SharepointHelper.CurrentPerson;
            if (currentPerson != null)
            {
                OfferedCourse offeredCourse = SharepointHelper.CurrentOfferedCourse;
                if (offeredCourse != null)
                {
                    isStudentInOfferedCourse = OfferedCourseManager.CheckMember(currentPerson.Id, offeredCourse.Id, EPerson.Student);
                }
            }
        }

        private void SetCourseName()
        {
            Course course = SharepointHelper.CurrentCourse;
            if (course != null)
            {
                courseName = course.Name;
            }
        }

        /// <summary>
        /// All four lists are cleared before refilling, so repeated calls do not duplicate items.
        /// Hours run from 0 up to CALENDAR_TIME__MAX_HOUR minus one, as two-digit text such as
        /// "07".
        /// </summary>
        private void BindDropDownDatas()
        {
            ddlStartHour.Items.Clear();
            ddlStartMinute.Items.Clear();
            ddlDueHour.Items.Clear();
            ddlDueMinute.Items.Clear();

            int totalMin = 0;
            for (int i = 0; i < Constants.CALENDAR_TIME__MAX_HOUR; i++)
            {
                ddlStartHour.Items.Add(i.ToString("00"));
                ddlDueHour.Items.Add(i.ToString("00"));
            }
            // Produces twelve minute entries, each the loop index times the interval; with an
            // interval of 5 they would run from "00" to "55".
            totalMin = 12;
            for (int i = 0; i < totalMin; i++)
            {
                int min = i * Constants.CALENDAR_TIME__MINUTE_INTERVAL;
                ddlStartMinute.Items.Add(min.ToString("00"));
                ddlDueMinute.Items.Add(min.ToString("00"));
            }

            ddlStartHour.SelectedIndex = 0;
            ddlDueHour.SelectedIndex = 0;
            ddlStartMinute.SelectedIndex = 0;
            ddlDueMinute.SelectedIndex = 0;
        }

        /// <summary>
        /// Clearing hdnLiveClassRequest makes the next save create a new item instead of editing
        /// one; the dropdowns are reset separately by BindDropDownDatas.
        /// </summary>
        private void RestartLiveClassForm()
        {
            txtTitle.Text = string.Empty;
            txtStart.Text = string.Empty;
            txtDue.Text = string.Empty;
            txtDescription.Text = string.Empty;
            hdnLiveClassRequest.Value = string.Empty;
        }
        protected void btnAddLiveClassRequest_Click(object sender, EventArgs e)
        {
            // The dropdowns are rebuilt and the form emptied before switching to the form view at
            // index 1.
            BindDropDownDatas();
            RestartLiveClassForm();
            mvLiveClassWarning.ActiveViewIndex = 1;
        }

        protected void btnCancelLiveClassForm_Click(object sender, EventArgs e)
        {
            // Reloads the list view data, because the fields filled on an earlier request are
            // gone.
            SetFirstPage();
            mvLiveClassWarning.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
        }

        protected void btnSaveLiveClass_Click(object sender, EventArgs e)
        {
            // On failure the form view stays active, so the user can correct the highlighted
            // boxes.
            if (!ValidateFields())
            {
                lblLiveClassRequestFormWarning.Text = Constants.LIVECALENDAR___INSUFFICIENT_VALUE_STRING;
                lblLiveClassRequestFormWarning.CssClass = Constants.CSS_CLASS__WARNING;
                lblLiveClassRequestFormWarning.Visible = true;
            }
            else
            {
                string message;
                LiveClassCalendarItem calendarItem;
                // An empty hidden field means a new request; otherwise it holds the item id
                // written by FillLiveClassRequestForm.
                if (string.IsNullOrEmpty(hdnLiveClassRequest.Value))
                {
                    calendarItem= ConstructCalendarItem();
                    SharepointHelper.AddRequestItemToLiveClassCalendar(SharepointHelper.CurrentWeb, calendarItem);
                    message = Constants.MESSAGE__FEEDBACK_SAVE;
                }
                else
                {
                    calendarItem = ConstructCalendarItem();
                    // The id is assigned after construction, because ConstructCalendarItem never
                    // sets one.
                    calendarItem.id = Convert.ToInt32(hdnLiveClassRequest.Value);
                    SharepointHelper.EditItemFromLiveClassCalendar(SharepointHelper.CurrentWeb, calendarItem);

                    message = Constants.SAVE_SUCCESSFUL_MESSAGE;
                }
                lblLiveClassRequestListWarning.Text = message;
                lblLiveClassRequestListWarning.CssClass = Constants.CSS_CLASS__SUCCESS;
                lblLiveClassRequestListWarning.Visible = true;
                SetFirstPage();
                mvLiveClassWarning.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
            }
        }

        private bool ValidateFields()
        {
            // &= does not short-circuit, so every box is validated and highlighted even after an
            // earlier one fails.
            bool isValid = true;
            isValid &= FormValidator.ValidateTextBox(txtTitle);
            isValid &= FormValidator.ValidateTextBox(txtStart);
            isValid &= FormValidator.ValidateTextBox(txtDue);
            isValid &= FormValidator.ValidateTextBox(txtDescription);
            return isValid;
        }

        /// <summary>
        /// The date text boxes give the day, and the hour and minute dropdowns are added to it: a
        /// start date parsed at midnight plus "14" and "30" yields 14:30 that day. DateTime.Parse
        /// throws on text it cannot read. The item is always marked as a request, not as a live
        /// class.
        /// </summary>
        private LiveClassCalendarItem ConstructCalendarItem()
        {
            Person currentPerson;
            int startHour, startMin, dueHour, dueMin;
            LiveClassCalendarItem newCalendarItem = new LiveClassCalendarItem();
            startHour = Convert.ToInt32(ddlStartHour.SelectedValue);
            startMin = Convert.ToInt32(ddlStartMinute.SelectedValue);
            dueHour = Convert.ToInt32(ddlDueHour.SelectedValue);
            dueMin = Convert.ToInt32(ddlDueMinute.SelectedValue);

            newCalendarItem.title = txtTitle.Text;
            newCalendarItem.description = txtDescription.Text;
            newCalendarItem.EventDate = DateTime.Parse(txtStart.Text);
            newCalendarItem.EndDate = DateTime.Parse(txtDue.Text);
            newCalendarItem.EventDate = newCalendarItem.EventDate.AddHours(startHour);
            newCalendarItem.EventDate = newCalendarItem.EventDate.AddMinutes(startMin);
            newCalendarItem.EndDate = newCalendarItem.EndDate.AddHours(dueHour);
            newCalendarItem.EndDate = newCalendarItem.EndDate.AddMinutes(dueMin);
            newCalendarItem.isLiveClass = false;
            newCalendarItem.isRequest = true;
            currentPerson = SharepointHelper.CurrentPerson;
            if (currentPerson != null)
            {
                newCalendarItem.creatorId = currentPerson.Id;
            }
            else
            {
                newCalendarItem.creatorId = 0;
            }
            return newCalendarItem;
        }

        /// <summary>
        /// CommandArgument carries the calendar list item id for both commands; any other command
        /// name does nothing.
        /// </summary>
        protected void gvLiveClassRequest_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            SPWeb web = SharepointHelper.CurrentWeb;
            if (e.CommandName == Constants.ROW_COMMAND_VALUE__EDIT_LIVE_CLASS_REQUEST)
            {
                RestartLiveClassForm();
                // The dropdowns must be filled before FillLiveClassRequestForm sets their
                // SelectedValue, since it selects among existing items.
                BindDropDownDatas();
                int itemId = Convert.ToInt32(e.CommandArgument);
                SPListItem calendarItem = SharepointHelper.GetLiveClassItemById(web, itemId);
                FillLiveClassRequestForm(calendarItem, itemId);
                mvLiveClassWarning.ActiveViewIndex = 1;
            }
            else if (e.CommandName == Constants.ROW_COMMAND_VALUE__DELETE_LIVE_CLASS_REQUEST)
            {
                int itemId = Convert.ToInt32(e.CommandArgument);
                SharepointHelper.RemoveItemFromLiveClassCalendar(web, itemId);
                RestartLiveClassForm();
                SetFirstPage();
                // The delete message is set after SetFirstPage, so it replaces any no-request
                // warning that call wrote.
                lblLiveClassRequestListWarning.Visible = true;
                lblLiveClassRequestListWarning.CssClass = Constants.CSS_CLASS__SUCCESS;
                lblLiveClassRequestListWarning.Text = Constants.MESSAGE__FEEDBACK_DELETE;
                mvLiveClassWarning.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
            }
        }

        /// <summary>
        /// Title is read without a null check, while description and dates are copied only when
        /// present. Hours are written as two-digit text to match the dropdown items.
        /// </summary>
        private void FillLiveClassRequestForm(SPListItem calendarItem, int listItemId)
        {
            txtTitle.Text = calendarItem[Constants.LIVECALENDAR___TITLE].ToString();
            if (calendarItem[Constants.LIVECALENDAR___DESCRIPTION] != null)
            {
                txtDescription.Text = calendarItem[Constants.LIVECALENDAR___DESCRIPTION].ToString();
            }
            if (calendarItem[Constants.LIVECALENDAR___EVENT_DATE] != null)
            {
                DateTime startDate = Convert.ToDateTime(calendarItem[Constants.LIVECALENDAR___EVENT_DATE].ToString());
                txtStart.Text = startDate.ToShortDateString();
                ddlStartHour.SelectedValue = startDate.Hour.ToString("00");
                // Integer division rounds the minute down to a multiple of the interval, so it
                // matches an existing item; with an interval of 5, minute 37 becomes 35.
                ddlStartMinute.SelectedValue = (startDate.Minute / Constants.CALENDAR_TIME__MINUTE_INTERVAL * Constants.CALENDAR_TIME__MINUTE_INTERVAL).ToString("00");
            }
            if (calendarItem[Constants.LIVECALENDAR___DUE_DATE] != null)
            {
                DateTime dueDate = Convert.ToDateTime(calendarItem[Constants.LIVECALENDAR___DUE_DATE].ToString());
                txtDue.Text = dueDate.ToShortDateString();
                ddlDueHour.SelectedValue = dueDate.Hour.ToString("00");
                ddlDueMinute.SelectedValue = (dueDate.Minute / Constants.CALENDAR_TIME__MINUTE_INTERVAL * Constants.CALENDAR_TIME__MINUTE_INTERVAL).ToString("00");
            }
            // Storing the id here switches the next save to editing this item.
            hdnLiveClassRequest.Value = listItemId.ToString();
        }
    }
}
