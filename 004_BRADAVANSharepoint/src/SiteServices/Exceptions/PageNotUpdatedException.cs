/*
 * Sealed service exception pairing a fixed page-update message with the SiteServices Ex24 code.
 */
using System;

namespace BRADAVAN.Sharepoint.SiteServices.Exceptions
{
    /// <summary>
    /// If a page cannot be updated.
    /// </summary>
    public sealed class PageNotUpdatedException : BRADAVAN.Sharepoint.ExceptionServices.BaseServiceException
    {
        #region CONSTRUCTORS
        /// <summary>
        /// The place number and inner exception are forwarded unchanged alongside the fixed message
        /// and code.
        /// </summary>
        public PageNotUpdatedException(int placeNumber, Exception innerException)
            : base("Page can not be updated. See the stack.", "BRADAVAN.Sharepoint.SiteServices:Ex24", placeNumber, innerException)
        {

        }

        #endregion
    }
}
