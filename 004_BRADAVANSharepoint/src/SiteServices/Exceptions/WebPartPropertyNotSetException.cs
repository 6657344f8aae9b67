/*
 * Thrown by the WebPartUtility.SetWebPartProperty overloads, with place numbers 1 to 4, when
 * finding or setting a property fails.
 */
using System;

namespace BRADAVAN.Sharepoint.SiteServices.Exceptions
{
    /// <summary>
    /// If property of a webpart is not set.
    /// </summary>
    public sealed class WebPartPropertyNotSetException : BRADAVAN.Sharepoint.ExceptionServices.BaseServiceException
    {
        #region CONSTRUCTORS
        /// <summary>
        /// Forwards the fixed message, the Ex27 code, the place number and the cause to the base.
        /// </summary>
        public WebPartPropertyNotSetException(int placeNumber, Exception innerException)
            : base("Webpart cannot be set. See the stack.", "BRADAVAN.Sharepoint.SiteServices:Ex27", placeNumber, innerException)
        {

        }

        #endregion
    }
}
