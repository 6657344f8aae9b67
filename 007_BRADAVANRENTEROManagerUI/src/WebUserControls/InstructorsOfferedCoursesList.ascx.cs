/*
 * Looks up an instructor's offered courses that have a given status. The instructor Id is kept in
 * a hidden field so it survives postbacks, and it falls back to the signed-in person when unset.
 * Page_Load resets the course list on every request but fills it only on the first load. A
 * postback therefore sees an empty list unless Fill is called again.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class InstructorsOfferedCoursesList : System.Web.UI.UserControl
    {
        public int InstructorId
        {
            // An empty field means no Id was set; a non-numeric value makes Convert.ToInt32 throw.
            get { return hiddenInstructorId.Value == string.Empty ? CurrentPersonId() : Convert.ToInt32(hiddenInstructorId.Value); }
            set { hiddenInstructorId.Value = value.ToString(); }
        }

        private BRADAVAN.RENTERO.Manager.DAL.EOfferedCourseStatus m_Status;

        public BRADAVAN.RENTERO.Manager.DAL.EOfferedCourseStatus Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        private List<OfferedCourse> m_InstructorsOfferedCourses;

        public List<OfferedCourse> InstructorsOfferedCourses
        {
            get { return m_InstructorsOfferedCourses; }
            set { m_InstructorsOfferedCourses = value; }
        }
      
        public void Fill()
        {
            Instructor instructor = new Instructor();
            instructor.Id = this.InstructorId;
            instructor.Load();

            // Status is a plain field that resets on each request; unless it is set before Fill,
            // it holds the enum's default value.
            this.InstructorsOfferedCourses = instructor.GetOfferedCourses(this.Status);
        }
         
        protected void Page_Load(object sender, EventArgs e)
        {
            Initialize();

            if (!IsPostBack)
            {
                Fill();
            }
        }

        private void Initialize()
        {
            this.InstructorsOfferedCourses = new List<OfferedCourse>();
        }

        //without an InstructorId: the signed-in person
        private int CurrentPersonId()
        {
            Person person = BRADAVAN.RENTERO.Manager.DAL.SharepointHelper.GetCurrentPerson();
            // With no current person the Id is 0, and Fill then loads the instructor with Id 0.
            return person == null ? 0 : person.Id;
        }

        public string GetWebUrl(Guid guid)
        {
            string siteUrl = string.Empty;
            siteUrl = BRADAVAN.RENTERO.Manager.DAL.SharepointHelper.GetWebURLFromGuid(guid);

            return siteUrl;
        }
    }
}
