/*
 * Raised by FieldUtility.CreateField with place number 1 when adding the field or reading it back
 * from the web fails.
 */
using System;
using BRADAVAN.Sharepoint.ExceptionServices;

namespace BRADAVAN.Sharepoint.SiteServices.Exceptions
{
    [Serializable]
    public sealed class FieldCantCreatedException : BaseServiceException
    {
        public FieldCantCreatedException(int placeNumber, System.Exception innerException)
            : base("Field can not be created. See the stack.", "BRADAVAN.Sharepoint.SiteServices:Ex6", placeNumber, innerException) { }
    }
}
