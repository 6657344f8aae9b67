namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class DateFilter
    {
        protected global::System.Web.UI.WebControls.DropDownList ddlDate;
    }
}
