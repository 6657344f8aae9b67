/*
 * Raised when a field cannot be added to a SharePoint list; both AssignFieldToList overloads in
 * FieldUtility throw it, with place numbers 1 and 2.
 */
using System;

using BRADAVAN.Sharepoint.ExceptionServices;
using Microsoft.SharePoint;

namespace BRADAVAN.Sharepoint.SiteServices.Exceptions
{
    [Serializable]
    public sealed class CannotAssignFieldToListException : BaseServiceException
    {
        public CannotAssignFieldToListException(int placeNumber, System.Exception innerException) 
            : 
            base("Can not assign field to sharepoint list. See the stack.", "BRADAVAN.Sharepoint.SiteServices:Ex9", placeNumber, innerException) { }
    }
}
