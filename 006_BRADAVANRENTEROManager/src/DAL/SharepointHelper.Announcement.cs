/*
 * Stores, reads and deletes announcement items in the root web's "Duyurular" list through
 * RunInRootWeb, and lists the unexpired ones. SaveAnnouncement writes the item's fields, then
 * replaces its permissions so that only the concerned principals get Reader access.
 * ConstructAnnouncement reads those assignments back into Concerned. The list filter keeps items
 * by expiry and creation date and, for items with their own permissions, by the current user's
 * ViewListItems right.
 */
using System;
using System.Collections.Generic;
using Microsoft.SharePoint;

namespace BRADAVAN.RENTERO.Manager.DAL
{
    /// <summary>
    /// Announcements: items (title, body, expiry) of a web's announcement list "Duyurular". The root web's list holds
    /// the administrative ones, each readable only by the principals it concerns.
    /// </summary>
    public static partial class SharepointHelper
    {
        #region Announcements

        private const string ANNOUNCEMENT_LIST = "Duyurular";
        private const string ANNOUNCEMENT_BODY_FIELD = "Body";
        private const string ANNOUNCEMENT_EXPIRY_FIELD = "Expires";

        public static int SaveAnnouncement(Announcement announcement)
        {
            int id = 0;
            RunInRootWeb(true, delegate(SPWeb web)
            {
                SPList list = web.Lists[ANNOUNCEMENT_LIST];
                // Id 0 creates a new item. Any other Id edits the existing item, and GetItemById
                // throws if no item has that Id.
                SPListItem item = announcement.Id == 0 ? list.Items.Add() : list.GetItemById(announcement.Id);
                item["Title"] = announcement.Title;
                item[ANNOUNCEMENT_BODY_FIELD] = announcement.Body;
                item[ANNOUNCEMENT_EXPIRY_FIELD] = announcement.ExpiryDate;
                item.Update();
                // Resetting and then breaking without copying drops any earlier unique permissions
                // and starts from none, so an edit cannot leave former readers in. When there are
                // no concerned principals, nobody gets an assignment here.
                item.ResetRoleInheritance();
                item.BreakRoleInheritance(false);
                foreach (SPPrincipal principal in announcement.Concerned)
                    AddRoleAssignment(item, principal, web.RoleDefinitions.GetByType(SPRoleType.Reader));
                // Read after Update, so a new item reports its assigned ID.
                id = item.ID;
            });
            return id;
        }

        public static Announcement GetAnnouncement(int id)
        {
            Announcement announcement = null;
            RunInRootWeb(true, delegate(SPWeb web) { announcement = ConstructAnnouncement(web.Lists[ANNOUNCEMENT_LIST].GetItemById(id)); });
            return announcement;
        }

        public static void DeleteAnnouncement(int id)
        {
            RunInRootWeb(true, delegate(SPWeb web) { web.Lists[ANNOUNCEMENT_LIST].Items.DeleteItemById(id); });
        }

        /// <summary>
        /// The unexpired administrative announcements created since the date: all, or those the current user may read.
        /// </summary>
        public static List<Announcement> GetUnexpiredAnnouncements(bool elevated, DateTime from)
        {
            List<Announcement> announcements = null;
            RunInRootWeb(elevated, delegate(SPWeb web) { announcements = GetUnexpiredAnnouncements(web, from); });
            return announcements;
        }

        /// <summary>
        /// The unexpired announcements of the web created since the date that the current user may read.
        /// </summary>
        public static List<Announcement> GetUnexpiredAnnouncements(SPWeb web, DateTime from)
        {
            List<Announcement> announcements = new List<Announcement>();
            foreach (SPListItem item in web.Lists[ANNOUNCEMENT_LIST].Items)
            {
                Announcement announcement = ConstructAnnouncement(item);
                // Expiry is compared with midnight today, so an item expiring today still shows
                // and one that expired yesterday does not. Items that inherit permissions are
                // shown without a permission check.
                if (announcement.ExpiryDate >= DateTime.Today && announcement.Created >= from
                    && (!item.HasUniqueRoleAssignments || item.DoesUserHavePermissions(SPBasePermissions.ViewListItems)))
                    announcements.Add(announcement);
            }
            return announcements;
        }

        private static Announcement ConstructAnnouncement(SPListItem item)
        {
            Announcement announcement = new Announcement() { Id = item.ID, Title = item.Title, Body = (string)item[ANNOUNCEMENT_BODY_FIELD], Created = (DateTime)item["Created"] };
            // A blank expiry becomes DateTime.MaxValue, so the filter never treats the item as
            // expired.
            announcement.ExpiryDate = item[ANNOUNCEMENT_EXPIRY_FIELD] == null ? DateTime.MaxValue : (DateTime)item[ANNOUNCEMENT_EXPIRY_FIELD];
            if (item.HasUniqueRoleAssignments)
            {
                // Only items with their own permissions list members. Inherited ones keep
                // Concerned as constructed.
                foreach (SPRoleAssignment assignment in item.RoleAssignments)
                    announcement.Concerned.Add(assignment.Member);
            }
            return announcement;
        }

        #endregion
    }
}
