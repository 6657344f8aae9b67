/*
 * Works as a facade over SharePoint site-administration work: an instance holds a site address and
 * an optional page list name, and each public operation creates a new helper object (list, field,
 * web, site, folder, page or web part) and forwards its arguments to it unchanged. Each helper is
 * built with the manager itself, so the two read-only properties are what the helpers can see of
 * this instance. Nothing is cached between calls, and the two fields are set only in the
 * constructors, so an instance keeps the same state for its whole life. The three static methods
 * and the parameterless constructor read SPContext.Current and therefore need a running SharePoint
 * request.
 */
#region Using Directives

using System;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Security.Principal;

using Microsoft.SharePoint;
using System.Web;
using Microsoft.SharePoint.Publishing;

#endregion

namespace BRADAVAN.Sharepoint.SiteServices
{
    /// <summary>
    /// Sealed, so it cannot be subclassed. Adding an operation means adding a forwarding method
    /// here and, where needed, a matching member on the helper it delegates to.
    /// </summary>
    public sealed class SiteManager
    {

        #region Private Members

        /// <summary>
        /// Set by every constructor and never reassigned afterwards, because the property exposing
        /// it has no setter.
        /// </summary>
        private string m_SiteAddress;
        /// <summary>
        /// Only the two-argument constructor assigns this, so instances built any other way keep it
        /// null.
        /// </summary>
        private string m_PageListName;
        #endregion

        #region Properties

        /// <summary>
        /// Read-only view of the address given at construction. The helpers receive the manager
        /// itself, and this property is how they can read that address.
        /// </summary>
        public string SiteAddress
        {
            get { return m_SiteAddress; }
        }

        /// <summary>
        /// Null unless the instance was built with the two-argument constructor.
        /// </summary>
        public string PageListName
        {
            get { return m_PageListName; }
        }



        #endregion

        #region Public Methods

        /// <summary>
        /// Needs SPContext.Current, which is null outside a SharePoint request, so calling this
        /// from a console tool or timer job fails on the property access.
        /// </summary>
        public static string GetCurrentWebApplicationUrl()
        {
            // Indexes the web application's site collection list at position 0. The using block
            // disposes that SPSite once its Url has been read, and the returned string stays valid
            // after disposal.
            using (SPSite site = SPContext.Current.Site.WebApplication.Sites[0])
            {
                return site.Url;
            }
        }

        /// <summary>
        /// Returns the URL of the web serving the current request, which may be a subsite.
        /// GetCurrentSiteUrl returns the site collection root instead.
        /// </summary>
        public static string GetCurrentWebUrl()
        {
            return SPContext.Current.Web.Url;
        }

        /// <summary>
        /// Same context requirement as the other static methods. The instance state plays no part,
        /// so these three work without constructing a SiteManager.
        /// </summary>
        public static string GetCurrentSiteUrl()
        {
            return SPContext.Current.Site.Url;
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Leaves PageListName null, so use the two-argument constructor when the page list name
        /// matters.
        /// </summary>
        public SiteManager(string siteAddress)
        {
            this.m_SiteAddress = siteAddress;
        }

        /// <summary>
        /// The only constructor that sets both fields. Neither argument is checked, so null or
        /// empty values are stored as given.
        /// </summary>
        public SiteManager(string siteAddress, string pageListName)
        {
            this.m_SiteAddress = siteAddress;
            this.m_PageListName = pageListName;

        }

        /// <summary>
        /// Binds the instance to the site collection of the current request, so it needs the same
        /// SPContext.Current as the static methods.
        /// </summary>
        public SiteManager()
        {
            // Takes the site collection URL, not the current web's URL, so an instance created on
            // a subsite still holds the root address.
            this.m_SiteAddress = SPContext.Current.Site.Url;

        }
        #endregion

        #region ListUtility

        /// <summary>
        /// Like every member below, this builds a new ListUtility for the single call and discards
        /// it afterwards. Nothing the helper holds carries over to the next call.
        /// </summary>
        public bool IsListExist(string listName, string relativeWebUrl)
        {
            ListUtility listUtility = GetListUtility();

            return listUtility.IsListExist(listName, relativeWebUrl);
        }

        public bool IsListExist(string listName)
        {
            ListUtility listUtility = GetListUtility();

            return listUtility.IsListExist(listName);
        }

        /// <summary>
        /// Hands the flag to the helper unchanged. This method saves nothing itself and returns
        /// nothing, so callers cannot confirm the change from here.
        /// </summary>
        public void SetForceCheckout(string listName, bool forceCheckout)
        {
            ListUtility listUtility = GetListUtility();

            listUtility.SetForceCheckout(listName, forceCheckout);
        }

        public void SetForceCheckout(string listName, bool forceCheckout, string relativeWebUrl)
        {
            ListUtility listUtility = GetListUtility();

            listUtility.SetForceCheckout(listName, forceCheckout, relativeWebUrl);
        }

        /// <summary>
        /// The string and Guid overloads differ only by the identifier type. A null literal binds
        /// to the string overload, because Guid is a struct and cannot take null.
        /// </summary>
        public SPDocumentLibrary GetDocumentLibrary(string documentLibraryName, string relativeWebUrl)
        {
            ListUtility listUtility = GetListUtility();

            return listUtility.GetDocumentLibrary(documentLibraryName, relativeWebUrl);
        }

        public SPDocumentLibrary GetDocumentLibrary(string documentLibraryName)
        {
            ListUtility listUtility = GetListUtility();

            return listUtility.GetDocumentLibrary(documentLibraryName);
        }

        /// <summary>
        /// Identifies the library by Guid instead of by name, and passes relativeWebUrl through as
        /// given.
        /// </summary>
        public SPDocumentLibrary GetDocumentLibrary(Guid documentLibraryId, string relativeWebUrl)
        {
            ListUtility listUtility = GetListUtility();

            return listUtility.GetDocumentLibrary(documentLibraryId, relativeWebUrl);
        }

        public SPDocumentLibrary GetDocumentLibrary(Guid documentLibraryId)
        {
            ListUtility listUtility = GetListUtility();

            return listUtility.GetDocumentLibrary(documentLibraryId);
        }

        /// <summary>
        /// Mirrors the GetDocumentLibrary overloads, but the return type is SPList rather than
        /// SPDocumentLibrary.
        /// </summary>
        public SPList GetList(string listName, string relativeWebUrl)
        {
            ListUtility listUtility = GetListUtility();

            return listUtility.GetList(listName, relativeWebUrl);
        }

        public SPList GetList(string listName)
        {
            ListUtility listUtility = GetListUtility();

            return listUtility.GetList(listName);
        }

        public SPList GetList(Guid listId, string relativeWebUrl)
        {
            ListUtility listUtility = GetListUtility();

            return listUtility.GetList(listId, relativeWebUrl);
        }

        public SPList GetList(Guid listId)
        {
            ListUtility listUtility = GetListUtility();

            return listUtility.GetList(listId);
        }

        /// <summary>
        /// The overload without relativeWebUrl leaves the choice of web entirely to ListUtility.
        /// </summary>
        public SPDocumentLibrary CreateDocumentLibrary(string documentLibraryName, string description, string relativeWebUrl)
        {
            ListUtility listUtility = GetListUtility();

            return listUtility.CreateDocumentLibrary(documentLibraryName, description, relativeWebUrl);
        }

        public SPDocumentLibrary CreateDocumentLibrary(string documentLibraryName, string description)
        {
            ListUtility listUtility = GetListUtility();

            return listUtility.CreateDocumentLibrary(documentLibraryName, description);
        }

        /// <summary>
        /// Both this overload and the one taking a folder have three strings and a byte array. The
        /// position of the array chooses the overload: Upload("Docs", "a.txt", bytes, "/sub") binds
        /// to the relativeWebUrl overload, while Upload("Docs", "Folder1", "a.txt", bytes) binds to
        /// the folderUrl one.
        /// </summary>
        public SPListItem Upload(string documentLibraryName, string filename, byte[] content)
        {
            ListUtility listUtility = GetListUtility();

            return listUtility.Upload(documentLibraryName, filename, content);
        }

        public SPListItem Upload(string documentLibraryName, string filename, byte[] content, string relativeWebUrl)
        {
            ListUtility listUtility = GetListUtility();

            return listUtility.Upload(documentLibraryName, filename, content, relativeWebUrl);
        }

        /// <summary>
        /// Here folderUrl comes before filename, which reverses the positions the relativeWebUrl
        /// overload uses for its strings. Swapping the arguments still compiles, so check the order
        /// carefully.
        /// </summary>
        public SPListItem Upload(string documentLibraryName, string folderUrl, string filename, byte[] content)
        {
            ListUtility listUtility = GetListUtility();

            return listUtility.Upload(documentLibraryName, folderUrl, filename, content);
        }

        /// <summary>
        /// Combines folder placement and web selection, and passes all five values to the helper in
        /// the same order.
        /// </summary>
        public SPListItem Upload(string documentLibraryName, string folderUrl, string filename, byte[] content, string relativeWebUrl)
        {
            ListUtility listUtility = GetListUtility();

            return listUtility.Upload(documentLibraryName, folderUrl, filename, content, relativeWebUrl);
        }

        /// <summary>
        /// Forwards to ListUtility.CreateList and returns whatever the helper produces.
        /// </summary>
        public SPList CreateList(string listName, string description, string relativeWebUrl)
        {
            ListUtility listUtility = GetListUtility();

            return listUtility.CreateList(listName, description, relativeWebUrl);
        }

        public SPList CreateList(string listName, string description)
        {
            ListUtility listUtility = GetListUtility();

            return listUtility.CreateList(listName, description);
        }

        public void UpdateDocumentLibrary(string documentLibraryName, string title, string description, string relativeWebUrl)
        {
            ListUtility listUtility = GetListUtility();

            listUtility.UpdateDocumentLibrary(documentLibraryName, title, description, relativeWebUrl);
        }

        public void UpdateDocumentLibrary(string documentLibraryName, string title, string description)
        {
            ListUtility listUtility = GetListUtility();

            listUtility.UpdateDocumentLibrary(documentLibraryName, title, description);
        }

        /// <summary>
        /// Forwards to the helper's UpdateDocumentLibrary with the same arguments, so lists and
        /// document libraries share one update path in ListUtility.
        /// </summary>
        public void UpdateList(string listName, string title, string description, string relativeWebUrl)
        {
            ListUtility listUtility = GetListUtility();

            listUtility.UpdateDocumentLibrary(listName, title, description, relativeWebUrl);
        }

        /// <summary>
        /// Like the overload above, this calls UpdateDocumentLibrary on the helper, here without a
        /// web URL.
        /// </summary>
        public void UpdateList(string listName, string title, string description)
        {
            ListUtility listUtility = GetListUtility();

            listUtility.UpdateDocumentLibrary(listName, title, description);
        }

        /// <summary>
        /// Four DeleteDocumentLibrary overloads cover name or Guid, each with or without
        /// relativeWebUrl. All of them forward directly to the matching helper method.
        /// </summary>
        public void DeleteDocumentLibrary(string documentLibraryName, string relativeWebUrl)
        {
            ListUtility listUtility = GetListUtility();

            listUtility.DeleteDocumentLibrary(documentLibraryName, relativeWebUrl);
        }

        public void DeleteDocumentLibrary(Guid documentLibraryId, string relativeWebUrl)
        {
            ListUtility listUtility = GetListUtility();

            listUtility.DeleteDocumentLibrary(documentLibraryId, relativeWebUrl);
        }

        public void DeleteDocumentLibrary(string documentLibraryName)
        {
            ListUtility listUtility = GetListUtility();

            listUtility.DeleteDocumentLibrary(documentLibraryName);
        }

        public void DeleteDocumentLibrary(Guid documentLibraryId)
        {
            ListUtility listUtility = GetListUtility();

            listUtility.DeleteDocumentLibrary(documentLibraryId);
        }

        /// <summary>
        /// DeleteList offers name with web URL, name alone, and Guid alone, and each forwards to
        /// the helper overload with the same signature.
        /// </summary>
        public void DeleteList(string listName, string relativeWebUrl)
        {
            ListUtility listUtility = GetListUtility();

            listUtility.DeleteList(listName, relativeWebUrl);
        }

        public void DeleteList(string listName)
        {
            ListUtility listUtility = GetListUtility();

            listUtility.DeleteList(listName);
        }

        public void DeleteList(Guid listId)
        {
            ListUtility listUtility = GetListUtility();

            listUtility.DeleteList(listId);
        }

        #endregion

        #region FieldUtility

        /// <summary>
        /// Field lookups require relativeWebUrl. The field overloads in this region have no form
        /// that omits it.
        /// </summary>
        public SPField GetField(string displayName, string relativeWebUrl)
        {
            FieldUtility fieldUtility = GetFieldUtility();

            return fieldUtility.GetField(displayName, relativeWebUrl);

        }

        /// <summary>
        /// Guid lookup counterpart of the display-name overload above.
        /// </summary>
        public SPField GetField(Guid fieldId, string relativeWebUrl)
        {
            FieldUtility fieldUtility = GetFieldUtility();

            return fieldUtility.GetField(fieldId, relativeWebUrl);
        }

        /// <summary>
        /// Returns the created SPField, so a caller can pass it straight to
        /// AssignFieldToList(SPField, ...).
        /// </summary>
        public SPField CreateField(string displayName, SPFieldType fieldType, bool isRequired, string relativeWebUrl)
        {
            FieldUtility fieldUtility = GetFieldUtility();

            return fieldUtility.CreateField(displayName, fieldType, isRequired, relativeWebUrl);

        }

        /// <summary>
        /// Without listName the call names no list, and with it (next overload) the same update is
        /// aimed at a named list. How each case is applied is decided by FieldUtility.
        /// </summary>
        public void UpdateField(string fieldName, bool isRequired, string relativeWebUrl)
        {
            FieldUtility fieldUtility = GetFieldUtility();

            fieldUtility.UpdateField(fieldName, isRequired, relativeWebUrl);
        }

        /// <summary>
        /// Takes listName last, after relativeWebUrl. Both are strings, so transposing them still
        /// compiles.
        /// </summary>
        public void UpdateField( string fieldName, bool isRequired, string relativeWebUrl, string listName)
        {
            FieldUtility fieldUtility = GetFieldUtility();

            fieldUtility.UpdateField( fieldName, isRequired, relativeWebUrl, listName);
        }

        /// <summary>
        /// Identifies the field by Guid and also passes an SPFieldType, which the name-based
        /// UpdateField overloads do not take.
        /// </summary>
        public void UpdateField(Guid fieldId, SPFieldType fieldType, bool isRequired, string relativeWebUrl)
        {
            FieldUtility fieldUtility = GetFieldUtility();

            fieldUtility.UpdateField(fieldId, fieldType, isRequired, relativeWebUrl);
        }

        public void UpdateField(Guid fieldId, SPFieldType fieldType, bool isRequired, string relativeWebUrl, string listName)
        {
            FieldUtility fieldUtility = GetFieldUtility();

            fieldUtility.UpdateField(fieldId, fieldType, isRequired, relativeWebUrl, listName);
        }

        /// <summary>
        /// The four DeleteField overloads differ by Guid or name and by whether a listName is
        /// given. Each forwards directly to the matching helper overload.
        /// </summary>
        public void DeleteField(Guid fieldId, string relativeWebUrl)
        {
            FieldUtility fieldUtility = GetFieldUtility();

            fieldUtility.DeleteField(fieldId, relativeWebUrl);

        }

        public void DeleteField(string fieldName, string relativeWebUrl)
        {
            FieldUtility fieldUtility = GetFieldUtility();

            fieldUtility.DeleteField(fieldName, relativeWebUrl);

        }

        public void DeleteField(Guid fieldId, string relativeWebUrl, string listName)
        {
            FieldUtility fieldUtility = GetFieldUtility();

            fieldUtility.DeleteField(fieldId, relativeWebUrl, listName);

        }

        public void DeleteField(string fieldName, string relativeWebUrl, string listName)
        {
            FieldUtility fieldUtility = GetFieldUtility();

            fieldUtility.DeleteField(fieldName, relativeWebUrl, listName);

        }

        /// <summary>
        /// Takes an SPField object the caller already holds, for example one returned by
        /// CreateField.
        /// </summary>
        public void AssignFieldToList(SPField field, string relativeWebUrl, string listName)
        {
            FieldUtility fieldUtility = GetFieldUtility();

            fieldUtility.AssignFieldToList(field, relativeWebUrl, listName);
        }

        /// <summary>
        /// Takes the field's definition (display name, type, required flag) instead of an SPField,
        /// and leaves creating or reusing the field to the helper.
        /// </summary>
        public void AssignFieldToList(string displayName, SPFieldType fieldType, bool isRequired, string relativeWebUrl, string listName)
        {
            FieldUtility fieldUtility = GetFieldUtility();

            fieldUtility.AssignFieldToList(displayName, fieldType, isRequired, relativeWebUrl, listName);
        }
        #endregion

        #region WebUtility

        /// <summary>
        /// GetWeb(null) does not compile, because a null literal matches both the string and the
        /// SPSite overloads. Cast the null to pick one. SiteManager keeps no reference to the
        /// returned SPWeb and never disposes it.
        /// </summary>
        public SPWeb GetWeb(string relativeWebUrl)
        {
            WebUtility webUtility = GetWebUtility();

            return webUtility.GetWeb(relativeWebUrl);
        }

        public SPWeb GetWeb()
        {
            WebUtility webUtility = GetWebUtility();

            return webUtility.GetWeb();
        }

        /// <summary>
        /// Passes a caller-supplied SPSite through, so the caller keeps responsibility for that
        /// site object's lifetime.
        /// </summary>
        public SPWeb GetWeb(SPSite site, string relativeWebUrl)
        {
            WebUtility webUtility = GetWebUtility();

            return webUtility.GetWeb(site, relativeWebUrl);
        }

        public SPWeb GetWeb(SPSite site)
        {
            WebUtility webUtility = GetWebUtility();

            return webUtility.GetWeb(site);
        }

        /// <summary>
        /// Looks the web up by Guid within the supplied site collection.
        /// </summary>
        public SPWeb GetWeb(SPSite site, Guid webId)
        {
            WebUtility webUtility = GetWebUtility();

            return webUtility.GetWeb(site, webId);
        }

        public SPWeb GetWeb(Guid webId)
        {
            WebUtility webUtility = GetWebUtility();

            return webUtility.GetWeb(webId);
        }

        /// <summary>
        /// The short overloads pass only name, title and description. The overloads that take a
        /// locale, template and permission flag follow below.
        /// </summary>
        public SPWeb CreateWeb(string webName, string title, string description)
        {
            WebUtility webUtility = GetWebUtility();

            return webUtility.CreateWeb(webName, title, description);
        }

        public SPWeb CreateWeb(string webName, string title, string description, string relativeWebUrl)
        {
            WebUtility webUtility = GetWebUtility();

            return webUtility.CreateWeb(webName, title, description, relativeWebUrl);
        }

        /// <summary>
        /// nLCID is a uint locale identifier passed through unchanged. For example, 1033 selects
        /// English (United States).
        /// </summary>
        public SPWeb CreateWeb(string webName, string title, string description, uint nLCID, string webTemplateName, bool useUniquePermissions)
        {
            WebUtility webUtility = GetWebUtility();

            return webUtility.CreateWeb(webName, title, description, nLCID, webTemplateName, useUniquePermissions);
        }

        public SPWeb CreateWeb(string webName, string title, string description, uint nLCID, string webTemplateName, bool useUniquePermissions, string relativeWebUrl)
        {
            WebUtility webUtility = GetWebUtility();

            return webUtility.CreateWeb(webName, title, description, nLCID, webTemplateName, useUniquePermissions, relativeWebUrl);
        }

        /// <summary>
        /// Without relativeWebUrl the helper decides which web receives the new title and
        /// description.
        /// </summary>
        public void UpdateWeb(string title, string description)
        {
            WebUtility webUtility = GetWebUtility();

            webUtility.UpdateWeb(title, description);
        }

        public void UpdateWeb(string title, string description, string relativeWebUrl)
        {
            WebUtility webUtility = GetWebUtility();

            webUtility.UpdateWeb(title, description, relativeWebUrl);
        }

        /// <summary>
        /// Deletes by Guid. The next overload deletes by relative URL, and both forward directly to
        /// WebUtility.
        /// </summary>
        public void DeleteWeb(Guid webId)
        {
            WebUtility webUtility = GetWebUtility();

            webUtility.DeleteWeb(webId);
        }

        public void DeleteWeb(string relativeWebUrl)
        {
            WebUtility webUtility = GetWebUtility();

            webUtility.DeleteWeb(relativeWebUrl);
        }
        #endregion

        #region SiteUtility

        /// <summary>
        /// GetSite(null) does not compile, because a null literal matches both the string and the
        /// SPUser overloads. As with GetWeb, the returned SPSite is not disposed or tracked here.
        /// </summary>
        public SPSite GetSite(Guid siteId)
        {
            SiteUtility siteUtility = GetSiteUtility();

            return siteUtility.GetSite(siteId);
        }

        /// <summary>
        /// Each lookup form (Guid, URL, or neither) also has an overload taking an SPUser, which is
        /// passed to the helper unchanged.
        /// </summary>
        public SPSite GetSite(Guid siteId, SPUser user)
        {
            SiteUtility siteUtility = GetSiteUtility();

            return siteUtility.GetSite(siteId, user);
        }

        public SPSite GetSite(string siteUrl)
        {
            SiteUtility siteUtility = GetSiteUtility();

            return siteUtility.GetSite(siteUrl);
        }

        public SPSite GetSite(string requestUrl, SPUser user)
        {
            SiteUtility siteUtility = GetSiteUtility();

            return siteUtility.GetSite(requestUrl, user);
        }

        /// <summary>
        /// The parameterless form lets the helper decide which site to open.
        /// </summary>
        public SPSite GetSite()
        {
            SiteUtility siteUtility = GetSiteUtility();

            return siteUtility.GetSite();
        }

        public SPSite GetSite(SPUser user)
        {
            SiteUtility siteUtility = GetSiteUtility();

            return siteUtility.GetSite(user);
        }

        /// <summary>
        /// Passes an SPUser as the owner. The overload after next takes the owner as three separate
        /// strings instead.
        /// </summary>
        public SPSite CreateSite(string newSiteUrl, SPUser siteOwner)
        {
            SiteUtility siteUtility = GetSiteUtility();

            return siteUtility.CreateSite(newSiteUrl, siteOwner);
        }

        public SPSite CreateSite(string newSiteUrl, string title, string description, ESiteLanguages language, SPUser siteOwner)
        {
            SiteUtility siteUtility = GetSiteUtility();

            return siteUtility.CreateSite(newSiteUrl, title, description, language, siteOwner);
        }

        /// <summary>
        /// Owner login, name and email are three adjacent strings after the language value, so
        /// their order must match the parameter list exactly.
        /// </summary>
        public SPSite CreateSite(string newSiteUrl, string title, string description, ESiteLanguages language, string ownerLoginName, string ownerName, string ownerEmail)
        {
            SiteUtility siteUtility = GetSiteUtility();

            return siteUtility.CreateSite(newSiteUrl, title, description, language, ownerLoginName, ownerName, ownerEmail);
        }

        /// <summary>
        /// Identifies the site by URL only. This is the only delete operation in this class without
        /// a Guid form.
        /// </summary>
        public void DeleteSite(string siteUrl)
        {
            SiteUtility siteUtility = GetSiteUtility();

            siteUtility.DeleteSite(siteUrl);
        }

        #endregion

        #region FolderUtility

        /// <summary>
        /// Folder operations come in pairs: without and with relativeWebUrl.
        /// </summary>
        public void CreateFolder(string folderUrl)
        {
            FolderUtility folderUtility = GetFolderUtility();

            folderUtility.CreateFolder(folderUrl);
        }

        public void CreateFolder(string folderUrl, string relativeWebUrl)
        {
            FolderUtility folderUtility = GetFolderUtility();

            folderUtility.CreateFolder(folderUrl, relativeWebUrl);
        }

        /// <summary>
        /// The OnList and FromList variants add a listName that other folder methods lack. Because
        /// every parameter is a string, CreateFolderOnList(folder, list, web) and
        /// CreateFolder(folder, web) are easy to mix up.
        /// </summary>
        public void CreateFolderOnList(string folderUrl, string listName)
        {
            FolderUtility folderUtility = GetFolderUtility();

            folderUtility.CreateFolderOnList(folderUrl, listName);
        }

        public void CreateFolderOnList(string folderUrl, string listName, string relativeWebUrl)
        {
            FolderUtility folderUtility = GetFolderUtility();

            folderUtility.CreateFolderOnList(folderUrl, listName, relativeWebUrl);
        }

        /// <summary>
        /// Forwards to FolderUtility.DeleteFolder with the URL as given.
        /// </summary>
        public void DeleteFolder(string folderUrl)
        {
            FolderUtility folderUtility = GetFolderUtility();

            folderUtility.DeleteFolder(folderUrl);
        }

        public void DeleteFolder(string folderUrl, string relativeWebUrl)
        {
            FolderUtility folderUtility = GetFolderUtility();

            folderUtility.DeleteFolder(folderUrl, relativeWebUrl);
        }

        /// <summary>
        /// Deletes inside a named list, and the next overload also takes relativeWebUrl.
        /// </summary>
        public void DeleteFolderFromList(string folderUrl, string listName)
        {
            FolderUtility folderUtility = GetFolderUtility();

            folderUtility.DeleteFolderFromList(folderUrl, listName);
        }

        public void DeleteFolderFromList(string folderUrl, string listName, string relativeWebUrl)
        {
            FolderUtility folderUtility = GetFolderUtility();

            folderUtility.DeleteFolderFromList(folderUrl, listName, relativeWebUrl);
        }

        /// <summary>
        /// Returns the SPFolder produced by the helper.
        /// </summary>
        public SPFolder GetFolder(string folderUrl)
        {
            FolderUtility folderUtility = GetFolderUtility();

            return folderUtility.GetFolder(folderUrl);
        }

        public SPFolder GetFolder(string folderUrl, string relativeWebUrl)
        {
            FolderUtility folderUtility = GetFolderUtility();

            return folderUtility.GetFolder(folderUrl, relativeWebUrl);
        }

        /// <summary>
        /// List-scoped lookup, matching the list-scoped create and delete methods above.
        /// </summary>
        public SPFolder GetFolderFromList(string folderUrl, string listName)
        {
            FolderUtility folderUtility = GetFolderUtility();

            return folderUtility.GetFolderFromList(folderUrl, listName);
        }

        public SPFolder GetFolderFromList(string folderUrl, string listName, string relativeWebUrl)
        {
            FolderUtility folderUtility = GetFolderUtility();

            return folderUtility.GetFolderFromList(folderUrl, listName, relativeWebUrl);
        }

        #endregion

        #region PageUtility

        /// <summary>
        /// Returns nothing, so a caller who needs the new page afterwards must fetch it with
        /// GetPage.
        /// </summary>
        public void CreatePage(string name, string title, string description, PageLayout pageLayout)
        {
            PageUtility pageUtility = GetPageUtility();

            pageUtility.CreatePage(name, title, description, pageLayout);
        }

        public void CreatePage(string name, string title, string description, PageLayout pageLayout, string relativeWebUrl)
        {
            PageUtility pageUtility = GetPageUtility();

            pageUtility.CreatePage(name, title, description, pageLayout, relativeWebUrl);

        }

        /// <summary>
        /// Takes the page's relative URL and new values, which are forwarded unchanged to
        /// PageUtility.
        /// </summary>
        public void UpdatePage(string relativePageUrl, string newTitle, string newDescription, PageLayout newPageLayout)
        {
            PageUtility pageUtility = GetPageUtility();

            pageUtility.UpdatePage(relativePageUrl, newTitle, newDescription, newPageLayout);
        }

        public void UpdatePage(string relativePageUrl, string newTitle, string newDescription, PageLayout newPageLayout, string relativeWebUrl)
        {
            PageUtility pageUtility = GetPageUtility();

            pageUtility.UpdatePage(relativePageUrl, newTitle, newDescription, newPageLayout, relativeWebUrl);

        }

        /// <summary>
        /// Removes the page at the given relative URL, and the next overload also takes
        /// relativeWebUrl.
        /// </summary>
        public void DeletePage(string relativePageUrl)
        {
            PageUtility pageUtility = GetPageUtility();

            pageUtility.DeletePage(relativePageUrl);
        }

        public void DeletePage(string relativePageUrl, string relativeWebUrl)
        {
            PageUtility pageUtility = GetPageUtility();

            pageUtility.DeletePage(relativePageUrl, relativeWebUrl);

        }

        /// <summary>
        /// Returns the page as an SPFile.
        /// </summary>
        public SPFile GetPage(string relativePageUrl)
        {
            PageUtility pageUtility = GetPageUtility();

            return pageUtility.GetPage(relativePageUrl);
        }

        public SPFile GetPage(string relativePageUrl, string relativeWebUrl)
        {
            PageUtility pageUtility = GetPageUtility();

            return pageUtility.GetPage(relativePageUrl, relativeWebUrl);
        }

        #endregion

        #region WebPartUtility

        /// <summary>
        /// Returns the string result of the helper. AddWebPartConnection takes web part IDs as
        /// strings, which fits this result when a returned ID is later used to connect web parts.
        /// </summary>
        public string AddWebPartToPage(string pageUrl, string webPartName, string zoneId, int zoneIndex, ESynchronizeType synchronizeType)
        {
            WebPartUtility webPartUtility = GetWebPartUtility();

            return webPartUtility.AddWebPartToPage(pageUrl, webPartName, zoneId, zoneIndex, synchronizeType);
        }

        /// <summary>
        /// relativeWebUrl comes before synchronizeType here, unlike most overloads in this class,
        /// which put it last.
        /// </summary>
        public string AddWebPartToPage(string pageUrl, string webPartName, string zoneId, int zoneIndex, string relativeWebUrl, ESynchronizeType synchronizeType)
        {
            WebPartUtility webPartUtility = GetWebPartUtility();

            return webPartUtility.AddWebPartToPage(pageUrl, webPartName, zoneId, zoneIndex, relativeWebUrl, synchronizeType);
        }

        /// <summary>
        /// The web part is identified by page, zone and title. The overloads taking zoneIndex add a
        /// position within the zone.
        /// </summary>
        public void DeleteWebPartFromPage(string pageUrl, string zoneId, string title)
        {
            WebPartUtility webPartUtility = GetWebPartUtility();

            webPartUtility.DeleteWebPartFromPage(pageUrl, zoneId, title);
        }

        public void DeleteWebPartFromPage(string pageUrl, string zoneId, string title, string relativeWebUrl)
        {
            WebPartUtility webPartUtility = GetWebPartUtility();

            webPartUtility.DeleteWebPartFromPage(pageUrl, zoneId, title, relativeWebUrl);
        }

        /// <summary>
        /// The int versus string fourth argument chooses the overload: DeleteWebPartFromPage(url,
        /// "Main", "News", 2) binds here, while DeleteWebPartFromPage(url, "Main", "News", "/sub")
        /// binds to the relativeWebUrl overload above.
        /// </summary>
        public void DeleteWebPartFromPage(string pageUrl, string zoneId, string title, int zoneIndex)
        {
            WebPartUtility webPartUtility = GetWebPartUtility();

            webPartUtility.DeleteWebPartFromPage(pageUrl, zoneId, title, zoneIndex);
        }

        public void DeleteWebPartFromPage(string pageUrl, string zoneId, string title, int zoneIndex, string relativeWebUrl)
        {
            WebPartUtility webPartUtility = GetWebPartUtility();

            webPartUtility.DeleteWebPartFromPage(pageUrl, zoneId, title, zoneIndex, relativeWebUrl);
        }

        /// <summary>
        /// Returns a System.Web.UI.WebControls.WebParts.WebPart, so callers work with the ASP.NET
        /// web part type.
        /// </summary>
        public WebPart GetWebPartFromPage(string pageUrl, string zoneId, string title)
        {
            WebPartUtility webPartUtility = GetWebPartUtility();

            return webPartUtility.GetWebPartFromPage(pageUrl, zoneId, title);
        }

        public WebPart GetWebPartFromPage(string pageUrl, string zoneId, string title, string relativeWebUrl)
        {
            WebPartUtility webPartUtility = GetWebPartUtility();

            return webPartUtility.GetWebPartFromPage(pageUrl, zoneId, title, relativeWebUrl);
        }

        /// <summary>
        /// Same int-versus-string overload choice as DeleteWebPartFromPage, based on the fourth
        /// argument.
        /// </summary>
        public WebPart GetWebPartFromPage(string pageUrl, string zoneId, string title, int zoneIndex)
        {
            WebPartUtility webPartUtility = GetWebPartUtility();

            return webPartUtility.GetWebPartFromPage(pageUrl, zoneId, title, zoneIndex);
        }

        public WebPart GetWebPartFromPage(string pageUrl, string zoneId, string title, int zoneIndex, string relativeWebUrl)
        {
            WebPartUtility webPartUtility = GetWebPartUtility();

            return webPartUtility.GetWebPartFromPage(pageUrl, zoneId, title, zoneIndex, relativeWebUrl);

        }

        /// <summary>
        /// The property value is passed as a string, and any conversion to the property's real type
        /// is left to WebPartUtility.
        /// </summary>
        public void SetWebPartProperty(string pageUrl, string zoneId, string title, string propertyName, string propertyValue)
        {
            WebPartUtility webPartUtility = GetWebPartUtility();

            webPartUtility.SetWebPartProperty(pageUrl, zoneId, title, propertyName, propertyValue);
        }

        public void SetWebPartProperty(string pageUrl, string zoneId, string title, string propertyName, string propertyValue, string relativeWebUrl)
        {
            WebPartUtility webPartUtility = GetWebPartUtility();

            webPartUtility.SetWebPartProperty(pageUrl, zoneId, title, propertyName, propertyValue, relativeWebUrl);
        }

        /// <summary>
        /// zoneIndex comes before propertyName, so the int in fourth position is what separates
        /// this overload from the relativeWebUrl overload above.
        /// </summary>
        public void SetWebPartProperty(string pageUrl, string zoneId, string title, int zoneIndex, string propertyName, string propertyValue)
        {
            WebPartUtility webPartUtility = GetWebPartUtility();

            webPartUtility.SetWebPartProperty(pageUrl, zoneId, title, zoneIndex, propertyName, propertyValue);
        }
        public void SetWebPartProperty(string pageUrl, string zoneId, string title, int zoneIndex, string propertyName, string propertyValue, string relativeWebUrl)
        {
            WebPartUtility webPartUtility = GetWebPartUtility();

            webPartUtility.SetWebPartProperty(pageUrl, zoneId, title, zoneIndex, propertyName, propertyValue, relativeWebUrl);

        }

        /// <summary>
        /// Provider and consumer IDs, and the two connection point names, are adjacent string
        /// pairs. Swapping either pair still compiles.
        /// </summary>
        public void AddWebPartConnection(string pageUrl, string providerWebPartID, string consumerWebPartID, string providerConnectionPointName, string consumerConnectionPointName)
        {
            WebPartUtility webPartUtility = GetWebPartUtility();

            webPartUtility.AddWebPartConnection(pageUrl, providerWebPartID, consumerWebPartID, providerConnectionPointName, consumerConnectionPointName);
        }

        public void AddWebPartConnection(string pageUrl, string providerWebPartID, string consumerWebPartID, string providerConnectionPointName, string consumerConnectionPointName, string relativeWebUrl)
        {
            WebPartUtility webPartUtility = GetWebPartUtility();

            webPartUtility.AddWebPartConnection(pageUrl, providerWebPartID, consumerWebPartID, providerConnectionPointName, consumerConnectionPointName, relativeWebUrl);
        }
        #endregion

        #region Creator Methods
        /// <summary>
        /// Every forwarding method calls one of these creators, so each public call works with a
        /// fresh helper built from this instance. Changing one creator to return a shared instance
        /// would let helper state persist across calls.
        /// </summary>
        private FieldUtility GetFieldUtility()
        {
            return new FieldUtility(this);
        }

        private FolderUtility GetFolderUtility()
        {
            return new FolderUtility(this);
        }

        /// <summary>
        /// Used by both the list and document library methods, including UpdateList, which reaches
        /// the helper's UpdateDocumentLibrary.
        /// </summary>
        private ListUtility GetListUtility()
        {
            return new ListUtility(this);
        }

        private PageUtility GetPageUtility()
        {
            return new PageUtility(this);
        }

        private SiteUtility GetSiteUtility()
        {
            return new SiteUtility(this);
        }

        /// <summary>
        /// Serves every web part method, and passes this manager to the helper as the other
        /// creators do.
        /// </summary>
        private WebPartUtility GetWebPartUtility()
        {
            return new WebPartUtility(this);
        }

        private WebUtility GetWebUtility()
        {
            return new WebUtility(this);
        }
        #endregion
    }
}
