/*
 * Thrown by WebPartUtility.AddWebPartToPage, with place 1 or 2 depending on the overload, when
 * adding a web part fails.
 */
using System;

namespace BRADAVAN.Sharepoint.SiteServices.Exceptions
{
    /// <summary>
    /// If webpart is not added to a page.
    /// </summary>
    public sealed class WebPartNotAddedException : BRADAVAN.Sharepoint.ExceptionServices.BaseServiceException
    {
        #region CONSTRUCTORS
        /// <summary>
        /// Forwards the fixed message, the Ex25 code, the place number and the cause to
        /// BaseServiceException.
        /// </summary>
        public WebPartNotAddedException(int placeNumber, Exception innerException)
            : base("Webpart cannot be added. See the stack.", "BRADAVAN.Sharepoint.SiteServices:Ex25", placeNumber, innerException)
        {

        }

        #endregion
    }
}
