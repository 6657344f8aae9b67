/*
 * Signals that a site collection could not be created; it passes a fixed message and service code,
 * with the caller's place number and cause, to BaseServiceException.
 */
using System;
using BRADAVAN.Sharepoint.ExceptionServices;

namespace BRADAVAN.Sharepoint.SiteServices.Exceptions
{
    [Serializable]
    public sealed class SiteCantCreatedException : BaseServiceException
    {
        public SiteCantCreatedException(int placeNumber, System.Exception innerException)
            : base("Site can not be created. See the stack.", "BRADAVAN.Sharepoint.SiteServices:Ex15", placeNumber, innerException) { }
    }
}
