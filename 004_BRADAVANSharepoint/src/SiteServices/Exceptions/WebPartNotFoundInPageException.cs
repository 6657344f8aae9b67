/*
 * Thrown by WebPartUtility.GetWebPartFromPage, with place 1 to 4 depending on the overload, when
 * no web part matches or the lookup fails.
 */
using System;

namespace BRADAVAN.Sharepoint.SiteServices.Exceptions
{
    /// <summary>
    /// If webpart is not found in a page.
    /// </summary>
    public sealed class WebPartNotFoundInPageException : BRADAVAN.Sharepoint.ExceptionServices.BaseServiceException
    {
        #region CONSTRUCTORS
        /// <summary>
        /// Forwards the fixed message, the Ex28 code, the place number and the cause to the base.
        /// </summary>
        public WebPartNotFoundInPageException(int placeNumber, Exception innerException)
            : base("Webpart cannot be found in page. See the stack.", "BRADAVAN.Sharepoint.SiteServices:Ex28", placeNumber, innerException)
        {

        }

        #endregion
    }
}
