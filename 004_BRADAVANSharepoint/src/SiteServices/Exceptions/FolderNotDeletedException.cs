/*
 * Signals that a folder could not be deleted; it carries a fixed message and service code, plus
 * the caller's place number and inner cause.
 */
using System;
using BRADAVAN.Sharepoint.ExceptionServices;

namespace BRADAVAN.Sharepoint.SiteServices.Exceptions
{
    [Serializable]
    public sealed class FolderNotDeletedException : BaseServiceException
    {
        public FolderNotDeletedException(int placeNumber, System.Exception innerException)
            :
            base("Folder can not be deleted. See the stack.", "BRADAVAN.Sharepoint.SiteServices:Ex19", placeNumber, innerException) { }
    }
}
