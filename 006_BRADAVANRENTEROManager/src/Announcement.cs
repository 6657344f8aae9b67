/*
 * Holds one announcement in memory and hands all persistence and querying to SharepointHelper.
 * Save, Update, Delete and Load work on the instance through its Id, so Save (or an Id set by the
 * caller) has to come before the other three. The static methods return lists of unexpired
 * announcements, and the overloads without a date forward to their ByDate variants with
 * DateTime.MinValue as the from date.
 */
using System;
using System.Collections.Generic;
using BRADAVAN.RENTERO.Manager.DAL;
using Microsoft.SharePoint;

namespace BRADAVAN.RENTERO.Manager
{
    /// <summary>
    /// An announcement: an administrative one (root web) for the principals it concerns, or one of a web.
    /// </summary>
    public class Announcement
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Body { get; set; }
        public DateTime ExpiryDate { get; set; }
        public DateTime Created { get; set; }
        public List<SPPrincipal> Concerned { get; set; }

        public Announcement()
        {
            // Starts with an empty list so callers can add principals without a null check; Load
            // later replaces it with the fetched list.
            Concerned = new List<SPPrincipal>();
        }

        public int Save()
        {
            Id = SharepointHelper.SaveAnnouncement(this);
            return Id;
        }

        public void Update()
        {
            // Makes the same helper call as Save, but discards the returned value and leaves Id as
            // it is.
            SharepointHelper.SaveAnnouncement(this);
        }

        public void Delete()
        {
            SharepointHelper.DeleteAnnouncement(Id);
        }

        public void Load()
        {
            // Fetches a fresh copy by Id and copies its fields over this instance; Id itself is
            // kept.
            Announcement announcement = SharepointHelper.GetAnnouncement(Id);
            Title = announcement.Title;
            Body = announcement.Body;
            ExpiryDate = announcement.ExpiryDate;
            Created = announcement.Created;
            Concerned = announcement.Concerned;
        }

        /// <summary>
        /// The unexpired administrative announcements: all of them with elevated privileges, else those of the current user.
        /// </summary>
        public static List<Announcement> GetUnexpiredAnnouncements(bool elevated)
        {
            return SharepointHelper.GetUnexpiredAnnouncements(elevated, DateTime.MinValue);
        }

        public static List<Announcement> GetUnexpiredAnnouncementsForUsers()
        {
            return GetUnexpiredAnnouncementsForUsersByDate(DateTime.MinValue);
        }

        public static List<Announcement> GetUnexpiredAnnouncementsForUsersByDate(DateTime from)
        {
            return SharepointHelper.GetUnexpiredAnnouncements(false, from);
        }

        public static List<Announcement> GetUnexpiredAnnouncementsFromWeb(SPWeb web)
        {
            return GetUnexpiredAnnouncementsFromWebByDate(web, DateTime.MinValue);
        }

        public static List<Announcement> GetUnexpiredAnnouncementsFromWebByDate(SPWeb web, DateTime from)
        {
            return SharepointHelper.GetUnexpiredAnnouncements(web, from);
        }
    }
}
