/*
 * Sealed service exception pairing a fixed page-deletion message with the SiteServices Ex22 code.
 */
using System;

namespace BRADAVAN.Sharepoint.SiteServices.Exceptions
{
    /// <summary>
    /// If a page cannot be deleted.
    /// </summary>
    public sealed class PageNotDeletedException : BRADAVAN.Sharepoint.ExceptionServices.BaseServiceException
    {
        #region CONSTRUCTORS
        /// <summary>
        /// The place number and inner exception are forwarded unchanged alongside the fixed message
        /// and code.
        /// </summary>
        public PageNotDeletedException(int placeNumber, Exception innerException)
            : base("Page can not be deleted. See the stack.", "BRADAVAN.Sharepoint.SiteServices:Ex22", placeNumber, innerException)
        {

        }
        #endregion
    }
}
