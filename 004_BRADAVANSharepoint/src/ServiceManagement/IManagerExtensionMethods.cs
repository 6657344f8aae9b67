/*
 * SaveQuery has no effect, and GetQuery returns a constant without reading queryName.
 */
namespace BRADAVAN.Sharepoint.ServiceManagement
{
    public static class IManagerExtensionMethods
    {
        public static void SaveQuery(string query, string queryname)
        {
        }

        public static string GetQuery(this IManager manager, string queryName)
        {
            return "";
        }
    }
}
