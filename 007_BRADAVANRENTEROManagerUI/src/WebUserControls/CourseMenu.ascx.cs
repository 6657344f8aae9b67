/*
 * Supplies link targets and display flags for a course navigation menu. Most links are the URL of
 * SharepointHelper.CurrentWeb with a fixed path constant appended. The main page uses the site
 * collection URL instead, and the product information link is a constant on its own. Page_Load
 * works out on every request whether the current web is an offered course. On the first request
 * only, it also decides whether the current person is a student in that course.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Microsoft.SharePoint;
using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class CourseMenu : System.Web.UI.UserControl
    {
        private bool m_IsInOfferedCourse;
        private bool m_IsInStudentMode;

        public bool IsInOfferedCourse
        {
            get { return m_IsInOfferedCourse; }
            set { m_IsInOfferedCourse = value; }
        }

        public bool IsInStudentMode
        {
            get { return m_IsInStudentMode; }
            set { m_IsInStudentMode = value; }
        }

        #region CourseMenu Properties

        /// <summary>
        /// Each getter builds its URL on every read, so links follow whichever web
        /// SharepointHelper.CurrentWeb returns at that moment.
        /// </summary>
        public string CoursePageUrl
        {
            get { return SharepointHelper.CurrentWeb.Url + Constants.MENU_LINK__OFFERED_COURSE_INFORMATION; }
        }

        public string AnnouncementPageUrl
        {
            get { return SharepointHelper.CurrentWeb.Url + Constants.MENU_LINK__ANNOUNCEMENT; }
        }

        public string MultimediaPageUrl
        {
            get { return SharepointHelper.CurrentWeb.Url + Constants.MENU_LINK__MULTIMEDIA; }
        }

        public string MyNotesPageUrl
        {
            get { return SharepointHelper.CurrentWeb.Url + Constants.MENU_LINK__NOTES; }
        }

        public string AcademicCalendarPageUrl
        {
            get { return SharepointHelper.CurrentWeb.Url + Constants.MENU_LINK__OFFERED_COURSE_CALENDAR; }
        }

        public string WhatIsRENTEROPageUrl
        {
            get { return Constants.MENU_LINK__WHAT_IS_RENTERO_URL; }
        }

        /// <summary>
        /// Points to the site collection root, not the current web.
        /// </summary>
        public string MainPageUrl
        {
            get { return SPContext.Current.Site.Url; }
        }

        public string WikiPageUrl
        {
            get { return SharepointHelper.CurrentWeb.Url + Constants.MENU_LINK__COURSE_WIKI; }
        }

        public string MyAssignmentsPageUrl
        {
            get { return SharepointHelper.CurrentWeb.Url + Constants.MENU_LINK__ASSIGNMENTS; }
        }

        public string SharedDocumentsPageUrl
        {
            get { return SharepointHelper.CurrentWeb.Url + Constants.MENU_LINK__SHARED_DOCUMENTS; }
        }

        public string LiveClassManagementPageUrl
        {
            get { return SharepointHelper.CurrentWeb.Url + Constants.MENU_LINK__LIVE_COURSE_MANAGEMENT; }
        }

        public string DiscussionBoardPageUrl
        {
            get { return SharepointHelper.CurrentWeb.Url + Constants.MENU_LINK__DISCUSSION_BOARD; }
        }

        public string CourseMaterials
        {
            get { return SharepointHelper.CurrentWeb.Url + Constants.MENU_LINK__COURSE_MATERIALS; }
        }

        public string LiveClassWarningPageUrl
        {
            get { return SharepointHelper.CurrentWeb.Url + Constants.MENU_LINK__LIVE_CLASS_WARNING; }
        }

        #endregion

        #region Page Events

        protected void Page_Load(object sender, EventArgs e)
        {
            // Recomputed on every request because the flag is a plain field and is not kept
            // between postbacks.
            IsInOfferedCourse = SharepointHelper.DetectIfOfferedCourse(SPContext.Current.Web);

            if (!IsPostBack)
            {
                // currentOfferedCourse is fetched even outside an offered course, but it is used
                // only when IsInOfferedCourse is true and a person was found.
                Person currentPerson = SharepointHelper.GetCurrentPerson();
                SPWeb currentWeb = SPContext.Current.Web;
                OfferedCourse currentOfferedCourse = SharepointHelper.GetOfferedCourse(currentWeb);

                if (currentPerson != null && IsInOfferedCourse)
                {
                    // Student mode is set only here. Without a person, outside an offered course,
                    // or on a postback, it keeps its default false.
                    IsInStudentMode = currentOfferedCourse.CheckMember(currentPerson.Id, EPerson.Student);
                }
            }

        }

        #endregion
    }
}
