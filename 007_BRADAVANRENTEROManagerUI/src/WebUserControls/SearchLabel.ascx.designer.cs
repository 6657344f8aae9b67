namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class SearchLabel
    {
        protected global::System.Web.UI.WebControls.MultiView levelMultiView;

        protected global::System.Web.UI.WebControls.View levelListView;

        protected global::System.Web.UI.WebControls.Label levelListWarningLabel;

        protected global::System.Web.UI.WebControls.GridView levelGridView;

        protected global::System.Web.UI.WebControls.HiddenField levelListHiddenField;

        protected global::System.Web.UI.WebControls.Button createNewLevelButton;

        protected global::System.Web.UI.WebControls.View levelFormView;

        protected global::System.Web.UI.WebControls.Label levelFormWarningLabel;

        protected global::System.Web.UI.WebControls.Label levelNameLabel;

        protected global::System.Web.UI.WebControls.TextBox levelNameTextBox;

        protected global::System.Web.UI.WebControls.Label levelPriorityLabel;

        protected global::System.Web.UI.WebControls.TextBox levelPriorityTextBox;

        protected global::System.Web.UI.WebControls.HiddenField levelFormHiddenField;

        protected global::System.Web.UI.WebControls.Button saveLevelButton;

        protected global::System.Web.UI.WebControls.Button cancelLevelFormButton;
    }
}
