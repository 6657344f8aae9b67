/*
 * Keeps a SharePoint list, titled by Name, that records application errors as one item per
 * exception. Create builds the list and then its four columns, Delete removes the columns and then
 * the list, and AddException writes one item whose fields follow the column names set in
 * CreateColumns. Each call builds a new SiteManager from SiteAddress and targets the web at
 * WebApplicationAddress, which the constructor does not set. IsExist gates creating, deleting and
 * fetching the list. Failures are rethrown as service exceptions carrying a place number.
 */
using System;
using BRADAVAN.Sharepoint.SiteServices;
using Microsoft.SharePoint;
using BRADAVAN.Sharepoint.ExceptionServices.Exceptions;

namespace BRADAVAN.Sharepoint.ExceptionServices
{
    public class ApplicationErrorList
    {
        #region Members
        private string m_SiteAddress;
        private string m_WebApplicationAddress;
        #endregion

        #region Constant Members

        #endregion

        #region Properties
        /// <summary>
        /// Fixed list title, used as the key for every create, lookup and delete call.
        /// </summary>
        public string Name { get { return "BRADAVANApplicationErrorList"; } }
        public string SiteAddress
        {
            get { return m_SiteAddress; }
            set { m_SiteAddress = value; }
        }
        public string WebApplicationAddress
        {
            get { return m_WebApplicationAddress; }
            set { m_WebApplicationAddress = value; }
        }
        #endregion

        #region Constructors and Initializers
        public ApplicationErrorList(string siteAddress)
        {
            Initialize(siteAddress);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates application error list if it is not exist.
        /// </summary>
        public void Create()
        {
            SiteManager siteManager = GetSiteManager();

            // An existing list is left as it is, so repeated Create calls do nothing; the columns
            // of an existing list are not checked.
            if (!IsExist())
            {
                try
                {
                    siteManager.CreateList(Name, "Stores throwed errors by BRADAVAN Share Applications.", WebApplicationAddress);
                    // Columns can only be added after CreateList, because GetList inside
                    // CreateColumns throws when the list is missing; any failure from either step
                    // is wrapped with place number 1.
                    CreateColumns();
                }catch(System.Exception e){
                    throw new ErrorListCantCreatedException(1, e);
                }
            }
        }

        /// <summary>
        /// Deletes application error list and it's columns if it is exist.
        /// </summary>
        public void Delete()
        {
            if (IsExist())
            {
                try
                {
                    // RemoveColumns finds the list through GetList, so it has to run while the
                    // list still exists.
                    RemoveColumns();
                    SiteManager siteManager = GetSiteManager();
                    siteManager.DeleteList(Name, WebApplicationAddress);
                }catch(System.Exception e){
                    throw new ErrorListCantDeletedException(1, e);
                }
            }
        }

        /// <summary>
        /// Adds new exception.
        /// </summary>
        public void AddException(BaseApplicationException exception)
        {
            // Exceptions with either of these two service codes are skipped without any error;
            // every other exception becomes one new list item.
            if (exception.ServiceErrorCode != "BRADAVAN.Sharepoint.ErrorServices:Ex1" && exception.ServiceErrorCode != "BRADAVAN.Sharepoint.ErrorServices:Ex4")
            {
                // This call sits outside the try, so a missing list surfaces as
                // ErrorListNotFoundException rather than ErrorCantInsertedException.
                SPList splist = GetList();

                try
                {
                    SPListItem newItem = splist.Items.Add();
                    // These keys must match the column names added in CreateColumns exactly.
                    newItem["Error Code"] = exception.ErrorCode;
                    newItem["Error Place Number"] = exception.ErrorPlaceNumber;
                    newItem["Service Error Code"] = exception.ServiceErrorCode;
                    newItem["Error Message"] = exception.Message;
                    newItem.Update();
                }catch(System.Exception e){
                    throw new ErrorCantInsertedException(1, e);
                }
            }
        }
        /// <summary>
        /// Any exception from the lookup is swallowed and reported as false, so an unreachable site
        /// looks the same as a missing list.
        /// </summary>
        public bool IsExist()
        {
            SiteManager siteManager = GetSiteManager();
            bool ok = false;
            try
            {
                ok = siteManager.IsListExist(Name, WebApplicationAddress);
            }
            catch
            {
            }
            return ok;
        }
        #endregion

        #region Private&Protected Methods
        private void Initialize(string siteAddress)
        {
            m_SiteAddress = siteAddress;
        }
        private SiteManager GetSiteManager()
        {
            return new SiteManager(SiteAddress);
        }
        
        

        /// <summary>
        /// Error Code, Error Place Number and Error Message are required, Service Error Code is
        /// optional, and only the place number is an integer column.
        /// </summary>
        private void CreateColumns()
        {
            SPList splist = GetList();
            splist.Fields.Add("Error Code",SPFieldType.Text, true);
            splist.Fields.Add("Error Place Number", SPFieldType.Integer, true);
            splist.Fields.Add("Service Error Code", SPFieldType.Text, false);
            splist.Fields.Add("Error Message", SPFieldType.Text, true);
        }

        private void RemoveColumns()
        {
            SPList splist = GetList();
            splist.Fields.Delete("Error Code");
            splist.Fields.Delete("Error Place Number");
            splist.Fields.Delete("Service Error Code");
            splist.Fields.Delete("Error Message");
        }
        /// <summary>
        /// Has two failure paths: place 1 when IsExist reports false, and place 2 when the lookup
        /// throws a BaseServiceException; other exception types pass through unwrapped.
        /// </summary>
        private SPList GetList()
        {
            if (!IsExist())
            {
                throw new ErrorListNotFoundException(1, null);
            }

            SPList splist;

            SiteManager siteManager = GetSiteManager();
            try{
                splist = siteManager.GetList(Name, WebApplicationAddress);
            }catch(BaseServiceException e){
                throw new ErrorListNotFoundException(2, e);
            }

            return splist;
        }
        #endregion
    }
}
