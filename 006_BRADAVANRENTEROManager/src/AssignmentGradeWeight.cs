/*
 * Saves an assignment's grade weight as an upsert keyed on AssignmentItemId, using a search to
 * choose between update and insert.
 */
using System.Data;
using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager
{
    public class AssignmentGradeWeight
    {
        public int Id { get; set; }
        public int AssignmentItemId { get; set; }
        public float Weight { get; set; }

        /// <summary>Saves the assignment's weight: updates its row if it has one, inserts one otherwise.</summary>
        public int Save()
        {
            DataSet saved = Search(new SearchAssignmentGradeWeightParameters { assignmentItemId = AssignmentItemId });
            if (DataManager.HasData(saved))
            {
                // Takes the first matching row's Id so the update targets that row; -1 comes back
                // when the update reports no change.
                Id = System.Convert.ToInt32(saved.Tables[0].Rows[0]["Id"]);
                return AssignmentGradeWeightManager.Update(this) ? Id : -1;
            }
            // No row exists yet for this item, so insert and keep the new id.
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
