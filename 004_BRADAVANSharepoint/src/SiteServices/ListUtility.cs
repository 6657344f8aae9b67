/*
 * Looks up, creates, renames, deletes and uploads into SharePoint lists and document libraries;
 * each operation has one overload on the manager's default web and one on a web at a relative URL.
 * Every web comes from the shared SiteManager. Methods returning a list, library or item dispose
 * that web only when they fail, since the returned object is read through it, while change and
 * delete methods dispose it through a using block. Most failures are rethrown as typed exceptions
 * whose place number differs per overload of the same exception type, so a logged number points to
 * one method.
 */
using System;
using System.Linq;
using Microsoft.SharePoint;
using BRADAVAN.Sharepoint.SiteServices.Exceptions;

namespace BRADAVAN.Sharepoint.SiteServices
{
    internal class ListUtility : IUtility
    {
        /// <summary>
        /// Source of every SPWeb this class opens; set once by the constructor and not changed
        /// afterwards.
        /// </summary>
        private SiteManager m_SiteManager;

        public SiteManager Manager
        {
            get { return m_SiteManager; }
        }

        public ListUtility(SiteManager siteManager)
        {
            m_SiteManager = siteManager;
        }

        /// <summary>
        /// Returns true when some list in the web at relativeWebUrl has this title, ignoring case,
        /// so 'documents' matches a list titled 'Documents'; a web with no lists gives false, and
        /// the web is disposed before returning.
        /// </summary>
        public bool IsListExist(string listName, string relativeWebUrl)
        {
            bool isListExist = false;
            using (SPWeb web = Manager.GetWeb(relativeWebUrl)) {
                // Cast turns the non-generic SPListCollection into IEnumerable<SPList> so that Any
                // can stop at the first matching title.
                isListExist =  web.Lists.Cast<SPList>().Any(list => string.Compare(list.Title, listName, true) == 0);
            }
            return isListExist;
        }

        /// <summary>
        /// Same case-insensitive title check against the manager's default web.
        /// </summary>
        public bool IsListExist(string listName)
        {
            bool isListExist = false;
            using (SPWeb web = Manager.GetWeb()) {
                isListExist = web.Lists.Cast<SPList>().Any(list => string.Compare(list.Title, listName, true) == 0);
            }
            return isListExist;
        }

        /// <summary>
        /// GetList runs outside the try, so a missing list surfaces as ListNotFoundException from
        /// GetList; only the property change and the save are wrapped as
        /// CannotSetForceCheckoutException, here with place 1.
        /// </summary>
        public void SetForceCheckout(string listName, bool forceCheckout)
        {
            SPList list =  Manager.GetList(listName);
            try {
                list.ForceCheckout = forceCheckout;
                // Without Update the new ForceCheckout value is not saved to the list.
                list.Update();
            } catch (Exception ex) {
                throw new CannotSetForceCheckoutException(1, ex);
            }
        }

        /// <summary>
        /// Same steps on the web at relativeWebUrl, with place number 2 for a failed save.
        /// </summary>
        public void SetForceCheckout(string listName, bool forceCheckout, string relativeWebUrl)
        {
            SPList list = Manager.GetList(listName, relativeWebUrl);
            try {
                list.ForceCheckout = forceCheckout;
                list.Update();
            } catch (Exception ex) {
                throw new CannotSetForceCheckoutException(2, ex);
            }
        }

        /// <summary>
        /// Resolves the library by title. The cast sits inside the try, so a list that exists but
        /// is not a document library also ends as ListNotFoundException, here place 5.
        /// </summary>
        public SPDocumentLibrary GetDocumentLibrary(string documentLibraryName, string relativeWebUrl)
        {
            SPDocumentLibrary returnLibrary = null;
            SPWeb web = Manager.GetWeb(relativeWebUrl);
            try {
                returnLibrary = (SPDocumentLibrary)web.Lists[documentLibraryName];
            } catch (Exception ex) {
                // Disposed only on this path because nothing returned needs the web any more; on
                // success the returned library still reads through it.
                web.Dispose();
                throw new ListNotFoundException(5, ex);
            }
            return returnLibrary;
        }

        /// <summary>
        /// Default-web title lookup, reporting failures as place 6.
        /// </summary>
        public SPDocumentLibrary GetDocumentLibrary(string documentLibraryName)
        {
            SPDocumentLibrary returnLibrary = null;
            SPWeb web = Manager.GetWeb();
            try {
                returnLibrary =  (SPDocumentLibrary)web.Lists[documentLibraryName];
            } catch (Exception ex) {
                web.Dispose();
                throw new ListNotFoundException(6, ex);
            }
            return returnLibrary;
        }

        /// <summary>
        /// Lookup by id, which a change of title made by UpdateDocumentLibrary does not affect;
        /// failures are place 7.
        /// </summary>
        public SPDocumentLibrary GetDocumentLibrary(Guid documentLibraryId, string relativeWebUrl)
        {
            SPDocumentLibrary returnLibrary = null;
            SPWeb web = Manager.GetWeb(relativeWebUrl);
            try {
                returnLibrary = (SPDocumentLibrary)web.Lists[documentLibraryId];
            } catch (Exception ex) {
                web.Dispose();
                throw new ListNotFoundException(7, ex);
            }
            return returnLibrary;
        }

        public SPDocumentLibrary GetDocumentLibrary(Guid documentLibraryId)
        {
            SPDocumentLibrary returnLibrary = null;
            SPWeb web = Manager.GetWeb();
            try {
                returnLibrary = (SPDocumentLibrary)web.Lists[documentLibraryId];
            } catch (Exception ex) {
                web.Dispose();
                throw new ListNotFoundException(8, ex);
            }
            return returnLibrary;
        }

        /// <summary>
        /// Title lookup on the web at relativeWebUrl; any failure of the indexer disposes the web
        /// and becomes ListNotFoundException place 1, places 2 to 4 covering the other GetList
        /// overloads.
        /// </summary>
        public SPList GetList(string listName, string relativeWebUrl)
        {
            SPList returnList = null;
            SPWeb web = Manager.GetWeb(relativeWebUrl);
            try {
                returnList = web.Lists[listName];
            } catch (Exception ex) {
                web.Dispose();
                throw new ListNotFoundException(1, ex);
            }
            return returnList;
        }

        public SPList GetList(string listName)
        {
            SPList returnList = null;
            SPWeb web = Manager.GetWeb();
            try {
                returnList = web.Lists[listName];
            } catch (Exception ex) {
                web.Dispose();
                throw new ListNotFoundException(2, ex);
            }
            return returnList;
        }

        public SPList GetList(Guid listId, string relativeWebUrl)
        {
            SPList returnList = null;
            SPWeb web = Manager.GetWeb(relativeWebUrl);
            try {
                returnList = web.Lists[listId];
            } catch (Exception ex) {
                web.Dispose();
                throw new ListNotFoundException(3, ex);
            }
            return returnList;
        }

        public SPList GetList(Guid listId)
        {
            SPList returnList = null;
            SPWeb web = Manager.GetWeb();
            try {
                returnList = web.Lists[listId];
            } catch (Exception ex) {
                web.Dispose();
                throw new ListNotFoundException(4, ex);
            }
            return returnList;
        }

        /// <summary>
        /// Adds a library, then reads it back by the returned Guid so the caller gets the new list
        /// object; a failure in either step, such as Add refusing the title, becomes
        /// ListCantCreatedException place 3.
        /// </summary>
        public SPDocumentLibrary CreateDocumentLibrary(string documentLibraryName, string description, string relativeWebUrl)
        {
            SPDocumentLibrary createdLibrary = null;
            SPWeb web = Manager.GetWeb(relativeWebUrl);
            try {
                Guid newDocumentLibraryId = web.Lists.Add(documentLibraryName, description, SPListTemplateType.DocumentLibrary);
                createdLibrary = (SPDocumentLibrary)web.Lists[newDocumentLibraryId];
            } catch (Exception ex) {
                web.Dispose();
                throw new ListCantCreatedException(3, ex);
            }
            return createdLibrary;
        }

        /// <summary>
        /// Default-web variant of library creation, with place number 4.
        /// </summary>
        public SPDocumentLibrary CreateDocumentLibrary(string documentLibraryName, string description)
        {
            SPDocumentLibrary createdLibrary = null;
            SPWeb web = Manager.GetWeb();
            try {
                Guid newDocumentLibraryId = web.Lists.Add(documentLibraryName, description, SPListTemplateType.DocumentLibrary);
                createdLibrary = (SPDocumentLibrary)web.Lists[newDocumentLibraryId];
            } catch (Exception ex) {
                web.Dispose();
                throw new ListCantCreatedException(4, ex);
            }
            return createdLibrary;
        }

        /// <summary>
        /// Stores content in the library's root folder under filename and returns the list item of
        /// the new file. The library lookup can throw ListNotFoundException, while errors from
        /// Files.Add and the item lookup are passed on as they are.
        /// </summary>
        public SPListItem Upload(string documentLibraryName, string filename, byte[] content)
        {
            SPDocumentLibrary library = GetDocumentLibrary(documentLibraryName);
            SPFolder rootFolder = library.RootFolder;            
            SPListItem fileItem = null;
            // Path is the root folder URL, a slash and the filename: root 'Docs' and 'a.txt' give
            // 'Docs/a.txt'.
            SPFile file = rootFolder.Files.Add(rootFolder.Url + "/" + filename, content);
            rootFolder.Update();
            // Items is indexed by the new file's UniqueId to reach the list item of the file just
            // added, without a search by name.
            fileItem = library.Items[file.UniqueId];
            return fileItem;
        }

        /// <summary>
        /// Same upload into the root folder of a library on the web at relativeWebUrl.
        /// </summary>
        public SPListItem Upload(string documentLibraryName, string filename, byte[] content, string relativeWebUrl)
        {
            SPDocumentLibrary library = GetDocumentLibrary(documentLibraryName, relativeWebUrl);
            SPFolder rootFolder = library.RootFolder;
            SPListItem fileItem = null;
            SPFile file = rootFolder.Files.Add(rootFolder.Url + "/" + filename, content);
            rootFolder.Update();
            fileItem = library.Items[file.UniqueId];
            return fileItem;
        }


        /// <summary>
        /// Like the root-folder upload, but folderUrl replaces the root URL as prefix:
        /// 'Docs/Reports' and 'a.txt' give 'Docs/Reports/a.txt', still added through the root
        /// folder's Files collection.
        /// </summary>
        public SPListItem Upload(string documentLibraryName, string folderUrl, string filename, byte[] content)
        {
            SPDocumentLibrary library = GetDocumentLibrary(documentLibraryName);
            SPFolder rootFolder = library.RootFolder;
            SPListItem fileItem = null;
            SPFile file = rootFolder.Files.Add(folderUrl + "/" + filename, content);
            rootFolder.Update();
            fileItem = library.Items[file.UniqueId];
            return fileItem;
        }

        /// <summary>
        /// Folder upload into a library on the web at relativeWebUrl, built the same way as the
        /// default-web folder overload.
        /// </summary>
        public SPListItem Upload(string documentLibraryName, string folderUrl, string filename, byte[] content, string relativeWebUrl)
        {
            SPDocumentLibrary library = GetDocumentLibrary(documentLibraryName, relativeWebUrl);
            SPFolder rootFolder = library.RootFolder;
            SPListItem fileItem = null;
            SPFile file = rootFolder.Files.Add(folderUrl + "/" + filename, content);
            rootFolder.Update();
            fileItem = library.Items[file.UniqueId];
            return fileItem;
        }

        /// <summary>
        /// Creates a generic list and rereads it by its new Guid; a failure disposes the web and
        /// becomes ListCantCreatedException place 1, while the library overloads use 3 and 4.
        /// </summary>
        public SPList CreateList(string listName, string description, string relativeWebUrl)
        {
            SPList list = null;
            SPWeb web = Manager.GetWeb(relativeWebUrl);
            try {
                Guid newListId =  web.Lists.Add(listName, description, SPListTemplateType.GenericList);
                list = web.Lists[newListId];

            } catch (Exception ex) {
                web.Dispose();
                throw new ListCantCreatedException(1, ex);
            }
            return list;

        }

        public SPList CreateList(string listName, string description)
        {
            SPList list = null;
            SPWeb web = Manager.GetWeb();
            try {
                Guid newListId = web.Lists.Add(listName, description, SPListTemplateType.GenericList);
                list = web.Lists[newListId];

            } catch (Exception ex) {
                web.Dispose();
                throw new ListCantCreatedException(2, ex);
            }
            return list;
        }

        /// <summary>
        /// Looks up by the current title without casting, so any list with that name is updated,
        /// library or not. Setting Title renames it, so later title lookups need the new name.
        /// </summary>
        public void UpdateDocumentLibrary(string documentLibraryName, string title, string description, string relativeWebUrl)
        {
            using (SPWeb web = Manager.GetWeb(relativeWebUrl)) {
                try {
                    SPList list = web.Lists[documentLibraryName];
                    list.Description = description;
                    list.Title = title;
                    // One Update call saves both the new description and the new title.
                    list.Update();

                } catch (Exception ex) {
                    // The using block still disposes the web when this exception leaves it.
                    throw new ListCantUpdatedException(3, ex);
                }
            }

        }

        public void UpdateDocumentLibrary(string documentLibraryName, string title, string description)
        {
            using (SPWeb web = Manager.GetWeb()) {
                try {
                    SPList list = web.Lists[documentLibraryName];
                    list.Description = description;
                    list.Title = title;
                    list.Update();

                } catch (Exception ex) {
                    throw new ListCantUpdatedException(4, ex);
                }
            }
        }

        /// <summary>
        /// List update on the web at relativeWebUrl, identical to the library update except for
        /// place number 1 instead of 3.
        /// </summary>
        public void UpdateList(string listName, string title, string description, string relativeWebUrl)
        {
            using (SPWeb web = Manager.GetWeb(relativeWebUrl)) {
                try {
                    SPList list = web.Lists[listName];
                    list.Description = description;
                    list.Title = title;
                    list.Update();

                } catch (Exception ex) {
                    throw new ListCantUpdatedException(1, ex);
                }
            }
        }

        public void UpdateList(string listName, string title, string description)
        {
            using (SPWeb web = Manager.GetWeb()) {
                try {
                    SPList list = web.Lists[listName];
                    list.Description = description;
                    list.Title = title;
                    list.Update();

                } catch (Exception ex) {
                    throw new ListCantUpdatedException(2, ex);
                }
            }
        }

        /// <summary>
        /// Resolves the title to the ID that Delete takes; a missing title fails at the indexer and
        /// becomes ListCantDeletedException place 5.
        /// </summary>
        public void DeleteDocumentLibrary(string documentLibraryName, string relativeWebUrl)
        {
            using (SPWeb web = Manager.GetWeb(relativeWebUrl)) {
                try {
                    SPListCollection lists = web.Lists;
                    Guid documentLibraryId = web.Lists[documentLibraryName].ID;
                    lists.Delete(documentLibraryId);
                } catch (Exception ex) {
                    throw new ListCantDeletedException(5, ex);
                }
            }
        }

        /// <summary>
        /// Deletes directly by id with no title lookup; any failure of Delete maps to place 6.
        /// </summary>
        public void DeleteDocumentLibrary(Guid documentLibraryId, string relativeWebUrl)
        {
            using (SPWeb web = Manager.GetWeb(relativeWebUrl)) {
                try {
                    SPListCollection lists = web.Lists;
                    lists.Delete(documentLibraryId);
                } catch (Exception ex) {
                    throw new ListCantDeletedException(6, ex);
                }
            }
        }

        /// <summary>
        /// Default-web title deletion, place 7.
        /// </summary>
        public void DeleteDocumentLibrary(string documentLibraryName)
        {
            using (SPWeb web = Manager.GetWeb()) {
                try {
                    SPListCollection lists = web.Lists;
                    Guid documentLibraryId = web.Lists[documentLibraryName].ID;
                    lists.Delete(documentLibraryId);
                } catch (Exception ex) {
                    throw new ListCantDeletedException(7, ex);
                }
            }

        }

        public void DeleteDocumentLibrary(Guid documentLibraryId)
        {
            using (SPWeb web = Manager.GetWeb()) {
                try {
                    SPListCollection lists = web.Lists;
                    lists.Delete(documentLibraryId);
                } catch (Exception ex) {
                    throw new ListCantDeletedException(8, ex);
                }
            }
        }

        /// <summary>
        /// List deletion mirrors the library deletions but uses place numbers 1 to 4; none of them
        /// checks the list's type, so either method deletes a list or a library.
        /// </summary>
        public void DeleteList(string listName, string relativeWebUrl)
        {
            using (SPWeb web = Manager.GetWeb(relativeWebUrl)) {
                try {
                    SPListCollection lists = web.Lists;
                    Guid listId = web.Lists[listName].ID;
                    lists.Delete(listId);
                } catch (Exception ex) {
                    throw new ListCantDeletedException(1, ex);
                }
            }

        }

        public void DeleteList(Guid listId, string relativeWebUrl)
        {
            using (SPWeb web = Manager.GetWeb(relativeWebUrl)) {
                try {
                    SPListCollection lists = web.Lists;
                    lists.Delete(listId);
                } catch (Exception ex) {
                    throw new ListCantDeletedException(2, ex);
                }
            }
        }

        public void DeleteList(string listName)
        {
            using (SPWeb web = Manager.GetWeb()) {
                try {
                    SPListCollection lists = web.Lists;
                    Guid listId = web.Lists[listName].ID;
                    lists.Delete(listId);
                } catch (Exception ex) {
                    throw new ListCantDeletedException(3, ex);
                }
            }

        }

        public void DeleteList(Guid listId)
        {
            using (SPWeb web = Manager.GetWeb()) {
                try {
                    SPListCollection lists = web.Lists;
                    lists.Delete(listId);
                } catch (Exception ex) {
                    throw new ListCantDeletedException(4, ex); ;
                }
            }
        }
    }
}
