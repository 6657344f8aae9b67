/*
 * Manages certificates in a three-view MultiView: a grid of all certificates, a form for creating
 * or editing one, and a page for adding and removing the selected certificate's courses. The
 * certificate being worked on is never kept in a field. The Certificate property rebuilds it from
 * hdnCertificateId and the text boxes on each read and writes those controls on each set, so the
 * hidden field is the state shared across views and postbacks. Grid commands load a certificate
 * into the form, save inserts or updates it, and both CourseList controls raise CourseSelected
 * events wired in Page_Load.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;
using BRADAVAN.RENTERO.Manager.DAL;
using BRADAVAN.RENTERO.Manager.Exceptions;
using BRADAVAN.RENTERO.Manager.UI.Classes;
using BRADAVAN.RENTERO.Manager.UI.Events;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class CertificateManagement : System.Web.UI.UserControl
    {
        #region Fields

        /// <summary>
        /// Views are switched by index: the first-view constant shows the list, 1 the form and 2
        /// the course assignment page, as the handlers below use them.
        /// </summary>
        protected System.Web.UI.WebControls.MultiView certificateMultiView;

        #region Certificate Views

        protected System.Web.UI.WebControls.View certificateListView;
        protected System.Web.UI.WebControls.Label lblCertificateListWarning;
        protected System.Web.UI.WebControls.GridView gwCertificates;
        protected System.Web.UI.WebControls.Button btnNew;
        
        
        protected System.Web.UI.WebControls.View certificateFormView;
        protected System.Web.UI.WebControls.Label lblCertificateFormWarning;
        protected System.Web.UI.WebControls.Label lblCertificateTitle;
        protected System.Web.UI.WebControls.TextBox txtCertificateTitle;
        protected System.Web.UI.WebControls.Label lblCertificateText;
        protected System.Web.UI.WebControls.TextBox txtCertificateText;
        protected System.Web.UI.WebControls.Button btnSave;
        protected System.Web.UI.WebControls.Button btnCancelEdit;
        protected System.Web.UI.WebControls.HiddenField hdnCertificateId;

        #endregion

        #region Certificate Details Views

        protected System.Web.UI.WebControls.View lastView;
        protected System.Web.UI.WebControls.Label lblCourseListWarning;
        /// <summary>
        /// Shows the certificate's current courses; picking one removes it from the certificate.
        /// </summary>
        protected CourseList deleteCourseList;
        protected System.Web.UI.WebControls.HiddenField hdnSelectedCourseId;
        protected System.Web.UI.WebControls.Button btnBackCertificate;
        protected OrganizationTree OrganizationTree1;
        /// <summary>
        /// Shows courses of the organization chosen in OrganizationTree1; picking one adds it to
        /// the certificate.
        /// </summary>
        protected CourseList addCourseList;
        /// <summary>
        /// Holds the id of the last course picked for adding; SelectedCourseIds reads it.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField hdnCourseId;

        #endregion
       
        #endregion

        #region Properties

        #region Certificate Properties

        /// <summary>
        /// Not a stored value: each get returns a new Certificate built from the form, and each set
        /// fills the form and reloads its course list. Certificate.RemoveCourse(...) followed by
        /// Certificate.Id therefore uses two separate objects that agree only through the controls.
        /// </summary>
        public Certificate Certificate
        {
            get
            {
                return FillCertificateByForm();
            }
            set
            {
                FillFormByCertificate(value);
            }
        }

        #endregion

        #endregion

        #region Page Events

        protected void Page_Load(object sender, EventArgs e)
        {

            // The list is bound and the first view shown only on the initial request; later
            // requests rely on the controls' view state.
            if (!IsPostBack)
            {
                FillCertificates();
                certificateMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
            }

            SetConstants();

            // Event subscriptions are not kept between requests, so they are re-added here on
            // every load, before postback events are raised, for the child lists' CourseSelected
            // and the tree's change events to reach this control.
            this.OrganizationTree1.SelectedOrganizationChanged += new Events.OrganizationSelectedEventHandler(OrganizationTree1_SelectedOrganizationChanged);
            addCourseList.CourseListType = ECourseList.AddCourse;
            deleteCourseList.CourseListType = ECourseList.DeleteCourse;

            addCourseList.CourseSelected += new Events.CourseSelectedEventHandler(addCourseList_CourseSelected);
            deleteCourseList.CourseSelected += new Events.CourseSelectedEventHandler(deleteCourseList_CourseSelected);

        }

        #endregion

        #region Cource Add/Remove pageevents 

        private void deleteCourseList_CourseSelected(object sender, CourseEventArgs e)
        {
            try
            {
                DeleteCourseFromCertificate(e);
            }

            catch (Exception ex)
            {
                // Any failure is wrapped with this control as context and rethrown, so callers see
                // a RENTEROException instead of the original type.
                throw new RENTEROException(ex, this);
            }
        }

        private void DeleteCourseFromCertificate(CourseEventArgs e)
        {
            List<int> selectedCourseIds = new List<int>();

            // A missing course or a non-positive id is ignored and no message is shown.
            if (e.Course != null && e.Course.Id > 0)
            {
                selectedCourseIds.Add(e.Course.Id);

                // The id goes through a one-element list. Certificate is rebuilt from the form
                // here, so hdnCertificateId decides which certificate loses the course.
                Certificate.RemoveCourse(selectedCourseIds);

                // The list is rebound so the removed course disappears in the same response.
                FillCourses(Certificate.Id);

                lblCourseListWarning.Text = Constants.SAVE_SUCCESSFUL_MESSAGE;
                lblCourseListWarning.CssClass = Constants.CSS_CLASS__SUCCESS;
                lblCourseListWarning.Visible = true;
            }
        }



        private void addCourseList_CourseSelected(object sender, CourseEventArgs e)
        {
            try
            {
                AddCourseToCertificate(e);
            }

            catch (Exception ex)
            {
                throw new RENTEROException(ex, this);
            }
        }

        private void AddCourseToCertificate(CourseEventArgs e)
        {
            // The picked id is recorded in hdnCourseId before any of the checks below.
            hdnCourseId.Value = e.Course.Id.ToString();

            // Adding needs a saved certificate in the form (a positive hdnCertificateId) and a
            // positive course id. Otherwise only the warning below is shown.
            if (Certificate.Id > 0 && e.Course != null && e.Course.Id > 0)
            {
                int result = Certificate.AddCourse(e.Course.Id);

                FillCourses(Certificate.Id);

                // AddCourse reports a course already in the certificate with a dedicated error
                // value, and every other result counts as success. The course list was refreshed
                // just before, in either case.
                if (result == Constants.CERTIFICATE___COURSE_EXIST_IN_CERTIFICATE_ERROR_VALUE)
                {
                    lblCourseListWarning.CssClass = Constants.CSS_CLASS__ERROR;
                    lblCourseListWarning.Visible = true;
                    lblCourseListWarning.Text = Constants.CERTIFICATE___COURSE_EXIST_IN_CERTIFICATE_ERROR_STRING;
                }
                else
                {
                    lblCourseListWarning.CssClass = Constants.CSS_CLASS__SUCCESS;
                    lblCourseListWarning.Visible = true;
                    lblCourseListWarning.Text = Constants.SAVE_SUCCESSFUL_MESSAGE;
                }                
            }
            else
            {
                lblCourseListWarning.Visible = true;
                lblCourseListWarning.CssClass = Constants.CSS_CLASS__WARNING;
                lblCourseListWarning.Text = Constants.CERTIFICATE___SELECT_COURSE_ERROR;
            }
        }

        private void OrganizationTree1_SelectedOrganizationChanged(object sender, OrganizationEventArgs e)
        {
            // Changing the organization only retargets the add list; the certificate and its
            // current courses are untouched.
            addCourseList.Organization = e.Organization;
        }

    #endregion
        
        #region Certificate Methods

        /// <summary>
        /// Binds the DataSet from Certificate.GetAll straight to the grid. The Id data key read in
        /// gwCertificates_SelectedIndexChanged must come from this set.
        /// </summary>
        private void FillCertificates()
        {
            DataSet certificates = new DataSet();
            certificates = Certificate.GetAll();
            this.gwCertificates.DataSource = certificates;
            this.gwCertificates.DataBind();
        }

        /// <summary>
        /// An empty hidden field means a new certificate, so Id gets the invalid-id constant and
        /// SaveCertificate will insert. A non-numeric value would make int.Parse throw.
        /// </summary>
        private Certificate FillCertificateByForm()
        {
            Certificate certificate = new Certificate();

            certificate.Id = Constants.INVALID_UNIQUE_ID_VALUE;

            if (this.hdnCertificateId.Value != string.Empty)
            {
                certificate.Id = int.Parse(this.hdnCertificateId.Value);
            }

            certificate.Text = this.txtCertificateText.Text;
            certificate.Title = this.txtCertificateTitle.Text;

            return certificate;
        }

        /// <summary>
        /// The Id must be written first because FillCourses reads it back through the Certificate
        /// getter.
        /// </summary>
        private void FillFormByCertificate(Certificate certificate)
        {
            this.hdnCertificateId.Value = certificate.Id.ToString();
            this.txtCertificateText.Text = certificate.Text;
            this.txtCertificateTitle.Text = certificate.Title;

            FillCourses(certificate.Id);
        }

        /// <summary>
        /// Captions are reset from Constants on every request, postbacks included.
        /// </summary>
        private void SetConstants()
        {
            btnNew.Text = Constants.BUTTON_TEXT__CREATE;
            lblCertificateTitle.Text = Constants.TEXT__CERTIFICATE_NAME;
            lblCertificateText.Text = Constants.TEXT__CERTIFICATE_TEXT;
            btnBackCertificate.Text = Constants.BUTTON_TEXT__BACK;
        }

        #region Certificate Form Methods

        /// <summary>
        /// On success the form is cleared and the list is rebound and shown with a message. On
        /// failure the form view, index 1, stays visible with an error so the user can retry.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (!ValidateFields())
            {
                this.lblCertificateFormWarning.Text = Constants.CERTIFICATE__INSUFFICIENT_VALUE_STRING;
                this.lblCertificateFormWarning.CssClass = Constants.CSS_CLASS__WARNING;
                this.lblCertificateFormWarning.Visible = true;
            }
            else
            {
                bool result = false;
             
                result = SaveCertificate();

                if (result)
                {
                    ClearFields();
                    this.lblCertificateListWarning.Visible = true;
                    this.lblCertificateListWarning.CssClass = Constants.CSS_CLASS__SUCCESS;
                    this.lblCertificateListWarning.Text = Constants.SAVE_SUCCESSFUL_MESSAGE;
                    FillCertificates();
                    this.certificateMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
                }
                else
                {
                     this.lblCertificateFormWarning.Visible = true;
                     this.lblCertificateFormWarning.CssClass = Constants.CSS_CLASS__ERROR;
                     this.lblCertificateFormWarning.Text = Constants.SAVE_UNSUCCESSFUL_MESSAGE;
                     this.certificateMultiView.ActiveViewIndex = 1;
                }

            }
        }

        /// <summary>
        /// A positive id updates and yields Update's bool. Otherwise Save runs and counts as
        /// success when it returns a positive number: Save returning 12 gives true, and 0 gives
        /// false. Each Certificate access here builds a fresh object from the form.
        /// </summary>
        private bool SaveCertificate()
        {
            bool result = false;

            int saveResult = 0;
            
            if (Certificate.Id > 0)
            {
                result = Certificate.Update();
            }
            else
            {
                saveResult = Certificate.Save();
            }

            return result || saveResult > 0;
        }

        /// <summary>
        /// Emptying hdnCertificateId is what turns the next save into an insert. The grid selection
        /// and all three warning labels are cleared too.
        /// </summary>
        private void ClearFields()
        {
            this.txtCertificateText.Text = string.Empty;
            this.txtCertificateTitle.Text = string.Empty;
            this.hdnCertificateId.Value = string.Empty;
            this.gwCertificates.SelectedIndex = Constants.GRID_VIEW__UNSELECT_INDEX;
            this.lblCertificateListWarning.Visible = false;
            this.lblCertificateListWarning.Text = string.Empty;
            this.lblCertificateFormWarning.Visible = false;
            this.lblCertificateFormWarning.Text = string.Empty;
            this.lblCourseListWarning.Visible = false;
            this.lblCourseListWarning.Text = string.Empty;
        }

        /// <summary>
        /// A new certificate starts from a cleared form, so no earlier id carries over into the
        /// save.
        /// </summary>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            ClearFields();

            this.certificateMultiView.ActiveViewIndex = 1;
        }

        #endregion

        #region Certificate List Methods

        /// <summary>
        /// Loads the selected row's certificate by its Id data key through the Certificate setter,
        /// which also lists its courses, and opens the course page, index 2.
        /// </summary>
        protected void gwCertificates_SelectedIndexChanged(object sender, EventArgs e)
        {
            int certificateId = int.Parse(this.gwCertificates.SelectedDataKey["Id"].ToString());
            Certificate cert = new Certificate();
            cert.Id = certificateId;
            cert.Load();
            this.Certificate = cert;

            this.certificateMultiView.ActiveViewIndex = 2;
        }
        #endregion

        #region Cource Add/Remove methods

        /// <summary>
        /// Wraps hdnCourseId in a list. An empty field gives an empty list, and "5" gives [5].
        /// </summary>
        private List<int> SelectedCourseIds
        {
            get
            {
                List<int> selectedCourseIds = new List<int>();

                if (this.hdnCourseId.Value != string.Empty)
                {
                    selectedCourseIds.Add(int.Parse(hdnCourseId.Value));
                }

                return selectedCourseIds;
            }
        }

        protected void btnAddCourse_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The positive-id check and GetCourses both use the certificate read back from the form,
        /// not the certificateId argument. With no saved certificate the delete list is not
        /// reassigned.
        /// </summary>
        private void FillCourses(int certificateId)
        {
            if (Certificate.Id > 0)
            {
                this.deleteCourseList.Courses = Certificate.GetCourses();
            }
        }

        protected void btnRemove_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Shows the form view with whatever the form controls already hold.
        /// </summary>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            this.certificateMultiView.ActiveViewIndex = 1;
        }


        /// <summary>
        /// Returns to the list. The form's text and hidden id are left as they are; only the
        /// warning is cleared.
        /// </summary>
        protected void btnCancelEdit_Click(object sender, EventArgs e)
        {
            this.lblCertificateFormWarning.Text = string.Empty;
            this.lblCertificateFormWarning.Visible = false;
            this.certificateMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
        }

        protected void btnBackCertificate_Click(object sender, EventArgs e)
        {
            certificateMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;
        }

        #endregion

        #region Certificate Grid Events

        /// <summary>
        /// Dispatches on the command name. Any other command, such as the grid's built-in Select,
        /// falls through here untouched.
        /// </summary>
        protected void gwCertificates_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                if (e.CommandName == Constants.ROW_COMMAND_VALUE__EDIT_CERTIFICATE)
                {
                    EditCertificate(e);
                }
                else if (e.CommandName == Constants.ROW_COMMAND_VALUE__DELETE_CERTIFICATE)
                {
                    DeleteCertificate(e);
                }
                
            }
            catch (Exception ex)
            {
                throw new RENTEROException(ex, this);
            }
        }

        /// <summary>
        /// CommandArgument must hold the certificate id. A successful delete rebinds the list. A
        /// failed one writes its error on the form's warning label and switches to the form view,
        /// index 1, rather than the list.
        /// </summary>
        private void DeleteCertificate(GridViewCommandEventArgs e)
        {
            bool result = false;
            int certificateId = int.Parse(e.CommandArgument.ToString());


            Certificate certificate = new Certificate();
            certificate.Id = certificateId;


            result = certificate.Delete();

            if (result)
            {
                lblCertificateListWarning.Text = Constants.MESSAGE__FEEDBACK_DELETE;
                lblCertificateListWarning.CssClass = Constants.CSS_CLASS__SUCCESS;
                lblCertificateListWarning.Visible = true;
                FillCertificates();
                this.certificateMultiView.ActiveViewIndex = Constants.MULTI_VIEW__FIRST_VIEW_INDEX;                
            }
            else
            {
                lblCertificateFormWarning.Text = Constants.SAVE_UNSUCCESSFUL_MESSAGE;
                lblCertificateFormWarning.CssClass = Constants.CSS_CLASS__ERROR;
                lblCertificateFormWarning.Visible = true;
                this.certificateMultiView.ActiveViewIndex = 1;
            }
        }

        /// <summary>
        /// Loads the row's certificate through the Certificate setter, which also refreshes its
        /// course list, then opens the form view.
        /// </summary>
        private void EditCertificate(GridViewCommandEventArgs e)
        {
            int certificateId = int.Parse(e.CommandArgument.ToString());


            Certificate cert = new Certificate();
            cert.Id = certificateId;
            cert.Load();
            this.Certificate = cert;

            this.certificateMultiView.ActiveViewIndex = 1;
        }

        #endregion

        #region Validation

        /// <summary>
        /// &amp;= runs both validations even when the first fails. The form is valid only when both
        /// text boxes pass.
        /// </summary>
        private bool ValidateFields()
        {
            bool isValid = true;
            isValid &= FormValidator.ValidateTextBox(this.txtCertificateTitle);
            isValid &= FormValidator.ValidateTextBox(this.txtCertificateText);
            return isValid;
        }

        #endregion

        #endregion




    }
}
