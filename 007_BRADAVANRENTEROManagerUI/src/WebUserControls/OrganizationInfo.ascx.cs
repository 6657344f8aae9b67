/*
 * Edits one organization through a name box, a parent name box and two hidden fields that hold the
 * organization id and the parent id. On the first request, Page_Load reads the hidden fields
 * (empty counts as 0) and calls Fill. Fill either prepares a new organization under the given
 * parent or loads an existing organization together with its parent. ReturnEditedOrganization then
 * builds an Organization from the hidden ids and the name box, and returns null when the name is
 * empty. The hidden fields hold the lasting state; the integer fields only cache the last value
 * read or set.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public class OrganizationInfo : System.Web.UI.UserControl
    {
        #region Fields
        int m_OrganizationId;
        int m_ParentOrganizationId;
        protected Label labelOrganizationName;
        protected TextBox textBoxOrganizationName;
        protected HiddenField hiddenOrganizationId;
        protected Label labelParentOrganizationName;
        protected TextBox textBoxParentOrganizationName;
        protected HiddenField hiddenParentOrganizationId;
        #endregion //Fields

        #region Properties
        /// <summary>
        /// The getter reparses the hidden field on every read. Convert.ToInt32 throws a
        /// FormatException if the field holds non-numeric text, including an empty string.
        /// </summary>
        public int OrganizationId
        {
            get
            {
                m_OrganizationId = Convert.ToInt32(hiddenOrganizationId.Value);
                return m_OrganizationId;
            }
            set
            {
                hiddenOrganizationId.Value = value.ToString();
                m_OrganizationId = value;
            }
           
        }
        public int ParentOrganizationId
        {
            get
            {
                m_ParentOrganizationId = Convert.ToInt32(hiddenParentOrganizationId.Value);
                return m_ParentOrganizationId;
            }
            set
            {
                hiddenParentOrganizationId.Value = value.ToString();
                m_ParentOrganizationId = value;
            }
         
        }
        #endregion //Properties

        #region Public Methods
        public void Fill()
        {
            // Id 0 means a new organization: the boxes are cleared and only the parent, if any, is
            // shown. For example, parent id 3 makes the parent box show organization 3's name.
            if (OrganizationId == 0)
            {
                EmptyBoxes();
                hiddenParentOrganizationId.Value = ParentOrganizationId.ToString();
                if (ParentOrganizationId != 0)//Alt birim-Root ex.Birimler -> Gelen parent veri belirigin bir birim ise üst birim gelir
                {
                    Organization organization = new Organization();
                    organization.Id = ParentOrganizationId;
                    organization.Load();
                    textBoxParentOrganizationName.Text = organization.Name;
                }
            }
            else
            {
                Organization organization = new Organization();
                organization.Id = OrganizationId;
                organization.Load();              
                // The parent fields are reset first so that a parent from an earlier call is not
                // left behind. Each branch below then refills the hidden value, using "0" for a
                // top-level organization.
                textBoxParentOrganizationName.Text = string.Empty;
                hiddenParentOrganizationId.Value = string.Empty;

                if (organization.ParentOrganizationId != 0)
                {
                    Organization parentOrganization = new Organization();
                    parentOrganization.Id = organization.ParentOrganizationId;
                    parentOrganization.Load();
                    textBoxParentOrganizationName.Text = parentOrganization.Name;
                    hiddenParentOrganizationId.Value = parentOrganization.Id.ToString();
                }
                else if (organization.ParentOrganizationId == 0)//Kendi Oluşuyor.
                {
                    hiddenParentOrganizationId.Value = Constants.ORGANIZATION_TREE__ROOT_NODE_VALUE_STRING;
                }
                textBoxOrganizationName.Text = organization.Name;
            }
        }
        public Organization ReturnEditedOrganization()
        {
            Organization organization = new Organization();
            // A hidden id other than "0" means editing, so the stored organization is loaded and
            // the result starts from it. Otherwise a new Organization is built.
            if (hiddenOrganizationId.Value!="0")
            {
                OrganizationId = Convert.ToInt32(hiddenOrganizationId.Value);
                organization.Id = OrganizationId;
                organization.Load();
            }
            // An empty name makes the method return null, so callers must check for null before
            // saving.
            if (textBoxOrganizationName.Text == string.Empty)
            {
                organization = null;
            }
            else
            {
                organization.Name = textBoxOrganizationName.Text;
                // The parent id is parsed from the hidden field, which Fill leaves as a number
                // string.
                organization.ParentOrganizationId = Convert.ToInt32(hiddenParentOrganizationId.Value);
            }
            return organization;
        }

        /// <summary>
        /// Only the two text boxes are toggled; the hidden ids are not changed.
        /// </summary>
        public void SetEnabledStatus(bool isEnabled)
        {
            SetFieldsEnabledStatus(isEnabled);
        }
        /// <summary>
        /// Clears only the visible text. The hidden ids remain, so a later ReturnEditedOrganization
        /// still targets the same organization.
        /// </summary>
        public void ClearFields()
        {
            EmptyBoxes();
        }
        #endregion //Public Methods

        #region EventHandlers
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request. On postbacks the controls keep their posted values,
            // so Fill is not repeated and user edits survive.
            if (!this.IsPostBack)
            {
                // An empty hidden field becomes 0, so later property reads never parse empty text.
                if (hiddenOrganizationId.Value != string.Empty)
                {
                    OrganizationId = Convert.ToInt32(hiddenOrganizationId.Value);
                }
                else
                {
                    OrganizationId = 0;
                }
                if (hiddenParentOrganizationId.Value != string.Empty)
                {
                    ParentOrganizationId = Convert.ToInt32(hiddenParentOrganizationId.Value);
                }
                else
                {
                    ParentOrganizationId = 0;
                }

                FillTexts();
                Fill();
            }
        }
        #endregion //EventHandlers

        #region Private Methods
        private void FillTexts()
        {
            labelOrganizationName.Text = Constants.TEXT__ORGANIZATION_NAME;
            labelParentOrganizationName.Text = Constants.TEXT__PARENT_ORGANIZATION;
        }
        private void EmptyBoxes()
        {
            textBoxOrganizationName.Text = string.Empty;
            textBoxParentOrganizationName.Text = string.Empty;
        }
        private void SetFieldsEnabledStatus(bool isEnabled)
        {
            textBoxOrganizationName.Enabled = isEnabled;
            textBoxParentOrganizationName.Enabled = isEnabled;
        }
        #endregion //Private Methods

    }
}
