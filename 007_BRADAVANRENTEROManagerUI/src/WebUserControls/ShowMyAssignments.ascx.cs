/*
 * A user control that loads the current web's offered course on every load for its markup to read,
 * and resolves a web's URL from its GUID through the helper.
 */
using System;
using System.Web.UI.WebControls;
using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class ShowMyAssignments : System.Web.UI.UserControl
    {
        private OfferedCourse m_currentOfferedCourse;

        public OfferedCourse CurrentOfferedCourse
        {
            get { return m_currentOfferedCourse; }
            set { m_currentOfferedCourse = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Set before rendering, so markup that reads CurrentOfferedCourse sees this request's
            // course.
            this.CurrentOfferedCourse = SharepointHelper.GetOfferedCourse(SharepointHelper.CurrentWeb);
        }

        public string GetWebUrl(Guid guid)
        {
            string url = string.Empty;
            url = SharepointHelper.GetWebURLFromGuid(guid);

            return url;
        }
    }
}
