/*
 * Serves a small OK/Cancel dialog page, loaded in a frame, whose buttons call a JavaScript
 * function on the parent window. Page_Load reads the message, the dialog type and the callback
 * name from the request on every load, postbacks included. The click handlers then emit a startup
 * script that calls self.parent.<callback> with no argument, 'true' or 'false'. These settings
 * live in plain fields, not view state, so each postback depends on the request still carrying
 * those values when Page_Load runs before the click handlers.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace BRADAVAN.RENTERO.Manager.UI
{
    public partial class MessageBox : System.Web.UI.Page
    {
        private bool m_ShowOKButton = false;
        private bool m_ShowCancelButton = false;
        private string m_Message;
        private string m_FunctionToCallOnClick;
        private Classes.MessageBoxType m_MessageBoxType;

        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Button btnOk;
        protected System.Web.UI.WebControls.Button btnCalcel;

        public bool ShowOKButton
        {
            get { return m_ShowOKButton; }
            set { m_ShowOKButton = value; }
        }

        public bool ShowCancelButton
        {
            get { return m_ShowCancelButton; }
            set { m_ShowCancelButton = value; }
        }
                
        public string Message
        {
            get { return m_Message; }
            set { m_Message = value; }
        }

        public Classes.MessageBoxType MessageBoxType
        {
            get { return m_MessageBoxType; }
            set { m_MessageBoxType = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Request's indexer looks in the query string and also in the posted form, cookies and
            // server variables.
            string message = Request["message"];
            string type = Request["type"];
            string onClickFunction = Request["onclickfunction"];

            if (!string.IsNullOrEmpty(message))
                Message = message;

            if (!string.IsNullOrEmpty(type))
            {
                // Matching is exact and case-sensitive. "info" gives an OK-only Information box
                // and "question" gives OK plus Cancel as YesNo. Any other value leaves both button
                // flags false and MessageBoxType at its default.
                if (type.Equals("info"))
                {
                    this.ShowOKButton = true;
                    MessageBoxType = Classes.MessageBoxType.Information;
                }
                else if (type.Equals("question"))
                {
                    this.ShowOKButton = true;
                    this.ShowCancelButton = true;
                    MessageBoxType = Classes.MessageBoxType.YesNo;
                }
            }

            // The callback name is kept only if it is a dotted chain of JavaScript identifiers,
            // such as "refreshList" or "app.dialogs.close". Anything else, for example "alert(1)",
            // leaves the field unset before it is pasted into script.
            if (!string.IsNullOrEmpty(onClickFunction)
                && Regex.IsMatch(onClickFunction, @"^[A-Za-z_$][\w$]*(\.[A-Za-z_$][\w$]*)*$"))            
                m_FunctionToCallOnClick = onClickFunction;                            
        }

        protected void BtnOkClick(object sender, System.EventArgs e)
        {
            // Both branches register under the same key, so at most one call is emitted per
            // request. A type other than Information or YesNo registers nothing.
            if (MessageBoxType == Classes.MessageBoxType.Information)
                Page.ClientScript.RegisterStartupScript(typeof(MessageBox), "closeThickBox", "self.parent." + m_FunctionToCallOnClick + "();", true);
            else if (MessageBoxType == Classes.MessageBoxType.YesNo)
                Page.ClientScript.RegisterStartupScript(typeof(MessageBox), "closeThickBox", "self.parent." + m_FunctionToCallOnClick + "('true');", true);
        }

        protected void BtnCalcelClick(object sender, System.EventArgs e)
        {

            // Cancel always passes 'false', whatever the dialog type.
            Page.ClientScript.RegisterStartupScript(typeof(MessageBox), "closeThickBox", "self.parent." + m_FunctionToCallOnClick + "('false');", true);
        }
    }
}
