/*
 * Records errors through one ApplicationErrorList, forwarding AddError to it; the constructor uses
 * the given address as both the list's site address and its web address.
 */
using Microsoft.SharePoint;

using BRADAVAN.Sharepoint.SiteServices;

namespace BRADAVAN.Sharepoint.ExceptionServices
{
    public sealed class ErrorManager
    {
        #region Members
        private ApplicationErrorList m_ErrorList;
        #endregion

        #region Properties
        public string WebApplicationAddress
        {
            get { return ErrorList.WebApplicationAddress; }
            set { ErrorList.WebApplicationAddress = value; }
        }
        private ApplicationErrorList ErrorList
        {
            get { return m_ErrorList; }
            set { m_ErrorList = value; }
        }
        #endregion

        #region Constructors
        public ErrorManager(string webApplicationAddress)
        {
            // The list must exist before the next line, because the WebApplicationAddress setter
            // writes through to ErrorList and would otherwise dereference null.
            ErrorList = new ApplicationErrorList(webApplicationAddress);
            WebApplicationAddress = webApplicationAddress;
        }
        #endregion 

        public void AddError(BaseApplicationException exception)
        {
            ErrorList.AddException(exception);
        }
    }
}
