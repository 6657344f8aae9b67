using System;
using System.Web.UI.WebControls;
using BRADAVAN.RENTERO.Manager.UI.Events;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    /// <summary>
    /// Chooses a period from today: 1 day, 3 days, 1 week or 1 month ahead (before today when IsPast is set).
    /// </summary>
    public partial class DateFilter : System.Web.UI.UserControl
    {
        public event DateSelectedEventHandler DateSelected;

        private bool m_isPast;
        /// <summary>
        /// The period ends today (e.g. announcements since the date) instead of starting today.
        /// </summary>
        public bool IsPast
        {
            get { return m_isPast; }
            set { m_isPast = value; }
        }

        /// <summary>
        /// The end of the period chosen (the end of its last day), or its start when IsPast; DateTime.MinValue while none is chosen.
        /// </summary>
        public DateTime SelectedDate
        {
            get
            {
                if (ddlDate.SelectedIndex <= 0)
                {
                    return DateTime.MinValue;
                }

                int days = int.Parse(ddlDate.SelectedValue);
                return IsPast ? DateTime.Today.AddDays(-days) : DateTime.Today.AddDays(days + 1);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                ddlDate.Items.Add(new ListItem(Constants.STUDENT_ACTIVITY___SET_DUE_DATE, "0"));
                ddlDate.Items.Add(new ListItem(Constants.STUDENT_ACTIVITY___ONE_DAY, "1"));
                ddlDate.Items.Add(new ListItem(Constants.STUDENT_ACTIVITY___THREE_DAY, "3"));
                ddlDate.Items.Add(new ListItem(Constants.STUDENT_ACTIVITY___ONE_WEEK, "7"));
                ddlDate.Items.Add(new ListItem(Constants.STUDENT_ACTIVITY___ONE_MONTH, "30"));
            }
        }

        protected void ddlDate_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DateSelected != null)
            {
                DateEventArgs args = new DateEventArgs();
                args.Date = SelectedDate;
                DateSelected(this, args);
            }
        }
    }
}
