/*
 * On every load, looks up the current person and adds one MemberOfferedCourseGradeBook for each
 * BeingThought offered course whose assignment grades, fetched by the course's SPWebGuid and the
 * person id, pass DataManager.HasData. With no current person, nothing is added.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
	public partial class StudentGradeBook : System.Web.UI.UserControl
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			Person currentPerson = SharepointHelper.GetCurrentPerson();

			if(currentPerson != null)
			{
				List<OfferedCourse> offeredCourseList = new List<OfferedCourse>();
				offeredCourseList = currentPerson.GetOfferedCourses(EOfferedCourseStatus.BeingThought);

				foreach (OfferedCourse item in offeredCourseList)
				{
					var dsOfferedCourse = SLKAssignmentHelper.GetAssignmentGradesByStudent(item.SPWebGuid, currentPerson.Id);

					if (DataManager.HasData(dsOfferedCourse))
					{
						var gradeBook = new MemberOfferedCourseGradeBook();
						gradeBook.OfferedCourseGrades = dsOfferedCourse;
						this.Controls.Add(gradeBook);
					}
				}
			}
		}
	}
}
