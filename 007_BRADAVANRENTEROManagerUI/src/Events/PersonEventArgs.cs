using System;

namespace BRADAVAN.RENTERO.Manager.UI.Events
{
    public class PersonEventArgs : EventArgs
    {
        private int m_personId;

        public int PersonId
        {
            get { return m_personId; }
            set { m_personId = value; }
        }
    }
}
