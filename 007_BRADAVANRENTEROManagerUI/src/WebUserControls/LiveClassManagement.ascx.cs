/*
 * Code-behind for a SharePoint user control that lists live-class calendar items and lets the user
 * create, edit and delete them. A MultiView switches between the list, at the first view index,
 * and an entry form at index 1. A hidden field decides what saving does: empty means a new item,
 * and an item id means an update of that item. Grid row commands carry the item id in
 * CommandArgument. Each action ends by resetting the form, rebinding the grid and showing a
 * message on the list view. Exceptions thrown while handling grid commands and saves are wrapped
 * in RENTEROException together with this control.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using BRADAVAN.RENTERO.Manager.DAL;
using System.Data;
using BRADAVAN.RENTERO.Manager.Exceptions;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class LiveClassManagement : System.Web.UI.UserControl
    {
        protected MultiView liveClassManagementMultiView;
        protected GridView liveClassGridView;
        protected Label liveClassListWarningLabel;
        protected HiddenField liveClassListHiddenField;
        protected TextBox baslikTextBox, baslangicTextBox, bitisTextBox, aciklamaTextBox, baglantiTextBox;
        protected CheckBox duyuruCheckBox;
        protected DropDownList baslangicSaatDdl, baslangicDakikaDdl, bitisSaatDdl, bitisDakikaDdl;

        /// <summary>
        /// The form is reset, the grid bound and the list view shown only on the first request.
        /// Later postbacks keep the active view and control values through ViewState.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                RestartLiveClassForm();
                BindLiveClassData();
                liveClassManagementMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
            }
        }
        /// <summary>
        /// The grid is bound even when the table is empty, so an earlier list does not stay on
        /// screen. The no-data warning is set here, and callers that set their own message
        /// afterwards replace it.
        /// </summary>
        private void BindLiveClassData()
        {
            DataTable dt;
            SPWeb siteWeb = SharepointHelper.CurrentWeb;
            dt = SharepointHelper.GetLiveClassItems(siteWeb);
            bool hasData = false;
            hasData = DataManager.HasData(dt);
            if(!hasData)
            {
                liveClassListWarningLabel.Text = Constants.COURSE_LIVE_CLASS__NO_LIVE_CLASS_FOUND;
                liveClassListWarningLabel.CssClass = Constants.CSS_CLASS__WARNING;
                liveClassListWarningLabel.Visible = true;
            }
            liveClassGridView.DataSource = dt;
            liveClassGridView.DataBind();
          
        }
        /// <summary>
        /// The lists are cleared before refilling, so repeated calls do not add duplicate entries.
        /// Items are two-digit strings ("00", "01", ...), and the edit code selects by matching
        /// those exact strings.
        /// </summary>
        private void BindDropDownDatas()
        {
            baslangicSaatDdl.Items.Clear();
            baslangicDakikaDdl.Items.Clear();
            bitisSaatDdl.Items.Clear();
            bitisDakikaDdl.Items.Clear();
            int minutesCount = 0;
            for (int i = 0; i < Constants.CALENDAR_TIME__MAX_HOUR; i++)
            {
                baslangicSaatDdl.Items.Add(i.ToString("00"));
                bitisSaatDdl.Items.Add(i.ToString("00"));
            }
            // Twelve minute entries, each a multiple of the interval constant. With an interval of
            // 5, for example, the entries run 00, 05, ..., 55.
            minutesCount = 12;
            for (int i = 0; i < minutesCount; i++)
            {
                int minuteValue = i*Constants.CALENDAR_TIME__MINUTE_INTERVAL;
                baslangicDakikaDdl.Items.Add(minuteValue.ToString("00"));
                bitisDakikaDdl.Items.Add(minuteValue.ToString("00"));
            }
            baslangicSaatDdl.SelectedIndex = 0;
            bitisSaatDdl.SelectedIndex = 0;
            baslangicDakikaDdl.SelectedIndex = 0;
            bitisDakikaDdl.SelectedIndex=0;
        }
        /// <summary>
        /// Clearing the hidden field also switches the next save back to creating a new item. The
        /// grid selection is cleared and the message label emptied and hidden.
        /// </summary>
        private void RestartLiveClassForm()
        {
            baslikTextBox.Text = String.Empty;
            baslangicTextBox.Text = String.Empty;
            bitisTextBox.Text = String.Empty;
            aciklamaTextBox.Text = String.Empty;
            baglantiTextBox.Text = String.Empty;
            duyuruCheckBox.Checked = false;
            liveClassListHiddenField.Value = String.Empty;
            // The minute and hour dropdowns are not touched here. BindDropDownDatas resets them
            // separately.
            liveClassGridView.SelectedIndex = Constants.GRID_VIEW__UNSELECT_INDEX;
            liveClassListWarningLabel.Text = String.Empty;
            liveClassListWarningLabel.Visible = false;
        }
        protected void createNewLiveClassButton_Click(object sender, EventArgs e)
        {
            // The dropdowns are filled when the form opens, because the first page load only
            // resets the text fields.
            liveClassManagementMultiView.ActiveViewIndex = 1;
            RestartLiveClassForm();
            BindDropDownDatas();
        }
        #region GridView
        /// <summary>
        /// CommandArgument is expected to hold the calendar item id as an integer string. Any other
        /// command name is ignored.
        /// </summary>
        protected void liveClassGridView_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {

                if (e.CommandName == Constants.ROW_COMMAND_VALUE__EDIT_LIVE_CLASS)
                {
                    UpdateLiveClass(e);
                }
                else if (e.CommandName == Constants.ROW_COMMAND_VALUE__DELETE_LIVE_CLASS)
                {
                    DeleteLiveClass(e);
                }
               
            }
            catch(Exception ex )
            {
                throw new RENTEROException(ex, this);
            }
        }

        /// <summary>
        /// The success message is written after BindLiveClassData, so it replaces any no-data
        /// warning that rebinding set when the last item was deleted.
        /// </summary>
        private void DeleteLiveClass(GridViewCommandEventArgs e)
        {
            int itemId;
            SPWeb siteWeb = SharepointHelper.CurrentWeb;
            itemId = Convert.ToInt32(e.CommandArgument);
            SharepointHelper.RemoveItemFromLiveClassCalendar(siteWeb,itemId);
            RestartLiveClassForm();
            BindLiveClassData();
            liveClassListWarningLabel.Visible = true;
            liveClassListWarningLabel.CssClass=Constants.CSS_CLASS__SUCCESS;
            liveClassListWarningLabel.Text = Constants.MESSAGE__FEEDBACK_DELETE;
            liveClassManagementMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
           
        }
        /// <summary>
        /// The dropdowns are refilled before any SelectedValue is assigned, because a selected
        /// value must match an existing item. The title is read without a null check, so it must be
        /// present on the item. The optional fields stay empty when they are null.
        /// </summary>
        private void UpdateLiveClass(GridViewCommandEventArgs e)
        {
            int itemId;
            SPListItem liveClassItem;
            SPWeb siteWeb = SharepointHelper.CurrentWeb;
            RestartLiveClassForm();
            BindDropDownDatas();
            itemId = Convert.ToInt32(e.CommandArgument);
            liveClassItem = SharepointHelper.GetLiveClassItemById(siteWeb,itemId);
            baslikTextBox.Text = liveClassItem[Constants.LIVECALENDAR___TITLE].ToString();
            if (liveClassItem[Constants.LIVECALENDAR___DESCRIPTION] != null)
            {
                aciklamaTextBox.Text = liveClassItem[Constants.LIVECALENDAR___DESCRIPTION].ToString();
            }
            if (liveClassItem[Constants.LIVECALENDAR___LIVE_CLASS_LINK] != null)
            {
                baglantiTextBox.Text = liveClassItem[Constants.LIVECALENDAR___LIVE_CLASS_LINK].ToString();
            }
            if (liveClassItem[Constants.LIVECALENDAR___EVENT_DATE] != null)
            {
                DateTime eventDate = Convert.ToDateTime(liveClassItem[Constants.LIVECALENDAR___EVENT_DATE].ToString());
                baslangicTextBox.Text = eventDate.ToShortDateString();
                baslangicSaatDdl.SelectedValue = eventDate.Hour.ToString("00");
                // Integer division rounds the minute down to the nearest interval step so that it
                // matches a dropdown entry. With an interval of 5, minute 37 gives 37 / 5 = 7,
                // then 7 * 5 = 35, so "35" is selected.
                baslangicDakikaDdl.SelectedValue = (eventDate.Minute / Constants.CALENDAR_TIME__MINUTE_INTERVAL * Constants.CALENDAR_TIME__MINUTE_INTERVAL).ToString("00");
            }
            if (liveClassItem[Constants.LIVECALENDAR___END_DATE] != null)
            {
                DateTime endDate = Convert.ToDateTime(liveClassItem[Constants.LIVECALENDAR___END_DATE].ToString());
                bitisTextBox.Text = endDate.ToShortDateString();
                bitisSaatDdl.SelectedValue = endDate.Hour.ToString("00");
                bitisDakikaDdl.SelectedValue = (endDate.Minute / Constants.CALENDAR_TIME__MINUTE_INTERVAL * Constants.CALENDAR_TIME__MINUTE_INTERVAL).ToString("00");
            }
            // Storing the id here makes the next save call EditLiveClass instead of SaveLiveClass.
            liveClassListHiddenField.Value = itemId.ToString();
            liveClassManagementMultiView.ActiveViewIndex = 1;
        }
        #endregion
        #region LiveClassForm
        /// <summary>
        /// This only switches to the form view and does not load any item into the fields.
        /// </summary>
        protected void editLiveClassButton_Click(object sender, EventArgs e)
        {
            liveClassManagementMultiView.ActiveViewIndex = 1;
        }
        protected void cancelLiveClassFormButton_Click(object sender, EventArgs e)
        {
            RestartLiveClassForm();
            liveClassManagementMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
        }
        protected void saveLiveClassButton_Click(object sender, EventArgs e)
        {
            string returnMessage = String.Empty;
            try
            {
                // An empty hidden field means the form was opened for a new item. Otherwise it
                // holds the id set in UpdateLiveClass.
                if (string.IsNullOrEmpty(liveClassListHiddenField.Value))
                {
                    returnMessage = SaveLiveClass();
                }
                else
                {
                    returnMessage = EditLiveClass();
                }
            }
            catch (Exception ex)
            {
                throw new RENTEROException(ex, this);
            }
            // These steps run only if the save succeeded. An exception in the try block leaves the
            // form as it was and propagates wrapped.
            RestartLiveClassForm();
            BindLiveClassData();
            liveClassListWarningLabel.Visible = true;
            liveClassListWarningLabel.CssClass=Constants.CSS_CLASS__SUCCESS;
            liveClassListWarningLabel.Text = returnMessage;
            liveClassManagementMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
        }

        private string EditLiveClass()
        {
            
            string editStatus = string.Empty;
            SPWeb siteWeb = SharepointHelper.CurrentWeb;
            LiveClassCalendarItem calendarItem = ConstructLiveClassCalendarItemFromForms();
            // The hidden field must hold an integer id. Convert.ToInt32 throws otherwise, and the
            // exception is wrapped by the caller.
            calendarItem.id = Convert.ToInt32(liveClassListHiddenField.Value);
            SharepointHelper.EditItemFromLiveClassCalendar(siteWeb, calendarItem);
            editStatus = Constants.SAVE_SUCCESSFUL_MESSAGE;
            return editStatus;
        }
        private string SaveLiveClass()
        {
            string saveStatus = string.Empty;
            SPWeb siteWeb = SharepointHelper.CurrentWeb;
            LiveClassCalendarItem calendarItem = ConstructLiveClassCalendarItemFromForms();
            SharepointHelper.AddItemToLiveClassCalendar(siteWeb, calendarItem);
            saveStatus = Constants.SAVE_SUCCESSFUL_MESSAGE;
            return saveStatus;
        }
        /// <summary>
        /// Each date is parsed from its text box as a date at midnight, and then the selected hour
        /// and minute are added. For example, a start date with hour "14" and minute "30" becomes
        /// that day at 14:30. An empty or unparseable date text makes DateTime.Parse throw, which
        /// the save handler wraps in RENTEROException.
        /// </summary>
        private LiveClassCalendarItem ConstructLiveClassCalendarItemFromForms()
        {
            int baslangicHour;
            int baslangicMinute;
            int bitisHour;
            int bitisMinute;
            LiveClassCalendarItem calendarItem = new LiveClassCalendarItem();
            baslangicHour = Convert.ToInt32(baslangicSaatDdl.SelectedValue);
            baslangicMinute = Convert.ToInt32(baslangicDakikaDdl.SelectedValue);
            bitisHour = Convert.ToInt32(bitisSaatDdl.SelectedValue);
            bitisMinute = Convert.ToInt32(bitisDakikaDdl.SelectedValue);
            calendarItem.title = baslikTextBox.Text;
            calendarItem.description = aciklamaTextBox.Text;
            calendarItem.EventDate = DateTime.Parse(baslangicTextBox.Text);
            calendarItem.EndDate = DateTime.Parse(bitisTextBox.Text);
            calendarItem.EventDate = calendarItem.EventDate.AddHours(baslangicHour);
            calendarItem.EventDate = calendarItem.EventDate.AddMinutes(baslangicMinute);
            calendarItem.EndDate = calendarItem.EndDate.AddHours(bitisHour);
            calendarItem.EndDate = calendarItem.EndDate.AddMinutes(bitisMinute);
            calendarItem.isLiveClass = true;
            calendarItem.LiveClassLink = baglantiTextBox.Text;
            Person creator = null;
            creator = SharepointHelper.GetCurrentPerson();
            // When no current person is found, creatorId is set to 0 and Creator stays unset.
            if (creator != null)
            {
                calendarItem.creatorId = creator.Id;
                calendarItem.Creator = creator;
            }
            else
            {
                calendarItem.creatorId = 0;
            }
            return calendarItem;
        }
        #endregion
    }
}
