/*
 * Code-behind for a user control that shows attendance figures and people lists for one offered
 * course. On each load it reads the instructor count, student count, student list and instructor
 * list from the offered course. It stores the summed total and the two lists in public members,
 * where the control's markup can read them. The course comes from an explicitly assigned value or,
 * if none was set, from a lookup against the current SharePoint web.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BRADAVAN.RENTERO.Manager;
using Microsoft.SharePoint;
using BRADAVAN.RENTERO.Manager.DAL;
using BRADAVAN.RENTERO.Manager.Exceptions;
using System.Collections.Generic;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
  public partial class CourseInformation : System.Web.UI.UserControl
  {
    int m_attendanceCount = 0;
    public List<Person> studentList;
    public List<Person> instructorList;

    private OfferedCourse m_currentOfferedCourse;
    /// <summary>
    /// When no course was assigned, each read runs the SharePoint lookup again, because the result
    /// is not stored back into m_currentOfferedCourse.
    /// </summary>
    public OfferedCourse CurrentOfferedCourse
    {
        get
        {
            if (m_currentOfferedCourse == null)
            {
                return SharepointHelper.GetOfferedCourse(SharepointHelper.CurrentWeb);
            }
            else
            {
                return m_currentOfferedCourse;
            }
        }
        set
        {
            m_currentOfferedCourse = value;
        }
    }

    public int AttendanceCount
    {
        get
        {
            return m_attendanceCount;
        }
        set
        {
            m_attendanceCount = value;
        }
    }

    /// <summary>
    /// Recomputes on every request, postbacks included. AttendanceCount is students plus
    /// instructors, so 12 students and 2 instructors gives 14.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

        int instructorCount=0;
        int studentCount=0;

        instructorCount = CurrentOfferedCourse.GetInstructorCount();
        studentCount = CurrentOfferedCourse.GetStudentCount();
        this.AttendanceCount = studentCount + instructorCount;
        studentList = CurrentOfferedCourse.GetStudentList();
        instructorList = CurrentOfferedCourse.GetInstructorList();
    }
  }
}
