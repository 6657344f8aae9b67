/*
 * A person acting as instructor: course lookups pass EPerson.Instructor to OfferedCourseManager,
 * as a list or a DataSet, and Delete drops that role through PersonRoleManager.
 */
using System.Collections.Generic;
using System.Data;
using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager
{
    public class Instructor : Person
    {
        /// <summary>
        /// Overrides Person's version, which matches students and instructors, to match the
        /// instructor role alone.
        /// </summary>
        public override List<OfferedCourse> GetOfferedCourses(EOfferedCourseStatus status)
        {
            return OfferedCourseManager.GetByMember(Id, status, EPerson.Instructor);
        }

        public DataSet GetOfferedCoursesDataSet(EOfferedCourseStatus status)
        {
            return OfferedCourseManager.GetDataSetByMember(Id, status, EPerson.Instructor);
        }

        public bool Delete()
        {
            return PersonRoleManager.DeleteRole(Id, EPerson.Instructor);
        }
    }
}
