/*
 * Lets a user create, edit, search for and delete people holding Director, Instructor and Student
 * roles from a single form. Assigning PersonId loads an existing person into the text boxes, role
 * checkboxes and level dropdown, and stores the Id in hdnPersonId. That hidden field then decides
 * whether saving creates or updates; ClearFields empties it to return to create mode. Saving
 * checks the input, builds a PersonRoleGroup with one object per checked role and raises
 * PersonSaved on success. Searching turns the form into SearchPersonParameters and raises
 * SearchCompleted; deleting removes each role record and marks the Person deleted.
 */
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
        /// <summary>
        /// Holds the organization Id. FillPerson parses it, and GetMembers uses 0 when it is blank.
        /// </summary>
        protected HiddenField hdnOrganizationId;
        /// <summary>
        /// Empty or non-numeric means a new person. A parsed Id sends saving to Update and is the
        /// person DeleteUser removes.
        /// </summary>
        protected HiddenField hdnPersonId;
        protected HiddenField hdnUserSelection;

        /// <summary>
        /// Raised by FindUser with the DataSet found for the form's criteria.
        /// </summary>
        public event SearchEventHandler SearchCompleted;
        /// <summary>
        /// Raised only after a successful save, carrying the saved person's Id.
        /// </summary>
        public event PersonSavedEventHandler PersonSaved;
        /// <summary>
        /// Write-only entry point for opening an existing person. The Id is stored first so that
        /// later postbacks know which person the form holds.
        /// </summary>
        public int PersonId
        {
            set
            {
                hdnPersonId.Value = value.ToString();
                Person person = new Person();
                person.Id = value;
                person.Load();
                FillForm(person);

                // Roles are fetched separately from the Person load because they drive the
                // checkboxes and the level dropdown.
                List<EPerson> personRoleList = Person.GetRoles(value);
                FillRoleRelatedFields(value, personRoleList); 
            }
        }
        #endregion

        #region Sayfa Olayları

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, which also hides lblUserWarning so a message from the
            // previous postback does not linger.
            SetConstants();

            if (!IsPostBack)
            {
                // Only on the first load. On postbacks the items and the chosen level come back
                // from view state, and rebinding would reset the selection to the blank entry.
                FillLevels();
            }

            // Event handlers are not kept between requests, so this one is attached on each load;
            // it registers the level show/hide script just before rendering.
            chklist.PreRender += new EventHandler(chklist_PreRender);

        }

        private void SetConstants()
        {
            this.lblAddress.Text = Constants.TEXT__ADDRESS;
            this.lblEMail.Text = Constants.TEXT__EMAIL;
            this.lblLastname.Text = Constants.TEXT__LASTNAME;
            this.lblName.Text = Constants.TEXT__NAME;
            this.lblOrganization.Text = Constants.TEXT__ORGANIZATION;
            this.lblUsername.Text = Constants.TEXT__USERNAME;
            this.lblPhoneNo.Text = Constants.TEXT__PHONE;
            this.lblStudentLevel.Text = Constants.TEXT__STUDENT_LEVEL;
            this.lblUserWarning.Visible = false;
            this.lblUserWarning.Text = string.Empty;
            this.btnSave.Text = Constants.BUTTON_TEXT__SAVE;
            this.btnFindUser.Text = Constants.BUTTON_TEXT__SEARCH;
            this.btnClear.Text = Constants.BUTTON_TEXT__CLEAR;
            this.btnDelete.Text = Constants.BUTTON_TEXT__DELETE;

            // The checkbox list must already contain items at these three index constants; the
            // rest of the control reads the roles through the same indexes.
            chklist.Items[Constants.CHECKBOXLIST_INDEX__DIRECTOR].Text = Constants.TEXT__DIRECTOR;
            chklist.Items[Constants.CHECKBOXLIST_INDEX__INSTRUCTOR].Text = Constants.TEXT__INSTRUCTOR;
            chklist.Items[Constants.CHECKBOXLIST_INDEX__STUDENT].Text = Constants.TEXT__STUDENT;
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
            // Username is re-enabled because FillForm locks it for existing people. Clearing both
            // hidden Ids puts the form back in create mode. The level dropdown and the warning
            // label are left as they are.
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
            // This runs at PreRender, after click handlers, so the script matches the checkbox
            // state about to be rendered. The page needs an element with id studentLevel for the
            // script to find.
            if (chklist.Items[Constants.CHECKBOXLIST_INDEX__STUDENT].Selected)
            {
                // The key check stops the same script being registered twice in one request.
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
            // An existing person's username cannot be edited here, which is why Update skips the
            // duplicate-username check that Save performs.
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
            // Example: current person 5 viewing person 7 shows the button. Viewing person 5, or
            // having no current person (id 0), hides it, so nobody can delete their own record
            // from this form.
            btnDelete.Visible =  (sessionPersonId != person.Id && sessionPersonId != 0);    
        }
        private void FillRoleRelatedFields(int personId, List<EPerson> roleList)
        {
            #region Fill Level Dropdown
            // A level is selected only when the stored LevelId is positive; otherwise the dropdown
            // keeps whatever selection it already had.
            if (roleList.Contains(EPerson.Student))
            {
                chklist.Items[Constants.CHECKBOXLIST_INDEX__STUDENT].Selected = true;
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
                chklist.Items[Constants.CHECKBOXLIST_INDEX__STUDENT].Selected = false;               
            }
            #endregion

            chklist.Items[Constants.CHECKBOXLIST_INDEX__INSTRUCTOR].Selected = roleList.Contains(EPerson.Instructor) ? true : false;
            chklist.Items[Constants.CHECKBOXLIST_INDEX__DIRECTOR].Selected = roleList.Contains(EPerson.Director) ? true : false;

        }

        private void FillOrganizationName(int organizationId)
        {
            hdnOrganizationId.Value = organizationId.ToString();
            Organization organization = new Organization();
            organization.Id = organizationId;
            organization.Load();
            txtOrganizationName.Text = organization.Name;
        }

        /// <summary>
        /// Takes object and casts it to Person; callers pass Director, Instructor or Student
        /// objects, which are assignable to Person. The Id is copied only when hdnPersonId parses,
        /// so a new person's Id stays at its default.
        /// </summary>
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
            // int.Parse throws on a blank value. Save and Update only call this after
            // doesUserSetsSufficientData has confirmed the field is not empty.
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

        /// <summary>
        /// Creates a new person and returns a result code. The checks run in order, and the first
        /// failure returns its code. On reaching the save, the Id of the first role object is
        /// written to personId for the PersonSaved event.
        /// </summary>
        private int Save(ref int personId)
        {
            bool sufficientData = false;
            //check whether user enters sufficient data
            sufficientData = doesUserSetsSufficientData();
            if (!sufficientData)
                return Constants.USER__INSUFFICIENT_VALUE;

            bool isEmailValid = false;
            isEmailValid = PersonRoleManager.isEmailValid(txtEmail.Text);

            if (!isEmailValid)
                return Constants.USER__MAIL_IS_NOT_VALID;
                           

            // Username uniqueness is checked only when creating, because the username box is
            // disabled when editing.
            if (CheckDublicateUsername(txtUsername.Text) == Constants.USER__USERNAME_EXISTS)
                return Constants.USER__USERNAME_EXISTS;

            // Passing true makes any existing person with this email a conflict, since the new
            // person has no Id to exclude.
            if (CheckDublicateEmail(txtEmail.Text, true) == Constants.USER__MAIL_EXISTS)
                return Constants.USER__MAIL_EXISTS;

            bool isDirector; bool isInstructor; bool isStudent;
            PersonRoleGroup personGroup = new PersonRoleGroup();
            Person lastPerson = null;

            isDirector = this.chklist.Items[Constants.CHECKBOXLIST_INDEX__DIRECTOR].Selected;
            isInstructor = this.chklist.Items[Constants.CHECKBOXLIST_INDEX__INSTRUCTOR].Selected;
            isStudent = this.chklist.Items[Constants.CHECKBOXLIST_INDEX__STUDENT].Selected;

            // Roles are built in the fixed order Director, Instructor, Student. Only the first
            // checked role is filled from the form and becomes lastPerson; later roles get just
            // that object's Id. Example: with Instructor and Student checked, the result is a
            // filled Instructor and a Student holding only the Instructor's Id and a level.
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
                // The level is set for any checked Student, whether or not it was the first role;
                // the blank dropdown entry gives 0.
                personGroup.Student.LevelId = Convert.ToInt32(this.ddlLevels.SelectedValue);
            }
            bool saved = personGroup.Save();
            // lastPerson cannot be null here, because doesUserSetsSufficientData returns false
            // unless a role is checked. The Id is read after Save, so it is whatever that object
            // holds once personGroup.Save returns.
            personId = lastPerson.Id;
            return saved ? Constants.USER__SUCCESSFUL_SAVE : Constants.USER__UNSUCCESSFUL_SAVE;
        }

        /// <summary>
        /// True only when name, last name, username, email and the organization hidden field are
        /// all non-empty and at least one role is checked. The organization text box is not
        /// checked, only its hidden Id.
        /// </summary>
        private bool doesUserSetsSufficientData()
        {
            if(!string.IsNullOrEmpty(txtName.Text))
                if (!string.IsNullOrEmpty(txtLastname.Text))
                    if (!string.IsNullOrEmpty(txtUsername.Text))
                        if (!string.IsNullOrEmpty(txtEmail.Text))
                            if (!string.IsNullOrEmpty(hdnOrganizationId.Value))
                                if (chklist.Items[Constants.CHECKBOXLIST_INDEX__DIRECTOR].Selected || chklist.Items[Constants.CHECKBOXLIST_INDEX__INSTRUCTOR].Selected || chklist.Items[Constants.CHECKBOXLIST_INDEX__STUDENT].Selected)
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
            // A blank item with value "0" is put first and selected. A Student saved with it gets
            // LevelId 0, and FillRoleRelatedFields never selects it for a stored level.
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
            // When show is false the label is hidden and success is ignored.
            if (!show)
            {
                this.lblMessage.Visible = false;
                return;
            }
            if (success)
            {
                lblMessage.Text = Constants.SAVE_SUCCESSFUL_MESSAGE;
            }
            else
            {
                lblMessage.Text = Constants.SAVE_UNSUCCESSFUL_MESSAGE;
            }

            lblMessage.Visible = true;
        }

        private bool ValidateFields()
        {
            // The &= operator does not short-circuit, so every validator runs even after an
            // earlier one fails. The level dropdown is validated only when Student is checked.
            bool result = true;
            result &= FormValidator.ValidateTextBox(this.txtLastname);
            result &= FormValidator.ValidateTextBox(this.txtEmail);
            result &= FormValidator.ValidateTextBox(this.txtName);
            result &= FormValidator.ValidateTextBox(this.txtOrganizationName);
            result &= FormValidator.ValidateTextBox(this.txtUsername);
            result &= FormValidator.ValidateCheckBoxList(chklist);
            if (chklist.Items[Constants.CHECKBOXLIST_INDEX__STUDENT].Selected)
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
                // Any failure is rethrown wrapped together with this control, so lblUserWarning
                // shows nothing for exceptions.
                throw new RENTEROException(ex, this); 
            }
        }

        private void SaveUser()
        {
            int result = Constants.USER__INSUFFICIENT_VALUE;
            int personId;
            // A blank or non-numeric hidden Id means create. Otherwise the parsed Id goes to
            // Update and is also the Id sent with PersonSaved.
            if (!int.TryParse(hdnPersonId.Value, out personId))
            {
                result = Save(ref personId);
            }
            else
            {
                result = Update(personId);
            }

            // Each result code maps to a fixed message and CSS class: input problems use the
            // warning class, a failed save uses the error class.
            if (result == Constants.USER__INSUFFICIENT_VALUE)
            {
                this.lblUserWarning.CssClass = Constants.CSS_CLASS__WARNING;
                lblUserWarning.Text = Constants.USER__INSUFFICIENT_VALUE_STRING;
            }

            else if (result == Constants.USER__MAIL_IS_NOT_VALID)
            {
                this.lblUserWarning.CssClass = Constants.CSS_CLASS__WARNING;
                lblUserWarning.Text = Constants.USER__MAIL_IS_NOT_VALID_STRING;
            }

            else if (result == Constants.USER__USERNAME_EXISTS)
            {
                this.lblUserWarning.CssClass = Constants.CSS_CLASS__WARNING;
                lblUserWarning.Text = Constants.USER__USERNAME_EXISTS_STRING;
            }
            else if (result == Constants.USER__MAIL_EXISTS)
            {
                this.lblUserWarning.CssClass = Constants.CSS_CLASS__WARNING;
                lblUserWarning.Text = Constants.USER__MAIL_EXISTS_STRING;
            }
            else if (result == Constants.USER__UNSUCCESSFUL_SAVE)
            {
                this.lblUserWarning.CssClass = Constants.CSS_CLASS__ERROR;
                lblUserWarning.Text = Constants.USER__SAVE_UNSUCCESSFUL_MESSAGE;
            }
            else if (result == Constants.USER__SUCCESSFUL_SAVE)
            {
                this.lblUserWarning.CssClass = Constants.CSS_CLASS__SUCCESS;
                lblUserWarning.Text = Constants.SAVE_SUCCESSFUL_MESSAGE;
                // The form is cleared before PersonSaved is raised, so handlers see an empty form
                // in create mode; personId is a local and still holds the saved Id.
                ClearFields();
                
                PersonEventArgs eventArguments = new PersonEventArgs();
                eventArguments.PersonId = personId;
                if (PersonSaved != null)
                    PersonSaved(this, eventArguments);
            }

            // The label is shown for every outcome, and SetConstants hides it again on the next
            // request.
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
                return Constants.USER__INSUFFICIENT_VALUE;

            bool isEmailValid = false;
            isEmailValid = PersonRoleManager.isEmailValid(txtEmail.Text);

            if (!isEmailValid)
                return Constants.USER__MAIL_IS_NOT_VALID;

            // Passing false lets the person keep their own email; only a match with a different Id
            // counts as a conflict.
            if (CheckDublicateEmail(txtEmail.Text, false) == Constants.USER__MAIL_EXISTS)
                return Constants.USER__MAIL_EXISTS;

            bool isDirector; bool isInstructor; bool isStudent;
            PersonRoleGroup personGroup = new PersonRoleGroup();
            Person lastPerson = null;

            isDirector = this.chklist.Items[Constants.CHECKBOXLIST_INDEX__DIRECTOR].Selected;
            isInstructor = this.chklist.Items[Constants.CHECKBOXLIST_INDEX__INSTRUCTOR].Selected;
            isStudent = this.chklist.Items[Constants.CHECKBOXLIST_INDEX__STUDENT].Selected;

            // Unlike Save, every checked role is filled from the form, so each role object carries
            // the full field data and the hidden Id.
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

            // Only the checked roles are set on the group; the others stay unset.
            bool success = personGroup.Update();

            return success ? Constants.USER__SUCCESSFUL_SAVE : Constants.USER__UNSUCCESSFUL_SAVE;
        }

        /// <summary>
        /// Returns USER__MAIL_EXISTS on a conflict and 1 otherwise; callers compare the result only
        /// with USER__MAIL_EXISTS.
        /// </summary>
        private int CheckDublicateEmail(string email, bool isNewUser)
        {
            List<Person> dublicatePersonCollection = Person.Search(new SearchPersonParameters() { Email = email }, true);

            if (isNewUser)
            {
                if (dublicatePersonCollection.Count > 0)
                {
                    return Constants.USER__MAIL_EXISTS;
                }
            }
            else
            {
                int personId; bool success;
                foreach (Person person in dublicatePersonCollection)
                {
                    // If hdnPersonId does not parse, no match counts as a conflict in update mode.
                    success = int.TryParse(hdnPersonId.Value, out personId);
                    if (success)
                    {
                        if (person.Id != personId)
                            return Constants.USER__MAIL_EXISTS;
                    }
                }
            }
            return 1;
        }

        private int CheckDublicateUsername(string username)
        {
            // Any person returned for this username counts as a duplicate, with no Id excluded.
            List<Person> dublicatePersonCollection = Person.Search(new SearchPersonParameters() { UserName = username }, true);

            if (dublicatePersonCollection.Count > 0)
            {
                return Constants.USER__USERNAME_EXISTS;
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

        /// <summary>
        /// The result goes to SearchCompleted subscribers; with no subscriber it is discarded.
        /// </summary>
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

            // Each checked role sets PersonId to 1 on that role's sub-parameters; unchecked roles
            // leave theirs untouched.
            if (chklist.Items[Constants.CHECKBOXLIST_INDEX__DIRECTOR].Selected)
            {
                spp.directorParameters.PersonId = 1;
            }

            if (chklist.Items[Constants.CHECKBOXLIST_INDEX__INSTRUCTOR].Selected)
            {
                spp.instructorParameters.PersonId = 1;
            }

            if (chklist.Items[Constants.CHECKBOXLIST_INDEX__STUDENT].Selected)
            {
                spp.studentParameters.PersonId = 1;
                int levelId = -1;
                // The blank level entry parses to 0, so LevelId becomes 0 in that case; a
                // non-numeric value leaves LevelId unset.
                bool success = int.TryParse(this.ddlLevels.SelectedValue, out levelId);
                if (success)
                {
                    spp.studentParameters.LevelId = levelId;
                }
            }

            // Text fields are copied as typed, empty strings included.
            spp.Name = this.txtName.Text;
            spp.LastName = this.txtLastname.Text;
            spp.Address = this.txtAddress.Text;
            spp.Email = this.txtEmail.Text;
            spp.PhoneNo = this.txtPhone.Text;
            spp.UserName = this.txtUsername.Text;

            spp.OrganizationId = 0;
            // A blank or whitespace-only hidden field leaves OrganizationId at 0.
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
            // With no Id in the hidden field, nothing is deleted and no message is shown.
            if (!string.IsNullOrEmpty(hdnPersonId.Value))
            {
                personId = int.Parse(hdnPersonId.Value);
                List<EPerson> personRoleList = Person.GetRoles(personId);

                // Each role record the person holds is loaded and deleted in the order Student,
                // Instructor, Director, before the Person itself is handled.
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
                // The Person row itself is not deleted. IsDeleted is set and written through
                // UpdateDeleted, and then the form is cleared and a confirmation is shown.
                Person p = new Person();
                p.Id = personId;
                p.Load();
                p.IsDeleted = true;
                p.UpdateDeleted();
                ClearFields();
                lblUserWarning.Text = Constants.MESSAGE__FEEDBACK_DELETE;
                this.lblUserWarning.CssClass = Constants.CSS_CLASS__SUCCESS;
                lblUserWarning.Visible = true;
            }
        }
        #endregion
    }
}
