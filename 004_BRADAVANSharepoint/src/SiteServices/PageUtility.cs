/*
 * Creates, edits, deletes and fetches publishing pages through the PublishingWeb wrapper of a web
 * from the shared SiteManager, with one overload per method for the default web and one for a web
 * at a relative URL. Creation and update open the web in a using block and lift AllowUnsafeUpdates
 * around their changes. GetPage leaves its web open on success because the returned file belongs
 * to it. Failures are rethrown as page-specific exceptions carrying a place number.
 */
using System;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Publishing;
using BRADAVAN.Sharepoint.SiteServices.Exceptions;

namespace BRADAVAN.Sharepoint.SiteServices
{
    internal class PageUtility : IUtility
    {
        private SiteManager m_SiteManager = null;

        public SiteManager Manager
        {
            get { return m_SiteManager; }
        }

        public PageUtility(SiteManager siteManager)
        {
            m_SiteManager = siteManager;
        }

        /// <summary>
        /// Adds the page with the layout, sets its fields and saves. It then checks in and
        /// publishes only if the saved file is still checked out, so an already checked-in file is
        /// left unpublished.
        /// </summary>
        public void CreatePage(string name, string title, string description, PageLayout pageLayout)
        {
            using (SPWeb web = Manager.GetWeb()) {
                try {
                    // Allows changes in this web for the call; it is reset only on success, as an
                    // exception skips the reset and the using block then disposes the web.
                    web.AllowUnsafeUpdates = true;
                    PublishingWeb publishingWeb = PublishingWeb.GetPublishingWeb(web);
                    PublishingPage page = publishingWeb.GetPublishingPages().Add(name, pageLayout);
                    page.Description = description;
                    page.Title = title;
                    page.Layout = pageLayout;
                    page.Update();
                    SPFile pageFile = page.ListItem.File;
                    if (pageFile.CheckOutStatus != SPFile.SPCheckOutStatus.None)
                    {
                        pageFile.CheckIn("CheckedIn");
                        pageFile.Publish("Publihsed");
                    }
                    web.AllowUnsafeUpdates = false;
                } catch (Exception ex) {
                    throw new PageNotCreatedException(1, ex);
                }
            }
        }

        /// <summary>
        /// Same steps on the web at relativeWebUrl; failures use place number 2 instead of 1.
        /// </summary>
        public void CreatePage(string name, string title, string description, PageLayout pageLayout, string relativeWebUrl)
        {
            using (SPWeb web = Manager.GetWeb(relativeWebUrl)) {
                try {
                    web.AllowUnsafeUpdates = true;
                    PublishingWeb publishingWeb = PublishingWeb.GetPublishingWeb(web);
                    PublishingPage page = publishingWeb.GetPublishingPages().Add(name, pageLayout);
                    page.Description = description;
                    page.Title = title;
                    page.Layout = pageLayout;
                    page.Update();
                    SPFile pageFile = page.ListItem.File;
                    if (pageFile.CheckOutStatus != SPFile.SPCheckOutStatus.None)
                    {
                        pageFile.CheckIn("CheckedIn");
                        pageFile.Publish("Publihsed");
                    }
                    web.AllowUnsafeUpdates = false;
                } catch (Exception ex) {
                    throw new PageNotCreatedException(2, ex);
                }
            }
        }

        /// <summary>
        /// Null arguments leave that field unchanged, so UpdatePage(url, null, 'New text', null)
        /// changes only the description. The page is checked out before editing and checked in
        /// after Update, with no Publish, unlike CreatePage.
        /// </summary>
        public void UpdatePage(string relativePageUrl, string newTitle, string newDescription, PageLayout newPageLayout)
        {
            using (SPWeb web = Manager.GetWeb()) {
                try {
                    web.AllowUnsafeUpdates = true;
                    PublishingWeb publishingWeb = PublishingWeb.GetPublishingWeb(web);
                    PublishingPage selectedPage = publishingWeb.GetPublishingPages()[relativePageUrl];
                    selectedPage.CheckOut();
                    if (newDescription != null)
                    {
                        selectedPage.Description = newDescription;
                    }
                    if (newTitle != null)
                    {
                        selectedPage.Title = newTitle;
                    }
                    if (newPageLayout != null)
                    {
                        selectedPage.Layout = newPageLayout;
                    }
                    // Update comes before CheckIn so the edits are part of the checked-in version.
                    selectedPage.Update();
                    selectedPage.CheckIn("CheckedIn");
                    web.AllowUnsafeUpdates = false;
                } catch (Exception ex) {
                    throw new PageNotUpdatedException(1, ex);
                }
            }
        }

        /// <summary>
        /// Same as the default-web update; it also uses place number 1, so the number does not tell
        /// the two overloads apart.
        /// </summary>
        public void UpdatePage(string relativePageUrl, string newTitle, string newDescription, PageLayout newPageLayout, string relativeWebUrl)
        {
            using (SPWeb web = Manager.GetWeb(relativeWebUrl)) {
                try {
                    web.AllowUnsafeUpdates = true;
                    PublishingWeb publishingWeb = PublishingWeb.GetPublishingWeb(web);
                    PublishingPage selectedPage = publishingWeb.GetPublishingPages()[relativePageUrl];
                    selectedPage.CheckOut();
                    if (newDescription != null)
                    {
                        selectedPage.Description = newDescription;
                    }
                    if (newTitle != null)
                    {
                        selectedPage.Title = newTitle;
                    }
                    if (newPageLayout != null)
                    {
                        selectedPage.Layout = newPageLayout;
                    }
                    selectedPage.Update();
                    selectedPage.CheckIn("CheckedIn");
                    web.AllowUnsafeUpdates = false;
                } catch (Exception ex) {
                    throw new PageNotUpdatedException(1, ex);
                }
            }
        }

        /// <summary>
        /// GetPage runs inside the try, so a missing page is reported as PageNotDeletedException
        /// wrapping PageNotFoundException.
        /// </summary>
        public void DeletePage(string relativePageUrl)
        {
            using (SPWeb web = Manager.GetWeb()) {
                try {
                    SPFile page = GetPage(relativePageUrl);
                    page.Delete();
                } catch (Exception ex) {
                    throw new PageNotDeletedException(1, ex);
                }
            }
        }

        /// <summary>
        /// Same deletion on the web at relativeWebUrl, also with place number 1.
        /// </summary>
        public void DeletePage(string relativePageUrl, string relativeWebUrl)
        {
            using (SPWeb web = Manager.GetWeb(relativeWebUrl)) {
                try {
                    SPFile page = GetPage(relativePageUrl, relativeWebUrl);
                    page.Delete();
                } catch (Exception ex) {
                    throw new PageNotDeletedException(1, ex);
                }
            }
        }

        /// <summary>
        /// Indexes the publishing pages by relativePageUrl and returns the page's file. Any failure
        /// in the lookup disposes the web and becomes PageNotFoundException, while on success the
        /// web stays open for the returned file.
        /// </summary>
        public SPFile GetPage(string relativePageUrl)
        {
            SPFile returnFile = null;
            SPWeb web = Manager.GetWeb();
            try {
                PublishingWeb publishingWeb = PublishingWeb.GetPublishingWeb(web);
                returnFile = publishingWeb.GetPublishingPages()[relativePageUrl].ListItem.File;
            } catch (Exception ex) {
                web.Dispose();
                throw new PageNotFoundException(1, ex);
            }
            return returnFile;
        }

        /// <summary>
        /// Same lookup on the web at relativeWebUrl, sharing place number 1 with the other
        /// overload.
        /// </summary>
        public SPFile GetPage(string relativePageUrl, string relativeWebUrl)
        {
            SPFile returnFile = null;
            SPWeb web = Manager.GetWeb(relativeWebUrl);
            try {
                PublishingWeb publishingWeb = PublishingWeb.GetPublishingWeb(web);
                returnFile = publishingWeb.GetPublishingPages()[relativePageUrl].ListItem.File;
            } catch (Exception ex) {
                web.Dispose();
                throw new PageNotFoundException(1, ex);
            }
            return returnFile;
        }
    }
}
