/*
 * Wraps one course row, delegating persistence to CourseManager and class lookup to
 * OfferedCourseManager; Save stores the new id, which Update, Delete, Load and GetOfferedCourses
 * then use as the key.
 */
using System.Data;
using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager
{
    public class Course
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Information { get; set; }
        public int OrganizationId { get; set; }
        public int LevelId { get; set; }
        public int GradeSchemaId { get; set; }
        /// <summary>Server-relative URL of the course's SharePoint web; its class webs lie under it.</summary>
        public string WebUrl { get; set; }

        /// <summary>
        /// WebUrl is not among the values CourseManager.Save or Update write; only Load fills it.
        /// </summary>
        public int Save()
        {
            int id = CourseManager.Save(this);
            // Holds -1 when the insert affected no row.
            Id = id;
            return id;
        }

        public bool Update()
        {
            return CourseManager.Update(this);
        }

        public bool Delete()
        {
            return CourseManager.Delete(this);
        }

        public void Load()
        {
            // When no row exists the current values stay; otherwise every field, WebUrl included,
            // is overwritten.
            Course course = CourseManager.GetById(Id);
            if (course != null)
            {
                Name = course.Name;
                Information = course.Information;
                OrganizationId = course.OrganizationId;
                LevelId = course.LevelId;
                GradeSchemaId = course.GradeSchemaId;
                WebUrl = course.WebUrl;
            }
        }

        /// <summary>All the classes of the course, open and closed.</summary>
        public DataSet GetOfferedCourses()
        {
            return OfferedCourseManager.GetByCourse(Id);
        }

        public static DataSet Search(SearchCourseParameters parameters)
        {
            return CourseManager.Search(parameters);
        }
    }

    public struct SearchCourseParameters
    {
        /// <summary>
        /// OrganizationId of 0 or below and a null or empty Name each drop that filter, so a
        /// default struct matches every course.
        /// </summary>
        public int OrganizationId;
        public string Name;
    }
}
