using System;
using System.Linq;
using Microsoft.SharePoint;

using BRADAVAN.Sharepoint.SiteServices.Exceptions;

namespace BRADAVAN.Sharepoint.SiteServices
{
    /// <summary>
    /// Opens, creates, updates and deletes webs within the site that Manager supplies.
    /// </summary>
    internal class WebUtility : IUtility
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

        #region Constructor
        /// <summary>
        /// Initializes a class for web operations.
        /// </summary>
        /// <param name="siteManager">Site manager that provides the site and its webs.</param>
        public WebUtility(SiteManager siteManager)
        {
            m_SiteManager = siteManager;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets the SPWeb object at current SPSite. That SPWeb's object uri(siteUri+relativeWebUrl) is same with field webUri.
        /// </summary>
        /// <param name="relativeWebUrl">Web's relative path. Web's url relative to it's site url.</param>
        public SPWeb GetWeb(string relativeWebUrl)
        {
            SPWeb web = null;
            SPSite site = Manager.GetSite();
            try
            {
                // requireExactUrl is true, so a URL that names no web fails instead of opening the
                // nearest parent web. The site is disposed only on failure. On success it stays
                // open with the returned web, which the caller must dispose.
                web = site.OpenWeb(relativeWebUrl, true);
            }
            catch (System.Exception e)
            {
                site.Dispose();
                throw new WebNotFoundException(1, e);
            }
            return web;
        }

        /// <summary>
        /// Gets the root SPWeb object at current site. 
        /// </summary>
        public SPWeb GetWeb()
        {
            SPWeb web = null;
            SPSite site = Manager.GetSite();
            try
            {
                // The parameterless OpenWeb returns the web that matches the URL the SPSite was
                // opened with; a failure gives place 2.
                web = site.OpenWeb();
            }
            catch (System.Exception e)
            {
                site.Dispose();
                throw new WebNotFoundException(2, e);
            }
            return web;
        }

        /// <summary>
        /// Gets the SPWeb object at the given SPSite. That SPWeb's object uri(siteUri+relativeWebUrl) is same with field webUri.
        /// </summary>
        /// <param name="site">The site to open the web from</param>
        /// <param name="relativeWebUrl">Web's relative path. Web's url relative to it's site url.</param>
        public SPWeb GetWeb(SPSite site, string relativeWebUrl)
        {
            SPWeb web = null;
            try
            {
                // The caller owns the given site, so it is not disposed here, even on failure.
                // Places 3, 4 and 5 mark the overloads that take a site.
                web = site.OpenWeb(relativeWebUrl, true);
            }catch(System.Exception e){
                throw new WebNotFoundException(3, e);
            }
            return web;
        }

        /// <summary>
        /// Gets the root SPWeb object at the given site.
        /// </summary>
        /// <param name="site">The site to open the web from</param>
        public SPWeb GetWeb(SPSite site)
        {
            SPWeb web = null;
            try
            {
                web = site.OpenWeb();
            }catch(System.Exception e){
                throw new WebNotFoundException(4, e);
            }
            return web;
        }
        public SPWeb GetWeb(SPSite site, Guid webId)
        {
            SPWeb web = null;
            try
            {
                web = site.OpenWeb(webId);
            }catch(System.Exception e){
                throw new WebNotFoundException(5, e);
            }

            return web;
        }
        public SPWeb GetWeb(Guid webId)
        {
            SPWeb web = null;
            SPSite site = Manager.GetSite();
            try
            {
                // Same as the relative-URL overload, but looked up by id; a failure gives place 6.
                web = site.OpenWeb(webId);
            }
            catch (System.Exception e)
            {
                site.Dispose();
                throw new WebNotFoundException(6, e);
            }
            return web;
        }
        /// <summary>
        /// Create a new web into the Manager.CurrentSPSite whose uri[0] is  specified.
        /// </summary>
        /// <param name="webName">Name of the web.</param>
        public SPWeb CreateWeb(string webName, string title, string description)
        {
            SPWeb newWeb = null;
            using (SPWeb rootSPWeb = Manager.GetWeb())
            {
                try
                {
                    // webName is the new web's URL segment under the parent. Title and description
                    // are set after creation and saved by newWeb.Update. The returned web is left
                    // open for the caller.
                    newWeb = rootSPWeb.Webs.Add(webName);
                    rootSPWeb.Update();
                    newWeb.Title = title;
                    newWeb.Description = description;
                    newWeb.Update();
                }catch(System.Exception e){
                    // All CreateWeb overloads throw with place 1, so the place number does not
                    // tell them apart.
                    throw new WebCantCreatedException(1, e);
                }finally
                {
                    rootSPWeb.Dispose();
                }
            }
            return newWeb;
        }

        /// <summary>
        /// Create a new web into the Manager.CurrentSPSite whose uri[0] is  specified.
        /// </summary>
        /// <param name="webName">Name of the web.</param>
        /// <param name="title">The web's title</param>
        /// <param name="description">The web's description</param>
        /// <param name="relativeWebUrl">Exp: If the web will be created into /parentWebName, than the value of this parameter is: parentWebName.</param>
        public SPWeb CreateWeb(string webName, string title, string description, string relativeWebUrl)
        {
            SPWeb newWeb = null;
          
            // relativeWebUrl names the parent web under which the new web is added.
            using (SPWeb rootSPWeb = Manager.GetWeb(relativeWebUrl))
            {
                try
                {
                    newWeb = rootSPWeb.Webs.Add(webName);
                    rootSPWeb.Update();
                    newWeb.Title = title;
                    newWeb.Description = description;
                    newWeb.Update();
                }catch(System.Exception e){
                    throw new WebCantCreatedException(1, e);
                }finally
                {
                    rootSPWeb.Dispose();
                }
            }
            return newWeb;
        }
        

        public SPWeb CreateWeb(string webName, string title, string description,uint nLCID, string webTemplateName, bool useUniquePermissions)
        {
            SPWeb newWeb = null;
           
            using (SPWeb rootSPWeb = Manager.GetWeb())
            {
                try
                {
                    // The final false makes Add throw when a folder already exists at that URL,
                    // instead of converting the folder into a web.
                    newWeb = rootSPWeb.Webs.Add(webName, title, description, nLCID, webTemplateName, useUniquePermissions, false);
                    rootSPWeb.Update();
                }
                catch (System.Exception e)
                {
                    throw new WebCantCreatedException(1, e);
                }
                finally
                {
                    rootSPWeb.Dispose();
                }
            }

            return newWeb;
        }

        public SPWeb CreateWeb(string webName, string title, string description, uint nLCID, string webTemplateName, bool useUniquePermissions, string relativeWebUrl)
        {
            SPWeb newWeb = null;

            using (SPWeb rootSPWeb = Manager.GetWeb(relativeWebUrl))
            {
                try
                {
                    newWeb = rootSPWeb.Webs.Add(webName, title, description, nLCID, webTemplateName, useUniquePermissions, false);
                    rootSPWeb.Update();
                    newWeb.Title = title;
                    newWeb.Description = description;
                    newWeb.Update();
                }catch(System.Exception e){
                    throw new WebCantCreatedException(1, e);
                }finally
                {
                    rootSPWeb.Dispose();
                }
            }
            return newWeb;
        }

        /// <summary>
        /// Updates a web with new specified title and description
        /// </summary>
        /// <param name="title">Current web's new title</param>
        /// <param name="description">Current web's new description</param>
        public void UpdateWeb(string title, string description)
        {
            // Changes the web returned by Manager.GetWeb(). The overload below targets a relative
            // URL and uses place 2.
            using (SPWeb web = Manager.GetWeb())
            {
                try
                {
                    web.Title = title;
                    web.Description = description;
                    web.Update();
                }
                catch (System.Exception e)
                {
                    throw new WebCantUpdatedException(1, e);
                }
                finally
                {
                    web.Dispose();
                }
            }
        }

        /// <summary>
        /// Updates a web with new specified title and description
        /// </summary>
        /// <param name="title">Current web's new title</param>
        /// <param name="description">Current web's new description</param>
        public void UpdateWeb(string title, string description, string relativeWebUrl)
        {
            using (SPWeb web = Manager.GetWeb(relativeWebUrl))
            {
                try
                {
                    web.Title = title;
                    web.Description = description;
                    web.Update();
                }
                catch (System.Exception e)
                {
                    throw new WebCantUpdatedException(2, e);
                }
                finally
                {
                    web.Dispose();
                }
            }
        }

        /// <summary>
        /// Deletes specified web.
        /// </summary>
        /// <param name="webId">The unique id of the web.</param>
        public void DeleteWeb(Guid webId)
        {
            using (SPSite site = Manager.GetSite())
            {
                try
                {
                    // A lookup failure is itself a WebNotFoundException, and here it is wrapped
                    // again in WebCantDeletedException with place 1.
                    SPWeb web = GetWeb(site, webId);
                    web.Delete();
                }catch(System.Exception e){
                    throw new WebCantDeletedException(1, e);
                }
                finally
                {
                    site.Dispose();

                }
            }
        }

        /// <summary>
        /// Deletes specified web.
        /// </summary>
        /// <param name="relativeWebUrl">Web's relative path. Web's url relative to it's site url. Exmp: '/BRADAVAN'</param>
        public void DeleteWeb(string relativeWebUrl)
        {
            using (SPSite site = Manager.GetSite())
            {
                try
                {
                    // Failures in either opening or deleting the web give place 2.
                    SPWeb web = Manager.GetWeb(site, relativeWebUrl);
                    web.Delete();
                }catch(System.Exception e){
                    throw new WebCantDeletedException(2, e);
                }
                finally
                {
                    site.Dispose();
                }
            }
        }
        #endregion
    }

}
