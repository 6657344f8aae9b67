/*
 * Shows either the instructors or the students of one offered course in a grid and deletes the
 * checked ones. Assigning OfferedCourse fills the grid, and MemberType picks which list is used,
 * so MemberType must be set first. The course id is stored in a hidden field so that
 * DeleteSelectedMembers can still find it on a later postback. Ids of selected people come from
 * the grid's data keys of the checked rows.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Collections.Generic;


namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class CourseMembersList : System.Web.UI.UserControl
    {
        private OfferedCourse m_offeredCourse;
        private string m_memberType;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
        public OfferedCourse OfferedCourse
        {
            get
            {
                return m_offeredCourse;
            }
            set
            {
                m_offeredCourse = value;
                // Binding happens inside the setter, so assigning null fails here, and assigning
                // before MemberType is set binds an empty set.
                FillMembers(m_offeredCourse.Id);
            }
        }

        public string MemberType
        {
            get
            {
                return m_memberType;
            }
            set { m_memberType = value; }
        }

        private DataSet GetMembers(int offeredCourseId, string memberType)
        {
            OfferedCourse os = new OfferedCourse();
            os.Id = offeredCourseId;
            DataSet ds = new DataSet();
            // A member type that matches neither constant returns the empty DataSet created above,
            // which leaves the grid with no rows.
            if (memberType == Constants.MEMBER_TYPE_TEXT_INSTRUCTOR)
                ds = os.GetInstructors();

            else if (memberType == Constants.MEMBER_TYPE_TEXT_STUDENT)
                ds = os.GetStudents();

            return ds;
        }

        public void DeleteSelectedMembers()
        {
            // Dispatches on MemberType only; an unrecognised type deletes nothing.
            string memberType = MemberType;

            if (memberType == Constants.MEMBER_TYPE_TEXT_INSTRUCTOR)
                DeleteInstructors();
            else if (memberType == Constants.MEMBER_TYPE_TEXT_STUDENT)
                DeleteStudents();
        }

        public void FillMembers(int offeredCourseId)
        {
            // The plain fields of this control are not kept across postbacks, so the delete
            // methods read the id back from this hidden field.
            hdnOfferedCourseId.Value = offeredCourseId.ToString();
            DataSet ds = GetMembers(offeredCourseId, this.MemberType);
            gwCourseMembers.DataSource = ds;
            gwCourseMembers.DataBind();
        }

        private void DeleteStudents()
        {
            OfferedCourse os = new OfferedCourse();
            // With no stored id, the delete still runs, using the invalid-id constant. A
            // non-numeric stored value makes int.Parse throw.
            os.Id = Constants.INVALID_UNIQUE_ID_VALUE;
            if (hdnOfferedCourseId.Value != string.Empty)
                os.Id = int.Parse(hdnOfferedCourseId.Value);

            os.DeleteStudent(SelectedPersonIds);
        }

        private void DeleteInstructors()
        {
            OfferedCourse os = new OfferedCourse();
            os.Id = Constants.INVALID_UNIQUE_ID_VALUE;
            if (hdnOfferedCourseId.Value != string.Empty)
                os.Id = int.Parse(hdnOfferedCourseId.Value);

            os.DeleteInstructor(SelectedPersonIds);
        }

        /// <summary>
        /// Returns an empty list when nothing is checked. Each person id is the data key of its
        /// row, so the grid's key must hold a numeric id.
        /// </summary>
        public List<int> SelectedPersonIds
        {
            get
            {
                List<int> list = new List<int>();

                bool isChecked;
                int personId;
                int rowIndex;
                foreach (GridViewRow gr in gwCourseMembers.Rows)
                {
                    isChecked = false;
                    personId = 0;
                    rowIndex = -1;

                    // Every data row must contain a CheckBox named chkMembers.
                    isChecked = ((CheckBox)gr.FindControl("chkMembers")).Checked;
                    if (isChecked)
                    {
                        rowIndex = gr.RowIndex;
                        personId = int.Parse(gwCourseMembers.DataKeys[rowIndex].Value.ToString());
                        list.Add(personId);
                    }
                }
                return list;
            }
        }
    }
}
