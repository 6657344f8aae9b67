using System.Data;

namespace BRADAVAN.RENTERO.Manager.DAL
{
    public class DataManager
    {
        /// <summary>
        /// Id of the last row inserted on the open RENTERO connection.
        /// </summary>
        public int GetLastInsertedId()
        {
            return Global.renteroDbProvider.ExecuteScalar("SELECT @@IDENTITY", CommandType.Text, null);
        }

        public static bool HasData(DataSet ds)
        {
            return ds != null && ds.Tables.Count > 0 && HasData(ds.Tables[0]);
        }

        public static bool HasData(DataTable dt)
        {
            return dt != null && dt.Rows.Count > 0;
        }
    }
}
