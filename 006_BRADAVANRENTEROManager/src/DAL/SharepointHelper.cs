using Microsoft.SharePoint;

namespace BRADAVAN.RENTERO.Manager.DAL
{
    public static partial class SharepointHelper
    {
        public static SPWeb CurrentWeb
        {
            get { return SPContext.Current.Web; }
        }
    }
}
