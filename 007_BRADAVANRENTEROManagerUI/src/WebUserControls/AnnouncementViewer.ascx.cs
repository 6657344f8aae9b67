/*
 * Collects the unexpired announcements for users and, on subsites, those of the current web, and
 * decides whether the viewer acts in student mode. Page_Load first resets everything through
 * Initialize, so both lists are empty rather than null and student mode is on. It then overwrites
 * them from Announcement and SharepointHelper.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using BRADAVAN.RENTERO.Manager.DAL;
using Microsoft.SharePoint;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class AnnouncementViewer : System.Web.UI.UserControl
    {
        private bool m_IsInStudentMode;
        private List<Announcement> m_Announcements;
        private List<Announcement> m_WebAnnouncements;
        protected System.Web.UI.WebControls.Image imageDirectorAnnouncement;
        protected System.Web.UI.WebControls.Image imageWebAnnouncement;

        public bool IsInStudentMode
        {
            get { return m_IsInStudentMode; }
            set { m_IsInStudentMode = value; }
        }

        public List<Announcement> Announcements
        {
            get { return m_Announcements; }
            set { m_Announcements = value; }
        }

        public List<Announcement> WebAnnouncements
        {
            get { return m_WebAnnouncements; }
            set { m_WebAnnouncements = value; }
        }

        public string AddNewAnnouncementToCurrentWebLink
        {
            get 
            {
                // Appends the Duyurular list's NewForm.aspx path to the current web's URL on every
                // read.
                string siteUrl = SPContext.Current.Web.Url;
                siteUrl += "/Lists/Duyurular/NewForm.aspx";
                return siteUrl;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            Initialize();

            Announcements = Announcement.GetUnexpiredAnnouncementsForUsers();

            // Web announcements are fetched only when the current web is not the site collection's
            // root web, compared by ID. On the root, WebAnnouncements stays the empty list from
            // Initialize.
            if (SPContext.Current.Site.RootWeb.ID != SPContext.Current.Web.ID)
            {
                WebAnnouncements = Announcement.GetUnexpiredAnnouncementsFromWeb(SPContext.Current.Web);
            }

            IsInStudentMode = DetectIfUserIsStudent();        
        }

        private bool DetectIfUserIsStudent()
        {
            // Defaults to student when no Person record is found. Otherwise a person who is
            // neither director nor instructor counts as a student.
            bool IsUserStudent = true;

            Person currentPerson = SharepointHelper.GetCurrentPerson();

            if (currentPerson != null)
            {
                //Simdilik studentmiyiz? olarak ele aliniyor.
                IsUserStudent = !currentPerson.isDirector && !currentPerson.isInstructor;
            }

            return IsUserStudent;
        }

        private void Initialize()
        {
            IsInStudentMode = true;
            Announcements = new List<Announcement>();
            WebAnnouncements = new List<Announcement>();
        }
    }
}
