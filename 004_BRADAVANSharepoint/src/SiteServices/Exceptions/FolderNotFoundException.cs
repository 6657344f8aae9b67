/*
 * Reports a folder that could not be found, with a fixed message and code, the caller's place
 * number and the cause.
 */
using System;
using BRADAVAN.Sharepoint.ExceptionServices;

namespace BRADAVAN.Sharepoint.SiteServices.Exceptions
{
    public sealed class FolderNotFoundException : BaseServiceException
    {
        public FolderNotFoundException(int placeNumber, Exception innerException)
            : base("Folder can not be found. See the stack.", "BRADAVAN.Sharepoint.SiteServices:Ex20", placeNumber ,innerException)
        {
        }
    }
}
