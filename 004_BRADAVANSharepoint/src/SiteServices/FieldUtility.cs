using System;
using System.Collections.Generic;
using System.Security;
using Microsoft.SharePoint;
using BRADAVAN.Sharepoint.SiteServices.Exceptions;

namespace BRADAVAN.Sharepoint.SiteServices
{
    /// <summary>
    /// Field operations on a web or on one of its lists. Each method opens the web by relative URL
    /// through Manager. Every failure is wrapped in a SiteServices exception, and its place number
    /// tells the overloads apart.
    /// </summary>
    internal class FieldUtility : IUtility
    {
        #region Members
        private SiteManager m_SiteManager;
        #endregion

        #region Properties
        public SiteManager Manager
        {
            get { return m_SiteManager; }
        }
        #endregion

        #region Constructors
        public FieldUtility(SiteManager siteManager)
        {
            m_SiteManager = siteManager;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets specified field at the given web.
        /// </summary>
        /// <param name="displayName">Field's display name to get</param>
        /// <param name="relativeWebUrl">Web's relative path. Web's url relative to it's site url. Exmp: '/BRADAVAN'</param>
        /// <returns></returns>
        public SPField GetField(string displayName, string relativeWebUrl)
        {
            SPField field = null;
            // The web is disposed only when the lookup fails. On success it stays open behind the
            // returned field.
            SPWeb web = Manager.GetWeb(relativeWebUrl);
            try
            {
                // A display name that matches no field throws here, giving FieldNotFoundException
                // with place 1.
                field = web.Fields[displayName];
            }
            catch (System.Exception e)
            {
                web.Dispose();
                throw new FieldNotFoundException(1, e);
            }
            return field;
        }

        /// <summary>
        /// Gets specified field at the given web.
        /// </summary>
        /// <param name="fieldId">Field's unique id to get.</param>
        /// <param name="relativeWebUrl">Web's relative path. Web's url relative to it's site url. Exmp: '/BRADAVAN'</param>
        /// <returns></returns>
        public SPField GetField(Guid fieldId, string relativeWebUrl)
        {
            SPField field = null;
            SPWeb web = Manager.GetWeb(relativeWebUrl);
            try
            {
                // Looks the field up by id among the web's own fields; a failure gives place 2.
                field = web.Fields[fieldId];
            }
            catch (System.Exception e)
            {
                web.Dispose();
                throw new FieldNotFoundException(2, e);
            }
            return field;
        }

        /// <summary>
        /// Creates new field at the given web if it doesn't exist. Otherwise, returns field.
        /// </summary>
        /// <param name="displayName">Name of field to create</param>
        /// <param name="fieldType">Field's type to create</param>
        /// <param name="isRequired">Field's Required property</param>
        /// <param name="relativeWebUrl">Web's relative path. Web's url relative to it's site url.  Exmp: '/BRADAVAN'</param>
        /// <returns></returns>
        public SPField CreateField(string displayName, SPFieldType fieldType, bool isRequired, string relativeWebUrl)
        {
            SPField field = null;
            
            // The web is disposed only on failure. On success it stays open behind the returned
            // field.
            SPWeb web = Manager.GetWeb(relativeWebUrl);
            try
            {
                // No existence check is made first. Whatever Add throws becomes
                // FieldCantCreatedException with place 1.
                web.Fields.Add(displayName, fieldType, isRequired);
                // The field is read back by display name, not by the internal name that Add
                // returns, which can differ.
                field = web.Fields[displayName];
            }
            catch (System.Exception e)
            {
                web.Dispose();
                throw new FieldCantCreatedException(1, e);
            }
            
            return field;
        }

        /// <summary>
        /// Updates the field that is found by display name parameter at the given web.
        /// </summary>
        /// <param name="fieldName">Field's display name to update</param>
        /// <param name="isRequired">Field's Required property</param>
        /// <param name="relativeWebUrl">Web's relative path. Web's url relative to it's site url. Exmp: '/BRADAVAN'</param>
        public void UpdateField(string fieldName, bool isRequired, string relativeWebUrl)
        {
            using (SPWeb web = Manager.GetWeb(relativeWebUrl))
            {
                try
                {
                    // Only the web's own field is changed here; the list overload below changes a
                    // list's copy instead. A failure gives place 1.
                    SPField field = web.Fields[fieldName];
                    field.Required = isRequired;
                    field.Update();
                }
                catch (System.Exception e)
                {
                    throw new FieldCantUpdatedException(1, e);
                }
                finally
                {
                    web.Dispose();
                }
            }
        }

        /// <summary>
        /// Updates the field that is found by display name parameter at the given list and web.
        /// </summary>
        /// <param name="fieldName">Field's display name to update</param>
        /// <param name="isRequired">Field's Required property</param>
        /// <param name="relativeWebUrl">Web's relative path. Web's url relative to it's site url. Exmp: '/BRADAVAN'</param>
        /// <param name="listName">List's name</param>
        public void UpdateField(string fieldName, bool isRequired, string relativeWebUrl, string listName)
        {
            using (SPWeb web = Manager.GetWeb(relativeWebUrl))
            {
                try
                {
                    // A missing list or a missing field throws inside the try and becomes place 2.
                    SPField field = web.Lists[listName].Fields[fieldName];
                    field.Required = isRequired;
                    field.Update();
                }
                catch (System.Exception e)
                {
                    throw new FieldCantUpdatedException(2, e);
                }
                finally
                {
                    web.Dispose();
                }
            }
        }

        /// <summary>
        /// Updates the field that is found by fieldId parameter at the given web.
        /// </summary>
        /// <param name="fieldId">Field's unique id to update</param>
        /// <param name="fieldType">Field's type to update</param>
        /// <param name="isRequired">Field's Required property</param>
        /// <param name="relativeWebUrl">Web's relative path. Web's url relative to it's site url. Exmp: '/BRADAVAN'</param>
        public void UpdateField(Guid fieldId, SPFieldType fieldType, bool isRequired, string relativeWebUrl)
        {
            using (SPWeb web = Manager.GetWeb(relativeWebUrl))
            {
                try
                {
                    // Type and the required flag are saved together by one Update. A failure gives
                    // place 3, and the list overload below uses place 4.
                    SPField field = web.Fields[fieldId];
                    field.Type = fieldType;
                    field.Required = isRequired;
                    field.Update();
                }
                catch (System.Exception e)
                {
                    throw new FieldCantUpdatedException(3, e);
                }
                finally
                {
                    web.Dispose();
                }
            }
        }

        /// <summary>
        /// Updates the field that is found by fieldId parameter at the given web and list.
        /// </summary>
        /// <param name="fieldId">Field's unique id to update</param>
        /// <param name="fieldType">Field's type to update</param>
        /// <param name="isRequired">Field's Required property</param>
        /// <param name="relativeWebUrl">Web's relative path. Web's url relative to it's site url. Exmp: '/BRADAVAN'</param>
        /// <param name="listName">List's name</param>
        public void UpdateField(Guid fieldId, SPFieldType fieldType, bool isRequired, string relativeWebUrl, string listName)
        {
            using (SPWeb web = Manager.GetWeb(relativeWebUrl))
            {
                try
                {
                    // A missing list or a missing field id throws inside the try and becomes place
                    // 4.
                    SPField field = web.Lists[listName].Fields[fieldId];
                    field.Type = fieldType;
                    field.Required = isRequired;
                    field.Update();
                }
                catch (System.Exception e)
                {
                    throw new FieldCantUpdatedException(4, e);
                }
                finally
                {
                    web.Dispose();
                }
            }
        }

        /// <summary>
        /// Deletes the field that is found by fieldId parameter at the given web.
        /// </summary>
        /// <param name="fieldId">Field's unique id to delete</param>
        /// <param name="relativeWebUrl">Web's relative path. Web's url relative to it's site url. Exmp: '/BRADAVAN'</param>
        public void DeleteField(Guid fieldId, string relativeWebUrl)
        {
            using (SPWeb web = Manager.GetWeb(relativeWebUrl))
            {
                try
                {
                    // Delete places: 1 by id on the web, 2 by name on the web, 3 by id in a list,
                    // 4 by name in a list.
                    web.Fields[fieldId].Delete();
                }catch(System.Exception e){
                    throw new FieldCantDeletedException(1,e);
                }
                finally
                {
                    web.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Deletes the field that is found by display name parameter at the given web.
        /// </summary>
        /// <param name="fieldName">Field's display name to delete</param>
        /// <param name="relativeWebUrl">Web's relative path. Web's url relative to it's site url. Exmp: '/BRADAVAN'</param>
        public void DeleteField(string fieldName, string relativeWebUrl)
        {
            using (SPWeb web = Manager.GetWeb(relativeWebUrl))
            {
                try
                {
                    web.Fields[fieldName].Delete();
                }catch(System.Exception e){
                    throw new FieldCantDeletedException(2, e);
                }
                finally
                {
                    web.Dispose();
                }
            }
        }

        /// <summary>
        /// Deletes the field that is found by fieldId parameter at the given web and list.
        /// </summary>
        /// <param name="fieldId">Field's unique id to delete</param>
        /// <param name="relativeWebUrl">Web's relative path. Web's url relative to it's site url. Exmp: '/BRADAVAN'</param>
        /// <param name="listName">List's name</param>
        public void DeleteField(Guid fieldId, string relativeWebUrl, string listName)
        {
            using (SPWeb web = Manager.GetWeb(relativeWebUrl))
            {
                try
                {
                    // A missing list throws as well, so it is reported with the same place number
                    // as a missing field.
                    web.Lists[listName].Fields[fieldId].Delete();
                }
                catch (System.Exception e)
                {
                    throw new FieldCantDeletedException(3, e);
                }
                finally
                {
                    web.Dispose();
                }
            }
        }

        /// <summary>
        /// Deletes the field that is found by display name parameter at the given web and list.
        /// </summary>
        /// <param name="fieldName">Field's display name to delete</param>
        /// <param name="relativeWebUrl">Web's relative path. Web's url relative to it's site url. Exmp: '/BRADAVAN'</param>
        /// <param name="listName">List's name</param>
        public void DeleteField(string fieldName, string relativeWebUrl, string listName)
        {
            using (SPWeb web = Manager.GetWeb(relativeWebUrl))
            {
                try
                {
                    web.Lists[listName].Fields[fieldName].Delete();
                }
                catch (System.Exception e)
                {
                    throw new FieldCantDeletedException(4, e);
                }
                finally
                {
                    web.Dispose();
                }
            }
        }

        /// <summary>
        /// Adds the specified field to the specified list.
        /// </summary>
        /// <param name="field">Field to add</param>
        /// <param name="relativeWebUrl">Web's relative path. Web's url relative to it's site url. Exmp: '/BRADAVAN'</param>
        /// <param name="listName">List's name</param>
        public void AssignFieldToList(SPField field, string relativeWebUrl, string listName)
        {
            using (SPWeb web = Manager.GetWeb(relativeWebUrl))
            {
                try
                {
                    // Adds an existing SPField object to the list; a failure gives place 1.
                    web.Lists[listName].Fields.Add(field);
                }
                catch (System.Exception e)
                {
                    throw new CannotAssignFieldToListException(1, e);
                }
                finally
                {
                    web.Dispose();
                }
            }
        }

        /// <summary>
        /// Adds the specified field to the specified list.
        /// </summary>
        /// <param name="displayName">Field's display name to assign.</param>
        /// <param name="fieldType">Field's type</param>
        /// <param name="isRequired">Field's Required property</param>
        /// <param name="relativeWebUrl">Web's relative path. Web's url relative to it's site url. Exmp: '/BRADAVAN'</param>
        /// <param name="listName">List's name</param>
        public void AssignFieldToList(string displayName, SPFieldType fieldType, bool isRequired, string relativeWebUrl, string listName)
        {
            using (SPWeb web = Manager.GetWeb(relativeWebUrl))
            {
                try
                {
                    // Creates a new field directly on the list rather than on the web; a failure
                    // gives place 2.
                    web.Lists[listName].Fields.Add(displayName, fieldType, isRequired);
                }
                catch (System.Exception e)
                {
                    throw new CannotAssignFieldToListException(2, e);
                }
                finally
                {
                    web.Dispose();
                }
            }
        }
        #endregion
    }
}
