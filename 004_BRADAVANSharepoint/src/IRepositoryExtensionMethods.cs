/*
 * Gives any IRepository list-backed storage operations. Each method finds the SharePoint list
 * through a new SiteManager built from SiteAddress, using the repository's Name and WebAddress.
 * Items are identified by an owner name plus an item name, matched with CAML queries on the
 * columns the repository names. The repository converts items itself in both directions, with
 * ConvertToSPListItem for writes and CreateItem for reads. CreateRepository and DeleteRepository
 * check IsExist first, and they wrap failures using error codes that the repository supplies.
 */
using System;
using System.Collections.Generic;
using System.Security;
using Microsoft.SharePoint;
using BRADAVAN.Sharepoint.SiteServices;
using BRADAVAN.Sharepoint.Exceptions;

namespace BRADAVAN.Sharepoint
{
    public static class IRepositoryExtensionMethods
    {
        public static void Add(this IRepository repository, IRepositoryItem item)
        {
            // Whatever item ConvertToSPListItem yields is committed by Update.
            SPListItem spListItem = repository.ConvertToSPListItem(item);
            spListItem.Update();
        }
        public static void Remove(this IRepository repository, IRepositoryItem item)
        {
            // An item is identified only by its Name and OwnerName pair.
            Remove(repository, item.Name, item.OwnerName);
        }
        public static void Remove(this IRepository repository, string itemName, string ownerName)
        {
            SPListItem rItem = FindSPListItem(repository, itemName, ownerName);
            // When no item matches, Remove does nothing and raises no error.
            if (rItem != null) rItem.Delete();
        }

        public static bool Contains(this IRepository repository, IRepositoryItem item)
        {
            IRepositoryItem repItem = null;

            // Runs a full Find, including the CreateItem conversion, only to test the result for
            // null.
            repItem = Find(repository, item.Name, item.OwnerName);

            return repItem != null ? true : false;
        }
        public static IRepositoryItem Find(this IRepository repository, string itemName, string ownerName)
        {
            SPListItem spListItem = FindSPListItem(repository, itemName, ownerName);
            // Returns null when nothing matches; otherwise the first match is converted by the
            // repository.
            return spListItem != null ? repository.CreateItem(spListItem) : null;
        }
        public static List<IRepositoryItem> GetItemsByOwnerName(this IRepository repository, string ownerName)
        {
            SPList splist = repository.GetList();
            SPQuery query = new SPQuery();
            // SecurityElement.Escape keeps the owner name from breaking the CAML XML; for example,
            // "A&B" is sent as "A&amp;B". The column name is inserted without escaping.
            string queryString =string.Format(@"
                                                     <Where>
                                                        <Eq>
                                                        <FieldRef Name='{0}'/>
                                                        <Value Type='Text'>{1}</Value>
                                                     </Eq>
                                                    </Where>"
                                                   , repository.OwnerNameColumnName, SecurityElement.Escape(ownerName));
            query.Query = queryString;

            SPListItemCollection itemCollection = splist.GetItems(query);

            // Gives an empty list when no item has that owner.
            return CreateItems(repository, itemCollection);
        }
        public static List<IRepositoryItem> GetItems(this IRepository repository)
        {
            SPList list = repository.GetList();
            // No filter is applied, so every item in the list is converted.
            return CreateItems(repository, list.Items);
        }
        public static SPListItem AddNewSPListItem(this IRepository repository)
        {
            // The new item is not saved until the caller sets its fields and calls Update.
            SPList spList = GetList(repository);
            return spList.Items.Add();
        }
        public static SPList GetList(this IRepository repository)
        {
            // No wrapping is done here, so whatever SiteManager.GetList throws reaches the caller.
            SiteManager siteManager = new SiteManager(repository.SiteAddress);
            return siteManager.GetList(repository.Name, repository.WebAddress);
        }
        public static void CreateRepository(this IRepository repository)
        {
            SiteManager siteManager = new SiteManager(repository.SiteAddress);

            // An existing repository is left as it is, and its columns are not checked again.
            if (!repository.IsExist())
            {
                try{
                    siteManager.CreateList(repository.Name, repository.Description, repository.WebAddress);
                    // Columns are added after the list exists; a failure in either step becomes
                    // RepositoryCantCreatedException with the repository's CantCreatedErrorCode.
                    repository.CreateColumns();
                }catch(System.Exception e){
                    throw new RepositoryCantCreatedException(1, e, repository.CantCreatedErrorCode);
                }
            }

        }
        public static void DeleteRepository(this IRepository repository)
        {
            if (repository.IsExist())
            {
                try
                {
                    // Columns are removed before the list itself is deleted; any failure is
                    // wrapped with the repository's CantDeletedErrorCode.
                    repository.DeleteColumns();
                    SiteManager siteManager = new SiteManager(repository.SiteAddress);
                    siteManager.DeleteList(repository.Name, repository.WebAddress);
                }
                catch (System.Exception e)
                {
                    throw new RepositoryCantDeletedException(1, e, repository.CantDeletedErrorCode);
                }
            }
            
        }
        public static bool IsExist(this IRepository repository)
        {
            SiteManager siteManager = new SiteManager(repository.SiteAddress);
            bool ok = false;
            try
            {
                // Exceptions are swallowed, so any lookup failure reads as "does not exist".
                ok = siteManager.IsListExist(repository.Name, repository.WebAddress);
            }
            catch
            {
            }
            return ok;

        }
        /// <summary>
        /// Keeps the collection's order and calls CreateItem once for each item.
        /// </summary>
        private static List<IRepositoryItem> CreateItems(this IRepository repository, SPListItemCollection collection)
        {
            List<IRepositoryItem> items = new List<IRepositoryItem>();
            IRepositoryItem newItem;
            foreach (SPListItem item in collection)
            {
                newItem = repository.CreateItem(item);
                items.Add(newItem);
            }
            return items;
        }
        public static SPListItem FindSPListItem(this IRepository repository, string itemName, string ownerName)
        {
            SPList splist = repository.GetList();
            SPQuery query = new SPQuery();
            // The And requires both the owner and the item name to match.
            string queryString = string.Format(@"
                                                     <Where>
                                                        <And>
                                                        <Eq>
                                                        <FieldRef Name='{0}'/>
                                                        <Value Type='Text'>{1}</Value>
                                                     </Eq>
                                                     <Eq>
                                                        <FieldRef Name='{2}' />
                                                        <Value Type='Text'>{3}</Value>
                                                     </Eq>
                                                  </And>
                                               </Where>"
                                                 , repository.OwnerNameColumnName, SecurityElement.Escape(ownerName), repository.ItemNameColumnName, SecurityElement.Escape(itemName));
            query.Query = queryString;

            SPListItemCollection itemCollection = splist.GetItems(query);
            
            // If several items share the pair, only the first one the query returns is used; with
            // no match, the result is null.
            return itemCollection.Count > 0 ? itemCollection[0] : null;
        }
    }
}
