/*
 * On each page load, fetches the student and instructor lists of an offered course into public
 * fields for the markup to read. The course is the one assigned, or, when none is assigned, the
 * offered course of the current SharePoint web.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public class OfferedCourseMemberPresence : System.Web.UI.UserControl
    {
        private OfferedCourse m_presenceOfferedCourse=null;

        public OfferedCourse PresenceOfferedCourse
        {
            get
            {
                // Nothing is cached, so each read without an assigned course asks the helper
                // again.
                if (m_presenceOfferedCourse == null)
                    return SharepointHelper.GetOfferedCourse(
                        SharepointHelper.CurrentWeb);
                else return m_presenceOfferedCourse;
            }

            set
            {
                m_presenceOfferedCourse = value;
            }
        }

        public List<Person> studentList;
        public List<Person> instructorList;

        protected void Page_Load(object sender, EventArgs e)
        {
            OfferedCourse offeredCourse = PresenceOfferedCourse;

            studentList = offeredCourse.GetStudentList();

            instructorList = offeredCourse.GetInstructorList();
        }
    }
}
