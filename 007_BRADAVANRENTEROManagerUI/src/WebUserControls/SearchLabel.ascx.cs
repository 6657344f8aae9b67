/*
 * Manages Level records through a two-view MultiView: the first view lists levels in a paged grid,
 * the second is a form for creating or editing one. Grid row commands either load a level into the
 * form or delete it; the save button validates the form and then inserts or updates depending on
 * whether levelListHiddenField holds an id. After each successful change restartLevelForms clears
 * the form and warnings, the grid is rebound and a feedback message appears on the list view.
 * Exceptions from binding, row commands and saving are rethrown wrapped in RENTEROException with
 * this control.
 */
using System;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BRADAVAN.RENTERO.Manager.DAL;
using BRADAVAN.RENTERO.Manager.Exceptions;
using System.Data;
using BRADAVAN.RENTERO.Manager.UI.Classes;
using Microsoft.SharePoint.WebPartPages;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class SearchLabel : System.Web.UI.UserControl
    {
        #region Methods

        private void BindLevelData()
        {
            try
            {
                // Passes the type's default value, so this control sets no search criteria of its
                // own.
                SearchLevelParameters parameters = default(SearchLevelParameters);

                DataSet ds = Level.Search(parameters);
                levelGridView.DataSource = ds;
                levelGridView.DataBind();

            }
            catch (Exception exp)
            {
                // Failures are not handled here; they are rethrown wrapped together with this
                // control.
                throw new RENTEROException(exp, this);
            }
        }

        /// <summary>
        /// Clearing levelListHiddenField is what makes the next save an insert rather than an
        /// update.
        /// </summary>
        private void restartLevelForms()
        {
            levelGridView.SelectedIndex = Constants.GRID_VIEW__UNSELECT_INDEX;
            levelListHiddenField.Value = String.Empty;
            levelNameTextBox.Text = String.Empty;
            levelPriorityTextBox.Text = String.Empty;
            levelFormWarningLabel.Text = String.Empty;
            levelFormWarningLabel.Visible = false;
            levelListWarningLabel.Text = String.Empty;
            levelListWarningLabel.Visible = false;
        }

        #endregion Methods

        #region Critical Section

        protected void Page_Load(object sender, EventArgs e)
        {
            // The grid is bound only on first load; postbacks rely on its view state, and each
            // handler that changes data rebinds it itself.
            if (IsPostBack == false)
            {
                BindLevelData();

                levelMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
            }
        }

        protected void levelGridView_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Rebinding after setting PageIndex is needed because the grid's data source is not
            // kept between requests.
            this.levelGridView.PageIndex = e.NewPageIndex;
            this.BindLevelData();
        }

        protected void levelGridView_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Hides any earlier message first; command names other than the two handled here do
            // nothing.
            levelListWarningLabel.Visible = false;
            try
            {
                if (e.CommandName == Constants.ROW_COMMAND_VALUE__EDIT_LEVEL)
                {
                    object arg = e.CommandArgument;

                    EditLevel(arg);

                }
                else if (e.CommandName == Constants.ROW_COMMAND_VALUE__DELETE_LEVEL)
                {
                    object arg = e.CommandArgument;

                    DeleteLevel(arg);
                }
            }
            catch (Exception exp)
            {
                throw new RENTEROException(exp, this);
            }
        }

        private void DeleteLevel(object argument)
        {
            Level level = new Level();

            // The command argument must be the numeric level id; Convert.ToInt32 throws on other
            // text and the caller wraps that exception.
            int id = Convert.ToInt32(argument);
            level.Id = id;

            bool result = level.Delete();

            // On failure the form and selection stay as they are and only the error is shown.
            if (result == false)
            {
                levelListWarningLabel.Text = Constants.MESSAGE__FEEDBACK_FAIL;
                levelListWarningLabel.CssClass = Constants.CSS_CLASS__ERROR;
                levelListWarningLabel.Visible = true;
            }
            else
            {
                restartLevelForms();
                BindLevelData();
                levelListWarningLabel.Text = Constants.MESSAGE__FEEDBACK_DELETE;
                levelListWarningLabel.CssClass = Constants.CSS_CLASS__SUCCESS;
                levelListWarningLabel.Visible = true;
            }
        }

        private void EditLevel(object argument)
        {
            Level level = new Level();

            int id = Convert.ToInt32(argument);
            level.Id = id;

            level.Load();

            levelNameTextBox.Text = level.Name;
            levelPriorityTextBox.Text = level.Priority.ToString();
            // Storing the id marks the form as editing, so saveLevelButton_Click will call
            // UpdateLevel.
            levelListHiddenField.Value = id.ToString();

            // Index 1 is the second view of levelMultiView, the form view.
            levelMultiView.ActiveViewIndex = 1;
        }

        protected void saveLevelButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The save runs only when levelFormHiddenField holds the OK constant; any other
                // value leaves the form unchanged with no message.
                if (levelFormHiddenField.Value == Constants.POPUP__USER_SELECT_OK)
                {
                    // Checks run in order: ValidateFields on both boxes, then a numeric parse of
                    // the priority; a priority of "12a" that passes ValidateFields still fails the
                    // parse and shows LEVEL__WRONG_VALUES.
                    if (this.ValidateFields() == false)
                    {
                        levelFormWarningLabel.Text = Constants.LEVEL__INSUFFICIENT_VALUE_STRING;
                        levelFormWarningLabel.CssClass = Constants.CSS_CLASS__WARNING;
                        levelFormWarningLabel.Visible = true;
                    }
                    else if (isRequestedValuesEntered() == false)
                    {
                        levelFormWarningLabel.Text = Constants.LEVEL__WRONG_VALUES;
                        levelFormWarningLabel.CssClass = Constants.CSS_CLASS__WARNING;
                        levelFormWarningLabel.Visible = true;
                    }
                    else if (!string.IsNullOrEmpty(levelListHiddenField.Value))
                    {
                        this.UpdateLevel();
                    }
                    else
                    {
                        this.SaveLevel();
                    }
                }
            }
            catch (Exception exp)
            {
                throw new RENTEROException(exp, this);
            }
        }

        private bool isRequestedValuesEntered()
        {
            int order;
            bool result;

            // TryParse accepts surrounding spaces and a sign, as in " -3 ", and returns false
            // beyond Int32's range, so the Convert.ToInt32 calls in SaveLevel and UpdateLevel
            // cannot overflow after it passes.
            result = Int32.TryParse(levelPriorityTextBox.Text, out order);

            return result;
        }

        private void SaveLevel()
        {
            int result = Constants.UNSUCCESSFUL_OPERATION_VALUE;

            Level level = new Level();

            level.Name = levelNameTextBox.Text;
            level.Priority = Convert.ToInt32(levelPriorityTextBox.Text);

            result = level.Save();

            // Only a result above zero counts as success; zero or below keeps the form view open
            // with the failure message.
            if (result > 0)
            {
                // restartLevelForms runs before the message is set because it also clears
                // levelListWarningLabel, which then receives the success text.
                restartLevelForms();
                BindLevelData();
                levelListWarningLabel.Text = Constants.MESSAGE__FEEDBACK_SAVE;
                levelListWarningLabel.CssClass = Constants.CSS_CLASS__SUCCESS;
                levelListWarningLabel.Visible = true;
                levelMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
            }
            else
            {
                levelFormWarningLabel.Text = Constants.MESSAGE__FEEDBACK_FAIL;
                levelFormWarningLabel.CssClass = Constants.CSS_CLASS__ERROR;
                levelFormWarningLabel.Visible = true;
            }
        }

        private void UpdateLevel()
        {
            bool result;

            Level level = new Level();

            // Updates the level whose id EditLevel stored in the hidden field.
            level.Id = Convert.ToInt32(levelListHiddenField.Value);
            level.Name = levelNameTextBox.Text;
            level.Priority = Convert.ToInt32(levelPriorityTextBox.Text);

            result = level.Update();
            if (result == false)
            {
                levelFormWarningLabel.Text = Constants.SAVE_UNSUCCESSFUL_MESSAGE;
                levelFormWarningLabel.CssClass = Constants.CSS_CLASS__ERROR;
                levelFormWarningLabel.Visible = true;
            }
            else
            {
                restartLevelForms();
                BindLevelData();
                levelListWarningLabel.Text = Constants.MESSAGE__FEEDBACK_UPDATE;
                levelListWarningLabel.CssClass = Constants.CSS_CLASS__SUCCESS;
                levelListWarningLabel.Visible = true;
                levelMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
            }
        }

        #endregion Critical Section

        protected void createNewLevelButton_Click(object sender, EventArgs e)
        {
            // Clearing first empties the hidden id, so a save from this form creates a level
            // rather than updating the one last edited.
            restartLevelForms();
            this.levelMultiView.ActiveViewIndex = 1;
        }

        protected void editLevelButton_Click(object sender, EventArgs e)
        {
            // Switches to the form without clearing it, so the current field values and hidden id
            // are kept.
            this.levelMultiView.ActiveViewIndex = 1;
        }

        protected void cancelLevelFormButton_Click(object sender, EventArgs e)
        {
            restartLevelForms();
            this.levelMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
        }

        /// <summary>
        /// This method validates the fields of the form.
        /// </summary>
        private bool ValidateFields()
        {
            bool isValidated = true;

            // Uses &= instead of && so the validator runs on both text boxes even after the first
            // fails; the result is true only if both pass.
            isValidated &= FormValidator.ValidateTextBox(levelNameTextBox);
            isValidated &= FormValidator.ValidateTextBox(levelPriorityTextBox);

            return isValidated;
        }
    }
}
