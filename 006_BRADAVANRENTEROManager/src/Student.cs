/*
 * A person acting as student, with a LevelId: Load adds the level after the person's fields,
 * course lookups match the student role alone, and Delete drops that role.
 */
using System.Collections.Generic;
using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager
{
    public class Student : Person
    {
        public int LevelId { get; set; }

        public override void Load()
        {
            base.Load();
            LevelId = PersonRoleManager.GetLevelId(Id);
        }

        public override List<OfferedCourse> GetOfferedCourses(EOfferedCourseStatus status)
        {
            return OfferedCourseManager.GetByMember(Id, status, EPerson.Student);
        }

        public bool Delete()
        {
            return PersonRoleManager.DeleteRole(Id, EPerson.Student);
        }
    }
}
