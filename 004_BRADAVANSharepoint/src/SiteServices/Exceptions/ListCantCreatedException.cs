/*
 * Signals that a SharePoint list could not be created; the caller supplies the place number and
 * the underlying exception, and the message and code are fixed.
 */
using System;
using System.Collections.Generic;
using Microsoft.SharePoint;
using BRADAVAN.Sharepoint.ExceptionServices;

namespace BRADAVAN.Sharepoint.SiteServices.Exceptions
{
    [Serializable]
    public sealed class ListCantCreatedException:BaseServiceException
    {
        public ListCantCreatedException(int placeNumber, System.Exception innerException) 
            :
            base("List can not be created. See the stack.", "BRADAVAN.Sharepoint.SiteServices:Ex2", placeNumber, innerException) { }
    }
}
