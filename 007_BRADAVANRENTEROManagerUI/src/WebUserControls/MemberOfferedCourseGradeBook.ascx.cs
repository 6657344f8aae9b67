/*
 * Shows one student's grades for an offered course as a title label above a grid, both built in
 * code. A caller sets IsInOfferedCourse and then assigns a DataSet to the write-only
 * OfferedCourseGrades. That setter creates the child controls, takes the course names from the
 * set's first row and binds the grid.
 */
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class MemberOfferedCourseGradeBook : System.Web.UI.UserControl
    {
        #region ChildControls

        protected System.Web.UI.WebControls.Label lblCourseName;
        protected System.Web.UI.WebControls.GridView gvGrades;

        /// <summary>
        /// IsInOfferedCourse is read here, so it must be set before anything calls
        /// EnsureChildControls, including the OfferedCourseGrades setter. Otherwise the label gets
        /// the page_title2 class.
        /// </summary>
        protected override void CreateChildControls()
        {
            lblCourseName = new System.Web.UI.WebControls.Label();
            if (IsInOfferedCourse)
            { lblCourseName.CssClass = "page_title4"; }
            else
            { lblCourseName.CssClass = "page_title2"; }

            gvGrades = new System.Web.UI.WebControls.GridView();
            // Columns are declared explicitly, so the bound set's first table must contain Title,
            // DueDate, FinalPoints, PointsPossible and InstructorComments. Any extra columns are
            // not shown.
            gvGrades.AutoGenerateColumns = false;
            gvGrades.CssClass = "datagrid";

            BoundField bfTitle = new BoundField();
            bfTitle.DataField = "Title";
            bfTitle.HeaderText = "Ödev";
            bfTitle.HeaderStyle.CssClass = "firstTh_cell";
            gvGrades.Columns.Add(bfTitle);

            BoundField bfDueDate = new BoundField();
            bfDueDate.DataField = "DueDate";
            bfDueDate.HeaderText = "Son Teslim Tarihi";
            gvGrades.Columns.Add(bfDueDate);

            BoundField bfFinalPoints = new BoundField();
            bfFinalPoints.DataField = "FinalPoints";
            bfFinalPoints.HeaderText = "Puan";
            gvGrades.Columns.Add(bfFinalPoints);

            BoundField bfPointsPossible = new BoundField();
            bfPointsPossible.DataField = "PointsPossible";
            bfPointsPossible.HeaderText = "Max. Puan";
            gvGrades.Columns.Add(bfPointsPossible);

            BoundField bfInstructorComments = new BoundField();
            bfInstructorComments.DataField = "InstructorComments";
            bfInstructorComments.HeaderText = "Öğretmenin Notu";
            bfInstructorComments.HeaderStyle.CssClass = "lastTh_cell";
            gvGrades.Columns.Add(bfInstructorComments);

            // The label is added before the grid, which fixes their order on the page.
            this.Controls.Add(lblCourseName);
            this.Controls.Add(gvGrades);

            base.CreateChildControls();
        }

        #endregion

        private string m_CourseName = string.Empty;
        private string m_OfferedCourseName = string.Empty;
        private bool m_isInOfferedCourse = false;

        public string CourseName
        {
            get { return m_CourseName; }
        }

        public string OfferedCourseName
        {
            get { return m_OfferedCourseName; }
        }

        public System.Data.DataSet OfferedCourseGrades
        {
            set
            {
                // Forces CreateChildControls to run first, so lblCourseName and gvGrades exist
                // before they are used.
                EnsureChildControls();
                SetNames(value);
                gvGrades.DataSource = value;
                gvGrades.DataBind();
            }
        }

        public bool IsInOfferedCourse
        {
            get { return m_isInOfferedCourse; }
            set { m_isInOfferedCourse = value; }
        }

        private void SetNames(System.Data.DataSet ds)
        {
            // Names come from the first row only, and only when DataManager.HasData accepts the
            // set. With "Physics" and "Group A" the label reads "Physics » Group A". With a null
            // CourseName, only " » Group A" is appended to the label's existing text.
            if (DataManager.HasData(ds))
            {
                System.Data.DataRow row = ds.Tables[0].Rows[0];

                if (!row.IsNull("CourseName"))
                {
                    m_CourseName = ds.Tables[0].Rows[0]["CourseName"].ToString();
                    lblCourseName.Text = m_CourseName;
                }

                if (!row.IsNull("OfferedCourseName"))
                {
                    m_OfferedCourseName = ds.Tables[0].Rows[0]["OfferedCourseName"].ToString();
                    lblCourseName.Text += " » " + m_OfferedCourseName;
                }
            }
        }
    }
}
