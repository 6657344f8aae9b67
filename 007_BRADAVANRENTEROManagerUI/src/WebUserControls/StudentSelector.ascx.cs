/*
 * A search form for picking students to add to an offered course, filtered by name, last name,
 * organization and level. The level drop-down is filled on first load with a blank entry of value
 * "0" at the top. A search excludes the course whose id is kept in a hidden field, raises
 * SearchCompleted with the results and binds them to the grid. SelectedPersonIds reads the checked
 * rows, so OfferedCourse should be set before searching.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using BRADAVAN.RENTERO.Manager.UI.Events;
using System.Data;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class StudentSelector : System.Web.UI.UserControl
    {

        public event SearchEventHandler SearchCompleted;

        protected void Page_Load(object sender, EventArgs e)
        {
            SetConstants();
            
            // Set on every load, so the organization box cannot be typed into; the search reads
            // the organization from hdnOrganizationId instead.
            txtOrganizationName.Attributes.Add("readonly", "readonly");

            // Filled only on the first request, so a postback does not reset the chosen level.
            if (!IsPostBack)
            {
                FillLevels();
            }
        }

        public OfferedCourse OfferedCourse
        {
            get
            {
                // Each read builds and loads a new OfferedCourse from the hidden id. With no id
                // stored, it returns an object whose Id was never set.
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
                hdnOfferedCourseId.Value = value.Id.ToString();
            }
        }

        private void SetConstants()
        {
            btnSearch.Text = Constants.BUTTON_TEXT__SEARCH;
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

        private DataSet persons;

        public DataSet Persons
        {
            get { return persons; }
            set
            {
                persons = value;
                // The setter binds the grid at once; the stored DataSet is not kept across
                // postbacks.
                FillPersons(value);
            }
        }

        private void FillPersons(DataSet ds)
        {
            gwPersons.DataSource = ds;
            gwPersons.DataBind();
        }

        private void FillLevels()
        {
            SearchLevelParameters sp = new SearchLevelParameters();
            sp.Name = "";
            sp.Priority = -1;
            DataSet ds = new DataSet();
            ds = Level.Search(sp);

            // Each level shows its Name and posts back its Id.
            ddlLevel.DataSource = ds;
            ddlLevel.DataTextField = "Name";
            ddlLevel.DataValueField = "Id";
            ddlLevel.DataBind();

            // Inserted after DataBind so the bind does not remove it. Being selected first, it
            // makes an unchosen level search with LevelId 0.
            ListItem li1 = new ListItem(" ", "0"); //null value değeri
            ddlLevel.Items.Insert(0, li1);
            ddlLevel.SelectedIndex = 0;
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            DataSet ds = GetMembers();
            SearchEventArgs searcheventargs = new SearchEventArgs();
            searcheventargs.SearchResult = ds;
            // The event is invoked directly, so the host must subscribe before a search is
            // clicked.
            SearchCompleted(this, searcheventargs);
            gwPersons.DataSource = ds;
            gwPersons.DataBind();
        }

        private DataSet GetMembers()
        {
            SearchPersonParameters sp = new SearchPersonParameters();
            sp.studentParameters.PersonId = 1;
            // SelectedValue must parse as an integer; the blank "0" entry keeps this numeric when
            // no level is chosen.
            sp.studentParameters.LevelId = int.Parse(ddlLevel.SelectedValue);
            sp.Name = txtName.Text;
            sp.LastName = txtLastname.Text;
            sp.OrganizationId = 0;
            // The course is reloaded from the hidden field, only to read its Id for excluding its
            // people.
            sp.excludeOfferedCourseId = this.OfferedCourse.Id;

            if (hdnOrganizationId.Value != string.Empty)
                sp.OrganizationId = int.Parse(hdnOrganizationId.Value);

            DataSet ds = Person.Search(sp);
            return ds;
        }

        public void clearDataGridData()
        {
            // Binding null empties the grid, so SelectedPersonIds then returns an empty list.
            gwPersons.DataSource = null;
            gwPersons.DataBind();
        }
    }
}
