/*
 * Shows one grid of unexpired announcements gathered on each page load from three sources:
 * site-wide administrative ones, those of the current web when it is not the root web, and those
 * of each active offered course of the current person. Initialize resets the three lists and the
 * warning label, FillAnnouncements fills the lists using FromDate, and
 * BindAnnouncementsDataTableToGridView merges them into one DataTable tagged by source and binds
 * it. When the merged table has no data, a warning naming FromDate is shown. FromDate stays
 * DateTime.MinValue unless the host sets it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;


namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class AnnouncementListBrief : System.Web.UI.UserControl
    {
        #region Properties

        private List<Announcement> m_Announcements;
        /// <summary>
        /// Administrative announcements posted by the website administrator.
        /// </summary>
        public List<Announcement> Announcements
        {
            get
            {
                return m_Announcements;
            }
            set
            {
                m_Announcements = value;
            }
        }

        private List<Announcement> m_WebAnnouncements;
        /// <summary>
        /// List of announcements that will be shown in the user's homepage
        /// </summary>
        public List<Announcement> WebAnnouncements
        {
            get
            {
                return m_WebAnnouncements;
            }
            set
            {
                m_WebAnnouncements = value;
            }
        }

        private List<Announcement> m_OfferedCourseAnnouncements;
        /// <summary>
        /// List of course announcements that a user will see.
        /// </summary>
        public List<Announcement> OfferedCourseAnnouncements
        {
            get
            {
                return m_OfferedCourseAnnouncements;
            }
            set
            {
                m_OfferedCourseAnnouncements = value;
            }
        }

        /// <summary>
        /// Passed unchanged to every announcement query and printed in the empty-list warning.
        /// </summary>
        private DateTime m_FromDate;
        /// <summary>
        /// Start point which date should the announcements from.
        /// </summary>
        public DateTime FromDate
        {
            get
            {
                return m_FromDate;
            }
            set
            {
                m_FromDate = value;
            }
        }

        #endregion

        /// <summary>
        /// Runs on every request, postbacks included, so the lists are rebuilt and the grid rebound
        /// each time; Initialize must come first because the course step adds to
        /// OfferedCourseAnnouncements and the merge iterates all three lists.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Initialize();
            FillAnnouncements();
            BindAnnouncementsDataTableToGridView();
        }

        /// <summary>
        /// Gets the administrative, website and course announcements.
        /// </summary>
        private void FillAnnouncements()
        {
            Announcements = Announcement.GetUnexpiredAnnouncementsForUsersByDate(FromDate);
            // Web announcements are fetched only inside a subweb; on the root web WebAnnouncements
            // keeps the empty list from Initialize, so the merge still has a list to iterate.
            if (SPContext.Current.Site.RootWeb.ID != SPContext.Current.Web.ID)
            {
                WebAnnouncements = Announcement.GetUnexpiredAnnouncementsFromWebByDate(SPContext.Current.Web, FromDate);
            }
            FillOfferedCoursesAnnouncements();
        }

        /// <summary>
        /// Get offered courses announcement for the current student.
        /// </summary>
        private void FillOfferedCoursesAnnouncements()
        {
            Person currentPerson = BRADAVAN.RENTERO.Manager.DAL.SharepointHelper.GetCurrentPerson();
            List<OfferedCourse> ocList = new List<OfferedCourse>();

            // With no current person, or one whose Id is 0, ocList stays empty and no course
            // announcements are added.
            if (currentPerson != null)
            {
                if (currentPerson.Id != 0)
                {
                    ocList = currentPerson.GetOfferedCourses(DAL.EOfferedCourseStatus.ACTIVE);
                }
            }

            List<Announcement> courseWebAnnouncements = null;
            SPWeb offeredCourseWeb = null;
            foreach (OfferedCourse offeredCourse in ocList)
            {
                // Each course has its own try block, so a course whose web or announcements cannot
                // be read is skipped and the remaining courses are still collected.
                try
                {
                    offeredCourseWeb = BRADAVAN.RENTERO.Manager.DAL.SharepointHelper.GetOfferedCourseWeb(offeredCourse);
                    courseWebAnnouncements = new List<Announcement>();
                    courseWebAnnouncements = Announcement.GetUnexpiredAnnouncementsFromWebByDate(offeredCourseWeb, FromDate);

                    foreach (Announcement item in courseWebAnnouncements)
                    {
                        // Appends to the list created in Initialize, so announcements from all
                        // courses accumulate in course order.
                        OfferedCourseAnnouncements.Add(item);
                    }
                }
                catch (Exception)
                {

                }
            }

        }
        /// <summary>
        /// Create a DataSet that will be used to combine all the announcements.
        /// </summary>
        private DataTable CreateAnnouncementsDataSet()
        {
            // The columns are created without a DataType, so they default to string and the id and
            // creation date are stored as text.
            var dataTable = new DataTable();
            var columnId = new DataColumn(Constants.DATA_TABLE_COLUMN_NAME__ID);
            var columnSource = new DataColumn(Constants.DATA_TABLE_COLUMN_NAME__SOURCE);
            var columnTitle = new DataColumn(Constants.DATA_TABLE_COLUMN_NAME__TITLE);
            var columnCreationDate = new DataColumn(Constants.DATA_TABLE_COLUMN_NAME__CREATION_DATE);

            dataTable.Columns.Add(columnId);
            dataTable.Columns.Add(columnSource);
            dataTable.Columns.Add(columnTitle);
            dataTable.Columns.Add(columnCreationDate);

            return dataTable;
        }

        /// <summary>
        /// Merge all the announcements and create a logical dataset from them.
        /// </summary>
        private DataTable MergeAnnouncements()
        {
            var table = CreateAnnouncementsDataSet();

            // Rows are appended in this order, administrative, web, then course, and the source
            // column holds the label passed here.
            TransferAnnouncementsFromListToDataTable(table, Announcements, "İdari");
            TransferAnnouncementsFromListToDataTable(table, WebAnnouncements, "Web");
            TransferAnnouncementsFromListToDataTable(table, OfferedCourseAnnouncements, "Derslerden");

            return table;
        }

        private void TransferAnnouncementsFromListToDataTable(DataTable table, List<Announcement> announcements, string source)
        {
            DataRow row;

            // Adds one row per announcement; the list passed in must not be null.
            foreach (Announcement item in announcements)
            {
                row = table.NewRow();
                row[Constants.DATA_TABLE_COLUMN_NAME__ID] = item.Id;
                row[Constants.DATA_TABLE_COLUMN_NAME__SOURCE] = source;
                row[Constants.DATA_TABLE_COLUMN_NAME__TITLE] = item.Title;
                row[Constants.DATA_TABLE_COLUMN_NAME__CREATION_DATE] = item.Created;
                table.Rows.Add(row);
            }
        }

        /// <summary>
        /// Bind the merged announcements data table to GridView
        /// </summary>
        private void BindAnnouncementsDataTableToGridView()
        {
            DataTable announcementTable = MergeAnnouncements();
            gvAnnouncements.DataSource = announcementTable;
            gvAnnouncements.DataBind();
            
            bool isThereAnyAnnouncement = DAL.DataManager.HasData(announcementTable);
            
            // An empty result shows FromDate's short date followed by the no-announcement text,
            // separated by one space.
            if (isThereAnyAnnouncement == false)
            {
                string warning = string.Empty;
                warning = string.Format("{0} {1}", 
                                        FromDate.ToShortDateString(), 
                                        Constants.ANNOUNCEMENT__NO_ANNOUNCEMENT_TEXT);
                lblAnnouncementWarning.Text = warning;
                lblAnnouncementWarning.CssClass = Constants.CSS_CLASS__WARNING;
                lblAnnouncementWarning.Visible = true;
            }
        }

        /// <summary>
        /// This method initializes necessary object
        /// </summary>
        private void Initialize()
        {
            Announcements = new List<Announcement>();
            WebAnnouncements = new List<Announcement>();
            OfferedCourseAnnouncements = new List<Announcement>();

            RestartPage();
        }

        /// <summary>
        /// Hides and clears the warning on each load so a warning from an earlier empty result does
        /// not remain once announcements exist.
        /// </summary>
        private void RestartPage()
        {
            lblAnnouncementWarning.Text = string.Empty;
            lblAnnouncementWarning.Visible = false;
        }
    }
}
