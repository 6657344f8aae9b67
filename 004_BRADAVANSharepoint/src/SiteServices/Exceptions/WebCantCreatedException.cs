/*
 * Raised by all four CreateWeb overloads in WebUtility, each with place number 1, when adding or
 * updating the new web fails.
 */
using System;
using BRADAVAN.Sharepoint.ExceptionServices;

namespace BRADAVAN.Sharepoint.SiteServices.Exceptions
{
    [Serializable]
    public sealed class WebCantCreatedException : BaseServiceException
    {
        public WebCantCreatedException(int placeNumber, System.Exception innerException)
            : base("Web can not be created. See the stack.", "BRADAVAN.Sharepoint.SiteServices:Ex11", placeNumber, innerException) { }
    }
}
