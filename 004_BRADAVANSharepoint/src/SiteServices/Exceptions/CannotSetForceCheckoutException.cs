/*
 * Sealed service exception giving BaseServiceException a fixed ForceCheckout message and the
 * SiteServices Ex29 code.
 */
using System;

namespace BRADAVAN.Sharepoint.SiteServices.Exceptions
{
    /// <summary>
    /// If a forcecheckout value cannot be set.
    /// </summary>
    public sealed class CannotSetForceCheckoutException : BRADAVAN.Sharepoint.ExceptionServices.BaseServiceException
    {

        #region CONSTRUCTORS
        /// <summary>
        /// Callers pass a place number and the caught exception, which are forwarded with the fixed
        /// text and code.
        /// </summary>
        public CannotSetForceCheckoutException(int placeNumber, Exception innerException)
            : base("Can not set ForceCheckout property of the list.", "BRADAVAN.Sharepoint.SiteServices:Ex29", placeNumber, innerException)
        {

        }

        #endregion
    }
}
