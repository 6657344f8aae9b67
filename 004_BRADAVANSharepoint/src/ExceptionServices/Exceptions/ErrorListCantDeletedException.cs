/*
 * Raised when the error list or its columns cannot be removed; ApplicationErrorList.Delete wraps
 * any failure in it with place number 1.
 */
using System;

namespace BRADAVAN.Sharepoint.ExceptionServices.Exceptions
{
    [Serializable]
    public sealed class ErrorListCantDeletedException : BaseServiceException
    {
        public ErrorListCantDeletedException(int errorPlaceNumber, System.Exception innerException)
            : base("Application error list or it's columns cant deleted.", "BRADAVAN.Sharepoint.ErrorServices:Ex3", errorPlaceNumber, innerException) { }
    }
}
