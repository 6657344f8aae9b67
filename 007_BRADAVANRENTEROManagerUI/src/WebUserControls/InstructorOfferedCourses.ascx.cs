/*
 * On the first request, finds the current person and, when that person is an instructor, loads the
 * instructor record and fills the public offeredCourseList with their active offered courses.
 * Fields are rebuilt on every request, so on postbacks the list stays empty. GetWebUrl turns a web
 * Guid into its URL through SharepointHelper.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BRADAVAN.RENTERO.Manager.DAL;
using BRADAVAN.RENTERO.Manager.UI.Events;
using System.Collections.Generic;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class InstructorOfferedCourses : System.Web.UI.UserControl
    {
        public List<OfferedCourse> offeredCourseList = new List<OfferedCourse>();

        public event OfferedCourseSelectedEventHandler OfferedCourseSelected;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                FillInstructorOfferedCourses();
            }
        }

        /// <summary>
        /// When there is no current person, or the person is not an instructor, the list is left
        /// empty.
        /// </summary>
        private void FillInstructorOfferedCourses()
        {
            Person person = SharepointHelper.GetCurrentPerson();
            if (person != null)
            {
                if (person.isInstructor)
                {
                    Instructor instructor = new Instructor();
                    instructor.Id = person.Id;
                    instructor.Load();
                    offeredCourseList = instructor.GetOfferedCourses(EOfferedCourseStatus.Active);
                }
            }
        }

        public string GetWebUrl(Guid guid)
        {
            string webUrl = string.Empty;
            webUrl = SharepointHelper.GetWebURLFromGuid(guid);
            return webUrl;
        }
    }
}
