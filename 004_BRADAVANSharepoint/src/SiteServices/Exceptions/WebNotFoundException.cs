/*
 * Raised by the six GetWeb overloads in WebUtility, with place numbers 1 to 6 telling which
 * overload failed to open the web.
 */
using System;

using BRADAVAN.Sharepoint.ExceptionServices;
using BRADAVAN.Sharepoint.SiteServices;
using Microsoft.SharePoint;

namespace BRADAVAN.Sharepoint.SiteServices.Exceptions
{
    [Serializable]
    public sealed class WebNotFoundException : BaseServiceException
    {
        public WebNotFoundException(int placeNumber, System.Exception innerException) 
            : 
            base("Can not get requested sharepoint web. See the stack.", "BRADAVAN.Sharepoint.SiteServices:Ex10", placeNumber, innerException) { }
    }
}
