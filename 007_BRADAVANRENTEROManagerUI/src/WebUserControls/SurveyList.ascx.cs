/*
 * On every load, including postbacks, collects the titles of the RENTEROAnket list items that the
 * current user may view into the public surveys list.
 */
using System;
using System.Collections.Generic;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class SurveyList : System.Web.UI.UserControl
    {
        public List<string> surveys;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The using block disposes the opened SPWeb when the loop ends or throws.
            using (Microsoft.SharePoint.SPWeb web = Microsoft.SharePoint.SPContext.Current.Web.Site.OpenWeb())
            {
                Microsoft.SharePoint.SPList surveyList = web.Lists["RENTEROAnket"];
                surveys = new List<string>();

                foreach (Microsoft.SharePoint.SPListItem item in surveyList.Items)
                {
                    if (item.DoesUserHavePermissions(Microsoft.SharePoint.SPBasePermissions.ViewListItems))
                        surveys.Add(item.Title);
                }
            }
        }
    }
}
