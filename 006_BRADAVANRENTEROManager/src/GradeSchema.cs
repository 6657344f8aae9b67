/*
 * A grade schema record, a name with a passing grade, kept in step with its stored row through
 * GradeSchemaManager. Save writes a new row and takes the returned id as Id; Update, Delete and
 * Search hand the call straight on.
 */
using System.Data;
using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager
{
    public class GradeSchema
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public float PassingGrade { get; set; }
        public bool IsDeleted { get; set; }
        public int CreatedBy { get; set; }
        public int ChangedBy { get; set; }

        public int Save()
        {
            int id = GradeSchemaManager.Save(this);
            Id = id;
            return id;
        }

        public bool Update()
        {
            return GradeSchemaManager.Update(this);
        }

        public bool Delete()
        {
            return GradeSchemaManager.Delete(this);
        }

        public void Load()
        {
            GradeSchema gradeSchema = GradeSchemaManager.GetById(Id);
            // No row for Id leaves the object as it was; a found row gives Name, PassingGrade and
            // IsDeleted, never CreatedBy or ChangedBy.
            if (gradeSchema != null)
            {
                Name = gradeSchema.Name;
                PassingGrade = gradeSchema.PassingGrade;
                IsDeleted = gradeSchema.IsDeleted;
            }
        }

        public static DataSet Search(SearchGradeSchemaParameters parameters)
        {
            return GradeSchemaManager.Search(parameters);
        }
    }

    /// <summary>
    /// Filter values passed as they are to GradeSchemaManager.Search.
    /// </summary>
    public struct SearchGradeSchemaParameters
    {
        public string Name;
        public float PassingGrade;
    }
}
