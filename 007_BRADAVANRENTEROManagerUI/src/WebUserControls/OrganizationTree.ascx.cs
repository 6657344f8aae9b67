/*
 * Shows organizations in a TreeView and reports which one the user clicks. On the first request
 * Page_Load adds a top node, either a fixed root or NodeOrganization. FillTreeView then loads each
 * node's child organizations recursively, using the integer Id kept in the node's Value. On
 * selection the handler builds an Organization from the chosen node, stores it in
 * SelectedOrganization and raises SelectedOrganizationChanged.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BRADAVAN.RENTERO.Manager.UI.Events;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class OrganizationTree : System.Web.UI.UserControl
    {

        /// <summary>
        /// Raised after a node is selected; the event data holds an Organization with only the
        /// node's Id and Name set.
        /// </summary>
        public event OrganizationSelectedEventHandler SelectedOrganizationChanged;

        #region Client Properties
        /// <summary>
        /// Organization property which will be displayed in TreeView. 
        /// In TreeView only this Organization will be displayed. If you give this property null value
        /// whole organization structure will be displayed
        /// </summary>
        public Organization NodeOrganization
        {
            get { return m_NodeOrganization; }
            set { m_NodeOrganization = value; }
        }

        /// <summary>
        /// Property which store selected organization in OrganizationTree.
        /// </summary>
        public Organization SelectedOrganization
        {
            get { return m_SelectedOrganization; }
            set { m_SelectedOrganization = value; }
        }
        #endregion


        #region fields
        private Organization m_NodeOrganization;
        private Organization m_SelectedOrganization;
        #endregion

        #region Methods




        /// <summary>
        /// This method created hierarching node list for TreeView
        /// </summary>
        /// <param name="node">Raw tree node</param>        
        public void FillTreeView(TreeNode node)
        {
            // A null node means start from the fixed root, which is created, added to the tree and
            // then filled like any other node.
            if (node == null)
            {
                node = new TreeNode();
                node.Text = Constants.ORGANIZATION_TREE__ROOT_NODE_TEXT;
                node.Value = Constants.ORGANIZATION_TREE__ROOT_NODE_VALUE_STRING;
                AddNodeToTree(this.OrganizationDetailTree, node);
            }

            Organization organization = new Organization();
            // Every node Value, including the root constant, must parse as an Int32 or
            // Convert.ToInt32 throws; the parsed Id decides whose children are loaded.
            organization.Id = Convert.ToInt32(node.Value);

            List<Organization> organizationList = new List<Organization>();
            organizationList = organization.GetChildOrganizations();

            TreeNode treenode = null;


            foreach (Organization org in organizationList)
            {
                treenode = new TreeNode();
                treenode.Text = org.Name;
                treenode.Value = org.Id.ToString();
                node.ChildNodes.Add(treenode);
                // Only children of nodes that have a parent are collapsed. With top node R, child
                // A and grandchild B, A is left as created and B is collapsed, so the tree opens
                // one level deep.
                if (node.Parent != null)
                {

                    treenode.Collapse();
                }
                // Depth-first: each child's whole subtree is filled before the next sibling is
                // added, and recursion stops at organizations with an empty child list.
                FillTreeView(treenode);
            }
        }

      


        protected void Page_Load(object sender, EventArgs e)
        {
            // The tree is built only on the first request; on postbacks the selection handler
            // reads the nodes the TreeView already holds.
            if (!IsPostBack)
            {
                if (NodeOrganization == null)
                    FillTreeView(null);
                else
                {
                    // With NodeOrganization set, that organization becomes the single top node, so
                    // only its subtree is shown.
                    TreeNode node = new TreeNode();
                    node.Text = NodeOrganization.Name;
                    node.Value = NodeOrganization.Id.ToString();
                    AddNodeToTree(this.OrganizationDetailTree, node);
                    FillTreeView(node);
                }
            }
        }

        private void AddNodeToTree(TreeView tree, TreeNode node)
        {
            tree.Nodes.Add(node);
        }

        private void Initialize()
        {
            this.NodeOrganization = null;
            this.SelectedOrganization = null;
        }

        protected void OrganizationDetailTreeSelectedNodeChanged(object sender, EventArgs e)
        {
            // A fresh Organization is built from the node rather than loaded, so only Id and Name
            // are filled.
            this.SelectedOrganization = new Organization();
            this.SelectedOrganization.Id = Convert.ToInt32(this.OrganizationDetailTree.SelectedNode.Value);
            this.SelectedOrganization.Name = this.OrganizationDetailTree.SelectedNode.Text;

            OrganizationEventArgs eventArgs = new OrganizationEventArgs();
            eventArgs.Organization = SelectedOrganization;
            OnSelectedOrganizationChanged(eventArgs);
        }

               


        #region Protected Methods
        protected virtual void OnSelectedOrganizationChanged(OrganizationEventArgs e)
        {
            // With no subscribers the event is null and nothing is raised.
            if (SelectedOrganizationChanged != null)
                SelectedOrganizationChanged(this, e);
        }
        #endregion
        #endregion




    }
}
