/*
 * Event data for class events, holding the OfferedCourse concerned and its
 * EOfferedCourseEventType, with a handler delegate for selection events.
 */
using System;

namespace BRADAVAN.RENTERO.Manager.UI.Events
{
    public delegate void OfferedCourseSelectedEventHandler(Object sender, OfferedCourseEventArgs e);
    public class OfferedCourseEventArgs : EventArgs
    {
        private OfferedCourse m_OfferedCourse;

        private EOfferedCourseEventType offeredCourseEventType;

        public EOfferedCourseEventType OfferedCourseEventType
        {
            get { return offeredCourseEventType; }
            set { offeredCourseEventType = value; }
        }

        public OfferedCourse OfferedCourse
        {
            get { return m_OfferedCourse; }
            set { m_OfferedCourse = value; }
        }
    }
}
