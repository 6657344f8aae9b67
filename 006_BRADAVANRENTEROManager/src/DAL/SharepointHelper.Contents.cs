using System;
using System.Collections.Generic;
using BRADAVAN.RENTERO.Manager.DAL.Helpers;
using Microsoft.SharePoint;

namespace BRADAVAN.RENTERO.Manager.DAL
{
    /// <summary>
    /// The contents of a class: the documents of its web's library "Ders Belgeleri".
    /// </summary>
    public static partial class SharepointHelper
    {
        /// <summary>
        /// Found by title, so a web lacking a library of exactly this title makes both methods
        /// below throw.
        /// </summary>
        private const string OFFERED_COURSE_CONTENT_LIBRARY = "Ders Belgeleri";

        /// <summary>The absolute URL of the current web, without a trailing "/".</summary>
        public static string CurrentWebUrl
        {
            get { return CurrentWeb.Url; }
        }

        public static List<CourseContentItem> GetOfferedCourseContents(SPWeb web)
        {
            List<CourseContentItem> contents = new List<CourseContentItem>();
            foreach (SPListItem item in web.Lists[OFFERED_COURSE_CONTENT_LIBRARY].Items)
            {
                // FileLeafRef is the file name; FileRef is server-relative and MakeFullUrl makes
                // it absolute.
                contents.Add(new CourseContentItem() { Id = item.ID, Title = (string)item["FileLeafRef"], Url = web.Site.MakeFullUrl((string)item["FileRef"]) });
            }
            return contents;
        }

        public static Guid GetOfferedCourseContentListGuid()
        {
            return CurrentWeb.Lists[OFFERED_COURSE_CONTENT_LIBRARY].ID;
        }
    }
}
