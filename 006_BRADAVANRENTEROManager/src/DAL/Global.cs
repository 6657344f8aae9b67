using System.Configuration;
using BRADAVAN.Data;

namespace BRADAVAN.RENTERO.Manager.DAL
{
    internal static class Global
    {
        public static readonly SqlDataProvider renteroDbProvider = new SqlDataProvider(ConfigurationManager.ConnectionStrings["RENTERO"].ConnectionString);
        public static readonly SqlDataProvider slkDbProvider = new SqlDataProvider(ConfigurationManager.ConnectionStrings["SLK"].ConnectionString);
    }
}
