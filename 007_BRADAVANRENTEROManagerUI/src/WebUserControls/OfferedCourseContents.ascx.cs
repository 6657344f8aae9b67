/*
 * A user control that, on each load, reads the current offered course's content items and the GUID
 * of their list. It then builds links to SharePoint's upload page and to the learning kit's
 * actions page for its markup. Both link builders depend on Page_Load having set ContentListGuid;
 * read earlier, they embed Guid.Empty.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BRADAVAN.RENTERO.Manager.DAL;
using BRADAVAN.RENTERO.Manager.DAL.Helpers;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class OfferedCourseContents : System.Web.UI.UserControl
    {
        List<CourseContentItem> m_contentCollection;
        Guid m_contentListGuid;

        public List<CourseContentItem> ContentCollection
        {
            get { return m_contentCollection; }
            set { m_contentCollection = value; }
        }

        public Guid ContentListGuid
        {
            get { return m_contentListGuid; }
            set { m_contentListGuid = value; }
        }

        public string UploadNewItemLink
        {
            get
            {
                /*
                 * http://localhost:49520/_layouts/Upload.aspx?List={BCD7DB90-9D67-4CA7-B8C7-6215BBC027CB}&RootFolder=
                */
                string link = string.Empty;
                // Guid.ToString gives the default hyphenated form, and RootFolder is left empty.
                link = string.Format("{0}/_layouts/Upload.aspx?List={1}&RootFolder=", SharepointHelper.CurrentWebUrl, ContentListGuid.ToString());

                return link;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            ContentCollection = SharepointHelper.GetOfferedCourseContents(SharepointHelper.CurrentWeb);
            ContentListGuid = SharepointHelper.GetOfferedCourseContentListGuid();
        }

        public string ELearningLink(int itemId)
        {
            string link = string.Empty;
            // The item id is appended as a decimal number, so itemId 7 ends the link with
            // &ItemId=7.
            link = string.Format("{0}/_layouts/SharePointLearningKit/Actions.aspx?ListId={1}&ItemId={2}", SharepointHelper.CurrentWebUrl, ContentListGuid.ToString(), itemId);

            return link;
        }
    }
}
