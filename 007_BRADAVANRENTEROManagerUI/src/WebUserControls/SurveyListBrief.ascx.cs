#region using

using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.WebControls;
using BRADAVAN.RENTERO.Manager.DAL;

#endregion

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    /// <summary>
    /// Lists the surveys the current user is allowed to answer and has not answered yet
    /// </summary>
    public class SurveyListBrief : System.Web.UI.UserControl
    {
        #region Fields
        protected Label lblSurveyWarning;
        protected GridView gvSurveys;
        #endregion

        #region Page Events
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                SetConstants();
                BindSurveysGridView();
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Binds the surveys grid view.
        /// </summary>
        private void BindSurveysGridView()
        {
            bool hasData;
            List<SPSurvey> surveys = SharepointHelper.GetAllSurveys(false);
            DataTable surveysTable = CreateSurveysDataSet();

            TransferSurveysFromListToDataTable(surveysTable, surveys);

            hasData = DataManager.HasData(surveysTable);

            if (!hasData)
            {
                lblSurveyWarning.Visible = true;
                lblSurveyWarning.Text = "Şu anda cevaplamanız istenen anket bulunmamaktadır.";
                lblSurveyWarning.CssClass = "yellow";
            }
            else
            {
                gvSurveys.DataSource = surveysTable;
                gvSurveys.DataBind();
            }
        }

        /// <summary>
        /// Sets the constants.
        /// </summary>
        private void SetConstants()
        {
            lblSurveyWarning.Visible = false;
            lblSurveyWarning.Text = string.Empty;
        }

        /// <summary>
        /// Creates the table that holds the surveys.
        /// </summary>
        /// <returns>The empty surveys table</returns>
        private DataTable CreateSurveysDataSet()
        {
            DataTable surveysTable = new DataTable();
            DataColumn titleColumn = new DataColumn("TITLE");
            DataColumn descriptionColumn = new DataColumn("DESCRIPTION");
            DataColumn idColumn = new DataColumn("ID");
            DataColumn urlColumn = new DataColumn("URL");

            surveysTable.Columns.Add(titleColumn);
            surveysTable.Columns.Add(descriptionColumn);
            surveysTable.Columns.Add(idColumn);
            surveysTable.Columns.Add(urlColumn);

            return surveysTable;
        }

        /// <summary>
        /// Adds the surveys that the current user may answer and has not voted yet to the table.
        /// </summary>
        /// <param name="table">The surveys table.</param>
        /// <param name="surveys">The surveys.</param>
        private void TransferSurveysFromListToDataTable(DataTable table, List<SPSurvey> surveys)
        {
            bool hasPermission, hasVoted;
            DataRow row;

            foreach (SPSurvey survey in surveys)
            {
                hasPermission = SharepointHelper.DoesCurrentUserHavePermissionInSurvey(survey);
                if (hasPermission)
                {
                    hasVoted = SharepointHelper.HasVoted(survey);
                    if (!hasVoted)
                    {
                        row = table.NewRow();
                        row["TITLE"] = survey.title;
                        row["DESCRIPTION"] = survey.description;
                        row["ID"] = survey.guid;
                        row["URL"] = survey.relativeUrl;
                        table.Rows.Add(row);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the URL of the answer form of the survey.
        /// </summary>
        /// <param name="guid">The guid of the survey.</param>
        /// <returns>The answer form URL</returns>
        public string GetAnswerUrl(string guid)
        {
            Guid surveyGuid = new Guid(guid);

            return string.Concat(SharepointHelper.GetSurvey(surveyGuid, false).relativeUrl, "/NewForm.aspx?Source=", System.Web.HttpUtility.UrlEncode(Request.Url.ToString()));
        }

        #endregion
    }
}
