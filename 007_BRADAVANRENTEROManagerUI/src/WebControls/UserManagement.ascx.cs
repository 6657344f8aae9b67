/*
 * Edits a person and their student, instructor and director roles in one form. A person picked in
 * the embedded SearchUser control flows through the PersonId setter into FillForm, which also
 * fills the organization name and role checkboxes. The loaded id is kept in hdnPersonId across
 * postbacks, and btnSave_Click saves only while that field is empty. Save builds a PersonRoleGroup
 * from the checked roles and the form fields. Levels are bound once on first load, while label
 * texts and the search subscription are set on every request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BRADAVAN.RENTERO.Manager.UI.Events;

namespace BRADAVAN.RENTERO.Manager.UI.WebControls
{
    public partial class UserManagement : System.Web.UI.UserControl
    {
        private event StudentSavedEventHandler StudentSaved;
        private event InstructorSavedEventHandler InstructorSaved;
        private event DirectorSavedEventHandler DirectorSaved;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                FillLevels();
                
            }

            // Reassigned on every request; chklist must already hold the items indexed by the
            // CHECKBOXLIST_INDEX constants.
            SetConstants();

            // Subscribed on every request because handlers do not survive between requests.
            SearchUser1.PersonSelected += new PersonSelectedEventHandler(SearchUser1_PersonSelected);

        }

        private void SearchUser1_PersonSelected(object sender, PersonEventArgs e)
        {
            PersonId = e.PersonId;
        }

        /// <summary>
        /// Write-only. It checks Student, then Instructor, then Director, and loads the first type
        /// that has the id. For example, an id that exists as both Student and Director loads as a
        /// Student, though FillRoleRelatedFields still ticks both roles. An id matching none leaves
        /// the form unchanged.
        /// </summary>
        private int PersonId
        {
            set
            {
                if (Student.Exists(value))
                {
                    Student student = new Student();
                    student.Id = value;
                    student.Load();
                    FillForm(student);
                }
                else if (Instructor.Exists(value))
                {
                    Instructor instructor = new Instructor();
                    instructor.Id = value;
                    instructor.Load();
                    FillForm(instructor);
                }
                else if (Director.Exists(value))
                {
                    Director director = new Director();
                    director.Id = value;
                    director.Load();
                    FillForm(director);
                }
            }
        }

        /// <summary>
        /// obj must derive from Person or the casts throw. Storing the id in hdnPersonId is what
        /// makes btnSave_Click refuse to save afterwards. Password and SIP address boxes are not
        /// filled.
        /// </summary>
        private void FillForm(object obj)
        {
            hdnPersonId.Value = ((Person)obj).Id.ToString();
            txtAddress.Text = ((Person)obj).Address;
            txtEmail.Text = ((Person)obj).Email;
            txtName.Text = ((Person)obj).Name;
            txtLastname.Text = ((Person)obj).LastName;
            txtUsername.Text = ((Person)obj).UserName;
            txtPhone.Text = ((Person)obj).PhoneNo;
            FillOrganizationName(((Person)obj).OrganizationId);
            FillRoleRelatedFields(((Person)obj).Id);
        }

        /// <summary>
        /// Indexes chklist with (int)Role values, while SetConstants uses the Constants indexes, so
        /// both must name the same item positions.
        /// </summary>
        private void FillRoleRelatedFields(int personId)
        {
            if (Student.Exists(personId))
            {
                chklist.Items[(int)Role.Student].Selected = true;
                pnlLevel.Visible = true;
                Student student = new Student();
                student.Id = personId;
                student.Load();
                // The level id must match an item bound by FillLevels; a DropDownList throws
                // ArgumentOutOfRangeException for a value it does not contain.
                ddlLevels.SelectedValue = student.LevelId.ToString();
            }
            else
            {
                chklist.Items[(int)Role.Student].Selected = false;
                pnlLevel.Visible = false;
            }
            chklist.Items[(int)Role.Instructor].Selected = Instructor.Exists(personId);
            chklist.Items[(int)Role.Director].Selected = Director.Exists(personId);
        }

        private void FillOrganizationName(int organizationId)
        {
            // Kept in a hidden field so FillPerson can parse it back on the save postback.
            hdnOrganizationId.Value = organizationId.ToString();
            Organization organization = new Organization();
            organization.Id = organizationId;
            organization.Load();
            txtOrganizationName.Text = organization.Name;
        }

        private void SetConstants()
        {
            lblAddress.Text = Constants.TEXT__ADDRESS;
            lblEMail.Text = Constants.TEXT__EMAIL;
            lblLastname.Text = Constants.TEXT__LASTNAME;
            lblName.Text = Constants.TEXT__NAME;
            lblOrganization.Text = Constants.TEXT__ORGANIZATION;
            lblPassword.Text = Constants.TEXT__PASSWORD;
            lblUsername.Text = Constants.TEXT__USERNAME;
            lblPhoneNo.Text = Constants.TEXT__PHONE;
            lblSipAddress.Text = Constants.TEXT__SIPADDRESS;
            lblStudentLevel.Text = Constants.TEXT__STUDENT_LEVEL;
            btnSave.Text = Constants.BUTTON_TEXT__SAVE;
            chklist.Items[Constants.CHECKBOXLIST_INDEX__DIRECTOR].Text = Constants.TEXT__DIRECTOR;
            chklist.Items[Constants.CHECKBOXLIST_INDEX__INSTRUCTOR].Text = Constants.TEXT__INSTRUCTOR;
            chklist.Items[Constants.CHECKBOXLIST_INDEX__STUDENT].Text = Constants.TEXT__STUDENT;
        }

        /// <summary>
        /// Each On* method raises its event only when at least one handler is attached.
        /// </summary>
        protected virtual void OnStudentSaved(StudentEventArgs e)
        {
            if (StudentSaved != null)
            {
                StudentSaved(this, e);
            }
        }

        protected virtual void OnDirectorSaved(DirectorEventArgs e)
        {
            if (DirectorSaved != null)
            {
                DirectorSaved(this, e);
            }
        }

        protected virtual void OnInstructorSaved(InstructorEventArgs e)
        {
            if (InstructorSaved != null)
            {
                InstructorSaved(this, e);
            }
        }

        /// <summary>
        /// int.Parse throws FormatException when hdnOrganizationId is empty, for example when no
        /// organization was filled in before saving.
        /// </summary>
        private void FillPerson(object person)
        {
            Person person1 = (Person)person;
            person1.UserName = txtUsername.Text;
            person1.Name = txtName.Text;
            person1.LastName = txtLastname.Text;
            person1.Email = txtEmail.Text;
            person1.OrganizationId = int.Parse(hdnOrganizationId.Value);
            person1.Password = txtPassword.Text;
            person1.Address = txtAddress.Text;
            person1.PhoneNo = txtPhone.Text;
        }

        /// <summary>
        /// Roles are considered in the order Director, Instructor, Student. Only the first checked
        /// role receives the form data through FillPerson. Later roles get just that object's Id as
        /// it stands before personRole.Save(). For example, with Director and Student checked, the
        /// Director is filled and the Student carries the Director's Id plus the selected level.
        /// With no role checked, an empty group is still saved.
        /// </summary>
        private void Save()
        {
            bool hasDirectorRole, hasInstructorRole, hasStudentRole;
            
            PersonRoleGroup personRole = new PersonRoleGroup();
            Person person = null;
            hasDirectorRole = chklist.Items[(int)Role.Director].Selected;
            hasInstructorRole = chklist.Items[(int)Role.Instructor].Selected;
            hasStudentRole = chklist.Items[(int)Role.Student].Selected;

            if (hasDirectorRole)
            {
                personRole.Director = new Director();
                FillPerson(personRole.Director);
                person = personRole.Director;
            }
            if (hasInstructorRole)
            {
                if (person == null)
                {
                    personRole.Instructor = new Instructor();
                    FillPerson(personRole.Instructor);
                    person = personRole.Instructor;
                }
                else
                {
                    personRole.Instructor = new Instructor();
                    personRole.Instructor.Id = person.Id;
                }
            }
            if (hasStudentRole)
            {
                if (person == null)
                {
                    personRole.Student = new Student();
                    FillPerson(personRole.Student);
                    person = personRole.Student;
                }
                else
                {
                    personRole.Student = new Student();
                    personRole.Student.Id = person.Id;
                }
                // Set only for students; Convert.ToInt32 throws if the dropdown's selected value
                // is not numeric.
                personRole.Student.LevelId = Convert.ToInt32(ddlLevels.SelectedValue);
            }
            personRole.Save();
        }

        private void FillLevels()
        {
            DataSet result;
            // Binds the Id and Name columns of the search result. Called only on first load, so
            // the items must survive postbacks through the dropdown's own state.
            result = Level.Search(new SearchLevelParameters { Name = string.Empty, Priority = 0});
            ddlLevels.DataSource = result;
            ddlLevels.DataValueField = "Id";
            ddlLevels.DataTextField = "Name";
            ddlLevels.DataBind();
        }

        /// <summary>
        /// When show is false the label is hidden; when it is true, success picks which of the two
        /// messages appears.
        /// </summary>
        private void ShowHideResultMessage(bool success, bool show)
        {
            if (show)
            {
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
            else
            {
                lblMessage.Visible = false;
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // An empty hdnPersonId means no person was loaded through FillForm, so the form
            // describes a new person. Once someone is loaded, the click shows the unsuccessful
            // message and nothing is saved.
            if (hdnPersonId.Value == string.Empty)
            {
                Save();
            }
            else
            {
                ShowHideResultMessage(false, true);
            }
        }
        
    }
}
