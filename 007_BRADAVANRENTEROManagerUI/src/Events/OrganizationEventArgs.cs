/*
 * Carries the Organization picked in a tree to any handler of OrganizationSelectedEventHandler.
 * The one property is a plain read/write wrapper over a single field, and it has no checks.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager.UI.Events
{
    /// <summary>
    /// OfferedCourseManagement attaches to OrganizationTree1.SelectedOrganizationChanged with this
    /// delegate type.
    /// </summary>
    public delegate void OrganizationSelectedEventHandler(Object sender, OrganizationEventArgs e);
    /// <summary>
    /// Organization selected event arguments
    /// </summary>
    public class OrganizationEventArgs : EventArgs
    {
        #region Fields
        /// <summary>
        /// Stays null until a raiser assigns it.
        /// </summary>
        private Organization m_Organization; 
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the organization.
        /// </summary>
        /// <value>The organization.</value>
        public Organization Organization
        {
            get { return m_Organization; }
            set { m_Organization = value; }
        } 
        #endregion
    }
}
