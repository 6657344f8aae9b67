/*
 * Lets a user list, create, edit and delete SharePoint surveys and their questions through one
 * MultiView, which switches between a survey grid, a survey form and a question form. Surveys and
 * questions are read and written through SharepointHelper, then copied into DataTables bound to
 * two GridViews. The Guid of the survey being edited lives in hdnSurveyForm and that of the
 * question in hdnSurveyQuestion. The selectedSurvey field is rebuilt on every request, so it must
 * be reloaded before the question grid is bound. In both hidden fields an empty value means create
 * and a filled value means update. The survey form's role checkboxes are turned into SharePoint
 * principals resolved under elevated privileges.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BRADAVAN.RENTERO.Manager.DAL;
using Microsoft.SharePoint;
using BRADAVAN.RENTERO.Manager.Exceptions;
using BRADAVAN.RENTERO.Manager.UI.Classes;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{

    public partial class SurveyManagement : System.Web.UI.UserControl
    {
        /// <summary>
        /// Filled by BindSurveysGridView; holds the surveys last shown in the grid.
        /// </summary>
        public List<SPSurvey> surveyList;
        /// <summary>
        /// Lives only for the current request; each handler that needs it reloads it through
        /// SharepointHelper before BindSurveyQuestionsGridView reads it.
        /// </summary>
        public SPSurvey selectedSurvey;
        public int selectedIndex;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The grid, labels and starting view are set up only on the first request; later
            // requests rebind only after a change.
            if (!IsPostBack)
            {
                BindSurveysGridView();
                SetConstants();
                RestartSurveyList();
                surveyMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
            }
        }

        private void BindSurveysGridView()
        {
            // Each bind fetches the surveys anew into a fresh four-column table, so added or
            // deleted surveys show at once.
            surveyList = SharepointHelper.GetAllSurveys(true);
            DataTable surveyTable = CreateSurveysDataSet();
            TransferSurveysFromListToDataTable(surveyTable, surveyList);
            surveysGridView.DataSource = surveyTable;
            surveysGridView.DataBind();
        }

        private void BindSurveyQuestionsGridView()
        {
            // Requires selectedSurvey to be set earlier in the same request; questions are copied
            // in list order into a two-column table.
            List<SPQuestion> surveyQuestions = selectedSurvey.questions;
            DataTable surveyQuestionTable = CreateSurveysQuestionsDataSet();
            TransferSurveyQuestionssFromListToDataTable(surveyQuestionTable, surveyQuestions);
            gvSurveyQuestion.DataSource = surveyQuestionTable;
            gvSurveyQuestion.DataBind();
        }

        private void SetConstants()
        {
            lblDirector.Text = Constants.TEXT__DIRECTOR;
            lblInstructor.Text = Constants.TEXT__INSTRUCTOR;
            lblStudent.Text = Constants.TEXT__STUDENT;
            lblSurveyTitle.Text = Constants.SURVEY_TEXT__TITLE;
            lblSurveyDescription.Text = Constants.SURVEY_TEXT__DESCRIPTION;
            lblSurveyQuestionName.Text = Constants.SURVEY_TEXT__QUESTION_NAME;
            lblSurveyQuestionOptionName.Text = Constants.SURVEY_TEXT__QUESTION_OPTIONS;
            lblSurveyQuestionRequired.Text = Constants.SURVEY_TEXT__QUESTION_REQIRED;
        }

        /// <summary>
        /// The column names must match those TransferSurveysFromListToDataTable writes, or the
        /// DataRow indexer throws.
        /// </summary>
        private DataTable CreateSurveysDataSet()
        {
            DataTable table = new DataTable();
            DataColumn titleColumn = new DataColumn(Constants.SURVEY_DATA_TABLE__TITLE_COLUMN);
            DataColumn descriptionColumn = new DataColumn(Constants.SURVEY_DATA_TABLE__DESCRIPTION_COLUMN);
            DataColumn idColumn = new DataColumn(Constants.SURVEY_DATA_TABLE__GUID_COLUMN);
            DataColumn urlColumn = new DataColumn(Constants.SURVEY_DATA_TABLE__LIST_URL);

            table.Columns.Add(titleColumn);
            table.Columns.Add(descriptionColumn);
            table.Columns.Add(idColumn);
            table.Columns.Add(urlColumn);

            return table;
        }

        private DataTable CreateSurveysQuestionsDataSet()
        {
            DataTable table = new DataTable();
            DataColumn titleColumn = new DataColumn(Constants.SURVEY_QUESTIONS_DATA_TABLE__TITLE_COLUMN);
            DataColumn idColumn = new DataColumn(Constants.SURVEY_QUESTIONS_DATA_TABLE__GUID_COLUMN);

            table.Columns.Add(titleColumn);
            table.Columns.Add(idColumn);

            return table;
        }

        /// <summary>
        /// One row per survey in list order; an empty list gives an empty table and an empty grid.
        /// </summary>
        private void TransferSurveysFromListToDataTable(DataTable table, List<SPSurvey> surveys)
        {
            DataRow row;
            foreach (SPSurvey lstsurvey in surveys)
            {
                row = table.NewRow();

                row[Constants.SURVEY_DATA_TABLE__TITLE_COLUMN] = lstsurvey.title;
                row[Constants.SURVEY_DATA_TABLE__DESCRIPTION_COLUMN] = lstsurvey.description;
                row[Constants.SURVEY_DATA_TABLE__GUID_COLUMN] = lstsurvey.guid;
                row[Constants.SURVEY_DATA_TABLE__LIST_URL] = lstsurvey.relativeUrl;
                
                table.Rows.Add(row);
            }
        }

        private void TransferSurveyQuestionssFromListToDataTable(DataTable table, List<SPQuestion> questions)
        {
            DataRow row;
            foreach (SPQuestion lstquestion in questions)
            {
                row = table.NewRow();

                row[Constants.SURVEY_QUESTIONS_DATA_TABLE__TITLE_COLUMN] = lstquestion.title;
                row[Constants.SURVEY_QUESTIONS_DATA_TABLE__GUID_COLUMN] = lstquestion.id;

                table.Rows.Add(row);
            }
        }

        #region Survey List Methods

        private void RestartSurveyList()
        {
            lblSurveyListWarning.Visible = false;
            lblSurveyListWarning.Text = string.Empty;
            hdnSurveyForm.Value = string.Empty;
        }

        #endregion

        #region Survey Form Methods

        /// <summary>
        /// Clears the survey form and hides the question grid and its add button. Only
        /// FillSurveyForm shows them again, so questions can be added only to a survey opened for
        /// editing.
        /// </summary>
        private void RestartSurveyForm()
        {
            lblSurveyFormWarning.Visible = false;
            lblSurveyFormWarning.Text = string.Empty;
            txtSurveyDescription.Text = string.Empty;
            txtSurveyTitle.Text = string.Empty;
            hdnSurveyForm.Value = string.Empty;
            chkDirector.Checked = false;
            chkInstructor.Checked = false;
            chkStudent.Checked = false;
            hdnSurveyForm.Value = string.Empty;
            gvSurveyQuestion.Visible = btnAddSurveyQuestion.Visible = false;
        }

        #endregion

        #region Survey Question Form Methods

        /// <summary>
        /// Unlike the other reset methods, this puts default texts from Constants into the question
        /// title and options boxes. It also clears hdnSurveyQuestion so the next save adds a
        /// question.
        /// </summary>
        private void RestartSurveyQuestionForm()
        {
            lblSurveyQuestionWarning.Visible = false;
            lblSurveyQuestionWarning.Text = string.Empty;
            txtSurveyQuestionTitle.Text = Constants.SURVEY_TEXT__QUESTION_TEXT;
            txtSurveyQuestionOptions.Text = Constants.SURVEY_TEXT__QUESTION_OPTIONS_TEXT;
            hdnSurveyQuestion.Value = string.Empty;
            chkSurveyQuestionRequired.Checked = false;
        }


        #endregion

        #region Events

        #region Survey List Events

        /// <summary>
        /// Resetting the form also empties hdnSurveyForm, so a save from here creates a new survey.
        /// </summary>
        protected void btnCreateNewSurvey_Click(object sender, EventArgs e)
        {
            RestartSurveyForm();
            surveyMultiView.ActiveViewIndex = 1;
              }

        protected void surveysGridView_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == Constants.ROW_COMMAND_VALUE__EDIT_SURVEY)
            {
                RestartSurveyForm();
                // The command argument must hold the survey Guid as text; any other value makes
                // the Guid constructor throw FormatException.
                Guid selectedSurveyGuid = new Guid(e.CommandArgument.ToString());
                selectedSurvey = SharepointHelper.GetSurvey(selectedSurveyGuid,true);
                FillSurveyForm();
                BindSurveyQuestionsGridView();
                surveyMultiView.ActiveViewIndex = 1;
            }

            else if(e.CommandName==Constants.ROW_COMMAND_VALUE__DELETE_SURVEY)
            {
                Guid selectedSurveyGuid = new Guid(e.CommandArgument.ToString());
                // After deleting, a success message is shown and the grid is rebound so the
                // removed row disappears.
                SharepointHelper.DeleteSurvey(selectedSurveyGuid);
                lblSurveyListWarning.Text = Constants.MESSAGE__FEEDBACK_DELETE;
                lblSurveyListWarning.CssClass = Constants.CSS_CLASS__SUCCESS;
                lblSurveyListWarning.Visible = true;

                BindSurveysGridView();
            }
        }

        /// <summary>
        /// Fills the form from selectedSurvey and marks it as being edited by storing its Guid in
        /// hdnSurveyForm.
        /// </summary>
        private void FillSurveyForm()
        {
            txtSurveyTitle.Text = selectedSurvey.title;
            txtSurveyDescription.Text = selectedSurvey.description;
            List<SPPrincipal> principals = selectedSurvey.principals.surveyContributerList;
            if (principals != null)
            {
                foreach (SPPrincipal contributer in principals)
                {
                    System.Globalization.CultureInfo t = new System.Globalization.CultureInfo(Constants.SP_CULTURE__ENGLISH);
                    // Boxes are ticked by a lower-case substring match of each contributor name
                    // against the group names, using the English culture. The else-if chain ticks
                    // at most one box per contributor, trying director, then instructor, then
                    // student.
                    if (contributer.Name.ToLower(t).Contains(Constants.ACTIVE_DIRECTORY_GROUP_NAME__DIRECTOR.ToLower(t)))
                    {
                        chkDirector.Checked = true;
                    }
                    else if (contributer.Name.ToLower(t).Contains(Constants.ACTIVE_DIRECTORY_GROUP_NAME__INSTRUCTOR.ToLower(t)))
                    {
                        chkInstructor.Checked = true;
                    }
                    else if (contributer.Name.ToLower(t).Contains(Constants.ACTIVE_DIRECTORY_GROUP_NAME__STUDENT.ToLower(t)))
                    {
                        chkStudent.Checked = true;
                    }

                }
            }
            hdnSurveyForm.Value = selectedSurvey.guid.ToString();
            gvSurveyQuestion.Visible = btnAddSurveyQuestion.Visible = true;
        }

        #endregion

        #region Survey Form Events

        protected void cancelSurveyFormButton_Click(object sender, EventArgs e)
        {
            // Cancelling resets only the list's message and hidden field; the grid keeps its
            // current rows.
            RestartSurveyList();
            surveyMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
        }

        protected void saveSurveyButton_Click(object sender, EventArgs e)
        {
            // Title and description must both pass FormValidator; otherwise only the warning is
            // shown and nothing is saved.
            if (!ValidateFields())
            {
                lblSurveyFormWarning.Text = Constants.SURVEY__INSUFFICIENT_VALUE_STRING;
                lblSurveyFormWarning.CssClass = Constants.CSS_CLASS__WARNING;
                lblSurveyFormWarning.Visible = true;
            }

            else
                try
                {
                    // A non-empty hdnSurveyForm means an existing survey is updated; an empty one
                    // means a new survey is created.
                    if (!string.IsNullOrEmpty(hdnSurveyForm.Value))
                    {
                        UpdateSurvey();
                    }
                    else { CreateSurvey(); }
                }
                catch (Exception ex)
                {
                    // Any failure while saving is wrapped, together with this control, in a
                    // RENTEROException and rethrown.
                    throw new RENTEROException(ex, this);
                }
        }

        private void CreateSurvey()
        {
            SPSurvey newSurvey = FillSPSurvey();
            SharepointHelper.CreateSurvey(newSurvey);
            // After a create or update, the list view is reset, given a success message, rebound
            // and shown.
            RestartSurveyList();
            lblSurveyListWarning.Text = Constants.SAVE_SUCCESSFUL_MESSAGE;
            lblSurveyListWarning.CssClass = Constants.CSS_CLASS__SUCCESS;
            lblSurveyListWarning.Visible = true;
            BindSurveysGridView();
            surveyMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
        }

        private void UpdateSurvey()
        {
            // The Guid comes from the hidden field because selectedSurvey is not kept between
            // requests.
            Guid surveyId = new Guid(hdnSurveyForm.Value);
            SPSurvey updatingSurvey = FillSPSurvey();
            SharepointHelper.EditSurvey(surveyId, updatingSurvey);
            RestartSurveyList();
            lblSurveyListWarning.Text = Constants.SAVE_SUCCESSFUL_MESSAGE;
            lblSurveyListWarning.CssClass = Constants.CSS_CLASS__SUCCESS;
            lblSurveyListWarning.Visible = true;
            BindSurveysGridView();
            surveyMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
        }

        /// <summary>
        /// Builds a survey from the title, description and role checkboxes without any Guid; the
        /// caller chooses which survey it creates or replaces.
        /// </summary>
        private SPSurvey FillSPSurvey()
        {
            return new SPSurvey()
            {
                title = txtSurveyTitle.Text,
                description = txtSurveyDescription.Text,
                principals = ConstructPermissionList()
            };

        }

        private bool ValidateFields()
        {
            bool result = true;
            // &= evaluates both calls, unlike &&, so each text box is validated even when the
            // first one fails.
            result &= FormValidator.ValidateTextBox(txtSurveyTitle);
            result &= FormValidator.ValidateTextBox(txtSurveyDescription);

            return result;
        }

        private Principals ConstructPermissionList()
        {
            List<SPPrincipal> permissionsList = new List<SPPrincipal>();
            SPPrincipal directorPrincipal = null;
            SPSite renteroSite = SPContext.Current.Site;
            SPWeb renteroWeb = renteroSite.RootWeb;

            // Only SharePoint objects opened inside the delegate carry the elevated rights. The
            // site and web are therefore reopened by Id rather than reusing renteroSite and
            // renteroWeb.
            SPSecurity.RunWithElevatedPrivileges(delegate()
            {
                using (SPSite site = new SPSite(renteroSite.ID))
                {
                    using (SPWeb web = site.OpenWeb(renteroWeb.ID))
                    {
                        if (chkDirector.Checked)
                        {
                            // EnsureUser resolves each group name to an SPUser on this web. Each
                            // ticked box adds one entry, so ticking director and student gives a
                            // list of two.
                            SPUser directorGroup = web.EnsureUser(Constants.ACTIVE_DIRECTORY_GROUP_NAME__DIRECTOR);
                            permissionsList.Add(directorGroup);
                        }
                        if (chkInstructor.Checked)
                        {
                            SPUser instructorGroup = web.EnsureUser(Constants.ACTIVE_DIRECTORY_GROUP_NAME__INSTRUCTOR);
                            permissionsList.Add(instructorGroup);
                        }
                        if (chkStudent.Checked)
                        {
                            SPUser studentGroup = web.EnsureUser(Constants.ACTIVE_DIRECTORY_GROUP_NAME__STUDENT);
                            permissionsList.Add(studentGroup);
                        }

                        // The director principal is resolved whether or not its box is ticked, and
                        // it is kept apart from the contributor list.
                        directorPrincipal = web.EnsureUser(Constants.ACTIVE_DIRECTORY_GROUP_NAME__DIRECTOR);
                    }
                }
            });

            Principals principals = new Principals();

            principals.director = directorPrincipal;

            principals.surveyContributerList = permissionsList;

            return principals;
        }
        #endregion

        #region Survey Question Form Events

        protected void gvSurveyQuestion_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // Edit and delete are told apart by CommandName; a failure in either is wrapped in
                // a RENTEROException.
                if (e.CommandName == Constants.ROW_COMMAND_VALUE__EDIT_SURVEY_QUESTION)
                {
                    EditQuestion(e);
                }
                else if (e.CommandName == Constants.ROW_COMMAND_VALUE__DELETE_SURVEY_QUESTION)
                {
                    DeleteQuestion(e);
                }
            }
            catch (Exception ex)
            {
                throw new RENTEROException(ex, this);
            }
        }

        private void DeleteQuestion(GridViewCommandEventArgs e)
        {
            // Both Guids are parsed before the try block, so an empty hdnSurveyForm throws here
            // instead of showing the fail message.
            Guid questionId = new Guid(e.CommandArgument.ToString());
            Guid surveyId = new Guid(hdnSurveyForm.Value);
            try
            {
                SharepointHelper.DeleteSurveyQuestion(surveyId, questionId);

                lblSurveyFormWarning.Text = Constants.MESSAGE__FEEDBACK_DELETE;
                lblSurveyFormWarning.CssClass = Constants.CSS_CLASS__SUCCESS;
                lblSurveyFormWarning.Visible = true;

            }
            catch (Exception)
            {
                lblSurveyFormWarning.Text = Constants.MESSAGE__FEEDBACK_FAIL;
                lblSurveyFormWarning.CssClass = Constants.CSS_CLASS__ERROR;
                lblSurveyFormWarning.Visible = true;
            }
            // The survey is reloaded after success or failure, so the grid shows the questions as
            // they now stand.
            selectedSurvey = SharepointHelper.GetSurvey(surveyId, true);
            BindSurveyQuestionsGridView();
        }

        private void EditQuestion(GridViewCommandEventArgs e)
        {
            Guid questionId = new Guid(e.CommandArgument.ToString());
            Guid surveyId = new Guid(hdnSurveyForm.Value);
            // selectedSurvey is empty on each new request, so it is reloaded before the question
            // is looked up in it.
            selectedSurvey = SharepointHelper.GetSurvey(surveyId, true);
            SPQuestion question = SharepointHelper.GetQuestion(questionId, selectedSurvey);
            RestartSurveyQuestionForm();
            FillSurveyQuestionForm(question);
            surveyMultiView.ActiveViewIndex = 2;
        }

        /// <summary>
        /// Each choice is written followed by a newline, so choices A and B give A, newline, B,
        /// newline. GetQuestion's split drops the trailing empty entry, so saving the unchanged
        /// text gives the same two choices.
        /// </summary>
        private void FillSurveyQuestionForm(SPQuestion question)
        {
            txtSurveyQuestionTitle.Text = question.title;
            txtSurveyQuestionOptions.Text = string.Empty;
            foreach (string c in question.choices)
            {
                txtSurveyQuestionOptions.Text += c + "\n";
            }
            chkSurveyQuestionRequired.Checked = question.required;
            // Storing the question Guid marks the form as editing, so the next save updates
            // instead of adding.
            hdnSurveyQuestion.Value = question.id.ToString();
        }

        protected void btnAddSurveyQuestion_Click(object sender, EventArgs e)
        {
            RestartSurveyQuestionForm();
            surveyMultiView.ActiveViewIndex = 2;
        }

        protected void btnSaveSurveyQuestion_Click(object sender, EventArgs e)
        {
            // Title and options must both pass FormValidator before anything is saved.
            if (!ValidateSurveyQuestionFields())
            {
                lblSurveyQuestionWarning.Text = Constants.SURVEY__INSUFFICIENT_VALUE_STRING;
                lblSurveyQuestionWarning.CssClass = Constants.CSS_CLASS__WARNING;
                lblSurveyQuestionWarning.Visible = true;
            }

            else
                try
                {
                    // An empty hdnSurveyQuestion adds a question; a filled one updates the
                    // question with that Guid.
                    if (string.IsNullOrEmpty(hdnSurveyQuestion.Value))
                    {
                        AddQuestion();
                    }
                    else
                    { UpdateQuestion(); }
                }
                catch (Exception ex)
                {
                    throw new RENTEROException(ex, this);
                }
        }

        private bool ValidateSurveyQuestionFields()
        {
            bool result = true;
            result &= FormValidator.ValidateTextBox(txtSurveyQuestionTitle);
            result &= FormValidator.ValidateTextBox(txtSurveyQuestionOptions);

            return result;

        }

        private void UpdateQuestion()
        {
            Guid surveyId = new Guid(hdnSurveyForm.Value);
            SPQuestion newQuestion = GetQuestion();
            // GetQuestion sets no id, so the stored Guid tells EditSurveyQuestion which question
            // to replace.
            newQuestion.id = new Guid(hdnSurveyQuestion.Value);
            SharepointHelper.EditSurveyQuestion(surveyId, newQuestion);
            lblSurveyFormWarning.Text = Constants.SAVE_SUCCESSFUL_MESSAGE;
            lblSurveyFormWarning.CssClass = Constants.CSS_CLASS__SUCCESS;
            lblSurveyFormWarning.Visible = true;
            // The survey is reloaded and its question grid rebound before returning to the survey
            // form view.
            selectedSurvey = SharepointHelper.GetSurvey(surveyId, true);
            BindSurveyQuestionsGridView();

            surveyMultiView.ActiveViewIndex = 1;
        }

        private void AddQuestion()
        {
            SPQuestion newQuestion = GetQuestion();
            Guid surveyId = new Guid(hdnSurveyForm.Value);
            SharepointHelper.AddSurveyQuestion(surveyId, newQuestion);
            lblSurveyFormWarning.Text = Constants.SAVE_SUCCESSFUL_MESSAGE;
            lblSurveyFormWarning.CssClass = Constants.CSS_CLASS__SUCCESS;
            lblSurveyFormWarning.Visible = true;
            // As in UpdateQuestion, reloading keeps the grid in line with the stored questions.
            selectedSurvey = SharepointHelper.GetSurvey(surveyId, true);
            BindSurveyQuestionsGridView();

            surveyMultiView.ActiveViewIndex = 1;
        }

        private SPQuestion GetQuestion()
        {
            SPQuestion question = new SPQuestion();
            question.title = txtSurveyQuestionTitle.Text;
            // Options go one per line. Splitting on CR and LF with RemoveEmptyEntries drops blank
            // lines and handles both line endings, so Yes, CR, LF, No, LF gives the two choices
            // Yes and No.
            string[] selectedoptions = txtSurveyQuestionOptions.Text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            System.Collections.Specialized.StringCollection optionlist = new System.Collections.Specialized.StringCollection();
            foreach (string s in selectedoptions)
            {
                optionlist.Add(s);
            }
            question.choices = optionlist;
            question.required = chkSurveyQuestionRequired.Checked;
            return question;
        }

        /// <summary>
        /// Clears the question form and returns to the survey form without saving.
        /// </summary>
        protected void btnCancelSurveyQuestion_Click(object sender, EventArgs e)
        {
            RestartSurveyQuestionForm();
            surveyMultiView.ActiveViewIndex = 1;
        }
        #endregion

        #endregion
    }
}
