namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls {
    
    
    /// <summary>
    /// StudentOfferedCourses class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public partial class StudentOfferedCourses {
        
        /// <summary>
        /// lblOfferedCoursesWarning control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label lblOfferedCoursesWarning;
    }
}
