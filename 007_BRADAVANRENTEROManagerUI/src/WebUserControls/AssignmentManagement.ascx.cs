/*
 * A user control for a SharePoint course site that lists the current offered course's assignments
 * and then shows status for the one picked. On the first load it clears the stored selection,
 * binds the list according to the current person's role, and opens the first view of the
 * MultiView. Picking a row stores the assignment id in a hidden field, which the status binders
 * then read. Instructors see every learner's status, can export that grid as an Excel download,
 * and can save the grade weights typed into the list. The course and the person are fetched once
 * per control instance and cached in fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BRADAVAN.RENTERO.Manager.DAL;
using Microsoft.SharePoint;
using BRADAVAN.RENTERO.Manager.Exceptions;
using BRADAVAN.RENTERO.Manager.UI.Classes;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class AssignmentManagement : UserControl
    {
        /// <summary>
        /// Backing field for IsStudentInOfferedCourse; its getter overwrites it on every read.
        /// </summary>
        private bool m_isStudentInOfferedCourse = false;
        private bool m_isInstructorInOfferedCourse = false;

        /// <summary>
        /// Filled on first read of CurrentOfferedCourse, or directly through the setter.
        /// </summary>
        private OfferedCourse m_currentOfferedCourse = null;
        private Person m_currentPerson = null;

        #region Properties

        public bool IsStudentInOfferedCourse
        {
            get
            {
                // The check runs again on every read, so a value assigned through the setter is
                // replaced the next time the property is read.
                m_isStudentInOfferedCourse = CurrentOfferedCourse.CheckMember(CurrentPerson.Id, EPerson.Student);

                return m_isStudentInOfferedCourse;
            }
            set
            {
                m_isStudentInOfferedCourse = value;
            }
        }
        public bool IsInstructorInOfferedCourse
        {
            get
            {
                // Same as the student check: each read queries membership again and replaces any
                // value that was set.
                m_isInstructorInOfferedCourse = CurrentOfferedCourse.CheckMember(CurrentPerson.Id, EPerson.Instructor);

                return m_isInstructorInOfferedCourse;
            }
            set
            {
                m_isInstructorInOfferedCourse = value;
            }
        }
        public OfferedCourse CurrentOfferedCourse
        {
            get
            {
                // The value is cached only when it is non-null, so a null result is fetched again
                // on the next read.
                if (m_currentOfferedCourse == null)
                {
                    m_currentOfferedCourse = SharepointHelper.CurrentOfferedCourse;
                }

                return m_currentOfferedCourse;
            }
            set
            {
                m_currentOfferedCourse = value;
            }
        }
        public Person CurrentPerson
        {
            get
            {
                if (m_currentPerson == null)
                {
                    m_currentPerson = SharepointHelper.CurrentPerson;
                }

                return m_currentPerson;
            }
            set
            {
                m_currentPerson = value;
            }
        }
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks rely on view state to keep the grid rows and the chosen view, so binding
            // happens only on the first request.
            if (!IsPostBack)
            {
                RestartAssignmentListView();

                BindAssignmentListData();

                assignmentMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
            }
        }

        private void BindAssignmentListData()
        {
            // Stays null when there is no person, no course, or the person has neither role, and
            // HasData then decides whether the warning appears.
            DataSet dsAssignment = null;

            if (CurrentPerson != null)
            {
                if (CurrentOfferedCourse != null)
                {
                    // The student role is checked before the instructor role, so a person with
                    // both roles gets only their own assignments here.
                    IsStudentInOfferedCourse = OfferedCourseManager.CheckMember(CurrentPerson.Id, CurrentOfferedCourse.Id, EPerson.Student);

                    if (IsStudentInOfferedCourse)
                    {
                        dsAssignment = SLKAssignmentHelper.GetAllAssignmentsFromOfferedCourseByLearnerNameAndWebId(CurrentOfferedCourse.SPWebGuid, CurrentPerson);

                        assignmentGridView.DataSource = dsAssignment;
                        assignmentGridView.DataBind();
                    }
                    else
                    {
                        // The instructor branch lists every assignment of the course's web, not
                        // just one learner's.
                        IsInstructorInOfferedCourse = OfferedCourseManager.CheckMember(CurrentPerson.Id, CurrentOfferedCourse.Id, EPerson.Instructor);

                        if (IsInstructorInOfferedCourse)
                        {
                            dsAssignment = SLKAssignmentHelper.GetAllAssignmentsByWebId(CurrentOfferedCourse.SPWebGuid);

                            assignmentGridView.DataSource = dsAssignment;
                            assignmentGridView.DataBind();
                        }
                    }
                }
            }

            if (DataManager.HasData(dsAssignment) == false)
            {
                assignmentListWarningLabel.Text = Constants.OFFERED_COURSE_ASSIGNMENT__NO_ASSIGNMENT_TEXT;
                assignmentListWarningLabel.CssClass = Constants.CSS_CLASS__WARNING;
                assignmentListWarningLabel.Visible = true;
            }
        }

        protected string GradeWeight(object assignmentItemId)
        {
            float fltWeight = 0;

            // The id arrives as an object and is parsed through its string form, so a value that
            // is not an integer makes int.Parse throw. Only the first matching row is used.
            DataSet myDataSet = AssignmentGradeWeight.Search(new SearchAssignmentGradeWeightParameters() { assignmentItemId = int.Parse(assignmentItemId.ToString()) });

            if (DataManager.HasData(myDataSet))
            {
                fltWeight = float.Parse(myDataSet.Tables[0].Rows[0]["Weight"].ToString());

                // A stored weight of 2.5 comes back as "2.5", and an assignment without a weight
                // row gives an empty string.
                return fltWeight.ToString();
            }
            return string.Empty;
        }

        private void BindAssignmentStatusInstructorListData()
        {
            // The hidden field must already hold an id set by the row command, because the empty
            // string left by RestartAssignmentListView makes Convert.ToInt32 throw.
            int intAssignmentId = Convert.ToInt32(assignmentListHiddenField.Value);

            DataSet dsAssignmentStatus = SLKAssignmentHelper.GetAllAssignmentStatusByAssignment(intAssignmentId);

            assignmentStatusInstructorGridView.DataSource = dsAssignmentStatus;
            assignmentStatusInstructorGridView.DataBind();

            // The exporter gets the same data set as the grid, so its output matches the rows on
            // screen.
            DataExporterInstructor.DataSource = dsAssignmentStatus;
        }
        private void BindAssignmentStatusStudentListData()
        {
            if (CurrentPerson != null)
            {
                int intAssignmentId = Convert.ToInt32(assignmentListHiddenField.Value);

                // Status is filtered to the current user's name, so a student sees only their own
                // attempts.
                DataSet dsAssignmentStatus = SLKAssignmentHelper.GetAllAssignmentStatusByAssignmentAndPerson(intAssignmentId, CurrentPerson.UserName);

                assignmentStatusStudentGridView.DataSource = dsAssignmentStatus;
                assignmentStatusStudentGridView.DataBind();

                DataExporterStudent.DataSource = dsAssignmentStatus;
            }
        }
        private void RestartAssignmentListView()
        {
            // Clearing the field means no assignment is selected until a row command stores one.
            assignmentListHiddenField.Value = string.Empty;
        }
        public Guid GetCurrentWebGuid()
        {
            Guid webGuid;

            SPWeb currentWeb = SharepointHelper.CurrentWeb;
            webGuid = currentWeb.ID;

            return webGuid;
        }

        protected void assignmentGridView_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            assignmentListWarningLabel.Visible = false;

            // Other command names leave the view unchanged and only hide the warning.
            if (e.CommandName == Constants.ROW_COMMAND_VALUE__SELECT_ASSIGNMENT)
            {
                int intAssignmentItemId = Convert.ToInt32(e.CommandArgument);
                assignmentListHiddenField.Value = intAssignmentItemId.ToString();

                // Unlike the list binding, the instructor role is checked first here, so a person
                // with both roles gets the instructor status view.
                if (IsInstructorInOfferedCourse)
                {
                    BindAssignmentStatusInstructorListData();
                    // Views 1 and 2 are chosen by fixed index, so they depend on the order of the
                    // views in the MultiView.
                    assignmentMultiView.ActiveViewIndex = 1;
                }
                else if (IsStudentInOfferedCourse)
                {
                    BindAssignmentStatusStudentListData();
                    assignmentMultiView.ActiveViewIndex = 2;
                }
            }

        }
        protected void previousStepAssignmentStatusInstructorGridViewButton_Click(object sender, EventArgs e)
        {
            assignmentMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
        }
        protected void previousStepAssignmentStatusStudentGridViewButton_Click(object sender, EventArgs e)
        {
            assignmentMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
        }

        private void GetExcel()
        {
            // Clearing and buffering drop any page output already produced, so the response holds
            // only the rendered grid.
            Response.Clear();
            Response.Buffer = true;

            string fileName = "attachment;filename=";
            // The file is named from day, month and year without zero padding, so day 5 of month 3
            // gives "5.3.<year>.xls".
            fileName += string.Format("{0}.{1}.{2}.{3}", DateTime.Now.Day, DateTime.Now.Month, DateTime.Now.Year, "xls");
            Response.AddHeader("content-disposition", fileName);

            Response.ContentType = "application/vnd.ms-excel";

            StringWriter stringWrite = new StringWriter();
            HtmlTextWriter htmlWrite = new HtmlTextWriter(stringWrite);

            // The grid is rendered to HTML, and Excel opens that HTML as a sheet.
            assignmentStatusInstructorGridView.RenderControl(htmlWrite);

            Response.Output.Write(stringWrite.ToString());
            Response.Flush();
            // Response.End stops the rest of the page from running, so nothing after this call in
            // the request is executed.
            Response.End();
        }
        protected void btnExportAsExcel_Click(object sender, EventArgs e)
        {
            GetExcel();
        }
        protected void btnSaveWeights_Click(object sender, EventArgs e)
        {
            try
            {
                // Weights already saved by earlier iterations stay saved if a later Save throws.
                List<AssignmentGradeWeight> myGradeWeights = GetGradeWeights();

                foreach (AssignmentGradeWeight myWeight in myGradeWeights)
                {
                    myWeight.Save();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a parse error in GetGradeWeights, is wrapped with this
                // control attached.
                throw new RENTEROException(ex, this);
            }
        }
        private List<AssignmentGradeWeight> GetGradeWeights()
        {
            List<AssignmentGradeWeight> result = new List<AssignmentGradeWeight>();

            foreach (GridViewRow row in assignmentGridView.Rows)
            {
                int intAssignmentItemId = 0;
                float fltWeight = 0;
                int intRowIndex = -1;

                TextBox caltxtWeight = (TextBox)row.FindControl("txtWeight");

                fltWeight = FormValidator.ValidateTextBoxForFloat(caltxtWeight);
                // Rows whose validated weight is negative are left out, while a weight of 0 is
                // kept and saved.
                if (fltWeight >= 0)
                {
                    intRowIndex = row.RowIndex;
                    // The assignment id comes from the grid's data key for the row, so the grid
                    // must have data keys set and be bound with the same rows.
                    intAssignmentItemId = int.Parse(assignmentGridView.DataKeys[row.RowIndex].Value.ToString());
                    
                    AssignmentGradeWeight myWeight = new AssignmentGradeWeight();
                    myWeight.AssignmentItemId = intAssignmentItemId;
                    myWeight.Weight = fltWeight;

                    result.Add(myWeight); 
                }
            }

            return result;
        }

    }
}
