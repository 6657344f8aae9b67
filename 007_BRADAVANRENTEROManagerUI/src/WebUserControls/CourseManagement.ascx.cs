/*
 * Lets a user pick an organization, see its courses, and create, edit or delete a course in a
 * two-view MultiView: view index 1 holds the course form, and handlers return to
 * MULTI_VIEW__FIRST_VIEW_INDEX after saving, deleting or cancelling. Hidden fields carry the
 * organization id and course id across postbacks, and the Course property builds a Course from
 * those fields and the form inputs on first read. Dropdowns are bound only on the first request,
 * while the tree and list event subscriptions and the label texts are set on every load. Saving
 * picks Update or Save by whether the course id is above zero.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using System.Data.SqlClient;
using BRADAVAN.RENTERO.Manager.UI.Events;
using Exceptions = BRADAVAN.RENTERO.Manager.Exceptions;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
	public partial class CourseManagement : System.Web.UI.UserControl
	{
		/// <summary>
		/// Event subscriptions do not survive between requests, so the tree and list handlers are
		/// attached on every load, postbacks included; without them the selection handlers would
		/// not run. The dropdowns are bound and the list put into edit mode only on the first
		/// request.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
			if (!IsPostBack)
			{
				FillGradeSchema();
				FillLevels();
				CourseList1.CourseListType = ECourseList.EditCourse;
				courseMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
			}

			OrganizationTree1.SelectedOrganizationChanged += new OrganizationSelectedEventHandler(OrganizationTree1_SelectedOrganizationChanged);
			CourseList1.CourseSelected += new CourseSelectedEventHandler(CourseList1_CourseSelected);
			// Page_Load runs before button and list handlers, so this hides lblMessage and
			// lblFormWarning at the start of each request; a handler must show them again for a
			// message to appear.
			SetConstants();
		}

		/// <summary>
		/// Backing field for Course. It starts null in each request, so the getter rebuilds the
		/// course from the posted form.
		/// </summary>
		private Course m_course;
		public Course Course
		{
			get
			{
				if (m_course == null)
				{
					// Only the first read in a request builds the course from the form; later
					// reads return the same object, so form changes made after that first read are
					// not seen.
					m_course = FillCourseByForm(m_course);
				}
				return m_course;
			}
			set
			{
				m_course = value;
				// Assigning a course also pushes its values into the form fields and hidden course
				// id.
				FillFormByCourse(value);
			}
		}

		/// <summary>
		/// Creates a course if none is passed, then copies the form into it. Id is set only when
		/// hdnCourseId is non-empty. The int.Parse calls throw FormatException when a dropdown or
		/// hdnOrganizationId holds a non-numeric value, for example an empty hidden field before
		/// any organization was chosen.
		/// </summary>
		private Course FillCourseByForm(Course course)
		{
			if (course == null)
			{
				course = new Course();
			}

			if (hdnCourseId.Value != string.Empty)
			{
				course.Id = int.Parse(hdnCourseId.Value);
			}

			course.GradeSchemaId = int.Parse(ddlGradeSchema.SelectedValue);
			course.LevelId = int.Parse(ddlLevel.SelectedValue);
			course.Name = txtCourseName.Text;
			course.Information = txtInformation.Text;
			course.OrganizationId = int.Parse(hdnOrganizationId.Value);

			return course;
		}

		/// <summary>
		/// Loads the organization only to show its name. Level and grade schema are loaded, and
		/// their dropdowns changed, only when the id is above zero; with ids of 0 the dropdowns
		/// keep their current selection.
		/// </summary>
		private void FillFormByCourse(Course course)
		{
			Organization organization = new Organization();
			organization.Id = course.OrganizationId;
			organization.Load();

			Level level = new Level();
			if (course.LevelId > 0)
			{
				level.Id = course.LevelId;
				level.Load();
			}

			GradeSchema gradeSchema = new GradeSchema();
			if (course.GradeSchemaId > 0)
			{
				gradeSchema.Id = course.GradeSchemaId;
				gradeSchema.Load();
			}

			// Writes the id even for a new course, so hdnCourseId is non-empty afterwards and
			// FillCourseByForm will parse it on the next postback.
			hdnCourseId.Value = course.Id.ToString();
			txtCourseName.Text = course.Name;
			txtInformation.Text = course.Information;
			txtOrganizationName.Text = organization.Name;

			// Grade Schema
			if (gradeSchema.Id > 0)
			{
				ddlGradeSchema.SelectedValue = gradeSchema.Id.ToString();
			}

			//Level
			if (course.LevelId > 0)
			{
				ddlLevel.SelectedValue = level.Id.ToString();
			}

		}

		/// <summary>
		/// Dersler listesinden seçilen ders için işlem yapar
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void CourseList1_CourseSelected(object sender, CourseEventArgs e)
		{
			ShowHideResultMessage(false, false);

			// Edit fills the form and opens view 1. Delete runs immediately on the list's course
			// and, on success, reloads the organization from hdnOrganizationId so the list is
			// rebound.
			if (e.CourseEventType == ECourseEventType.EditSelected)
			{
				this.Course = e.Course;
				lblMessage.Visible = false;
				lblFormWarning.Visible = false;
				courseMultiView.ActiveViewIndex = 1;
			}
			else if (e.CourseEventType == ECourseEventType.DeleteSelected)
			{
				bool bReturn = false;
				bReturn = e.Course.Delete();

				if (bReturn)
				{
					lblMessage.Visible = true;
					lblMessage.CssClass = Constants.CSS_CLASS__SUCCESS;
					lblMessage.Text = Constants.MESSAGE__FEEDBACK_DELETE;
					Organization organization = new Organization();
					// Convert.ToInt32 throws FormatException if the hidden field is empty or
					// non-numeric.
					organization.Id = Convert.ToInt32(hdnOrganizationId.Value);
					organization.Load();
					CourseList1.Organization = organization;
				}
				else
				{
					lblMessage.Visible = true;
					lblMessage.CssClass = Constants.CSS_CLASS__ERROR;
					lblMessage.Text = Constants.MESSAGE__FEEDBACK_FAIL;
				}

				courseMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
			}
		}

		/// <summary>
		/// Organization Tree'den Organizasyon seçildiğince bu eventin olayı tetiklenir.`
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void OrganizationTree1_SelectedOrganizationChanged(object sender, OrganizationEventArgs e)
		{
			// Storing the id here lets later postbacks, such as new, save and list refresh,
			// rebuild the organization from it.
			hdnOrganizationId.Value = e.Organization.Id.ToString();
			CourseList1.Organization = e.Organization;
			ShowHideResultMessage(false, false);
			btnNew.Enabled = true;
		}

		protected void btnNew_Click(object sender, EventArgs e)
		{
			// Order matters: ClearFields empties the course id and dropdown choices first, then
			// FillFormByCourse writes the organization name and the new course's id. The list is
			// refreshed before view 1 opens.
			Course newCourse = new Course();
			newCourse.OrganizationId = Int32.Parse(hdnOrganizationId.Value);
			ClearFields();
			RefreshCourseList();
			FillFormByCourse(newCourse);
			courseMultiView.ActiveViewIndex = 1;
		}

		protected void btnSave_Click(object sender, EventArgs e)
		{
			// A validation failure shows a warning and stays on the form without saving.
			if (!ValidateFields())
			{
				lblFormWarning.Text = Constants.COURSE__INSUFFICIENT_VALUE_STRING;
				lblFormWarning.CssClass = Constants.CSS_CLASS__WARNING;
				lblFormWarning.Visible = true;
				return;
			}

			bool bReturn = false;
			try
			{
				bReturn = SaveCourse();
			}
			catch (Exception exception)
			{
				// Any exception from saving is rethrown wrapped with this control.
				throw new Exceptions.RENTEROException(exception, this);
			}
			// On success the form is cleared, the list reloaded and a success message shown before
			// the list view returns; on a false result the form stays open with an error.
			if (bReturn)
			{
				ClearFields();
				RefreshCourseList();
				ShowHideResultMessage(true, true);
			}
			else
			{
				lblFormWarning.Text = Constants.SAVE_UNSUCCESSFUL_MESSAGE;
				lblFormWarning.CssClass = Constants.CSS_CLASS__ERROR;
				lblFormWarning.Visible = true;
				return;
			}

			courseMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
		}

		protected void btnDelete_Click(object sender, EventArgs e)
		{
			try
			{
				DeleteCourse();
			}
			catch (Exception exception)
			{
				throw new Exceptions.RENTEROException(exception, this);
			}
		}

		private void DeleteCourse()
		{
			// Deletion proceeds only when hdnCourseDelete holds POPUP__USER_SELECT_OK; any other
			// value leaves the page unchanged.
			if (hdnCourseDelete.Value == Constants.POPUP__USER_SELECT_OK)
			{
				bool bReturn = false;
				// this.Course is built from the form here, so the deleted record is the one whose
				// id is in hdnCourseId.
				bReturn = this.Course.Delete();

				if (bReturn)
				{
					lblMessage.Visible = true;
					lblMessage.CssClass = Constants.CSS_CLASS__SUCCESS;
					lblMessage.Text = Constants.MESSAGE__FEEDBACK_DELETE;
					Organization organization = new Organization();
					organization.Id = Convert.ToInt32(hdnOrganizationId.Value);
					organization.Load();
					CourseList1.Organization = organization;
				}
				else
				{
					lblMessage.Visible = true;
					lblMessage.CssClass = Constants.CSS_CLASS__ERROR;
					lblMessage.Text = Constants.MESSAGE__FEEDBACK_FAIL;
				}

				courseMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
			}
		}

		protected void btnCancel_Click(object sender, EventArgs e)
		{
			courseMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
		}

		/// <summary>
		/// Course nesnesini kaydeder
		/// </summary>
		/// <returns></returns>
		private bool SaveCourse()
		{
			// An id above zero means an existing record and Update's bool is used. Otherwise
			// Save's int counts as success when above zero. Example: Id 0 and Save returns 12
			// gives true; Save returns 0 gives false.
			bool bSuccess = false;
			int iSuccess = 0;
			if (this.Course.Id > 0)
			{
				bSuccess = this.Course.Update();
			}
			else
			{
				iSuccess = this.Course.Save();
			}
			return bSuccess || iSuccess > 0;
		}

		/// <summary>
		/// Formları temizler
		/// </summary>
		private void ClearFields()
		{
			// Grade Schema
			if (ddlGradeSchema.Items.Count > 0)
			{
				// Guarded so an empty dropdown is left untouched.
				ddlGradeSchema.SelectedIndex = 0;
			}

			//Level
			if (ddlLevel.Items.Count > 0)
			{
				ddlLevel.SelectedIndex = 0;
			}

			// Only the name and course id are cleared; txtInformation and txtOrganizationName keep
			// their text.
			txtCourseName.Text = string.Empty;
			hdnCourseId.Value = string.Empty;
		}

		private void SetConstants()
		{
			lblName.Text = Constants.TEXT__COURSE_NAME;
			lblOrganizationName.Text = Constants.TEXT__ORGANIZATION_NAME;
			lblLevel.Text = Constants.TEXT__COURSE_LEVEL;
			lblGradeSchema.Text = Constants.TEXT__COURSE_GRADE_SCHEMA;
			lblDescription.Text = Constants.TEXT__COURSE_INFORMATION;
			btnSave.Text = Constants.BUTTON_TEXT__SAVE;
			btnNew.Text = Constants.BUTTON_TEXT__CREATE;
			btnCancel.Text = Constants.BUTTON_TEXT__BACK;

			lblMessage.Visible = false;
			lblFormWarning.Visible = false;
		}

		/// <summary>
		/// courses form'u doğrulama işlemi yapar.
		/// </summary>
		/// <returns></returns>
		private bool ValidateFields()
		{
			// Uses &= rather than && so all four validators are called even after an earlier one
			// returns false.
			bool b = true;
			b &= Classes.FormValidator.ValidateTextBox(txtCourseName);
			b &= Classes.FormValidator.ValidateTextBox(txtOrganizationName);
			b &= Classes.FormValidator.ValidateDropdownList(ddlGradeSchema);
			b &= Classes.FormValidator.ValidateDropdownList(ddlLevel);
			return b;
		}

		/// <summary>
		/// Comboboxa Levels listesi ekler
		/// </summary>
		private void FillLevels()
		{
			DataSet ds = new DataSet();
			// An empty name is passed as the search filter. The bound Id column becomes each
			// item's value, which FillCourseByForm reads back with int.Parse.
			ds = Level.Search(new SearchLevelParameters() { Name = "" });
			ddlLevel.DataSource = ds;
			ddlLevel.DataTextField = "Name";
			ddlLevel.DataValueField = "Id";
			ddlLevel.DataBind();
		}

		/// <summary>
		/// Courses Grade Schema dropdownını doldurur.
		/// </summary>
		private void FillGradeSchema()
		{
			DataSet ds = new DataSet();
			ds = GradeSchema.Search(new SearchGradeSchemaParameters() { Name = "" });
			ddlGradeSchema.DataSource = ds;
			ddlGradeSchema.DataTextField = "Name";
			ddlGradeSchema.DataValueField = "Id";
			ddlGradeSchema.DataBind();
		}

		/// <summary>
		/// Ders listesini Yeniler
		/// </summary>
		private void RefreshCourseList()
		{
			try
			{
				// Rebuilds the organization from hdnOrganizationId; Int32.Parse throws on an empty
				// field, and the exception is wrapped below.
				var organization = new Organization
					 {
						 Id = Int32.Parse(hdnOrganizationId.Value)
					 };
				organization.Load();

				// The list's fields are cleared before the organization is assigned.
				CourseList1.ClearFields();
				CourseList1.Organization = organization;
			}
			catch (Exception exception)
			{
				throw new Exceptions.RENTEROException(exception, this);
			}

		}

		/// <summary>
		/// Başarılı veya Başarısız olduğuna göre mesajı gösterir ya da gizler.
		/// </summary>
		/// <param name="success"></param>
		private void ShowHideResultMessage(bool success, bool show)
		{
			// When show is false the label is hidden whatever success is; when show is true,
			// success chooses between the save-success text and style and the failure text and
			// style.
			if (!show)
			{
				lblMessage.Visible = false;
			}
			else
			{
				if (success)
				{
					lblMessage.Text = Constants.SAVE_SUCCESSFUL_MESSAGE;
					lblMessage.CssClass = Constants.CSS_CLASS__SUCCESS;
				}
				else
				{
					lblMessage.Text = Constants.SAVE_UNSUCCESSFUL_MESSAGE;
					lblMessage.CssClass = Constants.CSS_CLASS__ERROR;
				}
				lblMessage.Visible = true;
			}

		}


	}
}
