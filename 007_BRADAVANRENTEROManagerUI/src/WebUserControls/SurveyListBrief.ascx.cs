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
            // Runs only on the first request; postbacks rely on the grid's restored state.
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
            // Column names come from constants so the row writes below use the same keys.
            DataTable surveysTable = CreateSurveysDataSet();

            TransferSurveysFromListToDataTable(surveysTable, surveys);

            // With no rows the grid is not bound, and only the warning is shown.
            hasData = DataManager.HasData(surveysTable);

            if (!hasData)
            {
                lblSurveyWarning.Visible = true;
                lblSurveyWarning.Text = Constants.SURVEY_TEXT__NO_SURVEY_FOUND;
                lblSurveyWarning.CssClass = Constants.CSS_CLASS__WARNING;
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
            DataColumn titleColumn = new DataColumn(Constants.SURVEY_DATA_TABLE__TITLE_COLUMN);
            DataColumn descriptionColumn = new DataColumn(Constants.SURVEY_DATA_TABLE__DESCRIPTION_COLUMN);
            DataColumn idColumn = new DataColumn(Constants.SURVEY_DATA_TABLE__GUID_COLUMN);
            DataColumn urlColumn = new DataColumn(Constants.SURVEY_DATA_TABLE__LIST_URL);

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
                // Permission is checked first, so HasVoted is called only for surveys the user may
                // answer.
                hasPermission = SharepointHelper.DoesCurrentUserHavePermissionInSurvey(survey);
                if (hasPermission)
                {
                    hasVoted = SharepointHelper.HasVoted(survey);
                    if (!hasVoted)
                    {
                        // A row is added only when the user has permission and has not voted.
                        row = table.NewRow();
                        row[Constants.SURVEY_DATA_TABLE__TITLE_COLUMN] = survey.title;
                        row[Constants.SURVEY_DATA_TABLE__DESCRIPTION_COLUMN] = survey.description;
                        row[Constants.SURVEY_DATA_TABLE__GUID_COLUMN] = survey.guid;
                        row[Constants.SURVEY_DATA_TABLE__LIST_URL] = survey.relativeUrl;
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
            // new Guid throws on null or on text that is not a GUID.
            Guid surveyGuid = new Guid(guid);

            // The current page URL is URL-encoded so its own query string stays one Source value;
            // the survey is looked up again by its guid to get its URL.
            return string.Concat(SharepointHelper.GetSurvey(surveyGuid, false).relativeUrl, "/NewForm.aspx?Source=", System.Web.HttpUtility.UrlEncode(Request.Url.ToString()));
        }

        #endregion
    }
}
