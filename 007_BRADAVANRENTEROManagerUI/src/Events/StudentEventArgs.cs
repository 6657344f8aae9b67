/*
 * Event data that carries a single Student, set and read through the Student property.
 */
using System;

namespace BRADAVAN.RENTERO.Manager.UI.Events
{
    public class StudentEventArgs : EventArgs
    {
        private Student m_Student;
        public Student Student
        {
            get { return m_Student; }
            set { m_Student = value; }
        }
    }
}
