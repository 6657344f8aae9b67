/*
 * Manages grade schemas and, for a chosen schema, its grade points, across a MultiView: the first
 * view lists schemas, view 1 edits one schema and lists its points, and view 2 edits one point.
 * gradeSchemaListHiddenField holds the id of the schema being edited. It decides whether a schema
 * save is an update or an insert, and it filters the point search. gradeSchemaPointHiddenTextBox
 * plays the same part for points. Schema and point saves run only when their confirmation hidden
 * field holds POPUP__USER_SELECT_OK. Grid row commands pass the record id as CommandArgument, and
 * every exception in a row command or schema save is rethrown wrapped in RENTEROException.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BRADAVAN.RENTERO.Manager.UI.Classes;
using Exceptions = BRADAVAN.RENTERO.Manager.Exceptions;
using BRADAVAN.RENTERO.Manager;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
	public partial class GradeSchemaTest : System.Web.UI.UserControl
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			// The schema grid is bound only on the first request; paging, saves and deletes rebind
			// it explicitly.
			if (!IsPostBack)
			{
				BindGradeSchemaData();
				gradeSchemaMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
			}
		}

		private void BindGradeSchemaData()
		{
			GradeSchema gradeSchema = new GradeSchema();

			DataSet dsSchemas = GradeSchema.Search(new SearchGradeSchemaParameters());

			gradeSchemaGridView.DataSource = dsSchemas;
			gradeSchemaGridView.DataBind();
		}

		private void BindGradeSchemaPointData()
		{
			GradeSchemaPoint gradeSchemaPoint = new GradeSchemaPoint();

			// Reads the schema id from gradeSchemaListHiddenField. Convert.ToInt32 returns 0 for
			// null but throws FormatException on an empty string, so this must run only after a
			// schema id has been stored there.
			DataSet dsSchemaPoints = GradeSchemaPoint.Search(new SearchGradeSchemaPointParameters()
																 {
																	 GradeSchemaId = Convert.ToInt32(gradeSchemaListHiddenField.Value)
																 });

			gradeSchemaPointGridView.DataSource = dsSchemaPoints;
			gradeSchemaPointGridView.DataBind();

		}

		/// <summary>
		/// not sistemi formundaki değerleri sıfırlayan kod bloğu
		/// </summary>
		private void restartGradeSchemaForms()
		{
			// Clearing gradeSchemaListHiddenField makes the next schema save an insert instead of
			// an update.
			gradeSchemaGridView.SelectedIndex = Constants.GRID_VIEW__UNSELECT_INDEX;
			gradeSchemaListHiddenField.Value = string.Empty;

			gradeSchemaNameTextBox.Text = string.Empty;
			txtPassingGrade.Text = string.Empty;
		}
		private void restartGradeSchemaPointForms()
		{	//not sistemi noktaları sayfasındaki form içeriğini sıfırlar.
			gradeSchemaPointValueTextBox.Text = string.Empty;
			gradeSchemaPointStartPointTextBox.Text = string.Empty;
			gradeSchemaPointEndPointTextBox.Text = string.Empty;
			// This also disables createNewGradeSchemaPointButton; callers that stay on a schema
			// enable it again right after.
			gradeSchemaPointGridView.SelectedIndex = Constants.GRID_VIEW__UNSELECT_INDEX;
			gradeSchemaPointHiddenTextBox.Text = string.Empty;
			createNewGradeSchemaPointButton.Enabled = false;
		}

		protected void gradeSchemaGridView_PageIndexChanging(object sender, GridViewPageEventArgs e)
		{
			// The grid is bound from a DataSet, so a page change needs an explicit rebind to show
			// the new page.
			gradeSchemaGridView.PageIndex = e.NewPageIndex;
			BindGradeSchemaData();
		}

		//not sistemi listesinden edit ve delete için row command kodları
		protected void gradeSchemaGridView_RowCommand(object sender, GridViewCommandEventArgs e)
		{
			// Hides any form warning left over from an earlier save attempt.
			gradeSchemaWarningLabel.Visible = false;

			try
			{
				if (e.CommandName == Constants.ROW_COMMAND_VALUE__EDIT_GRADE_SCHEMA)
				{
					EditGradeSchema(e.CommandArgument);
				}
				else if (e.CommandName == Constants.ROW_COMMAND_VALUE__DELETE_GRADE_SCHEMA)
				{
					DeleteGradeSchema(e.CommandArgument);
				}
			}
			catch (System.Exception exception)
			{
				throw new Exceptions.RENTEROException(exception, this);
			}
		}

		private void EditGradeSchema(object argument)
		{
			// The id is stored in the hidden field before BindGradeSchemaPointData, which reads
			// it. The point form is reset next, which disables the new-point button, so the button
			// is enabled afterwards and view 1 opens.
			int gradeSchemaId = Convert.ToInt32(argument);
			GradeSchema gradeSchema = new GradeSchema();
			gradeSchema.Id = gradeSchemaId;
			gradeSchema.Load();

			gradeSchemaNameTextBox.Text = gradeSchema.Name;
			txtPassingGrade.Text = gradeSchema.PassingGrade.ToString();

			gradeSchemaListHiddenField.Value = gradeSchemaId.ToString();

			BindGradeSchemaPointData();
			restartGradeSchemaPointForms();

			createNewGradeSchemaPointButton.Enabled = true;

			gradeSchemaMultiView.ActiveViewIndex = 1;
		}
		private void DeleteGradeSchema(object argument)
		{
			int id = Convert.ToInt32(argument);
			GradeSchema gradeSchema = new GradeSchema();
			gradeSchema.Id = id;
			// Deletes by id without loading the record. On success the schema form and hidden id
			// are cleared and the grid rebound; on failure only the error message changes.
			bool bReturn = gradeSchema.Delete();

			if (!bReturn)
			{
				gradeSchemaListWarningLabel.Text = Constants.MESSAGE__FEEDBACK_FAIL;
				gradeSchemaListWarningLabel.CssClass = Constants.CSS_CLASS__ERROR;
				gradeSchemaListWarningLabel.Visible = true;
			}
			else
			{
				gradeSchemaListWarningLabel.Text = Constants.MESSAGE__FEEDBACK_DELETE;
				gradeSchemaListWarningLabel.CssClass = Constants.CSS_CLASS__SUCCESS;
				gradeSchemaListWarningLabel.Visible = true;
				restartGradeSchemaForms();
				BindGradeSchemaData();
			}
		}
		//not sistemi için yeni veri giriş butonu
		protected void createNewGradeSchemaButton_Click(object sender, EventArgs e)
		{	//tüm fromları temizler ve açık olan pointer listesini siler.
			restartGradeSchemaForms();
			restartGradeSchemaPointForms();
			// Binding a null source empties the point grid, so points of a previously edited
			// schema do not appear under a new one.
			gradeSchemaPointGridView.DataSource = null;
			gradeSchemaPointGridView.DataBind();
			gradeSchemaMultiView.ActiveViewIndex = 1;
		}
		//nots sistemi save tuşu onay alındıktan sonra kaydet kodları
		protected void saveGradeSchemaButton_Click(object sender, EventArgs e)
		{
			// Any value other than the OK constant leaves the page unchanged.
			if (gradeSchemaHiddenField.Value == Constants.POPUP__USER_SELECT_OK)
			{
				try
				{

					if (!ValidateGradeSchemaFields())
					{
						gradeSchemaWarningLabel.Text = Constants.GRADE_SCHEMA__INSUFFICIENT_VALUE_STRING;
						gradeSchemaWarningLabel.CssClass = Constants.CSS_CLASS__WARNING;
						gradeSchemaWarningLabel.Visible = true;
						return;
					}
					else
					{
						// A stored schema id means edit; an empty one means insert.
						if (!string.IsNullOrEmpty(gradeSchemaListHiddenField.Value))
						{
							EditGradeSchema();
						}
						else
						{
							SaveGradeSchema();
						}
					}

				}
				catch (Exception exception)
				{
					throw new Exceptions.RENTEROException(exception, this);
				}
			}
		}
		private void SaveGradeSchema()
		{
			GradeSchema gradeSchema = new GradeSchema();
			gradeSchema.Name = gradeSchemaNameTextBox.Text;
			// ValidateGradeSchemaFields has already checked this text with float.TryParse under
			// the same culture rules, so a value such as "60" reaches Parse only after passing
			// that check.
			gradeSchema.PassingGrade = float.Parse(txtPassingGrade.Text);
			int i = gradeSchema.Save();
			// A positive result counts as saved; zero or a negative value shows an error and keeps
			// the form open.
			if (i > 0)
			{
				gradeSchemaListWarningLabel.Text = Constants.MESSAGE__FEEDBACK_GRADE_SCHEMA_SAVED;
				gradeSchemaListWarningLabel.CssClass = Constants.CSS_CLASS__SUCCESS;
				gradeSchemaListWarningLabel.Visible = true;
				gradeSchemaWarningLabel.Visible = false;
				restartGradeSchemaForms();
				BindGradeSchemaData();
				gradeSchemaMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
			}
			else
			{
				gradeSchemaWarningLabel.Text = Constants.SAVE_UNSUCCESSFUL_MESSAGE;
				gradeSchemaWarningLabel.CssClass = Constants.CSS_CLASS__ERROR;
				gradeSchemaWarningLabel.Visible = true;
			}
		}
		private void EditGradeSchema()
		{
			// With an empty name nothing is updated and no message is set.
			if (!string.IsNullOrEmpty(gradeSchemaNameTextBox.Text))
			{
				GradeSchema gradeSchema = new GradeSchema();
				gradeSchema.Id = Convert.ToInt32(gradeSchemaListHiddenField.Value);
				gradeSchema.Name = gradeSchemaNameTextBox.Text;
				gradeSchema.PassingGrade = float.Parse(txtPassingGrade.Text);
				bool bReturn = gradeSchema.Update();

				if (!bReturn)
				{
					gradeSchemaWarningLabel.Text = Constants.SAVE_UNSUCCESSFUL_MESSAGE;
					gradeSchemaWarningLabel.CssClass = Constants.CSS_CLASS__ERROR;
					gradeSchemaWarningLabel.Visible = true;
				}
				else
				{
					gradeSchemaListWarningLabel.Text = Constants.MESSAGE__FEEDBACK_GRADE_SCHEMA_SAVED;
					gradeSchemaListWarningLabel.CssClass = Constants.CSS_CLASS__SUCCESS;
					gradeSchemaListWarningLabel.Visible = true;
					gradeSchemaWarningLabel.Visible = false;
					restartGradeSchemaForms();
					BindGradeSchemaData();
					gradeSchemaMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
				}
			}
		}
		//not sistemi noktaları sayfasındaki yeni nokta girişi için
		protected void createNewGradeSchemaPointButton_Click(object sender, EventArgs e)
		{
			gradeSchemaWarningLabel.Text = string.Empty;
			gradeSchemaWarningLabel.Visible = false;

			restartGradeSchemaPointForms();
			// Enabled again because restartGradeSchemaPointForms has just disabled it.
			createNewGradeSchemaPointButton.Enabled = true;

			gradeSchemaMultiView.ActiveViewIndex = 2;
		}
		//not sistemi noktaları sayfasındaki noktalar listesi düzenleme ve silme kodları için
		protected void gradeSchemaPointGridView_RowCommand(object sender, GridViewCommandEventArgs e)
		{
			// Hides the point form warning before a row command runs.
			gradeSchemaPointWarningLabel.Visible = false;

			try
			{
				if (e.CommandName == Constants.ROW_COMMAND_VALUE__EDIT_GRADE_SCHEMA_POINT)
				{
					EditGradeSchemaPoint(e.CommandArgument);
				}
				else if (e.CommandName == Constants.ROW_COMMAND_VALUE__DELETE_GRADE_SCHEMA_POINT)
				{
					DeleteGradeSchemaPoint(e.CommandArgument);
				}
			}
			catch (System.Exception exception)
			{
				throw new Exceptions.RENTEROException(exception, this);
			}
		}
		private void EditGradeSchemaPoint(object argument)
		{
			gradeSchemaPointListWarningLabel.Text = string.Empty;
			gradeSchemaPointListWarningLabel.Visible = false;

			// CommandArgument is converted to the point id; a value that is not an integer throws
			// and is wrapped by the row command handler.
			int gradeSchemaPointId = Convert.ToInt32(argument);
			GradeSchemaPoint gradeSchemaPoint = new GradeSchemaPoint();
			gradeSchemaPoint.Id = gradeSchemaPointId;
			gradeSchemaPoint.Load();

			gradeSchemaPointValueTextBox.Text = gradeSchemaPoint.Value;
			gradeSchemaPointEndPointTextBox.Text = gradeSchemaPoint.EndPoint.ToString();
			gradeSchemaPointStartPointTextBox.Text = gradeSchemaPoint.StartPoint.ToString();
			// Storing the id here makes the next point save an update rather than an insert.
			gradeSchemaPointHiddenTextBox.Text = gradeSchemaPointId.ToString();
			gradeSchemaMultiView.ActiveViewIndex = 2;
		}
		private void DeleteGradeSchemaPoint(object argument)
		{
			int gradeSchemaPointId = Convert.ToInt32(argument);
			GradeSchemaPoint gradeSchemaPoint = new GradeSchemaPoint();
			gradeSchemaPoint.Id = gradeSchemaPointId;

			// Deletes by id only. On success the point grid is rebound, the point form reset and
			// the new-point button enabled again, in that order.
			bool bReturn = gradeSchemaPoint.Delete();

			if (!bReturn)
			{
				gradeSchemaPointListWarningLabel.Text = Constants.MESSAGE__FEEDBACK_FAIL;
				gradeSchemaPointListWarningLabel.CssClass = Constants.CSS_CLASS__ERROR;
				gradeSchemaPointListWarningLabel.Visible = true;
			}
			else
			{
				gradeSchemaPointListWarningLabel.Text = Constants.MESSAGE__FEEDBACK_DELETE;
				gradeSchemaPointListWarningLabel.CssClass = Constants.CSS_CLASS__SUCCESS;
				gradeSchemaPointListWarningLabel.Visible = true;
				BindGradeSchemaPointData();
				restartGradeSchemaPointForms();
				createNewGradeSchemaPointButton.Enabled = true;
			}
		}
		//not sistemi noktaları sayfasındaki nokta listesi page link kodları
		protected void gradeSchemaPointGridView_PageIndexChanging(object sender, GridViewPageEventArgs e)
		{
			gradeSchemaPointGridView.PageIndex = e.NewPageIndex;

			BindGradeSchemaPointData();
		}
		//not sistemi noktaları sayfasındaki nokta listesi düzenleme ve yeni girişlerin onay alındıktan sonra kaydı için
		protected void saveGradeSchemaPointButton_Click(object sender, EventArgs e)
		{
			// Checks run in order: the confirmation value, then non-empty fields, then both bounds
			// parsing as integers. After that, a non-empty gradeSchemaPointHiddenTextBox means
			// update and an empty one means insert. Both branches also require the value text to
			// be non-empty, or nothing happens.
			if (gradeSchemaPointHiddenField.Value == Constants.POPUP__USER_SELECT_OK)
			{

				if (!ValidateGradeSchemaPointFields())
				{
					gradeSchemaPointWarningLabel.Text = Constants.GRADE_SCHEMA_POINT__INSUFFICIENT_VALUE_STRING;
					gradeSchemaPointWarningLabel.CssClass = Constants.CSS_CLASS__WARNING;
					gradeSchemaPointWarningLabel.Visible = true;
				}
				else if (!isRequestedValuesEntered())
				{
					gradeSchemaPointWarningLabel.Text = Constants.GRADE_SCHEMA_POINT__WRONG_INTEGER_VALUES;
					gradeSchemaPointWarningLabel.CssClass = Constants.CSS_CLASS__WARNING;
					gradeSchemaPointWarningLabel.Visible = true;
				}
				else
				{
					GradeSchemaPoint gradeSchemaPoint = new GradeSchemaPoint();
					if (!string.IsNullOrEmpty(gradeSchemaPointHiddenTextBox.Text))
					{
						if (!string.IsNullOrEmpty(gradeSchemaPointValueTextBox.Text))
						{
							gradeSchemaPoint.Id = Convert.ToInt32(gradeSchemaPointHiddenTextBox.Text);
							gradeSchemaPoint.Value = gradeSchemaPointValueTextBox.Text;
							gradeSchemaPoint.StartPoint = Convert.ToInt32(gradeSchemaPointStartPointTextBox.Text);
							gradeSchemaPoint.EndPoint = Convert.ToInt32(gradeSchemaPointEndPointTextBox.Text);
							// The schema id ties the point to the schema currently open in view 1.
							gradeSchemaPoint.GradeSchemaId = Convert.ToInt32(gradeSchemaListHiddenField.Value);

							bool bReturn = gradeSchemaPoint.Update();

							if (!bReturn)
							{
								gradeSchemaPointWarningLabel.Text = Constants.MESSAGE__FEEDBACK_FAIL;
								gradeSchemaPointWarningLabel.CssClass = Constants.CSS_CLASS__ERROR;
								gradeSchemaPointWarningLabel.Visible = true;
							}
							else
							{
								gradeSchemaPointWarningLabel.Text = Constants.MESSAGE__FEEDBACK_GRADE_SCHEMA_POINT_SAVED;
								gradeSchemaPointWarningLabel.CssClass = Constants.CSS_CLASS__SUCCESS;
								gradeSchemaPointWarningLabel.Visible = true;
								BindGradeSchemaPointData();
								restartGradeSchemaPointForms();
								createNewGradeSchemaPointButton.Enabled = true;
								gradeSchemaMultiView.ActiveViewIndex = 1;
							}
						}
					}
					else
					{
						if (!string.IsNullOrEmpty(gradeSchemaPointValueTextBox.Text))
						{
							gradeSchemaPoint.Value = gradeSchemaPointValueTextBox.Text;
							gradeSchemaPoint.StartPoint = Convert.ToInt32(gradeSchemaPointStartPointTextBox.Text);
							gradeSchemaPoint.EndPoint = Convert.ToInt32(gradeSchemaPointEndPointTextBox.Text);
							gradeSchemaPoint.GradeSchemaId = Convert.ToInt32(gradeSchemaListHiddenField.Value);

							// The int from Save is compared with two constants:
							// UNSUCCESSFUL_OPERATION_VALUE and
							// GRADE_SCHEMA_POINT_COURSE_CONSTRAINT_ERROR. Any other value counts
							// as success, so the grid is rebound and view 1 is shown.
							int i = gradeSchemaPoint.Save();

							if (i == Constants.UNSUCCESSFUL_OPERATION_VALUE)
							{
								gradeSchemaPointWarningLabel.Text = Constants.MESSAGE__FEEDBACK_FAIL;
								gradeSchemaPointWarningLabel.CssClass = Constants.CSS_CLASS__ERROR;
								gradeSchemaPointWarningLabel.Visible = true;
							}
							else if (i == Constants.GRADE_SCHEMA_POINT_COURSE_CONSTRAINT_ERROR)
							{
								gradeSchemaPointWarningLabel.Text = Constants.MESSAGE__FEEDBACK_CANNOT_UPDATE_GRADE_SCHEMA_POINT;
								gradeSchemaPointWarningLabel.CssClass = Constants.CSS_CLASS__ERROR;
								gradeSchemaPointWarningLabel.Visible = true;
							}
							else
							{
								gradeSchemaPointListWarningLabel.Text = Constants.MESSAGE__FEEDBACK_GRADE_SCHEMA_POINT_SAVED;
								gradeSchemaPointListWarningLabel.CssClass = Constants.CSS_CLASS__SUCCESS;
								gradeSchemaPointListWarningLabel.Visible = true;
								gradeSchemaPointWarningLabel.Visible = false;
								BindGradeSchemaPointData();
								restartGradeSchemaPointForms();
								createNewGradeSchemaPointButton.Enabled = true;
								gradeSchemaMultiView.ActiveViewIndex = 1;
							}
						}
					}
				}
			}
		}

		private bool isRequestedValuesEntered()
		{
			bool result;
			bool start, end;
			int output;
			// Both bounds must parse as int, and the parsed numbers are thrown away. For example,
			// "10" and "20" give true, while "10" and "2.5" give false.
			start = int.TryParse(gradeSchemaPointStartPointTextBox.Text, out output);
			end = int.TryParse(gradeSchemaPointEndPointTextBox.Text, out output);

			result = start && end;

			return result;
		}

		protected void gradeSchemaMenu_MenuItemClick(object sender, MenuEventArgs e)
		{
			// The menu item's Value is used as the view index, so it must be numeric and within
			// the number of views.
			gradeSchemaMultiView.ActiveViewIndex = Convert.ToInt32(e.Item.Value);
		}
		protected void editGradeSchemaButton_Click(object sender, EventArgs e)
		{
			gradeSchemaMultiView.ActiveViewIndex = 1;
		}
		protected void cancelGradeSchemaFormButton_Click(object sender, EventArgs e)
		{
			// Resetting also clears the stored schema id, so a later save starts as an insert.
			restartGradeSchemaForms();
			gradeSchemaMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
		}
		protected void previousStepGradeSchemaPointButton_Click(object sender, EventArgs e)
		{
			// Returns to the schema list and clears both schema messages.
			gradeSchemaMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
			gradeSchemaListWarningLabel.Text = string.Empty;
			gradeSchemaListWarningLabel.Visible = false;
			gradeSchemaWarningLabel.Text = string.Empty;
			gradeSchemaWarningLabel.Visible = false;
		}

		protected void editGradeSchemaPointButton_Click(object sender, EventArgs e)
		{
			gradeSchemaPointWarningLabel.Text = string.Empty;
			gradeSchemaMultiView.ActiveViewIndex = 2;
		}
		protected void cancelGradeSchemaPointFormButton_Click(object sender, EventArgs e)
		{
			// After the reset the new-point button is enabled again and view 1, the schema form
			// with its point list, is shown.
			restartGradeSchemaPointForms();
			createNewGradeSchemaPointButton.Enabled = true;
			gradeSchemaMultiView.ActiveViewIndex = 1;
			gradeSchemaPointListWarningLabel.Text = string.Empty;
			gradeSchemaPointListWarningLabel.Visible = false;
			gradeSchemaPointWarningLabel.Text = string.Empty;
			gradeSchemaPointWarningLabel.Visible = false;
		}
		private bool ValidateGradeSchemaPointFields()
		{
			bool result = true;
			// Uses &= so all three validators are called even after one fails.
			result &= FormValidator.ValidateTextBox(gradeSchemaPointValueTextBox);
			result &= FormValidator.ValidateTextBox(gradeSchemaPointStartPointTextBox);
			result &= FormValidator.ValidateTextBox(gradeSchemaPointEndPointTextBox);

			return result;
		}

		private bool ValidateGradeSchemaFields()
		{
			bool result = true;
			result &= FormValidator.ValidateTextBox(gradeSchemaNameTextBox);
			float passingGrade;
			// The && means TryParse runs only when the text box passes ValidateTextBox. For
			// example, "60" passes and "sixty" fails.
			result &= FormValidator.ValidateTextBox(txtPassingGrade) && float.TryParse(txtPassingGrade.Text, out passingGrade);

			return result;
		}
	}
}
