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
        public List<SPSurvey> surveyList;
        public SPSurvey selectedSurvey;
        public int selectedIndex;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindSurveysGridView();
                SetConstants();
                RestartSurveyList();
                surveyMultiView.ActiveViewIndex = 0;
            }
        }

        private void BindSurveysGridView()
        {
            surveyList = SharepointHelper.GetAllSurveys(true);
            DataTable surveyTable = CreateSurveysDataSet();
            TransferSurveysFromListToDataTable(surveyTable, surveyList);
            surveysGridView.DataSource = surveyTable;
            surveysGridView.DataBind();
        }

        private void BindSurveyQuestionsGridView()
        {
            List<SPQuestion> surveyQuestions = selectedSurvey.questions;
            DataTable surveyQuestionTable = CreateSurveysQuestionsDataSet();
            TransferSurveyQuestionssFromListToDataTable(surveyQuestionTable, surveyQuestions);
            gvSurveyQuestion.DataSource = surveyQuestionTable;
            gvSurveyQuestion.DataBind();
        }

        private void SetConstants()
        {
            lblDirector.Text = "İdareci";
            lblInstructor.Text = "Öğretmen";
            lblStudent.Text = "Öğrenci";
            lblSurveyTitle.Text = "Anket Adı";
            lblSurveyDescription.Text = "Açıklama";
            lblSurveyQuestionName.Text = "Soruyu Giriniz";
            lblSurveyQuestionOptionName.Text = "Şıkları Giriniz";
            lblSurveyQuestionRequired.Text = "Zorunlu Mu?";
        }

        private DataTable CreateSurveysDataSet()
        {
            DataTable table = new DataTable();
            DataColumn titleColumn = new DataColumn("TITLE");
            DataColumn descriptionColumn = new DataColumn("DESCRIPTION");
            DataColumn idColumn = new DataColumn("ID");
            DataColumn urlColumn = new DataColumn("URL");

            table.Columns.Add(titleColumn);
            table.Columns.Add(descriptionColumn);
            table.Columns.Add(idColumn);
            table.Columns.Add(urlColumn);

            return table;
        }

        private DataTable CreateSurveysQuestionsDataSet()
        {
            DataTable table = new DataTable();
            DataColumn titleColumn = new DataColumn("TITLE");
            DataColumn idColumn = new DataColumn("ID");

            table.Columns.Add(titleColumn);
            table.Columns.Add(idColumn);

            return table;
        }

        private void TransferSurveysFromListToDataTable(DataTable table, List<SPSurvey> surveys)
        {
            DataRow row;
            foreach (SPSurvey lstsurvey in surveys)
            {
                row = table.NewRow();

                row["TITLE"] = lstsurvey.title;
                row["DESCRIPTION"] = lstsurvey.description;
                row["ID"] = lstsurvey.guid;
                row["URL"] = lstsurvey.relativeUrl;
                
                table.Rows.Add(row);
            }
        }

        private void TransferSurveyQuestionssFromListToDataTable(DataTable table, List<SPQuestion> questions)
        {
            DataRow row;
            foreach (SPQuestion lstquestion in questions)
            {
                row = table.NewRow();

                row["TITLE"] = lstquestion.title;
                row["ID"] = lstquestion.id;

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

        private void RestartSurveyQuestionForm()
        {
            lblSurveyQuestionWarning.Visible = false;
            lblSurveyQuestionWarning.Text = string.Empty;
            txtSurveyQuestionTitle.Text = "Sorunuzu buraya yazın...";
            txtSurveyQuestionOptions.Text = "1. Seçeneği Girin\n2. Seçeneği Girin\n3. Seçeneği Girin";
            hdnSurveyQuestion.Value = string.Empty;
            chkSurveyQuestionRequired.Checked = false;
        }


        #endregion

        #region Events

        #region Survey List Events

        protected void btnCreateNewSurvey_Click(object sender, EventArgs e)
        {
            RestartSurveyForm();
            surveyMultiView.ActiveViewIndex = 1;
              }

        protected void surveysGridView_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "editSurvey")
            {
                RestartSurveyForm();
                Guid selectedSurveyGuid = new Guid(e.CommandArgument.ToString());
                selectedSurvey = SharepointHelper.GetSurvey(selectedSurveyGuid,true);
                FillSurveyForm();
                BindSurveyQuestionsGridView();
                surveyMultiView.ActiveViewIndex = 1;
            }

            else if(e.CommandName=="deleteSurvey")
            {
                Guid selectedSurveyGuid = new Guid(e.CommandArgument.ToString());
                SharepointHelper.DeleteSurvey(selectedSurveyGuid);
                lblSurveyListWarning.Text = "Kayıt Silindi.";
                lblSurveyListWarning.CssClass = "green";
                lblSurveyListWarning.Visible = true;

                BindSurveysGridView();
            }
        }

        private void FillSurveyForm()
        {
            txtSurveyTitle.Text = selectedSurvey.title;
            txtSurveyDescription.Text = selectedSurvey.description;
            List<SPPrincipal> principals = selectedSurvey.principals.surveyContributerList;
            if (principals != null)
            {
                foreach (SPPrincipal contributer in principals)
                {
                    System.Globalization.CultureInfo t = new System.Globalization.CultureInfo(1033);
                    if (contributer.Name.ToLower(t).Contains("Directors".ToLower(t)))
                    {
                        chkDirector.Checked = true;
                    }
                    else if (contributer.Name.ToLower(t).Contains("Instructors".ToLower(t)))
                    {
                        chkInstructor.Checked = true;
                    }
                    else if (contributer.Name.ToLower(t).Contains("Students".ToLower(t)))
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
            RestartSurveyList();
            surveyMultiView.ActiveViewIndex = 0;
        }

        protected void saveSurveyButton_Click(object sender, EventArgs e)
        {
            if (!ValidateFields())
            {
                lblSurveyFormWarning.Text = "Yetersiz bilgi girdiniz. Lütfen zorunlu olan bütün alanları giriniz.";
                lblSurveyFormWarning.CssClass = "yellow";
                lblSurveyFormWarning.Visible = true;
            }

            else
                try
                {
                    if (!string.IsNullOrEmpty(hdnSurveyForm.Value))
                    {
                        CreateSurvey();
                    }
                    else { UpdateSurvey(); }
                }
                catch (Exception ex)
                {
                    throw new RENTEROException(ex, this);
                }
        }

        private void UpdateSurvey()
        {
            SPSurvey updatingSurvey = FillSPSurvey();
            SharepointHelper.CreateSurvey(updatingSurvey);
            RestartSurveyList();
            lblSurveyListWarning.Text = "Kayıt başarılı";
            lblSurveyListWarning.CssClass = "green";
            lblSurveyListWarning.Visible = true;
            BindSurveysGridView();
            surveyMultiView.ActiveViewIndex = 0;
        }

        private void CreateSurvey()
        {
            Guid surveyId = new Guid(hdnSurveyForm.Value.ToString());
            SPSurvey newSurvey = new SPSurvey();
            newSurvey = FillSPSurvey();
            SharepointHelper.EditSurvey(surveyId, newSurvey);
            RestartSurveyList();
            lblSurveyListWarning.Text = "Kayıt başarılı";
            lblSurveyListWarning.CssClass = "green";
            lblSurveyListWarning.Visible = true;
            BindSurveysGridView();
            surveyMultiView.ActiveViewIndex = 0;
        }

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

            SPSecurity.RunWithElevatedPrivileges(delegate()
            {
                using (SPSite site = new SPSite(renteroSite.ID))
                {
                    using (SPWeb web = site.OpenWeb(renteroWeb.ID))
                    {
                        if (chkDirector.Checked)
                        {
                            SPUser directorGroup = web.EnsureUser("Directors");
                            permissionsList.Add(directorGroup);
                        }
                        if (chkInstructor.Checked)
                        {
                            SPUser instructorGroup = web.EnsureUser("Instructors");
                            permissionsList.Add(instructorGroup);
                        }
                        if (chkStudent.Checked)
                        {
                            SPUser studentGroup = web.EnsureUser("Students");
                            permissionsList.Add(studentGroup);
                        }

                        directorPrincipal = web.EnsureUser("Directors");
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
                if (e.CommandName == "editSurveyQuestion")
                {
                    EditQuestion(e);
                }
                else if (e.CommandName == "deleteSurveyQuestion")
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
            Guid questionId = new Guid(e.CommandArgument.ToString());
            Guid surveyId = new Guid(hdnSurveyForm.Value);
            try
            {
                SharepointHelper.DeleteSurveyQuestion(surveyId, questionId);

                lblSurveyFormWarning.Text = "Kayıt Silindi.";
                lblSurveyFormWarning.CssClass = "green";
                lblSurveyFormWarning.Visible = true;

            }
            catch (Exception)
            {
                lblSurveyFormWarning.Text = "İşleminiz Yapılamadı.";
                lblSurveyFormWarning.CssClass = "red";
                lblSurveyFormWarning.Visible = true;
            }
            selectedSurvey = SharepointHelper.GetSurvey(surveyId, true);
            BindSurveyQuestionsGridView();
        }

        private void EditQuestion(GridViewCommandEventArgs e)
        {
            Guid questionId = new Guid(e.CommandArgument.ToString());
            Guid surveyId = new Guid(hdnSurveyForm.Value);
            selectedSurvey = SharepointHelper.GetSurvey(surveyId, true);
            SPQuestion question = SharepointHelper.GetQuestion(questionId, selectedSurvey);
            RestartSurveyQuestionForm();
            FillSurveyQuestionForm(question);
            surveyMultiView.ActiveViewIndex = 2;
        }

        private void FillSurveyQuestionForm(SPQuestion question)
        {
            txtSurveyQuestionTitle.Text = question.title;
            txtSurveyQuestionOptions.Text = string.Empty;
            foreach (string c in question.choices)
            {
                txtSurveyQuestionOptions.Text += c + "\n";
            }
            chkSurveyQuestionRequired.Checked = question.required;
            hdnSurveyQuestion.Value = question.id.ToString();
        }

        protected void btnAddSurveyQuestion_Click(object sender, EventArgs e)
        {
            RestartSurveyQuestionForm();
            surveyMultiView.ActiveViewIndex = 2;
        }

        protected void btnSaveSurveyQuestion_Click(object sender, EventArgs e)
        {
            if (!ValidateSurveyQuestionFields())
            {
                lblSurveyQuestionWarning.Text = "Yetersiz bilgi girdiniz. Lütfen zorunlu olan bütün alanları giriniz.";
                lblSurveyQuestionWarning.CssClass = "yellow";
                lblSurveyQuestionWarning.Visible = true;
            }

            else
                try
                {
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
            newQuestion.id = new Guid(hdnSurveyQuestion.Value);
            SharepointHelper.EditSurveyQuestion(surveyId, newQuestion);
            lblSurveyFormWarning.Text = "Kayıt başarılı";
            lblSurveyFormWarning.CssClass = "green";
            lblSurveyFormWarning.Visible = true;
            selectedSurvey = SharepointHelper.GetSurvey(surveyId, true);
            BindSurveyQuestionsGridView();

            surveyMultiView.ActiveViewIndex = 1;
        }

        private void AddQuestion()
        {
            SPQuestion newQuestion = GetQuestion();
            Guid surveyId = new Guid(hdnSurveyForm.Value);
            SharepointHelper.AddSurveyQuestion(surveyId, newQuestion);
            lblSurveyFormWarning.Text = "Kayıt başarılı";
            lblSurveyFormWarning.CssClass = "green";
            lblSurveyFormWarning.Visible = true;
            selectedSurvey = SharepointHelper.GetSurvey(surveyId, true);
            BindSurveyQuestionsGridView();

            surveyMultiView.ActiveViewIndex = 1;
        }

        private SPQuestion GetQuestion()
        {
            SPQuestion question = new SPQuestion();
            question.title = txtSurveyQuestionTitle.Text;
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

        protected void btnCancelSurveyQuestion_Click(object sender, EventArgs e)
        {
            RestartSurveyQuestionForm();
            surveyMultiView.ActiveViewIndex = 1;
        }
        #endregion

        #endregion
    }
}
