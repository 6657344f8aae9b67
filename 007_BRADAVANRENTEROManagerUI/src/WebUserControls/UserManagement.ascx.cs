using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BRADAVAN.RENTERO.Manager.UI.Events;
using BRADAVAN.RENTERO.Manager.UI.Classes;
using BRADAVAN.RENTERO.Manager.DAL;
using BRADAVAN.RENTERO.Manager.Exceptions;
using System.Data;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public class UserManagement : System.Web.UI.UserControl
    {
        #region Fields & Properties

        protected Label lblUserWarning;
        protected Label lblName;
        protected TextBox txtName;
        protected Label lblLastname;
        protected TextBox txtLastname;
        protected Label lblUsername;
        protected TextBox txtUsername;
        protected Label lblEMail;
        protected TextBox txtEmail;
        protected Label lblAddress;
        protected TextBox txtAddress;
        protected Label lblPhoneNo;
        protected TextBox txtPhone;
        protected Label lblOrganization;
        protected TextBox txtOrganizationName;
        protected PopupControl ucPopupControl;
        protected CheckBoxList chklist;
        protected Panel pnlLevel;
        protected Label lblStudentLevel;
        protected DropDownList ddlLevels;
        protected Label lblMessage;
        protected Button btnSave;
        protected Button btnFindUser;
        protected Button btnClear;
        protected Button btnDelete;
        protected HiddenField hdnOrganizationId;
        protected HiddenField hdnPersonId;
        protected HiddenField hdnUserSelection;

        public event SearchEventHandler SearchCompleted;
        public event PersonSavedEventHandler PersonSaved;
        public int PersonId
        {
            set
            {
                hdnPersonId.Value = value.ToString();
                Person person = new Person();
                person.Id = value;
                person.Load();
                FillForm(person);

                List<EPerson> personRoleList = Person.GetRoles(value);
                FillRoleRelatedFields(value, personRoleList); 
            }
        }
        #endregion

        #region Sayfa Olayları

        protected void Page_Load(object sender, EventArgs e)
        {
            SetConstants();

            if (!IsPostBack)
            {
                FillLevels();
            }

            chklist.PreRender += new EventHandler(chklist_PreRender);

        }

        private void SetConstants()
        {
            this.lblAddress.Text = "Adres";
            this.lblEMail.Text = "E-Posta";
            this.lblLastname.Text = "Soyad";
            this.lblName.Text = "Ad";
            this.lblOrganization.Text = "Birim";
            this.lblUsername.Text = "Kullanıcı Adı";
            this.lblPhoneNo.Text = "Telefon";
            this.lblStudentLevel.Text = "Öğrenci Seviyesi";
            this.lblUserWarning.Visible = false;
            this.lblUserWarning.Text = string.Empty;
            this.btnSave.Text = "Kaydet";
            this.btnFindUser.Text = "Ara";
            this.btnClear.Text = "Yeni";
            this.btnDelete.Text = "Sil";

            chklist.Items[0].Text = "İdareci";
            chklist.Items[1].Text = "Öğretmen";
            chklist.Items[2].Text = "Öğrenci";
        }
        #endregion

        #region Metodlar

        private void ClearFields()
        {
            this.hdnPersonId.Value = string.Empty;
            this.hdnOrganizationId.Value = string.Empty;
            this.txtAddress.Text = string.Empty;
            this.txtEmail.Text = string.Empty;
            this.txtLastname.Text = string.Empty;
            this.txtName.Text = string.Empty;
            this.txtPhone.Text = string.Empty;
            this.txtUsername.Text = string.Empty;
            this.txtOrganizationName.Text = string.Empty;
            this.txtUsername.Enabled = true;
            for (int i = 0; i < chklist.Items.Count; i++)
            {
                chklist.Items[i].Selected = false;
            }
        }

        void chklist_PreRender(object sender, EventArgs e)
        {
            RegisterShowHideLevelScript();
        }

        /// <summary>
        /// Seçilen rol doğrultusunda; öğrenci seviyesi alanının açma ya da kapamak için gerekli script i oluşturan metod.
        /// </summary>
        private void RegisterShowHideLevelScript()
        {
            if (chklist.Items[2].Selected)
            {
                if (!this.Page.ClientScript.IsStartupScriptRegistered("ShowLevel"))
                {
                    this.Page.ClientScript.RegisterStartupScript(typeof(Page), "ShowLevel",
                   "<script>document.getElementById('studentLevel').style.display = 'block';</script>");
                }
            }
            else
            {
                if (!this.Page.ClientScript.IsStartupScriptRegistered("HideLevel"))
                {
                    this.Page.ClientScript.RegisterStartupScript(typeof(Page), "HideLevel",
                       "<script>document.getElementById('studentLevel').style.display = 'none'; </script>");
                }
            }
        }

        private void FillForm(Person person)
        {
            txtUsername.Enabled = false;
            txtAddress.Text = person.Address;
            txtEmail.Text = person.Email;
            txtLastname.Text = person.LastName;
            txtName.Text = person.Name;
            txtPhone.Text = person.PhoneNo;
            txtUsername.Text = person.UserName;
            FillOrganizationName(person.OrganizationId);

            //Display delete button only if logged in user is not selected person.
            Person sessionPerson = SharepointHelper.GetCurrentPerson();
            int sessionPersonId = 0;
            if (sessionPerson != null)
            {
                sessionPersonId = sessionPerson.Id;
            }
            btnDelete.Visible =  (sessionPersonId != person.Id && sessionPersonId != 0);    
        }
        private void FillRoleRelatedFields(int personId, List<EPerson> roleList)
        {
            #region Fill Level Dropdown
            if (roleList.Contains(EPerson.Student))
            {
                chklist.Items[2].Selected = true;
                Student student = new Student();
                student.Id = personId;
                student.Load();
                if (student.LevelId > 0)
                {
                    ddlLevels.SelectedValue = student.LevelId.ToString();
                }
            }
            else
            {
                chklist.Items[2].Selected = false;               
            }
            #endregion

            chklist.Items[1].Selected = roleList.Contains(EPerson.Instructor) ? true : false;
            chklist.Items[0].Selected = roleList.Contains(EPerson.Director) ? true : false;

        }

        private void FillOrganizationName(int organizationId)
        {
            hdnOrganizationId.Value = organizationId.ToString();
            Organization organization = new Organization();
            organization.Id = organizationId;
            organization.Load();
            txtOrganizationName.Text = organization.Name;
        }

        private void FillPerson(object person)
        {
            Person _person = (Person)person;
            int personId;
            if (int.TryParse(hdnPersonId.Value, out personId))
            {
                _person.Id = personId;
            }

            _person.UserName = txtUsername.Text;
            _person.Name = txtName.Text;
            _person.LastName = txtLastname.Text;
            _person.Email = txtEmail.Text;
            _person.OrganizationId = int.Parse(hdnOrganizationId.Value);
            _person.Address = txtAddress.Text;
            _person.PhoneNo = txtPhone.Text;

            //Kullanici adindan ses adresi ve guvenlik id sini al.
            AD.Manager.ADManager AD = new AD.Manager.ADManager();
            string usersipAddress = string.Empty;
            usersipAddress = AD.getUserSipAddress(_person.UserName);
            _person.SipAddress = usersipAddress;

            string userSecurityId = string.Empty;
            userSecurityId = AD.getSecurityIDOfUser(_person.UserName);
            _person.SecurityId = userSecurityId;
        }

        private int Save(ref int personId)
        {
            bool sufficientData = false;
            //check whether user enters sufficient data
            sufficientData = doesUserSetsSufficientData();
            if (!sufficientData)
                return -3;

            bool isEmailValid = false;
            isEmailValid = PersonRoleManager.isEmailValid(txtEmail.Text);

            if (!isEmailValid)
                return -4;
                           

            if (CheckDublicateUsername(txtUsername.Text) == -1)
                return -1;

            if (CheckDublicateEmail(txtEmail.Text, true) == -2)
                return -2;

            bool isDirector; bool isInstructor; bool isStudent;
            PersonRoleGroup personGroup = new PersonRoleGroup();
            Person lastPerson = null;

            isDirector = this.chklist.Items[0].Selected;
            isInstructor = this.chklist.Items[1].Selected;
            isStudent = this.chklist.Items[2].Selected;

            if (isDirector)
            {
                personGroup.Director = new Director();
                FillPerson(personGroup.Director);
                lastPerson = personGroup.Director;
            }

            if (isInstructor)
            {
                if (lastPerson == null)
                {
                    personGroup.Instructor = new Instructor();
                    FillPerson(personGroup.Instructor);
                    lastPerson = personGroup.Instructor;
                }
                else
                {
                    personGroup.Instructor = new Instructor();                  
                    personGroup.Instructor.Id = lastPerson.Id;
                }
            }

            if (isStudent)
            {
                if (lastPerson == null)
                {
                    personGroup.Student = new Student();
                    FillPerson(personGroup.Student);
                    lastPerson = personGroup.Student;
                }
                else
                {
                    personGroup.Student = new Student();
                    personGroup.Student.Id = lastPerson.Id;
                }
                personGroup.Student.LevelId = Convert.ToInt32(this.ddlLevels.SelectedValue);
            }
            bool saved = personGroup.Save();
            personId = lastPerson.Id;
            return saved ? 1 : 0;
        }

        private bool doesUserSetsSufficientData()
        {
            if(!string.IsNullOrEmpty(txtName.Text))
                if (!string.IsNullOrEmpty(txtLastname.Text))
                    if (!string.IsNullOrEmpty(txtUsername.Text))
                        if (!string.IsNullOrEmpty(txtEmail.Text))
                            if (!string.IsNullOrEmpty(hdnOrganizationId.Value.ToString()))
                                if (chklist.Items[0].Selected || chklist.Items[1].Selected || chklist.Items[2].Selected)
                                {
                                    return true;
                                }
            return false;
        }
        /// <summary>
        /// Seviye dropdown empty değeri eklenmiş olarak doldurma metodu.
        /// </summary>
        private void FillLevels()
        {
            DataSet dsLevels = Level.Search(new SearchLevelParameters { Name = string.Empty, Priority = 0 });
            ddlLevels.DataSource = dsLevels;
            ddlLevels.DataValueField = "Id";
            ddlLevels.DataTextField = "Name";
            ddlLevels.DataBind();
            ListItem li = new ListItem(" ", "0");
            ddlLevels.Items.Insert(0, li);
            ddlLevels.SelectedIndex = 0;
        }
        /// <summary>
        /// Kaydetme işleminin sonucunu gösteren ya da gizleyen metod.
        /// </summary>
        /// <param name="success">Kaydetme işleminin başarılı olup olmadığı.</param>
        /// <param name="show">Mesajın gösterilip gösterilmeyeceği.</param>
        private void ShowHideResultMessage(bool success, bool show)
        {
            if (!show)
            {
                this.lblMessage.Visible = false;
                return;
            }
            if (success)
            {
                lblMessage.Text = "Kayıt başarılı";
            }
            else
            {
                lblMessage.Text = "Kayıt başarısız";
            }

            lblMessage.Visible = true;
        }

        private bool ValidateFields()
        {
            bool result = true;
            result &= FormValidator.ValidateTextBox(this.txtLastname);
            result &= FormValidator.ValidateTextBox(this.txtEmail);
            result &= FormValidator.ValidateTextBox(this.txtName);
            result &= FormValidator.ValidateTextBox(this.txtOrganizationName);
            result &= FormValidator.ValidateTextBox(this.txtUsername);
            result &= FormValidator.ValidateCheckBoxList(chklist);
            if (chklist.Items[2].Selected)
            {
                result &= FormValidator.ValidateDropdownList(ddlLevels);
            }
            return result;
        }

        #endregion

        #region Event Handlers

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                SaveUser();
            }
            catch (Exception ex)
            {
                throw new RENTEROException(ex, this); 
            }
        }

        private void SaveUser()
        {
            int result = -3;
            int personId;
            if (!int.TryParse(hdnPersonId.Value, out personId))
            {
                result = Save(ref personId);
            }
            else
            {
                result = Update(personId);
            }

            if (result == -3)
            {
                this.lblUserWarning.CssClass = "yellow";
                lblUserWarning.Text = "Yetersiz bilgi girdiniz. Lütfen zorunlu olan bütün alanları giriniz.";
            }

            else if (result == -4)
            {
                this.lblUserWarning.CssClass = "yellow";
                lblUserWarning.Text = "Girilen mail adresi uygun değil. Lütfen uygun bir mail adresi giriniz.";
            }

            else if (result == -1)
            {
                this.lblUserWarning.CssClass = "yellow";
                lblUserWarning.Text = "Belirttiğiniz kullanıcı adı ile kayıtlı kullanıcı bulunmaktadır. Lütfen farklı bir kullanıcı adı belirtiniz.";
            }
            else if (result == -2)
            {
                this.lblUserWarning.CssClass = "yellow";
                lblUserWarning.Text = "Belirttiğiniz mail adresi ile kayıtlı kullanıcı bulunmaktadır. Lütfen farklı bir mail adresi belirtiniz.";
            }
            else if (result == 0)
            {
                this.lblUserWarning.CssClass = "red";
                lblUserWarning.Text = "Kullanıcı kaydı başarısız";
            }
            else if (result == 1)
            {
                this.lblUserWarning.CssClass = "green";
                lblUserWarning.Text = "Kayıt başarılı";
                ClearFields();
                
                PersonEventArgs eventArguments = new PersonEventArgs();
                eventArguments.PersonId = personId;
                if (PersonSaved != null)
                    PersonSaved(this, eventArguments);
            }

            this.lblUserWarning.Visible = true;
        }

        /// <summary>
        /// Person'ı güncelleyen metod.
        /// </summary>
        /// <returns>Update sonucunu dönen int değer.</returns>
        private int Update(int personId)
        {

            bool sufficientData = false;
            sufficientData = doesUserSetsSufficientData();
            if(!sufficientData)
                return -3;

            bool isEmailValid = false;
            isEmailValid = PersonRoleManager.isEmailValid(txtEmail.Text);

            if (!isEmailValid)
                return -4;

            if (CheckDublicateEmail(txtEmail.Text, false) == -2)
                return -2;

            bool isDirector; bool isInstructor; bool isStudent;
            PersonRoleGroup personGroup = new PersonRoleGroup();
            Person lastPerson = null;

            isDirector = this.chklist.Items[0].Selected;
            isInstructor = this.chklist.Items[1].Selected;
            isStudent = this.chklist.Items[2].Selected;

            if (isDirector)
            {
                personGroup.Director = new Director();
                FillPerson(personGroup.Director);
                lastPerson = personGroup.Director;
            }

            if (isInstructor)
            {
                personGroup.Instructor = new Instructor();
                FillPerson(personGroup.Instructor);
                lastPerson = personGroup.Instructor;  
            }

            if (isStudent)
            {
                personGroup.Student = new Student();
                FillPerson(personGroup.Student);
                personGroup.Student.LevelId = Convert.ToInt32(this.ddlLevels.SelectedValue);
                lastPerson = personGroup.Student;
            }

            bool success = personGroup.Update();

            return success ? 1 : 0;
        }

        private int CheckDublicateEmail(string email, bool isNewUser)
        {
            List<Person> dublicatePersonCollection = Person.Search(new SearchPersonParameters() { Email = email }, true);

            if (isNewUser)
            {
                if (dublicatePersonCollection.Count > 0)
                {
                    return -2;
                }
            }
            else
            {
                int personId; bool success;
                foreach (Person person in dublicatePersonCollection)
                {
                    success = int.TryParse(hdnPersonId.Value, out personId);
                    if (success)
                    {
                        if (person.Id != personId)
                            return -2;
                    }
                }
            }
            return 1;
        }

        private int CheckDublicateUsername(string username)
        {
            List<Person> dublicatePersonCollection = Person.Search(new SearchPersonParameters() { UserName = username }, true);

            if (dublicatePersonCollection.Count > 0)
            {
                return -1;
            }

            return 1;
        }

        protected void btnFindUser_Click(object sender, EventArgs e)
        {
            try
            {
                FindUser();
            }
            catch (Exception ex)
            {
                throw new RENTEROException(ex, this);
            }
        }

        private void FindUser()
        {
            SearchEventArgs eventArgs = new SearchEventArgs();
            DataSet foundMemberCollection = GetMembers();
            eventArgs.SearchResult = foundMemberCollection;
            if (SearchCompleted != null)
                SearchCompleted(this, eventArgs);
        }

        private DataSet GetMembers()
        {
            #region Set Search parameters
            SearchPersonParameters spp = new SearchPersonParameters();

            if (chklist.Items[0].Selected)
            {
                spp.directorParameters.PersonId = 1;
            }

            if (chklist.Items[1].Selected)
            {
                spp.instructorParameters.PersonId = 1;
            }

            if (chklist.Items[2].Selected)
            {
                spp.studentParameters.PersonId = 1;
                int levelId = -1;
                bool success = int.TryParse(this.ddlLevels.SelectedValue, out levelId);
                if (success)
                {
                    spp.studentParameters.LevelId = levelId;
                }
            }

            spp.Name = this.txtName.Text;
            spp.LastName = this.txtLastname.Text;
            spp.Address = this.txtAddress.Text;
            spp.Email = this.txtEmail.Text;
            spp.PhoneNo = this.txtPhone.Text;
            spp.UserName = this.txtUsername.Text;

            spp.OrganizationId = 0;
            if (!string.IsNullOrEmpty(hdnOrganizationId.Value.Trim()))
            {
                spp.OrganizationId = Convert.ToInt32(hdnOrganizationId.Value);
            } 

            #endregion

            DataSet ds = Person.Search(spp);

            return ds;
        }

        protected void btnClear_Click(object sender, EventArgs e)
        {
            ClearFields();
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                DeleteUser();
            }
            catch (Exception ex)
            {
                throw new RENTEROException(ex, this);
            }

        }

        private void DeleteUser()
        {
            int personId = 0;
            if (!string.IsNullOrEmpty(hdnPersonId.Value))
            {
                personId = int.Parse(hdnPersonId.Value);
                List<EPerson> personRoleList = Person.GetRoles(personId);

                if (personRoleList.Contains(EPerson.Student))
                {
                    Student person = new Student();
                    person.Id = personId;
                    person.Load();
                    person.Delete();
                }

                if (personRoleList.Contains(EPerson.Instructor))
                {
                    Instructor person = new Instructor();
                    person.Id = personId;
                    person.Load();
                    person.Delete();
                }

                if (personRoleList.Contains(EPerson.Director))
                {
                    Director person = new Director();
                    person.Id = personId;
                    person.Load();
                    person.Delete();
                }
            }
            if (personId > 0)
            {
                Person p = new Person();
                p.Id = personId;
                p.Load();
                p.IsDeleted = true;
                p.UpdateDeleted();
                ClearFields();
                lblUserWarning.Text = "Kayıt Silindi.";
                this.lblUserWarning.CssClass = "green";
                lblUserWarning.Visible = true;
            }
        }
        #endregion
    }
}
