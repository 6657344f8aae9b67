/*
 * Reports a list that could not be fetched, with a fixed message and code; ListUtility passes
 * place numbers 1 to 8, one per lookup overload.
 */
using System;
using BRADAVAN.Sharepoint.ExceptionServices;

namespace BRADAVAN.Sharepoint.SiteServices.Exceptions
{
    public sealed class ListNotFoundException : BaseServiceException 
    {
        public ListNotFoundException(int placeNumber, Exception innerException)
            : base("Can not get requested sharepoint list. See the stack.", "BRADAVAN.Sharepoint.SiteServices:Ex1", placeNumber ,innerException)
        {
           

        }
    }
}
