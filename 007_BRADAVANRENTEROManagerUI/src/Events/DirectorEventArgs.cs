/*
 * Event data carrying the Director that an event concerns.
 */
using System;

namespace BRADAVAN.RENTERO.Manager.UI.Events
{
    public class DirectorEventArgs : EventArgs
    {
        private Director m_Director;
        public Director Director
        {
            get { return m_Director; }
            set { m_Director = value; }
        }
    }
}
