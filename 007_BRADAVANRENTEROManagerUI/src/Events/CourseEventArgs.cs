/*
 * Carries the course and the kind of course event passed with CourseSelected notifications.
 * CourseSelectedEventHandler is the delegate type CertificateManagement uses to subscribe to its
 * CourseList controls.
 */
using System;
using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager.UI.Events
{
    public delegate void CourseSelectedEventHandler(Object sender, CourseEventArgs e);
    public class CourseEventArgs : EventArgs
    {
        private Course m_Course;

        private ECourseEventType courseEventType;


        public ECourseEventType CourseEventType
        {
            get { return courseEventType; }
            set { courseEventType = value; }
        }

        public Course Course
        {
            get { return m_Course; }
            set { m_Course = value; }
        }
    }
}
