/*
 * Thrown by WebPartUtility.ConvertValue with place number 1 when a string cannot be converted to a
 * property's type.
 */
using System;

namespace BRADAVAN.Sharepoint.SiteServices.Exceptions
{
    /// <summary>
    /// If property type can not be found.
    /// </summary>
    public sealed class UnknownPropertyTypeException : BRADAVAN.Sharepoint.ExceptionServices.BaseServiceException
    {
        #region CONSTRUCTORS
        /// <summary>
        /// Forwards the fixed message, the Ex27 code, the place number and the cause to the base.
        /// </summary>
        public UnknownPropertyTypeException(int placeNumber, Exception innerException)
            : base("Webpart cannot be set. See the stack.", "BRADAVAN.Sharepoint.SiteServices:Ex27", placeNumber, innerException)
        {

        }

        #endregion
    }
}
