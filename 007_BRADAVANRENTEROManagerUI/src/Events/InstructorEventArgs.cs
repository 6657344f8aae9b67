/*
 * Event data that carries a single Instructor, held in a private field and exposed through a
 * read-write property.
 */
using System;


namespace BRADAVAN.RENTERO.Manager.UI.Events
{
  public class InstructorEventArgs : EventArgs
  {
    private Instructor m_Instructor;
    public Instructor Instructor
    {
        get
        {
            return m_Instructor;
        }
        set
        {
            m_Instructor = value;
        }
    }
  }
}
