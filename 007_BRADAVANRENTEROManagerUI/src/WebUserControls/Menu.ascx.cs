/*
 * Holds a MenuType value that a hosting page can set, starting as MenuType.NA; loading the control
 * does no work of its own.
 */
using System;
using System.Web.UI;
using BRADAVAN.RENTERO.Manager.UI.Classes;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class Menu : UserControl
    {
        public MenuType MenuType
        {
            get { return m_MenuType; }
            set { m_MenuType = value; }
        }

        private MenuType m_MenuType = MenuType.NA;
        
        protected void Page_Load(object sender, EventArgs e)
        {
           

        }

    }
}
