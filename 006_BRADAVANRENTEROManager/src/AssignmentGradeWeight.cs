using System.Data;
using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager
{
    public class AssignmentGradeWeight
    {
        public int Id { get; set; }
        public int AssignmentItemId { get; set; }
        public float Weight { get; set; }

        public int Save()
        {
            int id = AssignmentGradeWeightManager.Save(this);
            Id = id;
            return id;
        }

        public static DataSet Search(SearchAssignmentGradeWeightParameters parameters)
        {
            return AssignmentGradeWeightManager.Search(parameters);
        }
    }

    public struct SearchAssignmentGradeWeightParameters
    {
        public int assignmentItemId;
        public float weight;
    }
}
