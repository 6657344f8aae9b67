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

        public string CoursePageUrl
        {
            get { return SharepointHelper.CurrentWeb.Url + @"/Sayfalar/DersBilgisi.aspx"; }
        }

        public string AnnouncementPageUrl
        {
            get { return SharepointHelper.CurrentWeb.Url + @"/Sayfalar/GenelDuyurular.aspx"; }
        }

        public string MultimediaPageUrl
        {
            get { return SharepointHelper.CurrentWeb.Url + @"/Sayfalar/MultiMedya.aspx"; }
        }

        public string MyNotesPageUrl
        {
            get { return SharepointHelper.CurrentWeb.Url + @"/Sayfalar/Notlar.aspx"; }
        }

        public string AcademicCalendarPageUrl
        {
            get { return SharepointHelper.CurrentWeb.Url + @"/Sayfalar/DersTakvimi.aspx"; }
        }

        public string WhatIsRENTEROPageUrl
        {
            get { return @"/Sayfalar/RenteroNedir.aspx"; }
        }

        public string MainPageUrl
        {
            get { return SPContext.Current.Site.Url; }
        }

        public string WikiPageUrl
        {
            get { return SharepointHelper.CurrentWeb.Url + @"/Ders%20Wikisi/"; }
        }

        public string MyAssignmentsPageUrl
        {
            get { return SharepointHelper.CurrentWeb.Url + @"/Sayfalar/Odevler.aspx"; }
        }

        public string SharedDocumentsPageUrl
        {
            get { return SharepointHelper.CurrentWeb.Url + @"/Sayfalar/PaylasilanBelgeler.aspx"; }
        }

        public string LiveClassManagementPageUrl
        {
            get { return SharepointHelper.CurrentWeb.Url + @"/Sayfalar/CanliDersYonetimi.aspx"; }
        }

        public string DiscussionBoardPageUrl
        {
            get { return SharepointHelper.CurrentWeb.Url + @"/Lists/Ders%20Forumu/"; }
        }

        public string CourseMaterials
        {
            get { return SharepointHelper.CurrentWeb.Url + @"/Sayfalar/Materyaller.aspx"; }
        }

        public string LiveClassWarningPageUrl
        {
            get { return SharepointHelper.CurrentWeb.Url + @"/Sayfalar/CanliDersUyari.aspx"; }
        }

        #endregion

        #region Page Events

        protected void Page_Load(object sender, EventArgs e)
        {
            IsInOfferedCourse = SharepointHelper.DetectIfOfferedCourse(SPContext.Current.Web);

            if (!IsPostBack)
            {
                Person currentPerson = SharepointHelper.GetCurrentPerson();
                SPWeb currentWeb = SPContext.Current.Web;
                OfferedCourse currentOfferedCourse = SharepointHelper.GetOfferedCourse(currentWeb);

                if (currentPerson != null && IsInOfferedCourse)
                {
                    IsInStudentMode = currentOfferedCourse.CheckMember(currentPerson.Id, EPerson.Student);
                }
            }

        }

        #endregion
    }
}
