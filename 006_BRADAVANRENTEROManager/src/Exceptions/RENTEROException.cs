/*
 * Wraps an exception caught in a web control and saves itself through ExceptionManager.Save as
 * soon as it is built. The constructor takes the inner exception's message, type, full text and
 * throwing method, then adds the page and control it surfaced in, the calling method and the
 * signed-in user.
 */
using System;
using System.Diagnostics;
using System.Web;
using System.Web.UI;
using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager.Exceptions
{
    /// <summary>
    /// An exception caught by a user control; records itself into the Exception table.
    /// </summary>
    public class RENTEROException : Exception
    {
        public DateTime ExceptionTime { get; private set; }
        public string ExceptionType { get; private set; }
        public string ExceptionMethod { get; private set; }
        public string ParentPage { get; private set; }
        public string ParentUserControl { get; private set; }
        public string ParentCodeBlock { get; private set; }
        public string UserName { get; private set; }
        public string ExceptionMessage { get; private set; }

        public RENTEROException(Exception innerException, Control source)
            : base(innerException.Message, innerException)
        {
            ExceptionTime = DateTime.Now;
            ExceptionType = innerException.GetType().FullName;
            ExceptionMethod = innerException.TargetSite != null ? innerException.TargetSite.DeclaringType + "." + innerException.TargetSite.Name : string.Empty;
            ParentPage = source.Page != null ? source.Page.AppRelativeVirtualPath : null;
            // A Page or user control (both TemplateControl) is named by its app-relative path; any
            // other control is named by its type name.
            ParentUserControl = source is TemplateControl ? ((TemplateControl)source).AppRelativeVirtualPath : source.GetType().FullName;
            // Frame 1 is the method that called this constructor, such as the control's event
            // handler, not the method that threw.
            ParentCodeBlock = new StackFrame(1).GetMethod().Name;
            // With no HTTP context or no user, the name stays empty instead of throwing.
            UserName = HttpContext.Current != null && HttpContext.Current.User != null ? HttpContext.Current.User.Identity.Name : string.Empty;
            ExceptionMessage = innerException.ToString();

            try
            {
                ExceptionManager.Save(this);
            }
            catch (Exception)
            {
                //the original exception is thrown on whether or not it could be recorded
            }
        }
    }
}
