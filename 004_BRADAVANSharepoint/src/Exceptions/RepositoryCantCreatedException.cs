/*
 * Raised when a repository list cannot be created; unlike the fixed-code exceptions, the caller
 * supplies the service error code, which CreateRepository takes from the repository.
 */
using System;
using BRADAVAN.Sharepoint.ExceptionServices;

namespace BRADAVAN.Sharepoint.Exceptions
{
    [Serializable]
    public sealed class RepositoryCantCreatedException : BaseServiceException
    {
        public RepositoryCantCreatedException(int errorPlaceNumber, System.Exception innerException, string errorCode)
            : base("Repository can not created.", errorCode , errorPlaceNumber, innerException) { }
    }
}
