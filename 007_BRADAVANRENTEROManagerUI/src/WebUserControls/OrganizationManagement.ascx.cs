/*
 * Drives the organization editing screen. Picking a unit in the tree loads it into the
 * OrganizationInfo form, and New turns the form into a blank child of the unit shown. Save and
 * Delete persist the form through Organization and then rebuild the tree. The form's
 * OrganizationId and ParentOrganizationId are the state all handlers share: an id of 0 means a
 * unit not yet saved, and a parent of 0 means a top unit.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using BRADAVAN.RENTERO.Manager.UI.Events;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    /// <summary>Organization screen: pick a unit in the tree, edit or create it with OrganizationInfo, save, delete.</summary>
    public class OrganizationManagement : UserControl
    {
        #region Fields
        /// <summary>
        /// These are the codes Organization.Delete returns when a unit is still referenced. Any
        /// other result above 0 counts as deleted, and 0 or any other negative value counts as a
        /// failure.
        /// </summary>
        private const int DELETE_RESULT__USED_IN_COURSE = -2;
        private const int DELETE_RESULT__USED_BY_PERSON = -3;
        protected OrganizationTree OrganizationTree1;
        protected OrganizationInfo OrganizationInfo1;
        protected Label lblMessage;
        protected Button btnNew;
        protected Button btnSave;
        protected Button btnDelete;
        #endregion //Fields

        #region EventHandlers
        protected void Page_Load(object sender, EventArgs e)
        {
            // The handler is attached on every request, postbacks included, because a subscription
            // made in code does not outlive the request. Without it, a tree selection would reach
            // no handler.
            OrganizationTree1.SelectedOrganizationChanged += new OrganizationSelectedEventHandler(OrganizationTree1_SelectedOrganizationChanged);
            if (!IsPostBack)
            {
                btnNew.Text = Constants.BUTTON_TEXT__CREATE;
                btnSave.Text = Constants.BUTTON_TEXT__SAVE;
                btnDelete.Text = Constants.BUTTON_TEXT__DELETE;
            }
        }

        private void OrganizationTree1_SelectedOrganizationChanged(object sender, OrganizationEventArgs e)
        {
            OrganizationInfo1.OrganizationId = e.Organization.Id;
            // A parent of 0 marks the form as showing an existing unit rather than a new child.
            OrganizationInfo1.ParentOrganizationId = 0;
            OrganizationInfo1.Fill();
            ShowMessage(string.Empty, true);
        }

        //a new unit under the one shown in the form (a top unit when none is shown)
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // The parent is copied before the id is cleared. For example, with unit 12 shown, the
            // form becomes a new unit with parent 12 and id 0.
            OrganizationInfo1.ParentOrganizationId = OrganizationInfo1.OrganizationId;
            OrganizationInfo1.OrganizationId = 0;
            OrganizationInfo1.Fill();
            ShowMessage(string.Empty, true);
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            Organization organization = OrganizationInfo1.ReturnEditedOrganization();
            // A null from the form is reported as a failure, but the tree is still rebuilt below.
            if (organization == null)
            {
                ShowMessage(Constants.MESSAGE__FEEDBACK_FAIL, false);
            }
            else if (organization.Id > 0)
            {
                // An id above 0 means an existing unit, so it is updated in place rather than
                // inserted.
                bool success = organization.Update();
                ShowMessage(success ? Constants.MESSAGE__FEEDBACK_UPDATE : Constants.MESSAGE__FEEDBACK_FAIL, success);
            }
            else
            {
                // Only a return value above 0 counts as success. The form takes organization.Id
                // afterwards whatever the outcome.
                bool success = organization.Save() > 0;
                ShowMessage(success ? Constants.MESSAGE__FEEDBACK_SAVE : Constants.MESSAGE__FEEDBACK_FAIL, success);
                OrganizationInfo1.OrganizationId = organization.Id;
            }
            // The tree is rebuilt after every save attempt, failed ones included.
            FillTree();
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Delete needs only the id, so a bare Organization is built from the form's current
            // id. With nothing shown, that id is 0.
            Organization organization = new Organization();
            organization.Id = OrganizationInfo1.OrganizationId;
            int result = organization.Delete();
            if (result == DELETE_RESULT__USED_IN_COURSE)
            {
                ShowMessage(Constants.MESSAGE__FEEDBACK_CANNOT_DELETE_ORGANIZATION_COURSE, false);
            }
            else if (result == DELETE_RESULT__USED_BY_PERSON)
            {
                ShowMessage(Constants.MESSAGE__FEEDBACK_CANNOT_DELETE_ORGANIZATION_PERSON, false);
            }
            else if (result > 0)
            {
                ShowMessage(Constants.MESSAGE__FEEDBACK_DELETE, true);
                // Both ids go back to 0 and the fields are cleared, so a following New creates a
                // top unit.
                OrganizationInfo1.OrganizationId = 0;
                OrganizationInfo1.ParentOrganizationId = 0;
                OrganizationInfo1.ClearFields();
                FillTree();
            }
            else
            {
                ShowMessage(Constants.MESSAGE__FEEDBACK_FAIL, false);
            }
        }
        #endregion //EventHandlers

        #region Private Methods
        /// <summary>
        /// Empties the inner TreeView, found by the id OrganizationDetailTree, and then refills it
        /// from the root through FillTreeView(null).
        /// </summary>
        private void FillTree()
        {
            ((TreeView)OrganizationTree1.FindControl("OrganizationDetailTree")).Nodes.Clear();
            OrganizationTree1.FillTreeView(null);
        }

        /// <summary>
        /// The flag picks the label's CSS class. An empty message with true simply blanks the label
        /// after a selection or a New.
        /// </summary>
        private void ShowMessage(string message, bool success)
        {
            lblMessage.Text = message;
            lblMessage.CssClass = success ? Constants.CSS_CLASS__SUCCESS : Constants.CSS_CLASS__ERROR;
        }
        #endregion //Private Methods
    }
}
