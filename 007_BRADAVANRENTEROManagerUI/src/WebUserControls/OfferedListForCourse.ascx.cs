using System;
using System.Collections.Generic;
using System.Data;

using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;

using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    /// <summary>
    /// This user control creates the offered course list for the course
    ///  detected from the current web context.
    /// </summary>
    public partial class OfferedListForCourse : System.Web.UI.UserControl
    {
        #region Properties

        private int m_CourseId;
        /// <summary>
        /// The ID of the course the offered course belongs.
        /// </summary>
        public int CourseId
        {
            get
            {
                return m_CourseId;
            }
            set
            {
                m_CourseId = value;
            }
        }

        private EOfferedCourseStatus m_Status;
        /// <summary>
        /// Status of the offered courses.
        /// </summary>
        public EOfferedCourseStatus Status
        {
            get
            {
                return m_Status;
            }
            set
            {
                m_Status = value;
            }
        }

        private DataSet m_OfferedCoursesDataSet;
        /// <summary>
        /// Found offered courses will be stored in this property.
        /// It will be shown in GridView by this way.
        /// </summary>
        public DataSet OfferedCoursesDataSet
        {
            get
            {
                return m_OfferedCoursesDataSet;
            }
            set
            {
                m_OfferedCoursesDataSet = value;
            }
        }

        private List<OfferedCourse> m_OfferedCourses;
        /// <summary>
        /// List of offered courses.
        /// </summary>
        public List<OfferedCourse> OfferedCourses
        {
            get
            {
                return m_OfferedCourses;
            }
            set
            {
                m_OfferedCourses = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// A positive CourseId set by the host is used as is; otherwise the fields are reset and
        /// the course comes from the current web.
        /// </summary>
        public void Fill()
        {
            if (CourseId <= 0)
            {
                Initialize();
                CourseId = this.DetectCourseContext();
            }
            this.AssignOfferedCourses();
        }

        #region GridView Helper

        /// <summary>
        /// Values other than the two constants give an empty string; null converts to 0 before the
        /// comparison.
        /// </summary>
        public string ShowActiveStatus(object activeStatus)
        {
            string resultString = string.Empty;

            int intActiveStatus = Convert.ToInt32(activeStatus);

            if (intActiveStatus == Constants.VALUE__OFFEREDCOURSE_ACTIVE_NO)
            {
                resultString = "Pasif";
            }
            else if (intActiveStatus == Constants.VALUE__OFFEREDCOURSE_ACTIVE_YES)
            {
                resultString = "Aktif";
            }

            return resultString;
        }

        #endregion

        #endregion

        /// <summary>
        /// Binds only on the first request and only without a preset CourseId; a host that sets
        /// CourseId must call Fill itself. Postbacks rely on view state.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (IsPostBack == false)
            {
                if (CourseId <= 0)
                {
                    Fill();
                }
            }
        }

        #region Helper Methods

        /// <summary>
        /// This method assigns offered courses to the control GridView
        /// </summary>
        private void AssignOfferedCourses()
        {
            var crs = new Course();

            crs.Id = this.CourseId;

            OfferedCoursesDataSet = crs.GetOfferedCourses();

            this.offeredListGridView.DataSource = OfferedCoursesDataSet;

            this.offeredListGridView.DataBind();
        }

        /// <summary>
        /// Method used to initialize fields
        /// </summary>
        private void Initialize()
        {
            // CourseId is zeroed here and then replaced by detection in Fill right after.
            CourseId = 0;
            Status = EOfferedCourseStatus.ACTIVE;
            OfferedCourses = new List<OfferedCourse>();
        }

        private int DetectCourseContext()
        {
            int courseId = 0;

            SPWeb currentWeb = SharepointHelper.CurrentWeb;

            courseId = SharepointHelper.GetCourseId(currentWeb);
            
            return courseId;
        }

        /// <summary>
        /// dataGuid must be a GUID string, otherwise FormatException. The bare URL is returned,
        /// without the link markup AssignmentListBrief.GetWebUrl builds.
        /// </summary>
        public string GetWebUrl(string dataGuid)
        {
            var webURL = string.Empty;

            var objectId = new Guid(dataGuid);

            webURL = SharepointHelper.GetWebURLFromGuid(objectId);

            return webURL;
        }

        #endregion
    }
}
