/*
 * Signals that the requested site collection could not be obtained; the place number and inner
 * exception come from the caller, and the message and code are fixed.
 */
using System;

using BRADAVAN.Sharepoint.ExceptionServices;
using Microsoft.SharePoint;

namespace BRADAVAN.Sharepoint.SiteServices.Exceptions
{
    [Serializable]
    public sealed class SiteNotFoundException:BaseServiceException
    {
        public SiteNotFoundException(int placeNumber, System.Exception innerException)
            : 
            base("Can not get requested sharepoint site collection. See the stack.", "BRADAVAN.Sharepoint.SiteServices:Ex14", placeNumber, innerException) { }
    }
}
