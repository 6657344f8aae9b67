/*
 * Lists the upcoming live classes of one instructor's open offered courses up to a due date, and
 * shows a warning label when none are found. On each load, SetDueDate supplies a default date only
 * when none was set. The person is then taken from PersonId, or from the current user when
 * PersonId is not positive. Only a person marked as an instructor contributes courses; the live
 * class items of each such course are merged into LiveClassItemList and sorted. PersonId and
 * DueDate must be assigned before load to have an effect.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

using BRADAVAN.RENTERO.Manager.DAL;
using Microsoft.SharePoint;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class InstructorLiveClassListBrief : System.Web.UI.UserControl
    {
        /// <summary>
        /// Starts empty, and the fill only appends, so a list assigned through the setter before
        /// load keeps its existing items.
        /// </summary>
        private List<LiveClassCalendarItem> m_liveClassItemList=new List<LiveClassCalendarItem>();
        private int m_PersonId;
        private DateTime m_dueDate;

        public int PersonId
        {
            get
            {
                return m_PersonId;
            }
            set
            {
                m_PersonId = value;                
            }
        }

        public List<LiveClassCalendarItem> LiveClassItemList
        {
            get
            {
                return m_liveClassItemList;
            }
            set
            {
                m_liveClassItemList = value;
            }
        }

        public DateTime DueDate
        {
            get
            {
                return m_dueDate;
            }
            set
            {
                m_dueDate = value;
            }
        }

        /// <summary>
        /// True when the last segment of the request path equals the default-page constant; for
        /// example, "/a/b/page.aspx" compares "page.aspx". Any exception gives false.
        /// </summary>
        public bool IsInDefaultPage
        {
            get
            {
                try
                {
                    int iIndex;
                    string strInput = string.Empty;
                    strInput = this.Request.Path;
                    // With no slash, LastIndexOf returns -1, so Substring(0) compares the whole
                    // path.
                    iIndex = strInput.LastIndexOf('/');
                    string strParts = strInput.Substring(iIndex + 1);
                    if (strParts == Constants.MENU_LINK__DEFAULT_PAGE)
                        return true;
                    return false;
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            SetFirstPage();
        }

        private void SetFirstPage()
        {
            SetDueDate();
            FillInstructorsLiveClassesGridView();
        }

        private void SetDueDate()
        {
            // MinValue is the value of an unset DateTime, so a due date given before load is kept;
            // otherwise the date is now plus the next-live-class day limit.
            if (DueDate == DateTime.MinValue)
            {
                DueDate = DateTime.Now.AddDays(Constants.LIVECALENDAR___NEXT_LIVE_CLASS_DAY_LIMIT);
            }
        }

        private void FillInstructorsLiveClassesGridView()
        {
           Person person = null;
            List<OfferedCourse> list = new List<OfferedCourse>();
            
            // person id'si null olduğunda anlık kullanıcıyı al
            if (PersonId > 0)
            {
                person = new Person();
                person.Id = PersonId;
                person.Load();
            }
            else
            {
                // When this yields null, no courses are gathered and the warning below is shown.
                person = SharepointHelper.GetCurrentPerson();
            }

            if (person != null)
            {
                bool isInstructor = false;
                isInstructor = person.isInstructor;
                
                if (isInstructor)
                {
                    //person instructor ise
                    Instructor instructor = new Instructor();
                    // The person is loaded again as an Instructor with the same id so its open
                    // offered courses can be fetched.
                    instructor.Id = person.Id;
                    instructor.Load();

                    List<OfferedCourse> instructorsOfferedCourseList = instructor.GetOfferedCourses(EOfferedCourseStatus.Open);
                    list.AddRange(instructorsOfferedCourseList);
                }
            }

            foreach (OfferedCourse thisOC in list)
            {
                // gruba ait canlı ders kayıtları
                List<LiveClassCalendarItem> liveClassItems=thisOC.GetLiveClassList(DueDate);

                // canlı ders isteklerini al
                System.Data.DataTable dtLiveClassRequest = SharepointHelper.GetLiveClassRequestItems(thisOC.GetSPWeb());

                // Items from all courses are merged before sorting, so the order runs across
                // courses and not course by course.
                LiveClassItemList.AddRange(liveClassItems);
            }

            //LiveClassItemList'e süre göre artan bir şekilde listeyi sırala 
            LiveClassItemList.Sort();

            // Hiç canlı ders bulunmadıysa
            if (LiveClassItemList.Count == 0)
            {
                string message = string.Empty;
                // The message starts with the due date in short date form, so the warning names
                // the cut-off date before the not-found text.
                message = string.Format("{0} {1}", DueDate.ToShortDateString(), Constants.LIVE_CLASS__NO_LIVE_CLASS_TILL_FOUND);

                lblInstructorLiveClassWarning.Text = message;
                lblInstructorLiveClassWarning.CssClass = Constants.CSS_CLASS__WARNING;
                // The label is only ever made visible here; nothing in this control hides it
                // again.
                lblInstructorLiveClassWarning.Visible = true;
            }
        }

        /// <summary>
        /// create liveclassduedate with default value (7 days)
        /// </summary>
        private void CreateDefaultDueDate()
        {
            DateTime dt = new DateTime();
            DueDate = dt;
            dt = DateTime.Now;
            DueDate=dt.AddDays(Constants.INSTRUCTOR_PAGE__DUE_DAY_LIMIT);
        }
    }
}
