/*
 * Reports that an error record could not be inserted, with a fixed message and code, the caller's
 * place number and the cause.
 */
using System;

namespace BRADAVAN.Sharepoint.ExceptionServices.Exceptions
{
    public sealed class ErrorCantInsertedException : BaseServiceException
    {
        public ErrorCantInsertedException(int errorPlaceNumber, Exception innerException):
            base("An error can not inserted.", "BRADAVAN.Sharepoint.ErrorServices:Ex1",errorPlaceNumber, innerException)
        {
        }
    }
}
