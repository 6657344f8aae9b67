/*
 * A search form for picking instructors to add to an offered course, filtered by name, last name
 * and an organization. A search builds person search parameters that exclude the course whose id
 * is kept in a hidden field, raises SearchCompleted with the results, and then binds them to the
 * grid. SelectedPersonIds reads the checked rows. OfferedCourse should be set before a search so
 * the exclusion has an id.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using BRADAVAN.RENTERO.Manager.UI.Events;
using System.Data;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class InstructorSelector : System.Web.UI.UserControl
    {
        public event SearchEventHandler SearchCompleted;

        protected void Page_Load(object sender, EventArgs e)
        {
            SetConstants();
            
            // Set on every load, so the organization box cannot be typed into; the search reads
            // the organization from hdnOrganizationId instead.
            txtOrganizationName.Attributes.Add("readonly", "readonly");
        }

        public DataSet Persons
        {
            get { return persons; }
            set
            {
                // The setter binds the grid at once; the stored DataSet is not kept across
                // postbacks.
                persons = value;
                FillPersons(value);
            }
        }

        private void FillPersons(DataSet ds)
        {
            gwPersons.DataSource = ds;
            gwPersons.DataBind();
        }

        private void SetConstants()
        {
            btnSearch.Text = Constants.BUTTON_TEXT__SEARCH;
            lblOrganization.Text = Constants.BUTTON_TEXT__ORGANIZATION;
            lblName.Text = Constants.BUTTON_TEXT__NAME;
            lblLastname.Text = Constants.BUTTON_TEXT__LASTNAME;
        }

        private DataSet persons;

        public OfferedCourse OfferedCourse
        {
            // Each read builds and loads a new OfferedCourse from the hidden id. With no id
            // stored, it returns an unloaded object whose Id was never set.
            get
            {
                OfferedCourse offeredCourse = new OfferedCourse();
                if (hdnOfferedCourseId.Value != string.Empty)
                {
                    int offeredCourseId = int.Parse(hdnOfferedCourseId.Value);
                    offeredCourse.Id = offeredCourseId;
                    offeredCourse.Load();
                }
                return offeredCourse;
            }
            set
            {
                // Only the id is kept, and a null value throws here.
                hdnOfferedCourseId.Value = value.Id.ToString();
            }
        }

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

                    // Rows must contain a chkAdd CheckBox, and each id is taken from that row's
                    // data key.
                    bChecked = ((CheckBox)gr.FindControl("chkAdd")).Checked;
                    if (bChecked)
                    {
                        rowIndex = gr.RowIndex;
                        iPersonId = int.Parse(gwPersons.DataKeys[rowIndex].Value.ToString());
                        list.Add(iPersonId);
                    }
                }
                return list;
            }
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            DataSet ds = GetMembers();
            SearchEventArgs searcheventargs = new SearchEventArgs();
            searcheventargs.SearchResult = ds;
            // The event is invoked directly, so the host must subscribe to SearchCompleted before
            // a search is clicked.
            SearchCompleted(this, searcheventargs);
            gwPersons.DataSource = ds;
            gwPersons.DataBind();
        }

        private DataSet GetMembers()
        {
            SearchPersonParameters sp = new SearchPersonParameters();
            sp.instructorParameters.PersonId = 1;
            sp.Name = txtName.Text;
            sp.LastName = txtLastname.Text;
            // Zero stays when no organization was chosen; a stored hidden id replaces it below.
            sp.OrganizationId = 0;
            // The course is reloaded from the hidden field on every call, only to read its Id.
            sp.excludeOfferedCourseId = this.OfferedCourse.Id;

            if (hdnOrganizationId.Value!=string.Empty)
                sp.OrganizationId = int.Parse(hdnOrganizationId.Value);

            DataSet ds = Person.Search(sp);
            return ds;


        }

        /// <summary>
        /// Binding null leaves the grid with no rows, so SelectedPersonIds then returns an empty
        /// list.
        /// </summary>
        public void clearDataGridData()
        {
            gwPersons.DataSource = null;
            gwPersons.DataBind();
        }
    }
}
