/*
 * Shows a grades table for a SharePoint web in a GridView and gives the same DataSet to an
 * exporter, so an export matches what is shown. Page_Load records whether a current offered course
 * exists. It takes the web from WebGuid, or from the current web when WebGuid is empty, and binds
 * on every request. While the grid builds its header row, SetColumnHeaders replaces numeric
 * headers with assignment titles. SetGuid rebinds the grid and the exporter for another web.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BRADAVAN.RENTERO.Manager.DAL;
using Microsoft.SharePoint;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class AssignmentGrades : System.Web.UI.UserControl
    {
        private Guid m_WebGuid;
        private bool m_isInOfferedCourse;

        public Guid WebGuid
        {
            get { return this.m_WebGuid; }
            set
            {
                this.m_WebGuid = value;
            }
        }

        public bool IsInOfferedCourse{
            get { return m_isInOfferedCourse; }
            set { m_isInOfferedCourse = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            OfferedCourse oc = SharepointHelper.CurrentOfferedCourse;
            if(oc == null){
                IsInOfferedCourse = false;
            }else{
                IsInOfferedCourse = true;
            }
            
            Guid webGuid;

            // An unset WebGuid equals Guid.Empty, which sends the lookup to the current SharePoint
            // web's ID.
            if (WebGuid == default(Guid)){
                webGuid = GetCurrentWebGuid();
            }else {
                webGuid = WebGuid;
            }

            DataSet ds = SLKAssignmentHelper.GetAllAssignmentGradesByWeb(webGuid);
            // Attached before DataBind because the header row is created during binding; attaching
            // it afterwards would leave the raw headers in place.
            gvGrades.RowCreated += new GridViewRowEventHandler(gvGrades_RowCreated);
            gvGrades.DataSource = ds;
            gvGrades.DataBind();

            DataExporter1.DataSource = ds;
        }

        private void gvGrades_RowCreated(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.Header)
            {
                SetColumnHeaders(e.Row);
            }
        }

        private void SetColumnHeaders(GridViewRow row)
        {
            int temp = 0;

            if (gvGrades.DataSource != null){
                // Column 0 keeps its header and column 1 gets the name label. From column 2 on, a
                // header that parses as an integer is treated as an assignment Id, so "42" becomes
                // the title returned for 42. Non-numeric headers stay as they are.
                for (int i = 1; i < row.Cells.Count; i++){
                    if (i == 1){
                        row.Cells[i].Text = Constants.TEXT_NAME_LASTNAME;
                    }else if (i > 1){
                        if (Int32.TryParse(row.Cells[i].Text,out temp)){
                            row.Cells[i].Text = SLKAssignmentHelper.GetAssignmentTitleById(temp);
                        }
                    }
                }
            }

        }

        public void SetGuid(Guid webGuid)
        {
            DataSet ds = SLKAssignmentHelper.GetAllAssignmentGradesByWeb(webGuid);
            gvGrades.DataSource = ds;
            gvGrades.DataBind();

            DataExporter1.DataSource = ds;
        }

        public Guid GetCurrentWebGuid()
        {
            Guid webGuid;

            SPWeb currentWeb;


            currentWeb = SharepointHelper.CurrentWeb;
            webGuid = currentWeb.ID;

            return webGuid;           
        }
    }
}
