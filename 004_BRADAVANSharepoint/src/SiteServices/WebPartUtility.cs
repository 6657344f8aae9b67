/*
 * Edits web parts on SharePoint pages through SPLimitedWebPartManager in shared personalization
 * scope. Parts already on a page are located by zone ID and title, optionally narrowed by zone
 * index, and the first match is used. New parts are instantiated from the type and assembly names
 * stored in the site collection's web part gallery. Property values arrive as strings, and
 * ConvertValue turns them into the property's CLR type before reflection assigns them. Each public
 * operation has overloads for the SiteManager's default web and for a relative web URL, and most
 * wrap failures in a service exception whose place number identifies the overload.
 */
using System;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebPartPages;
using System.Reflection;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.WebControls;
using System.Runtime.Remoting;
using BRADAVAN.Sharepoint.SiteServices.Exceptions;
using Microsoft.SharePoint.Publishing;

namespace BRADAVAN.Sharepoint.SiteServices
{
    /// <summary>
    /// Provides various methods for webpart utilities.
    /// </summary>
    internal class WebPartUtility : IUtility
    {
        /// <summary>
        /// SiteManager shared by all calls; it supplies the SPWeb instances, and for
        /// AddWebPartToPage it also handles the page lookup and ForceCheckout switching.
        /// </summary>
        private SiteManager m_SiteManager;

        /// <summary>
        /// Gets the SiteManager instance.
        /// </summary>
        public SiteManager Manager
        {
            get { return m_SiteManager; }
        }

        /// <summary>
        /// Creates a new webpart utility instance.
        /// </summary>
        /// <param name="siteManager"></param>
        public WebPartUtility(SiteManager siteManager)
        {
            // The instance is stored as given with no null check, so a null manager fails only on
            // the first call that uses it.
            m_SiteManager = siteManager;
        }

        #region METHODS
        /// <summary>
        /// Sets one public property of the first web part whose zone ID and title match, on the
        /// default web. The value string is converted to the property's type first. Any failure,
        /// including no match, surfaces as WebPartPropertyNotSetException with place number 1.
        /// </summary>
        public void SetWebPartProperty(string pageUrl, string zoneId, string title, string propertyName, string propertyValue)
        {
            // The web returned by the SiteManager is disposed when this block ends.
            using (SPWeb web = Manager.GetWeb())
            {
                try
                {
                    // Shared scope edits the page's common view that all users see, not one user's
                    // personalization.
                    using (SPLimitedWebPartManager manager = web.GetLimitedWebPartManager(pageUrl, PersonalizationScope.Shared))
                    {
                        WebPart webPart = null;
                        
                        // The loop stops at the first match, so when two parts share a zone and
                        // title, only the earlier one in the collection is changed.
                        foreach (WebPart part in manager.WebParts)
                        {
                            // string.Equals is ordinal and case-sensitive, so a zone of "Header"
                            // does not match "header".
                            if (manager.GetZoneID(part).Equals(zoneId) && part.Title.Equals(title))
                            {
                                webPart = part;
                                break;
                            }
                        }

                        // When nothing matched, webPart is still null here, and this call throws a
                        // NullReferenceException that the catch wraps.
                        Type webPartType = webPart.GetType();
                        // GetProperty looks up a public property by its exact, case-sensitive
                        // name; an unknown name returns null, and the next line then throws.
                        PropertyInfo propertyInfo = webPartType.GetProperty(propertyName);
                        // A conversion failure raises UnknownPropertyTypeException, which the
                        // catch below wraps again, so it ends up as the inner exception.
                        object propertyValueToSetInWebPart = ConvertValue(propertyValue, propertyInfo.PropertyType);
                        // The null index argument means a plain, non-indexed property.
                        propertyInfo.SetValue(webPart, propertyValueToSetInWebPart, null);
                        // Persists the changed property to the page; without this call, the value
                        // set by reflection is not stored.
                        manager.SaveChanges(webPart);
                    }
                }
                catch (Exception ex)
                {
                    // Place number 1 marks this overload, and the original failure is kept as the
                    // inner exception.
                    throw new WebPartPropertyNotSetException(1, ex);
                }
                finally
                {
                    web.Dispose();
                }
            }
        }

        /// <summary>
        /// Same as the first overload but on the web at relativeWebUrl; failures carry place number
        /// 2.
        /// </summary>
        public void SetWebPartProperty(string pageUrl, string zoneId, string title, string propertyName, string propertyValue, string relativeWebUrl)
        {
            using (SPWeb web = Manager.GetWeb(relativeWebUrl))
            {
                try
                {
                    using (SPLimitedWebPartManager manager = web.GetLimitedWebPartManager(pageUrl, PersonalizationScope.Shared))
                    {
                        WebPart webPart = null;

                        foreach (WebPart part in manager.WebParts)
                        {
                            if (manager.GetZoneID(part).Equals(zoneId) && part.Title.Equals(title))
                            {
                                webPart = part;
                                break;
                            }
                        }

                        Type webPartType = webPart.GetType();
                        PropertyInfo propertyInfo = webPartType.GetProperty(propertyName);
                        object propertyValueToSetInWebPart = ConvertValue(propertyValue, propertyInfo.PropertyType);
                        propertyInfo.SetValue(webPart, propertyValueToSetInWebPart, null);
                        manager.SaveChanges(webPart);
                    }
                }
                catch (Exception ex)
                {
                    throw new WebPartPropertyNotSetException(2, ex);
                }
                finally
                {
                    web.Dispose();
                }
            }
        }

        /// <summary>
        /// Adds a zone index condition to the match, for zones that hold several parts with the
        /// same title; failures carry place number 3.
        /// </summary>
        public void SetWebPartProperty(string pageUrl, string zoneId, string title, int zoneIndex, string propertyName, string propertyValue)
        {
            using (SPWeb web = Manager.GetWeb())
            {
                try
                {
                    using (SPLimitedWebPartManager manager = web.GetLimitedWebPartManager(pageUrl, PersonalizationScope.Shared))
                    {
                        WebPart webPart = null;

                        foreach (WebPart part in manager.WebParts)
                        {
                            // ZoneIndex is the part's position within its zone; for example,
                            // zoneIndex 0 accepts only a matching part in the first position.
                            if (manager.GetZoneID(part).Equals(zoneId) && part.Title.Equals(title) && part.ZoneIndex == zoneIndex)
                            {
                                webPart = part;
                                break;
                            }
                        }

                        Type webPartType = webPart.GetType();
                        PropertyInfo propertyInfo = webPartType.GetProperty(propertyName);
                        object propertyValueToSetInWebPart = ConvertValue(propertyValue, propertyInfo.PropertyType);
                        propertyInfo.SetValue(webPart, propertyValueToSetInWebPart, null);
                        manager.SaveChanges(webPart);
                    }
                }
                catch (Exception ex)
                {
                    throw new WebPartPropertyNotSetException(3, ex);
                }
                finally
                {
                    web.Dispose();
                }
            }
        }

        /// <summary>
        /// Combines the zone index match with a relative web URL; failures carry place number 4.
        /// </summary>
        public void SetWebPartProperty(string pageUrl, string zoneId, string title, int zoneIndex, string propertyName, string propertyValue, string relativeWebUrl)
        {
            using (SPWeb web = Manager.GetWeb(relativeWebUrl))
            {
                try
                {
                    using (SPLimitedWebPartManager manager = web.GetLimitedWebPartManager(pageUrl, PersonalizationScope.Shared))
                    {
                        WebPart webPart = null;

                        foreach (WebPart part in manager.WebParts)
                        {
                            if (manager.GetZoneID(part).Equals(zoneId) && part.Title.Equals(title) && part.ZoneIndex == zoneIndex)
                            {
                                webPart = part;
                                break;
                            }
                        }

                        Type webPartType = webPart.GetType();
                        PropertyInfo propertyInfo = webPartType.GetProperty(propertyName);
                        object propertyValueToSetInWebPart = ConvertValue(propertyValue, propertyInfo.PropertyType);
                        propertyInfo.SetValue(webPart, propertyValueToSetInWebPart, null);
                        manager.SaveChanges(webPart);
                    }
                }
                catch (Exception ex)
                {
                    throw new WebPartPropertyNotSetException(4, ex);
                }
                finally
                {
                    web.Dispose();
                }
            }
        }

        /// <summary>
        /// Connects two web parts, found by ID, through connection points chosen by display name.
        /// There is no try/catch here, so SharePoint exceptions reach the caller unwrapped.
        /// </summary>
        public void AddWebPartConnection(string pageUrl, string providerWebPartID, string consumerWebPartID, string providerConnectionPointName, string consumerConnectionPointName)
        {
            using (SPWeb web = Manager.GetWeb())
            {
                using (SPLimitedWebPartManager manager = web.GetLimitedWebPartManager(pageUrl, PersonalizationScope.Shared))
                {
                    // The indexer finds parts by their ID string, such as the value
                    // AddWebPartToPage returns.
                    WebPart providerWebPart = manager.WebParts[providerWebPartID];
                    WebPart consumerWebPart = manager.WebParts[consumerWebPartID];
                    // The connection points are read from the manager for each part, so only the
                    // points those parts expose are searched by name.
                    ProviderConnectionPointCollection providerConnectionPoints = manager.GetProviderConnectionPoints(providerWebPart);
                    ConsumerConnectionPointCollection consumerConnectionPoints = manager.GetConsumerConnectionPoints(consumerWebPart);
                    ProviderConnectionPoint providerConnectionPoint = null;
                    
                    foreach (ProviderConnectionPoint point in providerConnectionPoints)
                    {
                        // Names are compared ordinally while ignoring case, so "Row" matches
                        // "row"; the first match is taken.
                        if (string.Equals(providerConnectionPointName, point.DisplayName, StringComparison.OrdinalIgnoreCase))
                        {
                            providerConnectionPoint = point;
                            break;
                        }
                    }

                    ConsumerConnectionPoint consumerConnectionPoint = null;

                    foreach (ConsumerConnectionPoint point in consumerConnectionPoints)
                    {
                        if (string.Equals(consumerConnectionPointName, point.DisplayName, StringComparison.OrdinalIgnoreCase))
                        {
                            consumerConnectionPoint = point;
                            break;
                        }
                    }

                    // If a name matched no point, null is passed for that point, and the outcome
                    // is left to SPConnectWebParts.
                    manager.SPConnectWebParts(providerWebPart, providerConnectionPoint, consumerWebPart, consumerConnectionPoint);
                }
            }
        }

        /// <summary>
        /// Same connection logic as above, on the web at relativeWeburl.
        /// </summary>
        public void AddWebPartConnection(string pageUrl, string providerWebPartID, string consumerWebPartID, string providerConnectionPointName, string consumerConnectionPointName, string relativeWeburl)
        {
            using (SPWeb web = Manager.GetWeb(relativeWeburl))
            {
                using (SPLimitedWebPartManager manager = web.GetLimitedWebPartManager(pageUrl, PersonalizationScope.Shared))
                {
                    WebPart providerWebPart = manager.WebParts[providerWebPartID];
                    WebPart consumerWebPart = manager.WebParts[consumerWebPartID];
                    ProviderConnectionPointCollection providerConnectionPoints = manager.GetProviderConnectionPoints(providerWebPart);
                    ConsumerConnectionPointCollection consumerConnectionPoints = manager.GetConsumerConnectionPoints(consumerWebPart);
                    ProviderConnectionPoint providerConnectionPoint = null;

                    foreach (ProviderConnectionPoint point in providerConnectionPoints)
                    {
                        if (string.Equals(providerConnectionPointName, point.DisplayName, StringComparison.OrdinalIgnoreCase))
                        {
                            providerConnectionPoint = point;
                            break;
                        }
                    }

                    ConsumerConnectionPoint consumerConnectionPoint = null;

                    foreach (ConsumerConnectionPoint point in consumerConnectionPoints)
                    {
                        if (string.Equals(consumerConnectionPointName, point.DisplayName, StringComparison.OrdinalIgnoreCase))
                        {
                            consumerConnectionPoint = point;
                            break;
                        }
                    }

                    manager.SPConnectWebParts(providerWebPart, providerConnectionPoint, consumerWebPart, consumerConnectionPoint);
                }
            }
        }

        /// <summary>
        /// Instantiates the gallery web part named webPartName, adds it to zoneId at zoneIndex on
        /// the page, and returns the new part's ID. With ESynchronizeType.Asynchronized,
        /// ForceCheckout on the "Sayfalar" list is switched off around the add and back on
        /// afterwards.
        /// </summary>
        public string AddWebPartToPage(string pageUrl, string webPartName, string zoneId, int zoneIndex, ESynchronizeType synchronizeType)
        {
            using (SPWeb web = Manager.GetWeb())
            { 
                // The gallery lookup runs outside the try, so its WebPartNotFoundException reaches
                // the caller without the WebPartNotAddedException wrapper; the part instance is
                // disposed when this block ends.
                using (WebPart webPart = GetWebPartFromWebPartGallery(web, webPartName))
                {
                    try
                    {
                        using(SPLimitedWebPartManager manager = web.GetLimitedWebPartManager(pageUrl, PersonalizationScope.Shared))
                        {
                            // Its return value is not used. If it throws in asynchronized mode,
                            // the catch still sets ForceCheckout to true, even though it had not
                            // been changed yet.
                            Manager.GetPage(pageUrl);

                            // Checkout is turned off only for the add, so the page can be changed
                            // without being checked out; other modes leave the list setting alone.
                            if (synchronizeType.Equals(ESynchronizeType.Asynchronized))
                            {
                                Manager.SetForceCheckout("Sayfalar", false);
                            }

                            // zoneIndex sets the new part's position within the zone.
                            manager.AddWebPart(webPart, zoneId, zoneIndex);
                            
                            if (synchronizeType.Equals(ESynchronizeType.Asynchronized))
                            {
                                // Sets ForceCheckout to true, whatever its value was before the
                                // call.
                                Manager.SetForceCheckout("Sayfalar", true);
                            }

                            // The ID is read before the using blocks dispose the part, and it can
                            // be passed to AddWebPartConnection.
                            return webPart.ID;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Puts ForceCheckout back on after a failed add in asynchronized mode.
                        if (synchronizeType.Equals(ESynchronizeType.Asynchronized))
                        {
                            Manager.SetForceCheckout("Sayfalar", true);
                        }
                        // Place number 1 identifies this overload.
                        throw new WebPartNotAddedException(1, ex);
                    }
                    finally
                    {
                        web.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Same as above, but on the web at relativeWebUrl; the page is looked up there too, and
        /// failures carry place number 2.
        /// </summary>
        public string AddWebPartToPage(string pageUrl, string webPartName, string zoneId, int zoneIndex, string relativeWebUrl, ESynchronizeType synchronizeType)
        {
            using (SPWeb web = Manager.GetWeb(relativeWebUrl))
            { 
                using (WebPart webPart = GetWebPartFromWebPartGallery(web, webPartName))
                {
                    try
                    {
                        using (SPLimitedWebPartManager manager = web.GetLimitedWebPartManager(pageUrl, PersonalizationScope.Shared))
                        {
                            // The page lookup uses the same relative web URL as the web part
                            // manager.
                            Manager.GetPage(pageUrl, relativeWebUrl);

                            if (synchronizeType.Equals(ESynchronizeType.Asynchronized))
                            {
                                Manager.SetForceCheckout("Sayfalar", false);
                            }

                            manager.AddWebPart(webPart, zoneId, zoneIndex);
                            
                            if (synchronizeType.Equals(ESynchronizeType.Asynchronized))
                            {
                                Manager.SetForceCheckout("Sayfalar", true);
                            }

                            return webPart.ID;
                        }
                    }
                    catch (Exception ex)
                    {
                        if (synchronizeType.Equals(ESynchronizeType.Asynchronized))
                        {
                            Manager.SetForceCheckout("Sayfalar", true);
                        }
                        throw new WebPartNotAddedException(2, ex);
                    }
                    finally
                    {
                        web.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the first part whose zone ID and title match, on the default web; failures
        /// become WebPartNotDeletedException with place number 1.
        /// </summary>
        public void DeleteWebPartFromPage(string pageUrl, string zoneId, string title)
        {
            using (SPWeb web = Manager.GetWeb())
            {
                try
                {
                    using (SPLimitedWebPartManager manager = web.GetLimitedWebPartManager(pageUrl, PersonalizationScope.Shared))
                    {
                        WebPart webPart = null;

                        foreach (WebPart part in manager.WebParts)
                        {
                            if (manager.GetZoneID(part).Equals(zoneId) && part.Title.Equals(title))
                            {
                                webPart = part;
                                break;
                            }
                        }

                        // With no match, webPart is null here, and whatever DeleteWebPart throws
                        // for it is wrapped below.
                        manager.DeleteWebPart(webPart);
                    }
                }
                catch (Exception ex)
                {
                    throw new WebPartNotDeletedException(1, ex);
                }
                finally
                {
                    web.Dispose();
                }
            }
        }

        /// <summary>
        /// Relative-web variant of the delete; failures carry place number 2.
        /// </summary>
        public void DeleteWebPartFromPage(string pageUrl, string zoneId, string title, string relativeWebUrl)
        {
            using (SPWeb web = Manager.GetWeb(relativeWebUrl))
            {
                try
                {
                    using (SPLimitedWebPartManager manager = web.GetLimitedWebPartManager(pageUrl, PersonalizationScope.Shared))
                    {
                        WebPart webPart = null;

                        foreach (WebPart part in manager.WebParts)
                        {
                            if (manager.GetZoneID(part).Equals(zoneId) && part.Title.Equals(title))
                            {
                                webPart = part;
                                break;
                            }
                        }

                        manager.DeleteWebPart(webPart);
                    }
                }
                catch (Exception ex)
                {
                    throw new WebPartNotDeletedException(2, ex);
                }
                finally
                {
                    web.Dispose();
                }
            }
        }

        /// <summary>
        /// Also requires a ZoneIndex match; failures carry place number 3.
        /// </summary>
        public void DeleteWebPartFromPage(string pageUrl, string zoneId, string title, int zoneIndex)
        {
            using (SPWeb web = Manager.GetWeb())
            {
                try
                {
                    using (SPLimitedWebPartManager manager = web.GetLimitedWebPartManager(pageUrl, PersonalizationScope.Shared))
                    {
                        WebPart webPart = null;

                        foreach (WebPart part in manager.WebParts)
                        {
                            if (manager.GetZoneID(part).Equals(zoneId) && part.Title.Equals(title) && part.ZoneIndex == zoneIndex)
                            {
                                webPart = part;
                                break;
                            }
                        }

                        manager.DeleteWebPart(webPart);
                    }
                }
                catch (Exception ex)
                {
                    throw new WebPartNotDeletedException(3, ex);
                }
                finally
                {
                    web.Dispose();
                }
            }
        }

        /// <summary>
        /// Zone index match on the web at relativeWebUrl; failures carry place number 4.
        /// </summary>
        public void DeleteWebPartFromPage(string pageUrl, string zoneId, string title, int zoneIndex, string relativeWebUrl)
        {
            using (SPWeb web = Manager.GetWeb(relativeWebUrl))
            {
                try
                {
                    using (SPLimitedWebPartManager manager = web.GetLimitedWebPartManager(pageUrl, PersonalizationScope.Shared))
                    {
                        WebPart webPart = null;

                        foreach (WebPart part in manager.WebParts)
                        {
                            if (manager.GetZoneID(part).Equals(zoneId) && part.Title.Equals(title) && part.ZoneIndex == zoneIndex)
                            {
                                webPart = part;
                                break;
                            }
                        }

                        manager.DeleteWebPart(webPart);
                    }
                }
                catch (Exception ex)
                {
                    throw new WebPartNotDeletedException(4, ex);
                }
                finally
                {
                    web.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns the first part matching the zone ID and title on the default web, or throws
        /// WebPartNotFoundInPageException with place number 1.
        /// </summary>
        public WebPart GetWebPartFromPage(string pageUrl, string zoneId, string title)
        {
            WebPart webPart = null;

            using (SPWeb web = Manager.GetWeb())
            {
                try
                {
                    using (SPLimitedWebPartManager manager = web.GetLimitedWebPartManager(pageUrl, PersonalizationScope.Shared))
                    {
                        foreach (WebPart part in manager.WebParts)
                        {
                            if (manager.GetZoneID(part).Equals(zoneId) && part.Title.Equals(title))
                            {
                                webPart = part;
                                break;
                            }
                        }
                    }

                    // The not-found exception raised here is caught by the catch below and wrapped
                    // once more, so the caller sees it as the inner exception of a second one with
                    // the same place number.
                    if (webPart == null)
                    {
                        throw new WebPartNotFoundInPageException(1, new Exception());
                    }
                }
                catch (Exception ex)
                {
                    throw new WebPartNotFoundInPageException(1, ex);
                }
                finally
                {
                    web.Dispose();
                }
            }
            // Reached only when a part was found, because every other path throws.
            return webPart;
        }

        /// <summary>
        /// Relative-web variant of the lookup; failures carry place number 2.
        /// </summary>
        public WebPart GetWebPartFromPage(string pageUrl, string zoneId, string title, string relativeWebUrl)
        {
            WebPart webPart = null;

            using (SPWeb web = Manager.GetWeb(relativeWebUrl))
            {
                try
                {
                    using (SPLimitedWebPartManager manager = web.GetLimitedWebPartManager(pageUrl, PersonalizationScope.Shared))
                    {
                        foreach (WebPart part in manager.WebParts)
                        {
                            if (manager.GetZoneID(part).Equals(zoneId) && part.Title.Equals(title))
                            {
                                webPart = part;
                                break;
                            }
                        }
                    }

                    if (webPart == null)
                    {
                        throw new WebPartNotFoundInPageException(2, new Exception());
                    }
                }
                catch (Exception ex)
                {
                    throw new WebPartNotFoundInPageException(2, ex);
                }
                finally
                {
                    web.Dispose();
                }
            }
            return webPart;
        }

        /// <summary>
        /// Also requires a ZoneIndex match; failures carry place number 3.
        /// </summary>
        public WebPart GetWebPartFromPage(string pageUrl, string zoneId, string title, int zoneIndex)
        {
            WebPart webPart = null;

            using (SPWeb web = Manager.GetWeb())
            {
                try
                {
                    using (SPLimitedWebPartManager manager = web.GetLimitedWebPartManager(pageUrl, PersonalizationScope.Shared))
                    {
                        foreach (WebPart part in manager.WebParts)
                        {
                            if (manager.GetZoneID(part).Equals(zoneId) && part.Title.Equals(title) && part.ZoneIndex == zoneIndex)
                            {
                                webPart = part;
                                break;
                            }
                        }
                    }

                    if (webPart == null)
                    {
                        throw new WebPartNotFoundInPageException(3, new Exception());
                    }
                }
                catch (Exception ex)
                {
                    throw new WebPartNotFoundInPageException(3, ex);
                }
                finally
                {
                    web.Dispose();
                }
            }
            return webPart;
        }

        /// <summary>
        /// Zone index match on the web at relativeWebUrl; failures carry place number 4.
        /// </summary>
        public WebPart GetWebPartFromPage(string pageUrl, string zoneId, string title, int zoneIndex, string relativeWebUrl)
        {
            WebPart webPart = null;

            using (SPWeb web = Manager.GetWeb(relativeWebUrl))
            {
                try
                {
                    using (SPLimitedWebPartManager manager = web.GetLimitedWebPartManager(pageUrl, PersonalizationScope.Shared))
                    {
                        foreach (WebPart part in manager.WebParts)
                        {
                            if (manager.GetZoneID(part).Equals(zoneId) && part.Title.Equals(title) && part.ZoneIndex == zoneIndex)
                            {
                                webPart = part;
                                break;
                            }
                        }
                    }

                    if (webPart == null)
                    {
                        throw new WebPartNotFoundInPageException(4, new Exception());
                    }
                }
                catch (Exception ex)
                {
                    throw new WebPartNotFoundInPageException(4, ex);
                }
                finally
                {
                    web.Dispose();
                }
            }

            return webPart;
        }

        /// <summary>
        /// Creates a new web part instance from the gallery entry whose file name equals
        /// webPartName, for example "MyPart.webpart". Any failure, including no matching entry,
        /// becomes WebPartNotFoundException with place number 1.
        /// </summary>
        private WebPart GetWebPartFromWebPartGallery(SPWeb web, string webPartName)
        {
            WebPart webPart = null;

            try
            {
                SPQuery query = new SPQuery();
                // CAML filter on FileLeafRef, the item's file name. SecurityElement.Escape turns
                // characters such as < and & into XML entities, so the name cannot alter the query
                // markup.
                query.Query = string.Format("<Where><Eq><FieldRef Name='FileLeafRef'/><Value Type='File'>{0}</Value></Eq></Where>", System.Security.SecurityElement.Escape(webPartName));
                SPList webPartCatalog = null;

                // A web without a parent is the site collection's root web, and it reads its own
                // catalog.
                if (web.ParentWeb == null)
                {
                    webPartCatalog = web.GetCatalog(SPListTemplateType.WebPartCatalog);
                }

                else
                {
                    // Subwebs use the gallery of the site collection's root web.
                    webPartCatalog = web.Site.RootWeb.GetCatalog(SPListTemplateType.WebPartCatalog);
                }

                SPListItemCollection items = webPartCatalog.GetItems(query);
                // Takes the first result, and an empty result makes the indexer throw, which the
                // catch wraps. The two fields give the part's type name and assembly name.
                string typeName = items[0].GetFormattedValue("WebPartTypeName");
                string assemblyName = items[0].GetFormattedValue("WebPartAssembly");
                // Loads the named assembly and runs the type's public parameterless constructor,
                // returning a handle to the new object.
                ObjectHandle webPartHandle = Activator.CreateInstance(assemblyName, typeName);
                // If the type is not a WebPart, the cast throws InvalidCastException, which is
                // then wrapped.
                webPart = (WebPart)webPartHandle.Unwrap();
            }
            catch (Exception ex)
            {
                throw new WebPartNotFoundException(1, ex);
            }
            return webPart;
        }
        #endregion

        #region HELPER METHODS
        /// <summary>
        /// Turns a property value string into an object of propertyType by matching the type
        /// exactly against a fixed list. Unlisted types, including nullable and derived ones, are
        /// rejected, and every failure becomes UnknownPropertyTypeException with place number 1.
        /// </summary>
        private object ConvertValue(string propertyValue, Type propertyType)
        {
            object convertedValue = null;

            try
            {
                // Enum.Parse accepts a member name, matched case-sensitively, or a numeric string;
                // for example, "TitleOnly" gives PartChromeType.TitleOnly.
                if (propertyType == typeof(PartChromeType))
                {
                    convertedValue = Enum.Parse(typeof(PartChromeType), propertyValue);
                }
                else if (propertyType == typeof(PartChromeState))
                {
                    convertedValue = Enum.Parse(typeof(PartChromeState), propertyValue);
                }
                else if (propertyType == typeof(ContentDirection))
                {
                    convertedValue = Enum.Parse(typeof(ContentDirection), propertyValue);
                }
                else if (propertyType == typeof(WebPartHelpMode))
                {
                    convertedValue = Enum.Parse(typeof(WebPartHelpMode), propertyValue);
                }
                else if (propertyType == typeof(Unit))
                {
                    // Unit.Parse reads a number with an optional unit; for example, "250px" gives
                    // 250 pixels and "50%" gives 50 percent.
                    convertedValue = Unit.Parse(propertyValue);
                }
                else if (propertyType == typeof(string))
                {
                    // Strings pass through unchanged, null included.
                    convertedValue = propertyValue;
                }
                else if (propertyType == typeof(int))
                {
                    // Convert.ToInt32 turns "12" into 12 and null into 0, and it throws on text
                    // such as "12px".
                    convertedValue = Convert.ToInt32(propertyValue);
                }
                else if (propertyType == typeof(bool))
                {
                    // Accepts "True" or "false" in any case; null gives false, and any other text
                    // throws.
                    convertedValue = Convert.ToBoolean(propertyValue);
                }
                else
                {
                    // The type's full name becomes the exception message, so the wrapped cause
                    // shows which type was unsupported.
                    throw new NotSupportedException(propertyType.FullName);
                }
            }
            catch (Exception ex)
            {
                // Wraps parse errors and the unsupported-type case alike; SetWebPartProperty then
                // wraps this exception once more.
                throw new UnknownPropertyTypeException(1, ex);
            }
            return convertedValue;
        }
        #endregion
    }
}
