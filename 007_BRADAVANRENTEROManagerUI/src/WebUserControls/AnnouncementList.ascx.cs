/*
 * Lists unexpired announcements in a grid and turns row commands into editing or deleting them. On
 * the first load, FillAnnouncements fetches the announcements, copies them into a BindingSource
 * and binds the grid. When none come back it raises NoAnnouncement. An EditAnnouncement command
 * loads the announcement whose Id is the row's command argument and passes it to
 * SelectedAnnouncementChanged subscribers. DeleteAnnouncement deletes that announcement and
 * rebinds the grid from a fresh query.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BRADAVAN.RENTERO.Manager.UI.Events;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class AnnouncementList : System.Web.UI.UserControl
    {
        /// <summary>
        /// Starts as an empty list and is replaced only by FillAnnouncements, so on a postback
        /// without a delete it stays empty.
        /// </summary>
        private List<Announcement> m_Announcements = new List<Announcement>();

        BindingSource dataSource = null;

        #region EVENTS
        public event AnnouncementSelectedEventHandler SelectedAnnouncementChanged;
        public event NoAnnouncementEventHandler NoAnnouncement;
        #endregion

        public List<Announcement> Announcements
        {
            get { return m_Announcements; }
            set { m_Announcements = value; }
        }

        private int m_SelectedAnnouncementId;

        public int SelectedAnnouncementId
        {
            get { return m_SelectedAnnouncementId; }
            set { m_SelectedAnnouncementId = value; }
        }
      
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                FillAnnouncements();
            }

        }

        private void FillAnnouncements()
        {
            this.Announcements = Announcement.GetUnexpiredAnnouncements(true);

            FillDataSource(Announcements);

            this.gridViewAnnouncement.DataSource = this.dataSource;

            this.gridViewAnnouncement.DataBind();

            // Checked after binding, so NoAnnouncement subscribers see a grid already bound with
            // zero rows; this also fires after the last announcement is deleted.
            if (this.Announcements.Count == 0)
            {
                this.NoAnnouncement(this, new EventArgs());
            }
        }
        private void FillDataSource(List<Announcement> announcements)
        {
            dataSource = new BindingSource();

            foreach (var announcement in announcements)
            {
                dataSource.Add(announcement);
            }
        }

        protected void gridViewAnnouncement_RowCommand(object sender, GridViewCommandEventArgs e)
        {

            if (e.CommandName == "EditAnnouncement")
            {
                Announcement selectedAnnouncement = new Announcement();
                // The command argument must be an integer Id, because Int32.Parse throws on
                // anything else.
                selectedAnnouncement.Id = Int32.Parse(e.CommandArgument.ToString());
                selectedAnnouncement.Load();

                AnnouncementEventArgs args = new AnnouncementEventArgs();
                args.Announcement = selectedAnnouncement;

                this.SelectedAnnouncementChanged(this, args);
            }
            else if (e.CommandName == "DeleteAnnouncement")
            {
                Announcement selectedAnnouncement = new Announcement();
                selectedAnnouncement.Id = Int32.Parse(e.CommandArgument.ToString());
                selectedAnnouncement.Load();

                selectedAnnouncement.Delete();

                // The list is queried again rather than having the row removed locally, so the
                // grid matches what is stored after the delete.
                FillAnnouncements();
            }
        }     
    }
}
