/*
 * Event argument classes that carry a chosen date or announcement to subscribers. Until the raiser
 * sets them, Date holds DateTime.MinValue and Announcement holds null.
 */
using System;
using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager.UI.Events
{
    public class DateEventArgs : EventArgs
    {
        private DateTime m_date;
        public DateTime Date
        {
            get { return m_date; }
            set { m_date = value; }
        }
    }

    public class AnnouncementEventArgs : EventArgs
    {
        private Announcement m_Announcement;
        public Announcement Announcement
        {
            get { return m_Announcement; }
            set { m_Announcement = value; }
        }
    }
}
