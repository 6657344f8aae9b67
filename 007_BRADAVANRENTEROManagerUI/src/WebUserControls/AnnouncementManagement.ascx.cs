/*
 * Hosts an announcement list and an AnnouncementInfo editor in a two-view MultiView and switches
 * between them. Selecting an announcement copies its id into this control's hidden field and into
 * the editor, fills the editor and shows the info view; creating does the same with the invalid
 * id. Save and delete act on the announcement and then redirect to the same URL, which reloads the
 * page in its list view. The id held here decides whether a save inserts or updates.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BRADAVAN.RENTERO.Manager.UI.Events;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class AnnouncementManagement : System.Web.UI.UserControl
    {
        /// <summary>
        /// Kept in a hidden field so the current edit target survives postbacks; the invalid-id
        /// constant marks a new announcement.
        /// </summary>
        public int AnnouncementId
        {
            get { return Convert.ToInt32(hiddenId.Value); }
            set { hiddenId.Value = value.ToString(); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                AnnouncementId = Constants.INVALID_UNIQUE_ID_VALUE;
                FillTexts();
                multiViewAnnouncement.ActiveViewIndex = Constants.MULTIVEIW_CONSTANT__ANNOUNCEMENT_MANAGER__LIST;
            }

            // The list's events are wired on every request, postbacks included, because handlers
            // attached in code are not kept between requests and these events are raised during
            // postbacks.
            AnnouncementList1.NoAnnouncement += new NoAnnouncementEventHandler(AnnouncementList1_NoAnnouncement);
            AnnouncementList1.SelectedAnnouncementChanged += new AnnouncementSelectedEventHandler(AnnouncementList1_SelectedAnnouncementChanged);
        }

        private void AnnouncementList1_NoAnnouncement(object sender, EventArgs e)
        {
            lblAnnouncementWarning.Text = System.DateTime.Now.ToShortDateString() + Constants.ANNOUNCEMENT__NO_ANNOUNCEMENT_TEXT;
            lblAnnouncementWarning.CssClass = Constants.CSS_CLASS__WARNING;
            lblAnnouncementWarning.Visible = true;
        }

        protected void DeleteAnnouncement(object sender, EventArgs e)
        {
            var ann = new Announcement();
            ann.Id = AnnouncementId;
            ann.Delete();

            // Redirecting to the same absolute URL starts a fresh request, so the page returns to
            // its first-load state with the list rebuilt.
            Response.Redirect(Request.Url.AbsoluteUri);
        }

        protected void CreateAnnouncement(object sender, EventArgs e)
        {
            AnnouncementId = Constants.INVALID_UNIQUE_ID_VALUE;
            AnnouncementInfo1.AnnouncementId = Constants.INVALID_UNIQUE_ID_VALUE;
            AnnouncementInfo1.Fill();
            multiViewAnnouncement.ActiveViewIndex = Constants.MULTIVEIW_CONSTANT__ANNOUNCEMENT_MANAGER__INFO;
        }

        protected void SaveAnnouncement(object sender, EventArgs e)
        {
            bool areFilled = AnnouncementInfo1.AreRequiredFieldsFilled();

            // When a required field is empty nothing is saved and no message is shown here.
            if (areFilled == true)
            {
                Announcement ann = new Announcement();
                ann = AnnouncementInfo1.GetAnnouncement();

                // The id here was set together with the editor's id, so both agree on whether the
                // announcement is new or existing.
                if (AnnouncementId == Constants.INVALID_UNIQUE_ID_VALUE)
                {
                    ann.Save();
                }
                else
                {
                    ann.Update();
                }

                Response.Redirect(Request.Url.AbsoluteUri);
            }
        }

        protected void ChangeViewToInfo(object sender, EventArgs e)
        {
            // Does nothing until an announcement has been selected or loaded.
            if (AnnouncementId != Constants.INVALID_UNIQUE_ID_VALUE)
            {
                multiViewAnnouncement.ActiveViewIndex = Constants.MULTIVEIW_CONSTANT__ANNOUNCEMENT_MANAGER__INFO;
            }
        }

        protected void ChangeViewToList(object sender, EventArgs e)
        {
            multiViewAnnouncement.ActiveViewIndex = Constants.MULTIVEIW_CONSTANT__ANNOUNCEMENT_MANAGER__LIST;
            // Resetting both ids and refilling the editor leaves it empty, so the next visit to
            // the info view does not show the previous announcement.
            AnnouncementId = Constants.INVALID_UNIQUE_ID_VALUE;
            AnnouncementInfo1.AnnouncementId = Constants.INVALID_UNIQUE_ID_VALUE;
            AnnouncementInfo1.Fill();
            lblAnnouncementWarning.Text = string.Empty;
            lblAnnouncementWarning.Visible = false;
        }

        private void FillTexts()
        {
            buttonCreate.Text = Constants.BUTTON_TEXT__CREATE;
            buttonSave.Text = Constants.BUTTON_TEXT__SAVE;
            buttonBack.Text = Constants.BUTTON_TEXT__BACK;
        }

        private void AnnouncementList1_SelectedAnnouncementChanged(object sender, AnnouncementEventArgs e)
        {
            AnnouncementId = e.Announcement.Id;
            AnnouncementInfo1.AnnouncementId = e.Announcement.Id;
            AnnouncementInfo1.Fill();
            multiViewAnnouncement.ActiveViewIndex = Constants.MULTIVEIW_CONSTANT__ANNOUNCEMENT_MANAGER__INFO;
        }
    }
}
