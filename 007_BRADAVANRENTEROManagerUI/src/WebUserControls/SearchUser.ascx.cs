/*
 * Lists people in a grid with role icons, works with an embedded UserManagement control, and can
 * reset the passwords of checked people. On each load it subscribes to that control's events: a
 * search rebinds the grid with the results, and a save rebinds it from a search with default
 * parameters. Selecting a row hands that person's id to UserManagement1. When MultiSelect is true,
 * the change-passwords button is shown, and its click loads each checked person as the type of
 * their first role and resets the password.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using BRADAVAN.RENTERO.Manager.UI.Events;
using System.Data;
using BRADAVAN.RENTERO.Manager.DAL;
using System.Resources;
using System.Web.UI.HtmlControls;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class SearchUser : System.Web.UI.UserControl
    {
        public event PersonSelectedEventHandler PersonSelected;

        private bool m_multiSelect = false;
        
        protected void Page_Load(object sender, EventArgs e)
        {
            SetConstants();

            // Subscribed on every load because handlers are not kept across requests; postback
            // events from the child control are raised after Page_Load, so they reach these
            // handlers.
            UserManagement1.SearchCompleted += new SearchEventHandler(UserManagement1_SearchCompleted);
            UserManagement1.PersonSaved += new PersonSavedEventHandler(UserManagement1_PersonSaved);
            // MultiSelect must be set before load for the button's visibility to follow it.
            btnChangePasswords.Visible = this.MultiSelect;
        }

        void UserManagement1_PersonSaved(object sender, BRADAVAN.RENTERO.Manager.UI.Events.PersonEventArgs e)
        {
            // After a save, the grid shows the result of a search with default parameters, not the
            // earlier results.
            gwPersons.DataSource = Person.Search(new SearchPersonParameters());
            gwPersons.DataBind();
        }

        void UserManagement1_SearchCompleted(object sender, BRADAVAN.RENTERO.Manager.UI.Events.SearchEventArgs e)
        {
            gwPersons.DataSource = e.SearchResult;
            gwPersons.DataBind();
        }

        public DataSet Persons
        {
            get { return persons; }
            set
            {
                persons = value;
                FillPersons(value);
            }
        }

        public bool MultiSelect
        {
            get
            {
                return m_multiSelect;
            }
            set
            {
                m_multiSelect = value;
            }
        }

        private void FillPersons(DataSet ds)
        {
            gwPersons.DataSource = ds;
            gwPersons.DataBind();
        }

        private void SetConstants()
        {
            btnChangePasswords.Text = Constants.BUTTON_TEXT__CHANGE_PASSWORD;
        }

        private DataSet persons;

        public List<int> SelectedPersonIds
        {
            get
            {
                List<int> list = new List<int>();

                bool bChecked;
                int iPersonId;
                int rowIndex;
                foreach (GridViewRow gr in gwPersons.Rows)
                {
                    bChecked = false;
                    iPersonId = 0;
                    rowIndex = -1;

                    bChecked = ((CheckBox)gr.FindControl("chkAdd")).Checked;
                    if (bChecked)
                    {
                        rowIndex = gr.RowIndex;
                        iPersonId = int.Parse(
                            gwPersons.DataKeys[rowIndex].Value.ToString());
                        list.Add(iPersonId);
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Tests one role bit in a roles bitmask; for an enum, GetHashCode returns its underlying
        /// value. A mask holding the Student and Instructor bits gives true for those two roles and
        /// false for Director. Any role other than these three gives false.
        /// </summary>
        protected bool HasRole(BRADAVAN.RENTERO.Manager.DAL.EPerson role, int roleDecimal)
        {
            bool retVal = false;
            if (role == EPerson.Instructor)
            {
                if ((roleDecimal & EPerson.Instructor.GetHashCode()) == EPerson.Instructor.GetHashCode())
                {
                    retVal = true;
                }
            }
            else if (role == EPerson.Director)
            {
                if ((roleDecimal & EPerson.Director.GetHashCode()) == EPerson.Director.GetHashCode())
                {
                    retVal = true;
                }
            }
            else if (role == EPerson.Student)
            {
                if ((roleDecimal & EPerson.Student.GetHashCode()) == EPerson.Student.GetHashCode())
                {
                    retVal = true;
                }
            }

            return retVal;

        }

        protected void gwPersons_SelectedIndexChanged(object sender, EventArgs e)
        {
            // "Id" must be among the grid's data key names.
            int personId = int.Parse(gwPersons.SelectedDataKey["Id"].ToString());
            UserManagement1.PersonId = personId;
        }

        protected void btnChangePasswords_Click(object sender, EventArgs e)
        {
            List<int> personIds = SelectedPersonIds;
            List<EPerson> personRoles = new List<EPerson>();

            foreach (int personId in personIds)
            {
                // Only the first role returned decides which type is loaded; for example, if
                // Director comes before Student, the person loads as a Director. An empty role
                // list makes the index throw.
                personRoles = Person.GetRoles(personId);

                Person person;
                switch (personRoles[0])
                {
                    case EPerson.Director:
                        person = new Director();
                        person.Id = personId;
                        ((Director)person).Load();
                        break;
                    case EPerson.Instructor:
                        person = new Instructor();
                        person.Id = personId;
                        ((Instructor)person).Load();
                        break;
                    case EPerson.Student:
                        person = new Student();
                        person.Id = personId;
                        ((Student)person).Load();
                        break;
                    default:
                        person = null;
                        break;
                }

                // People are reset one by one, so an exception stops the loop and leaves any later
                // people unchanged.
                person.resetPassword();
            }
        }
        protected void gwPersons_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            // Header and footer rows are skipped. Each data row needs a numeric "Roles" column and
            // the three images, and each image is shown when its role bit is set.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ((Image)e.Row.FindControl("imgStudent")).Visible = HasRole(EPerson.Student,int.Parse(((DataRowView)e.Row.DataItem)["Roles"].ToString()));
                ((Image)e.Row.FindControl("imgInstructor")).Visible = HasRole(EPerson.Instructor, int.Parse(((DataRowView)e.Row.DataItem)["Roles"].ToString()));
                ((Image)e.Row.FindControl("imgDirector")).Visible = HasRole(EPerson.Director, int.Parse(((DataRowView)e.Row.DataItem)["Roles"].ToString()));
            }
        }
    }
}
