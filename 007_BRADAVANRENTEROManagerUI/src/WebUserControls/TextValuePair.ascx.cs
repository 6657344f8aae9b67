/*
 * A user control that pairs a visible textbox with a hidden field, so a display text and a
 * separate value travel together in one form post. The exposed client IDs let client script locate
 * both inputs, and CssClass styles only the textbox.
 */
using System;
using System.Web.UI;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class TextValuePair : UserControl
    {
        public string Text
        {
            get
            {
                return txtText.Text;
            }
            set
            {
                txtText.Text = value;
            }
        }

        public string Value
        {
            get
            {
                return hdnValue.Value;
            }
            set
            {
                hdnValue.Value = value;
            }
        }

        public string CssClass
        {
            get
            {
                return txtText.CssClass;
            }
            set
            {
                txtText.CssClass = value;
            }
        }

        public string TextboxClientID
        {
            get
            {
                return txtText.ClientID;
            }
        }

        public string ValueClientID
        {
            get
            {
                return hdnValue.ClientID;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
