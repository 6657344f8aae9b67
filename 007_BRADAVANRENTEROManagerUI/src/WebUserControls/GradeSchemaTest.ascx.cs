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
			if (!IsPostBack)
			{
				BindGradeSchemaData();
				gradeSchemaMultiView.ActiveViewIndex = 0;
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
			gradeSchemaGridView.SelectedIndex = -1;
			gradeSchemaListHiddenField.Value = string.Empty;

			gradeSchemaNameTextBox.Text = string.Empty;
			txtPassingGrade.Text = string.Empty;
		}
		private void restartGradeSchemaPointForms()
		{	//not sistemi noktaları sayfasındaki form içeriğini sıfırlar.
			gradeSchemaPointValueTextBox.Text = string.Empty;
			gradeSchemaPointStartPointTextBox.Text = string.Empty;
			gradeSchemaPointEndPointTextBox.Text = string.Empty;
			gradeSchemaPointGridView.SelectedIndex = -1;
			gradeSchemaPointHiddenTextBox.Text = string.Empty;
			createNewGradeSchemaPointButton.Enabled = false;
		}

		protected void gradeSchemaGridView_PageIndexChanging(object sender, GridViewPageEventArgs e)
		{
			gradeSchemaGridView.PageIndex = e.NewPageIndex;
			BindGradeSchemaData();
		}

		//not sistemi listesinden edit ve delete için row command kodları
		protected void gradeSchemaGridView_RowCommand(object sender, GridViewCommandEventArgs e)
		{
			gradeSchemaWarningLabel.Visible = false;

			try
			{
				if (e.CommandName == "editGradeSchema")
				{
					EditGradeSchema(e.CommandArgument);
				}
				else if (e.CommandName == "deleteGradeSchema")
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
			bool bReturn = gradeSchema.Delete();

			if (!bReturn)
			{
				gradeSchemaListWarningLabel.Text = "İşleminiz Yapılamadı.";
				gradeSchemaListWarningLabel.CssClass = "red";
				gradeSchemaListWarningLabel.Visible = true;
			}
			else
			{
				gradeSchemaListWarningLabel.Text = "Kayıt Silindi.";
				gradeSchemaListWarningLabel.CssClass = "green";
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
			gradeSchemaPointGridView.DataSource = null;
			gradeSchemaPointGridView.DataBind();
			gradeSchemaMultiView.ActiveViewIndex = 1;
		}
		//nots sistemi save tuşu onay alındıktan sonra kaydet kodları
		protected void saveGradeSchemaButton_Click(object sender, EventArgs e)
		{
			if (gradeSchemaHiddenField.Value == "OK")
			{
				try
				{

					if (!ValidateGradeSchemaFields())
					{
						gradeSchemaWarningLabel.Text = "Yetersiz bilgi girdiniz. Lütfen zorunlu olan bütün alanları giriniz.";
						gradeSchemaWarningLabel.CssClass = "yellow";
						gradeSchemaWarningLabel.Visible = true;
						return;
					}
					else
					{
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
			gradeSchema.PassingGrade = float.Parse(txtPassingGrade.Text);
			int i = gradeSchema.Save();
			if (i > 0)
			{
				gradeSchemaListWarningLabel.Text = "Not sistemi kaydedildi";
				gradeSchemaListWarningLabel.CssClass = "green";
				gradeSchemaListWarningLabel.Visible = true;
				gradeSchemaWarningLabel.Visible = false;
				restartGradeSchemaForms();
				BindGradeSchemaData();
				gradeSchemaMultiView.ActiveViewIndex = 0;
			}
			else
			{
				gradeSchemaWarningLabel.Text = "Kayıt başarısız";
				gradeSchemaWarningLabel.CssClass = "red";
				gradeSchemaWarningLabel.Visible = true;
			}
		}
		private void EditGradeSchema()
		{
			if (!string.IsNullOrEmpty(gradeSchemaNameTextBox.Text))
			{
				GradeSchema gradeSchema = new GradeSchema();
				gradeSchema.Id = Convert.ToInt32(gradeSchemaListHiddenField.Value);
				gradeSchema.Name = gradeSchemaNameTextBox.Text;
				gradeSchema.PassingGrade = float.Parse(txtPassingGrade.Text);
				bool bReturn = gradeSchema.Update();

				if (!bReturn)
				{
					gradeSchemaWarningLabel.Text = "Kayıt başarısız";
					gradeSchemaWarningLabel.CssClass = "red";
					gradeSchemaWarningLabel.Visible = true;
				}
				else
				{
					gradeSchemaListWarningLabel.Text = "Not sistemi kaydedildi";
					gradeSchemaListWarningLabel.CssClass = "green";
					gradeSchemaListWarningLabel.Visible = true;
					gradeSchemaWarningLabel.Visible = false;
					restartGradeSchemaForms();
					BindGradeSchemaData();
					gradeSchemaMultiView.ActiveViewIndex = 0;
				}
			}
		}
		//not sistemi noktaları sayfasındaki yeni nokta girişi için
		protected void createNewGradeSchemaPointButton_Click(object sender, EventArgs e)
		{
			gradeSchemaWarningLabel.Text = string.Empty;
			gradeSchemaWarningLabel.Visible = false;

			restartGradeSchemaPointForms();
			createNewGradeSchemaPointButton.Enabled = true;

			gradeSchemaMultiView.ActiveViewIndex = 2;
		}
		//not sistemi noktaları sayfasındaki noktalar listesi düzenleme ve silme kodları için
		protected void gradeSchemaPointGridView_RowCommand(object sender, GridViewCommandEventArgs e)
		{
			gradeSchemaPointWarningLabel.Visible = false;

			try
			{
				if (e.CommandName == "editGradeSchemaPoint")
				{
					EditGradeSchemaPoint(e.CommandArgument);
				}
				else if (e.CommandName == "deleteGradeSchemaPoint")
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

			int gradeSchemaPointId = Convert.ToInt32(argument);
			GradeSchemaPoint gradeSchemaPoint = new GradeSchemaPoint();
			gradeSchemaPoint.Id = gradeSchemaPointId;
			gradeSchemaPoint.Load();

			gradeSchemaPointValueTextBox.Text = gradeSchemaPoint.Value;
			gradeSchemaPointEndPointTextBox.Text = gradeSchemaPoint.EndPoint.ToString();
			gradeSchemaPointStartPointTextBox.Text = gradeSchemaPoint.StartPoint.ToString();
			gradeSchemaPointHiddenTextBox.Text = gradeSchemaPointId.ToString();
			gradeSchemaMultiView.ActiveViewIndex = 2;
		}
		private void DeleteGradeSchemaPoint(object argument)
		{
			int gradeSchemaPointId = Convert.ToInt32(argument);
			GradeSchemaPoint gradeSchemaPoint = new GradeSchemaPoint();
			gradeSchemaPoint.Id = gradeSchemaPointId;

			bool bReturn = gradeSchemaPoint.Delete();

			if (!bReturn)
			{
				gradeSchemaPointListWarningLabel.Text = "İşleminiz Yapılamadı.";
				gradeSchemaPointListWarningLabel.CssClass = "red";
				gradeSchemaPointListWarningLabel.Visible = true;
			}
			else
			{
				gradeSchemaPointListWarningLabel.Text = "Kayıt Silindi.";
				gradeSchemaPointListWarningLabel.CssClass = "green";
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
			if (gradeSchemaPointHiddenField.Value == "OK")
			{

				if (!ValidateGradeSchemaPointFields())
				{
					gradeSchemaPointWarningLabel.Text = "Yetersiz bilgi girdiniz. Lütfen zorunlu olan bütün alanları giriniz.";
					gradeSchemaPointWarningLabel.CssClass = "yellow";
					gradeSchemaPointWarningLabel.Visible = true;
				}
				else if (!isRequestedValuesEntered())
				{
					gradeSchemaPointWarningLabel.Text = "Başlangıç ve bitiş değerlerine bir tamsayı giriniz";
					gradeSchemaPointWarningLabel.CssClass = "yellow";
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
							gradeSchemaPoint.GradeSchemaId = Convert.ToInt32(gradeSchemaListHiddenField.Value);

							bool bReturn = gradeSchemaPoint.Update();

							if (!bReturn)
							{
								gradeSchemaPointWarningLabel.Text = "İşleminiz Yapılamadı.";
								gradeSchemaPointWarningLabel.CssClass = "red";
								gradeSchemaPointWarningLabel.Visible = true;
							}
							else
							{
								gradeSchemaPointWarningLabel.Text = "Not sistemi için yeni bir kayıt eklendi";
								gradeSchemaPointWarningLabel.CssClass = "green";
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

							int i = gradeSchemaPoint.Save();

							if (i == -1)
							{
								gradeSchemaPointWarningLabel.Text = "İşleminiz Yapılamadı.";
								gradeSchemaPointWarningLabel.CssClass = "red";
								gradeSchemaPointWarningLabel.Visible = true;
							}
							else if (i == -2)
							{
								gradeSchemaPointWarningLabel.Text = "Şema, bir veya birden çok ders için kullanıldığından değiştirilememektedir.";
								gradeSchemaPointWarningLabel.CssClass = "red";
								gradeSchemaPointWarningLabel.Visible = true;
							}
							else
							{
								gradeSchemaPointListWarningLabel.Text = "Not sistemi için yeni bir kayıt eklendi";
								gradeSchemaPointListWarningLabel.CssClass = "green";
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
			start = int.TryParse(gradeSchemaPointStartPointTextBox.Text, out output);
			end = int.TryParse(gradeSchemaPointEndPointTextBox.Text, out output);

			result = start && end;

			return result;
		}

		protected void gradeSchemaMenu_MenuItemClick(object sender, MenuEventArgs e)
		{
			gradeSchemaMultiView.ActiveViewIndex = Convert.ToInt32(e.Item.Value);
		}
		protected void editGradeSchemaButton_Click(object sender, EventArgs e)
		{
			gradeSchemaMultiView.ActiveViewIndex = 1;
		}
		protected void cancelGradeSchemaFormButton_Click(object sender, EventArgs e)
		{
			restartGradeSchemaForms();
			gradeSchemaMultiView.ActiveViewIndex = 0;
		}
		protected void previousStepGradeSchemaPointButton_Click(object sender, EventArgs e)
		{
			gradeSchemaMultiView.ActiveViewIndex = 0;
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
			result &= FormValidator.ValidateTextBox(txtPassingGrade) && float.TryParse(txtPassingGrade.Text, out passingGrade);

			return result;
		}
	}
}
