/*
 * A user control that builds the site's top menu for the current request from the SharePoint
 * context. On every request, Page_Load decides whether the current web is an offered course. On
 * the first request it fills the menu with ten course links inside an offered course; elsewhere it
 * adds only the home link, plus the personal site for a known person. Each link's URL comes from
 * one of the properties, most of them the current web's URL plus a fixed suffix. A selected item
 * value kept in session is reapplied to the menu on each load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BRADAVAN.RENTERO.Manager.DAL;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.WebControls;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class CourseMainMenu : System.Web.UI.UserControl
    {
        /// <summary>
        /// Recomputed in every Page_Load, because a plain field is not kept between requests.
        /// </summary>
        bool m_IsInOfferedCourse;
        /// <summary>
        /// Set only on a first request and only for a person flagged as a student; otherwise it
        /// stays false.
        /// </summary>
        bool m_IsInStudentMode;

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

        /// <summary>
        /// True when the helper resolves a person for the current user, so the lookup runs again on
        /// every read.
        /// </summary>
        public bool IsRegisteredUser
        {
            get
            {
                Person person = SharepointHelper.GetCurrentPerson();
                bool isRegisteredUser = false;
                
                if (person != null)
                {
                    isRegisteredUser = true;
                }

                return isRegisteredUser;
            }
        }

        /// <summary>
        /// Drops everything from the last slash of the current web's URL, giving the parent
        /// address: x/a/b becomes x/a.
        /// </summary>
        public string CoursePageUrl
        {
            get
            {
                string url = SharepointHelper.CurrentWeb.Url;
                int lastIndexOfSlash = url.LastIndexOf('/');
                url = url.Substring(0, lastIndexOfSlash);

                return url;
            }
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

        /// <summary>
        /// Falls back to the create-site link when the helper returns null or an empty string, so
        /// the menu item never gets an empty URL.
        /// </summary>
        public string PersonalSiteUrl
        {
            get
            {
                string url = SharepointHelper.GetPersonalSiteUrl();

                if (string.IsNullOrEmpty(url))
                {
                    url = Constants.MENU_LINK__CREATE_SITE;
                }

                return url;
            }
        }

        public string OfferedCourseCalendarPageUrl
        {
            get { return SharepointHelper.CurrentWeb.Url + Constants.MENU_LINK__OFFERED_COURSE_CALENDAR; }
        }

        public string AcademicCalendarPageUrl
        {
            get { return SharepointHelper.CurrentWeb.Url + Constants.MENU_LINK__ACADEMIC_CALENDAR; }
        }

        public string WhatIsRENTEROPageUrl
        {
            get { return Constants.MENU_LINK__WHAT_IS_RENTERO_URL; }
        }

        public string MainPageUrl
        {
            // Unlike the other links, this one uses the site collection's root URL rather than the
            // current web's URL.
            get { return SPContext.Current.Site.Url; }
        }

        public string OfferedCourseMainPageUrl
        {
            get { return SharepointHelper.CurrentWeb.Url; }
        }

        public string WikiPageUrl
        {
            get
            {
                return SharepointHelper.CurrentWeb.Url + Constants.MENU_LINK__COURSE_WIKI;
            }
        }

        public string MyAssignmentsPageUrl
        {
            get
            {
                return SharepointHelper.CurrentWeb.Url + Constants.MENU_LINK__ASSIGNMENTS;
            }
        }

        public string LiveClassWarningPageUrl
        {
            get
            {
                return SharepointHelper.CurrentWeb.Url + Constants.MENU_LINK__LIVE_CLASS_WARNING;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Set before the postback check so the flag also holds on postbacks, where
            // SetMenuItems is skipped.
            this.IsInOfferedCourse = SharepointHelper.DetectIfOfferedCourse(SharepointHelper.CurrentWeb);

            if (!IsPostBack)
            {
                Person person = SharepointHelper.GetCurrentPerson();

                if (person != null)
                {
                    if (person.isStudent)
                    {
                        this.IsInStudentMode = true;
                    }
                }

                // Menu items are built only on the first request; on postbacks the items are
                // whatever the Menu control restored from its own state.
                SetMenuItems();
            }

            // Runs on every request. The first top-level item whose value equals the stored value
            // is marked selected; child items are not searched.
            if (Session["SelectedMenuItemValue"] != null)
            {
                string selectedValue = Session["SelectedMenuItemValue"].ToString();

                foreach (MenuItem item in this.offeredCourseMainMenu.Items)
                {
                    if (item.Value == selectedValue)
                    {
                        item.Selected = true;
                        break;
                    }
                }
            }
        }

        private void SetMenuItems()
        {
            // Clearing first keeps a rebuild from duplicating items that are already present.
            this.offeredCourseMainMenu.Items.Clear();

            if (this.IsInOfferedCourse)
            {
                // MenuItem takes text, value, image URL and navigate URL, so each item's value is
                // its URL. The home item shows only the image, with empty text.
                MenuItem homeItem = new MenuItem("", this.MainPageUrl, "/_layouts/LSTUEP/Media/img/home.gif", this.MainPageUrl);
                this.offeredCourseMainMenu.Items.Add(homeItem);

                MenuItem courseItem = new MenuItem("Ders Sayfası", this.OfferedCourseMainPageUrl, "", this.OfferedCourseMainPageUrl);
                this.offeredCourseMainMenu.Items.Add(courseItem);

                MenuItem announcementsItem = new MenuItem("Duyurular", this.AnnouncementPageUrl, "", this.AnnouncementPageUrl);
                this.offeredCourseMainMenu.Items.Add(announcementsItem);

                MenuItem ocCalendarItem = new MenuItem("Ders Takvimi", this.OfferedCourseCalendarPageUrl, "", this.OfferedCourseCalendarPageUrl);
                this.offeredCourseMainMenu.Items.Add(ocCalendarItem);

                MenuItem liveClassWarningPageItem = new MenuItem("Canlı Ders", this.LiveClassWarningPageUrl, "", this.LiveClassWarningPageUrl);
                this.offeredCourseMainMenu.Items.Add(liveClassWarningPageItem);

                MenuItem myNotesPageItem = new MenuItem("Notlar", this.MyNotesPageUrl, "", this.MyNotesPageUrl);
                this.offeredCourseMainMenu.Items.Add(myNotesPageItem);

                MenuItem myAssignmentsPageItem = new MenuItem("Ödevler", this.MyAssignmentsPageUrl, "", this.MyAssignmentsPageUrl);
                this.offeredCourseMainMenu.Items.Add(myAssignmentsPageItem);

                MenuItem multimediaPageItem = new MenuItem("Multimedya", this.MultimediaPageUrl, "", this.MultimediaPageUrl);
                this.offeredCourseMainMenu.Items.Add(multimediaPageItem);

                MenuItem wikiItem = new MenuItem("Wiki", this.WikiPageUrl, "", this.WikiPageUrl);
                this.offeredCourseMainMenu.Items.Add(wikiItem);

                MenuItem personalSitePageItem = new MenuItem("Kişisel Sayfam", this.PersonalSiteUrl, "", this.PersonalSiteUrl);
                this.offeredCourseMainMenu.Items.Add(personalSitePageItem);
            }
            else
            {
                MenuItem homeItem = new MenuItem("", this.MainPageUrl, "/_layouts/LSTUEP/Media/img/home.gif", this.MainPageUrl);
                this.offeredCourseMainMenu.Items.Add(homeItem);

                // Outside an offered course, users with no person record get the home item alone.
                if (this.IsRegisteredUser)
                {
                    MenuItem personalSitePageItem = new MenuItem("Kişisel Sayfam", this.PersonalSiteUrl, "", this.PersonalSiteUrl);
                    this.offeredCourseMainMenu.Items.Add(personalSitePageItem);
                }
            }
        }

        protected void offeredCourseMainMenu_MenuItemClick(object sender, MenuEventArgs e)
        {
            // Stores the clicked item's value, which is its URL, so Page_Load can reselect it on
            // later requests. This handler runs after Page_Load, so on the current request the
            // selection loop has already run.
            Session["SelectedMenuItemValue"] = e.Item.Value;
        }
    }
}
