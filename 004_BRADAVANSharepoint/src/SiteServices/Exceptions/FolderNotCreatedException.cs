/*
 * Sealed service exception pairing a fixed folder-creation message with the SiteServices Ex18
 * code.
 */
using System;

namespace BRADAVAN.Sharepoint.SiteServices.Exceptions
{
    /// <summary>
    /// If a folder cannot be created.
    /// </summary>
    public sealed class FolderNotCreatedException : BRADAVAN.Sharepoint.ExceptionServices.BaseServiceException
    {
        #region CONSTRUCTORS
        /// <summary>
        /// The place number and caught exception come from the caller and go to
        /// BaseServiceException unchanged.
        /// </summary>
        public FolderNotCreatedException(int placeNumber, Exception innerException)
            : base("Folder can not be created. See the stack.", "BRADAVAN.Sharepoint.SiteServices:Ex18", placeNumber, innerException)
        {

        }

        #endregion
    }
}
