using BRADAVAN.Data;

namespace BRADAVAN.RENTERO.Manager.DAL
{
    internal static class Global
    {
        public static readonly SqlDataProvider dbProvider = new SqlDataProvider();
    }
}
