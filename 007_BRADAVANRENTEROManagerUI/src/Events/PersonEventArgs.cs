/*
 * Defines two event delegates that share one argument type; that type carries only a person's
 * integer id from the raiser to its handlers.
 */
using System;

namespace BRADAVAN.RENTERO.Manager.UI.Events
{
    public delegate void PersonSavedEventHandler(Object sender, PersonEventArgs e);
    public delegate void PersonSelectedEventHandler(Object sender, PersonEventArgs e);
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
