/*
 * Binds the rows of a SharePoint media library to a grid on each load and exposes values the
 * markup can read: the library's list ID, the current web URL, whether the current person may see
 * the new-item menu, and a base URL with Turkish letters and spaces percent-encoded. Page_Load
 * reads the offered-course media library constant and then stores the same name in MediaLibrary,
 * so MediaLibraryGuid resolves that list afterwards. The library name falls back to the constant
 * while nothing else is set.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager.UI
{
    public partial class PreviewMediaFile : System.Web.UI.UserControl
    {
        #region Public Property Region

        private string m_mediaLibrary = string.Empty;

        /// <summary>
        /// Medya dosyalarının bulunacağı medya kütüphanesi
        /// </summary>
        public string MediaLibraryGuid
        {
            get 
            {
                // The list is looked up in the current web by the name MediaLibrary returns, so
                // that name must match an existing list there.
                return SharepointHelper.CurrentWeb.Lists[MediaLibrary].ID.ToString();
            }
        }

        public string CurrentWebUrl
        {
            get
            {
                return SharepointHelper.CurrentWeb.Url;
            }
        }
  
        public bool CanSeeNewItemMenu
        {
            get
            {
                bool returnValue = false;

                Person person = SharepointHelper.GetCurrentPerson();

                if (person != null)
                {
                    // Either role is enough. With no current person the result stays false and the
                    // menu is hidden.
                    returnValue = person.isDirector | person.isInstructor;
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Medya dosyalarının bulunacağı medya kütüphanesi
        /// </summary>
        public string MediaLibrary
        {
            get
            {
                // Only the exact empty string triggers the fallback; a null given through the
                // setter is returned as null.
                if (m_mediaLibrary != string.Empty)
                {
                    return m_mediaLibrary;
                }
                else
                {
                    return Constants.OFFERED_COURSE__MEDIA_LIBRARY_NAME;
                }
            }
            set
            {
                m_mediaLibrary = value;
            }
        }

        private string m_url = string.Empty;

        /// <summary>
        /// Web sitesinin url'ine ulaşır. url nesnesi boşsa url ' i yeniden değiştirir.
        /// </summary>
        public string URL
        {
            get
            {
                if (string.IsNullOrEmpty(m_url))
                {
                    // Built once and cached in m_url, with exactly one trailing slash: "/sites/a"
                    // and "/sites/a/" both become "/sites/a/", and the root "/" stays "/".
                    m_url = SharepointHelper.CurrentWeb.ServerRelativeUrl.TrimEnd('/') + "/";
                }

                // Encoding is applied on every read and never stored, so m_url keeps the raw text
                // and a value given through the setter is encoded as well.
                return encodeTurkishCharacters(m_url);
            }
            set
            {
                m_url = value;
            }
        }

        /// <summary>
        /// Replaces only the twelve Turkish letters and the space with their UTF-8 percent-encoded
        /// bytes, so "Ders Ö" becomes "Ders%20%c3%96". Every other character, including an existing
        /// "%", passes through unchanged.
        /// </summary>
        public string encodeTurkishCharacters(string url)
        {
            string mType = url;
            mType = mType.Replace("İ", "%c4%b0");
            mType = mType.Replace("ı", "%c4%b1");
            mType = mType.Replace("Ö", "%c3%96");
            mType = mType.Replace("ö", "%c3%b6");
            mType = mType.Replace("Ü", "%c3%9c");
            mType = mType.Replace("ü", "%c3%bc");
            mType = mType.Replace("Ç", "%c3%87");
            mType = mType.Replace("ç", "%c3%a7");
            mType = mType.Replace("Ğ", "%c4%9e");
            mType = mType.Replace("ğ", "%c4%9f");
            mType = mType.Replace("Ş", "%c5%9e");
            mType = mType.Replace("ş", "%c5%9f");
            mType = mType.Replace(" ", "%20");
            return mType;
        }
        #endregion

        #region Protected Event Handler Region

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, including postbacks. It reads from the constant library and
            // not from MediaLibrary, so a library name set before load is overwritten just below.
            DataTable dt = MediaManager.getDataTable(Constants.OFFERED_COURSE__MEDIA_LIBRARY_NAME);
            mediaGridView.DataSource = dt;
            mediaGridView.DataBind();
            this.MediaLibrary = Constants.OFFERED_COURSE__MEDIA_LIBRARY_NAME;
        }



        #endregion
    }
}
