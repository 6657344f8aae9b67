using System;
using Microsoft.SharePoint;

namespace BRADAVAN.RENTERO.Manager.DAL
{
    /// <summary>
    /// The class (offered course) and course of a web: a class's web is the one whose Guid the class holds.
    /// </summary>
    public static partial class SharepointHelper
    {
        public static OfferedCourse CurrentOfferedCourse
        {
            get { return GetOfferedCourse(CurrentWeb); }
        }

        /// <summary>The course of the current class web, null elsewhere.</summary>
        public static Course CurrentCourse
        {
            get
            {
                OfferedCourse offeredCourse = CurrentOfferedCourse;
                return offeredCourse == null ? null : offeredCourse.Course;
            }
        }

        /// <summary>The class whose web this is, null when it is no class's web.</summary>
        public static OfferedCourse GetOfferedCourse(SPWeb web)
        {
            return GetOfferedCourseFromGuid(web.ID);
        }

        public static OfferedCourse GetOfferedCourseFromGuid(Guid webGuid)
        {
            return OfferedCourseManager.GetBySPWebGuid(webGuid);
        }

        public static bool DetectIfOfferedCourse(SPWeb web)
        {
            return GetOfferedCourse(web) != null;
        }

        /// <summary>The Id of the course of the class web, 0 when the web is no class's.</summary>
        public static int GetCourseId(SPWeb web)
        {
            OfferedCourse offeredCourse = GetOfferedCourse(web);
            return offeredCourse == null ? 0 : offeredCourse.CourseId;
        }

        public static SPWeb GetOfferedCourseWeb(OfferedCourse offeredCourse)
        {
            return CurrentWeb.Site.OpenWeb(offeredCourse.SPWebGuid);
        }
    }
}
