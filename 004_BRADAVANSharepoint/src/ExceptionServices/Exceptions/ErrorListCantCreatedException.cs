/*
 * Reports that the error list or its columns could not be created, with a fixed message and code
 * plus place number and cause.
 */
using System;

namespace BRADAVAN.Sharepoint.ExceptionServices.Exceptions
{
    public sealed class ErrorListCantCreatedException : BaseServiceException
    {
        public ErrorListCantCreatedException(int errorPlaceNumber, Exception innerException)
            : base("Application error list or it's columns cant created.", "BRADAVAN.Sharepoint.ErrorServices:Ex2", errorPlaceNumber, innerException)
        {
        }
    }
}
