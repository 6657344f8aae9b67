/*
 * One band of a grade schema: a Value with its StartPoint and EndPoint, tied to its schema by
 * GradeSchemaId. Each method hands the object to GradeSchemaPointManager, and Load refreshes every
 * field but Id from the row with that Id, changing nothing if none is found.
 */
using System.Data;
using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager
{
    public class GradeSchemaPoint
    {
        public int Id { get; set; }
        public int GradeSchemaId { get; set; }
        public string Value { get; set; }
        public int StartPoint { get; set; }
        public int EndPoint { get; set; }

        /// <returns>Id of the new point; -1 on failure, -2 if its schema is used by a course</returns>
        public int Save()
        {
            int id = GradeSchemaPointManager.Save(this);
            // Id takes the code too, so after a failed Save it holds -1 or -2 instead of a row id.
            Id = id;
            return id;
        }

        public bool Update()
        {
            return GradeSchemaPointManager.Update(this);
        }

        public bool Delete()
        {
            return GradeSchemaPointManager.Delete(this);
        }

        public void Load()
        {
            GradeSchemaPoint gradeSchemaPoint = GradeSchemaPointManager.GetById(Id);
            if (gradeSchemaPoint != null)
            {
                GradeSchemaId = gradeSchemaPoint.GradeSchemaId;
                Value = gradeSchemaPoint.Value;
                StartPoint = gradeSchemaPoint.StartPoint;
                EndPoint = gradeSchemaPoint.EndPoint;
            }
        }

        public static DataSet Search(SearchGradeSchemaPointParameters parameters)
        {
            return GradeSchemaPointManager.Search(parameters);
        }
    }

    /// <summary>
    /// Carries the GradeSchemaId that GradeSchemaPointManager.Search filters on.
    /// </summary>
    public struct SearchGradeSchemaPointParameters
    {
        public int GradeSchemaId;
    }
}
