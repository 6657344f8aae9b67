using System.Data;

namespace BRADAVAN.RENTERO.Manager.DAL
{
    /// <summary>
    /// The media files of the current web: the items of its media library.
    /// </summary>
    public static class MediaManager
    {
        public static DataTable getDataTable(string listName)
        {
            return SharepointHelper.CurrentWeb.Lists[listName].Items.GetDataTable();
        }
    }
}
