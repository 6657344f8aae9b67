/*
 * Sealed service exception that hands BaseServiceException a fixed message and the ErrorServices
 * Ex4 error code.
 */
using System;

namespace BRADAVAN.Sharepoint.ExceptionServices.Exceptions
{
    #region CONSTRUCTORS
    /// <summary>
    /// If application error list is not found
    /// </summary>
    public sealed class ErrorListNotFoundException : BaseServiceException
    {
        /// <summary>
        /// Only the place number and inner exception vary; both pass to the base unchanged.
        /// </summary>
        public ErrorListNotFoundException(int placeNumber, Exception innerException)
            : base("Application error list does not found.", "BRADAVAN.Sharepoint.ErrorServices:Ex4", placeNumber, innerException)
        {

        }
    }
    #endregion
}
