namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls {
    
    
    /// <summary>
    /// OrganizationTree class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public partial class OrganizationTree {
        
        /// <summary>
        /// OrganizationDetailTree control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.TreeView OrganizationDetailTree;
    }
}
