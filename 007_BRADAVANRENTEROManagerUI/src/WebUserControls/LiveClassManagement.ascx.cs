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

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                RestartLiveClassForm();
                BindLiveClassData();
                liveClassManagementMultiView.ActiveViewIndex = 0;
            }
        }
        private void BindLiveClassData()
        {
            DataTable dt;
            SPWeb siteWeb = SharepointHelper.CurrentWeb;
            dt = SharepointHelper.GetLiveClassItems(siteWeb);
            bool hasData = false;
            hasData = DataManager.HasData(dt);
            if(!hasData)
            {
                liveClassListWarningLabel.Text = "Bu ders için canlı ders bulunmamaktadır.";
                liveClassListWarningLabel.CssClass = "yellow";
                liveClassListWarningLabel.Visible = true;
            }
            liveClassGridView.DataSource = dt;
            liveClassGridView.DataBind();
          
        }
        private void BindDropDownDatas()
        {
            baslangicSaatDdl.Items.Clear();
            baslangicDakikaDdl.Items.Clear();
            bitisSaatDdl.Items.Clear();
            bitisDakikaDdl.Items.Clear();
            int minutesCount = 0;
            for (int i = 0; i < 24; i++)
            {
                baslangicSaatDdl.Items.Add(i.ToString("00"));
                bitisSaatDdl.Items.Add(i.ToString("00"));
            }
            minutesCount = 12;
            for (int i = 0; i < minutesCount; i++)
            {
                int minuteValue = i*5;
                baslangicDakikaDdl.Items.Add(minuteValue.ToString("00"));
                bitisDakikaDdl.Items.Add(minuteValue.ToString("00"));
            }
            baslangicSaatDdl.SelectedIndex = 0;
            bitisSaatDdl.SelectedIndex = 0;
            baslangicDakikaDdl.SelectedIndex = 0;
            bitisDakikaDdl.SelectedIndex=0;
        }
        private void RestartLiveClassForm()
        {
            baslikTextBox.Text = String.Empty;
            baslangicTextBox.Text = String.Empty;
            bitisTextBox.Text = String.Empty;
            aciklamaTextBox.Text = String.Empty;
            baglantiTextBox.Text = String.Empty;
            duyuruCheckBox.Checked = false;
            liveClassListHiddenField.Value = String.Empty;
            liveClassGridView.SelectedIndex = -1;
            liveClassListWarningLabel.Text = String.Empty;
            liveClassListWarningLabel.Visible = false;
        }
        protected void createNewLiveClassButton_Click(object sender, EventArgs e)
        {
            liveClassManagementMultiView.ActiveViewIndex = 1;
            RestartLiveClassForm();
            BindDropDownDatas();
        }
        #region GridView
        protected void liveClassGridView_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {

                if (e.CommandName == "editLiveClass")
                {
                    UpdateLiveClass(e);
                }
                else if (e.CommandName == "deleteLiveClass")
                {
                    DeleteLiveClass(e);
                }
               
            }
            catch(Exception ex )
            {
                throw new RENTEROException(ex, this);
            }
        }

        private void DeleteLiveClass(GridViewCommandEventArgs e)
        {
            int itemId;
            SPWeb siteWeb = SharepointHelper.CurrentWeb;
            itemId = Convert.ToInt32(e.CommandArgument);
            SharepointHelper.RemoveItemFromLiveClassCalendar(siteWeb,itemId);
            RestartLiveClassForm();
            BindLiveClassData();
            liveClassListWarningLabel.Visible = true;
            liveClassListWarningLabel.CssClass="green";
            liveClassListWarningLabel.Text = "Kayıt Silindi.";
            liveClassManagementMultiView.ActiveViewIndex = 0;
           
        }
        private void UpdateLiveClass(GridViewCommandEventArgs e)
        {
            int itemId;
            SPListItem liveClassItem;
            SPWeb siteWeb = SharepointHelper.CurrentWeb;
            RestartLiveClassForm();
            BindDropDownDatas();
            itemId = Convert.ToInt32(e.CommandArgument);
            liveClassItem = SharepointHelper.GetLiveClassItemById(siteWeb,itemId);
            baslikTextBox.Text = liveClassItem["Title"].ToString();
            if (liveClassItem["Description"] != null)
            {
                aciklamaTextBox.Text = liveClassItem["Description"].ToString();
            }
            if (liveClassItem["CanliDersBaglantisi"] != null)
            {
                baglantiTextBox.Text = liveClassItem["CanliDersBaglantisi"].ToString();
            }
            if (liveClassItem["EventDate"] != null)
            {
                DateTime eventDate = Convert.ToDateTime(liveClassItem["EventDate"].ToString());
                baslangicTextBox.Text = eventDate.ToShortDateString();
                baslangicSaatDdl.SelectedValue = eventDate.Hour.ToString("00");
                baslangicDakikaDdl.SelectedValue = (eventDate.Minute / 5 * 5).ToString("00");
            }
            if (liveClassItem["EndDate"] != null)
            {
                DateTime endDate = Convert.ToDateTime(liveClassItem["EndDate"].ToString());
                bitisTextBox.Text = endDate.ToShortDateString();
                bitisSaatDdl.SelectedValue = endDate.Hour.ToString("00");
                bitisDakikaDdl.SelectedValue = (endDate.Minute / 5 * 5).ToString("00");
            }
            liveClassListHiddenField.Value = itemId.ToString();
            liveClassManagementMultiView.ActiveViewIndex = 1;
        }
        #endregion
        #region LiveClassForm
        protected void editLiveClassButton_Click(object sender, EventArgs e)
        {
            liveClassManagementMultiView.ActiveViewIndex = 1;
        }
        protected void cancelLiveClassFormButton_Click(object sender, EventArgs e)
        {
            RestartLiveClassForm();
            liveClassManagementMultiView.ActiveViewIndex = 0;
        }
        protected void saveLiveClassButton_Click(object sender, EventArgs e)
        {
            string returnMessage = String.Empty;
            try
            {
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
            RestartLiveClassForm();
            BindLiveClassData();
            liveClassListWarningLabel.Visible = true;
            liveClassListWarningLabel.CssClass="green";
            liveClassListWarningLabel.Text = returnMessage;
            liveClassManagementMultiView.ActiveViewIndex = 0;
        }

        private string EditLiveClass()
        {
            
            string editStatus = string.Empty;
            SPWeb siteWeb = SharepointHelper.CurrentWeb;
            LiveClassCalendarItem calendarItem = ConstructLiveClassCalendarItemFromForms();
            calendarItem.id = Convert.ToInt32(liveClassListHiddenField.Value);
            SharepointHelper.EditItemFromLiveClassCalendar(siteWeb, calendarItem);
            editStatus = "Kayıt başarılı";
            return editStatus;
        }
        private string SaveLiveClass()
        {
            string saveStatus = string.Empty;
            SPWeb siteWeb = SharepointHelper.CurrentWeb;
            LiveClassCalendarItem calendarItem = ConstructLiveClassCalendarItemFromForms();
            SharepointHelper.AddItemToLiveClassCalendar(siteWeb, calendarItem);
            saveStatus = "Kayıt başarılı";
            return saveStatus;
        }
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
