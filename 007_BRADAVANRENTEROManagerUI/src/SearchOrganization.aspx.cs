/*
 * A page that searches organizations by name, lists them in a grid and passes a choice on in two
 * ways. A grid row command builds an Organization from that row's data keys and raises
 * OrganizationSelected to server-side subscribers. The OK button instead reads the grid's selected
 * row and emits a startup script that hands the name and id to a setValues function in the parent
 * window. Labels are filled only on the first request; later requests keep them through the
 * controls' own state.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BRADAVAN.RENTERO.Manager.UI.Events;

namespace BRADAVAN.RENTERO.Manager.UI
{
    public partial class SearchOrganization : System.Web.UI.Page
    {
        /// <summary>
        /// These two fields are copied from the event argument after the subscribers run, and only
        /// when at least one subscriber exists.
        /// </summary>
        private string m_organizationId;
        private string m_organizationName;

        public event OrganizationSelectedEventHandler OrganizationSelected;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                SetConstants();
            }
        }

        public bool ShowOKButton
        {
            get { return btnOK.Visible; }
            set { btnOK.Visible = value; }
        }

        private void SetConstants()
        {
            lblOrganizationName.Text = Constants.TEXT__ORGANIZATION_NAME;
            btnOK.Text = Constants.BUTTON_TEXT__OK;
            btnSearch.Text = Constants.BUTTON_TEXT__SEARCH;
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // The search term is the raw textbox text, and the resulting data set is bound
            // straight to the grid.
            DataSet dsOrganizations = Organization.Search(new SearchOrganizationParameters() { Name = this.txtOrganizationName.Text });

            gwOrganizations.DataSource = dsOrganizations;
            gwOrganizations.DataBind();
        }

        protected void gwOrganizations_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            Organization organization = new Organization();
            // CommandArgument holds the row index. Int32.Parse throws if it is not numeric, and an
            // index beyond DataKeys throws as well.
            DataKey rowKey = gwOrganizations.DataKeys[Int32.Parse(e.CommandArgument.ToString())];
            organization.Id = Convert.ToInt32(rowKey["Id"]);
            organization.Name = rowKey["Name"].ToString();
            OrganizationEventArgs args = new OrganizationEventArgs();
            args.Organization = organization;

            OnOrganizationSelected(args);
        }

        protected virtual void OnOrganizationSelected(OrganizationEventArgs e)
        {
            if (OrganizationSelected != null)
            {
                OrganizationSelected(this, e);
                m_organizationId = e.Organization.Id.ToString();
                m_organizationName = e.Organization.Name;
            }
        }

        protected void btnOK_Click(object sender, EventArgs e)
        {
            string organizationId = string.Empty;
            string organizationName = string.Empty;

            // With no selected row, both values stay empty and setValues is still called with two
            // empty strings.
            if (gwOrganizations.SelectedDataKey != null)
            {
                organizationId = gwOrganizations.SelectedDataKey["Id"].ToString();
                organizationName = gwOrganizations.SelectedDataKey["Name"].ToString();
            }

            this.Page.ClientScript.RegisterStartupScript(typeof(SearchOrganization), "closeThickBox", "self.parent.setValues('" + EscapeForScript(organizationName) + "', '" + EscapeForScript(organizationId) + "');", true);
        }

        /// <summary>
        /// Backslashes are doubled first, so the backslashes added later for quotes and line breaks
        /// are not doubled again. For example, a'b becomes a\'b, and &lt; becomes \x3C.
        /// </summary>
        private static string EscapeForScript(string value)
        {
            return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n").Replace("<", "\\x3C");
        }

        private void SearchOrganization1_OrganizationSelected(object sender, OrganizationEventArgs e)
        {
        }
    }
}
