/*
 * Connects an organization tree to a course list: each load subscribes to the tree's selection
 * event, whose handler hands the chosen organization to the list.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BRADAVAN.RENTERO.Manager.UI.Events;

namespace BRADAVAN.RENTERO.Manager.UI
{
    public partial class TestCourseList : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Wired on every request, postbacks included, because event handlers are not kept
            // between requests.
            OrganizationTree1.SelectedOrganizationChanged += new OrganizationSelectedEventHandler(OrganizationTree1_SelectedOrganizationChanged);
        }

        private void OrganizationTree1_SelectedOrganizationChanged(object sender, OrganizationEventArgs e)
        {
            CourseList1.Organization = e.Organization;
        }
    }
}
