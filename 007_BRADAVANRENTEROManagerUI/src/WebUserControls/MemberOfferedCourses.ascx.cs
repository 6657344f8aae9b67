/*
 * Code-behind for a user control that lists the current user's current offered courses as names
 * and links in a grid. On load it fetches the current person's current offered courses. If
 * FromCoursePage is set, it keeps only the ones belonging to the course of the current SharePoint
 * web. It sets the label to a "select a course" text or a "no courses" text and binds a two-column
 * table built from each course's loaded data. FromCoursePage is read during Page_Load, so it has
 * to be set before the load event runs.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BRADAVAN.RENTERO.Manager.DAL;
using Microsoft.SharePoint;
using BRADAVAN.RENTERO.Manager.Exceptions;
using System.Data;


namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class MemberOfferedCourses : System.Web.UI.UserControl
    {
        bool fromCoursePage = false;
       /// <summary>
       /// With no current person the method returns before setting the label or binding the grid,
       /// so both keep whatever they held before. An empty course list still binds an empty table.
       /// </summary>
       protected void Page_Load(object sender, EventArgs e)
        {
            Person personMem = SharepointHelper.GetCurrentPerson();
            if (personMem==null)
            { return; }

            List<OfferedCourse> offeredCourses = personMem.GetOfferedCourses(EOfferedCourseStatus.Current);
            if (FromCoursePage)
            {
                offeredCourses = CoursePageOfferedCourses(offeredCourses);
            }

            if (offeredCourses.Count > 0)
            {
                lblMemberOfferedCourses.Visible = true;
                lblMemberOfferedCourses.Text = Constants.MEMBER_OFFERED_COURSES__SELECT_OFFERED_COURSE_TEXT;
            }
            else
            {
                lblMemberOfferedCourses.Visible = true;
                lblMemberOfferedCourses.Text = Constants.MEMBER_OFFERED_COURSES__USER_DOES_NOT_HAVE_ANY_OFFERED_COURSE_TEXT;
            }

            FillOfferedCourses(offeredCourses);
        }

        /// <summary>
        /// Unlike Page_Load, this binds the grid only when at least one course remains after
        /// filtering.
        /// </summary>
        private void FillOfferedCoursesForStudent(Student student)
        {
            List<OfferedCourse> offeredCourses = student.GetOfferedCourses(EOfferedCourseStatus.Current);
            if (FromCoursePage)
            {
                offeredCourses = CoursePageOfferedCourses(offeredCourses);
            }

            if (offeredCourses.Count > 0)
            {
                FillOfferedCourses(offeredCourses);
                lblMemberOfferedCourses.Visible = true;
                lblMemberOfferedCourses.Text = Constants.MEMBER_OFFERED_COURSES__SELECT_OFFERED_COURSE_TEXT;
            }
            else
            {
                lblMemberOfferedCourses.Visible = true;
                lblMemberOfferedCourses.Text = Constants.MEMBER_OFFERED_COURSES__USER_DOES_NOT_HAVE_ANY_OFFERED_COURSE_TEXT;
            }
        }

        private void FillOfferedCoursesForInstructor(Instructor instructor)
        {
            List<OfferedCourse> offeredCourses = instructor.GetOfferedCourses(EOfferedCourseStatus.Current);
            if (offeredCourses.Count > 0)
            {
                FillOfferedCourses(offeredCourses);
                lblMemberOfferedCourses.Visible = true;
                lblMemberOfferedCourses.Text = Constants.MEMBER_OFFERED_COURSES__SELECT_OFFERED_COURSE_TEXT;
            }
            else
            {
                lblMemberOfferedCourses.Visible = true;
                lblMemberOfferedCourses.Text = Constants.MEMBER_OFFERED_COURSES__USER_DOES_NOT_HAVE_ANY_OFFERED_COURSE_TEXT;
            }
            if (FromCoursePage)
            {
                offeredCourses = CoursePageOfferedCourses(offeredCourses);
            }

            FillOfferedCourses(offeredCourses);
        }

        /// <summary>
        /// A new list is built, and the caller's list is left unchanged. Matching courses keep
        /// their original order. The current web's course id is looked up again for each course
        /// compared.
        /// </summary>
        private List<OfferedCourse> CoursePageOfferedCourses(List<OfferedCourse> offeredCourses)
        {
            List<OfferedCourse> tempOfferedCourses = new List<OfferedCourse>();
            foreach (OfferedCourse offeredCourse in offeredCourses)
            {
                if (offeredCourse.CourseId == SharepointHelper.GetCourseId(SharepointHelper.CurrentWeb))
                    tempOfferedCourses.Add(offeredCourse);
            }
            offeredCourses = tempOfferedCourses;
            return offeredCourses;
        }

        public bool FromCoursePage
        {
            get { return fromCoursePage; }
            set { fromCoursePage = value; }
        }
        /// <summary>
        /// The table has two string columns, OfferedCourseName and OfferedCourseUrl, which the
        /// grid's markup binds by name. Each row needs a Course loaded by the offered course's
        /// CourseId.
        /// </summary>
        private void FillOfferedCourses(List<OfferedCourse> offeredCourseList)
        {
            DataTable dt = new DataTable();

            DataColumn dcOfferedCourse = new DataColumn("OfferedCourseName");
            dt.Columns.Add(dcOfferedCourse);
            DataColumn courseDescription = new DataColumn("OfferedCourseUrl");
            dt.Columns.Add(courseDescription);
            foreach (OfferedCourse offeredCourse in offeredCourseList)
            {
                DataRow dataRow = dt.NewRow();
                Course course = new Course();
                course.Id =  offeredCourse.CourseId;
                course.Load();                
                if (course!=null)
                {

                    // The link is the site collection URL followed directly by the course's
                    // WebUrl, then a slash and the offered name. No separator is inserted between
                    // the first two, so WebUrl must supply its own leading slash.
                    dataRow["OfferedCourseUrl"] = string.Format("{0}{1}/{2}", SPContext.Current.Site.Url, course.WebUrl,offeredCourse.OfferedName);
                    // The display name joins the course name and the offered name with a hyphen.
                    // For example, course "Math" offered as "A" gives "Math-A".
                    dataRow["OfferedCourseName"] = string.Format("{0}-{1}", course.Name,offeredCourse.OfferedName);

                    dt.Rows.Add(dataRow);
                }
            }
            gwCourses.DataSource = dt;
            gwCourses.DataBind();
        }
    }
}
