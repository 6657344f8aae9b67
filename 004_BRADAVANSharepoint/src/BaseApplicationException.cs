/*
 * Holds an application error's code, place number, service error code and web URL alongside the
 * message and cause. When asked to, it logs itself during construction by handing itself to an
 * ErrorManager opened for that URL.
 */
using System;

namespace BRADAVAN.Sharepoint
{
    public class BaseApplicationException : ApplicationException 
    {
        private string m_ErrorCode;
        private int m_ErrorPlaceNumber;
        private string m_ServiceErrorCode;
        private string m_WebUrl;

        public string ServiceErrorCode
        {
            get { return m_ServiceErrorCode; }
        }

        public string ErrorCode
        {
            get { return m_ErrorCode; }
        }

        public int ErrorPlaceNumber
        {
            get { return m_ErrorPlaceNumber; }
        }

        public string WebUrl
        {
            get { return m_WebUrl; }
        }

        public BaseApplicationException(string message, string errorCode, int errorPlaceNumber, string serviceErrorCode, Exception innerException, string webApplicationURL, bool record)
            : base(message, innerException)
        {
            m_ErrorCode = errorCode;
            m_ErrorPlaceNumber = errorPlaceNumber;
            m_ServiceErrorCode = serviceErrorCode;
            m_WebUrl = webApplicationURL;

            // Logging comes after every field is set because AddError receives this instance;
            // anything AddError throws leaves the constructor in place of this exception.
            if (record)
            {
                ExceptionServices.ErrorManager errorManager = new ExceptionServices.ErrorManager(WebUrl);
                errorManager.AddError(this);
            }
        }
    }
}
