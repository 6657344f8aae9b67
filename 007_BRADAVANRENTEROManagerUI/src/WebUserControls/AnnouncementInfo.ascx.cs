/*
 * Edits one announcement in a form. Fill loads the announcement whose id is kept in a hidden field
 * and copies its title, body, expiry date and audience into the controls, or clears them when the
 * id is the invalid marker. GetAnnouncement goes the other way and builds an Announcement from the
 * current field values, and AreRequiredFieldsFilled lets a hosting control check the text boxes
 * before that. Because the id lives in the hidden field it survives postbacks, so a host sets
 * AnnouncementId and then calls Fill. Each of the three audience check boxes maps to one
 * SharePoint principal, resolved under elevated privileges.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BRADAVAN.RENTERO.Manager.UI.Events;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint;
using System.Collections.Generic;

namespace BRADAVAN.RENTERO.Manager.UI.WebUserControls
{
    public partial class AnnouncementInfo : System.Web.UI.UserControl
    {
        /// <summary>
        /// Backed by the hidden field so the edit target survives postbacks; the getter parses it
        /// with Convert.ToInt32, which throws FormatException on non-numeric text.
        /// </summary>
        public int AnnouncementId
        {
            get { return Convert.ToInt32(hiddenAnnouncementId.Value); }
            set { hiddenAnnouncementId.Value = value.ToString(); }
        }

        public void Fill()
        {
            Announcement ann = new Announcement();

            // The invalid-id constant stands for a new announcement, so the form is emptied
            // instead of loaded.
            if (AnnouncementId != Constants.INVALID_UNIQUE_ID_VALUE)
            {
                ann.Id = AnnouncementId;
                ann.Load();
                textBoxTitle.Text = ann.Title;
                textBoxBody.Text = ann.Body;
                textBoxExpiry.Text = ann.ExpiryDate.ToShortDateString();
                ArrangePermissionCheckBoxes(ann.Concerned);
            }
            else
            {
                EmptyFields();
            }
        }

        public Announcement GetAnnouncement()
        {
            Announcement ann = null;

            ann = ConstructAnnouncementFromFields();

            return ann;
        }

        public bool AreRequiredFieldsFilled()
        {
            bool areFilled = CheckIfRequiredFieldsAreFilled();
            return areFilled;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The first load always starts in create mode; a host that wants an existing
                // announcement sets AnnouncementId and calls Fill again afterwards.
                AnnouncementId = Constants.INVALID_UNIQUE_ID_VALUE;
                FillTexts();
                Fill();
            }
        }

        private Announcement ConstructAnnouncementFromFields()
        {
            var ann = new Announcement();
            ann.Id = AnnouncementId;
            ann.Title = textBoxTitle.Text;
            ann.Body = textBoxBody.Text;
            // Convert.ToDateTime parses with the current culture and throws on text it cannot
            // read; AreRequiredFieldsFilled only checks that the box is not empty.
            ann.ExpiryDate = Convert.ToDateTime(textBoxExpiry.Text);
            // Moves the expiry to the last millisecond of the chosen day, so midnight at the start
            // of that day becomes 23:59:59.999 of the same day and the announcement stays
            // unexpired through all of it.
            ann.ExpiryDate = ann.ExpiryDate.AddDays(1).AddMilliseconds(-1);
            ann.Concerned = ConstructPermissionList();

            return ann;
        }

        private List<SPPrincipal> ConstructPermissionList()
        {
            var permissionsList = new List<SPPrincipal>();
            // The context site and root web are read outside the delegate only for their ids,
            // which are used to reopen them with elevated rights.
            SPSite renteroSite = SPContext.Current.Site;
            SPWeb renteroWeb = renteroSite.RootWeb;

            // EnsureUser runs on a new SPSite and SPWeb opened inside the elevated delegate,
            // because objects taken from SPContext keep the current user's rights; the using
            // blocks dispose those elevated objects.
            SPSecurity.RunWithElevatedPrivileges(delegate()
            {
                using (SPSite site = new SPSite(renteroSite.ID))
                {
                    using (SPWeb web = site.OpenWeb(renteroWeb.ID))
                    {
                        // Each checked box adds the principal for its group name, so the list
                        // holds zero to three entries in director, instructor, student order.
                        if (checkBoxDirector.Checked == true)
                        {
                            SPUser userD = web.EnsureUser(Constants.ACTIVE_DIRECTORY_GROUP_NAME__DIRECTOR);

                            permissionsList.Add(userD);
                        }

                        if (checkBoxInstructor.Checked == true)
                        {
                            SPUser userI = web.EnsureUser(Constants.ACTIVE_DIRECTORY_GROUP_NAME__INSTRUCTOR);

                            permissionsList.Add(userI);
                        }

                        if (checkBoxStudent.Checked == true)
                        {
                            SPUser userS = web.EnsureUser(Constants.ACTIVE_DIRECTORY_GROUP_NAME__STUDENT);

                            permissionsList.Add(userS);
                        }
                    }
                }
            });

            return permissionsList;
        }

        private void ArrangePermissionCheckBoxes(List<SPPrincipal> concernedList)
        {
            // Boxes are cleared first so that only groups present in concernedList end up checked;
            // an empty list leaves all three unchecked.
            EmptyCheckBoxes();

            SPSite renteroSite = SPContext.Current.Site;
            SPWeb renteroWeb = renteroSite.RootWeb;

            SPSecurity.RunWithElevatedPrivileges(delegate()
            {
                using (SPSite site = new SPSite(renteroSite.ID))
                {
                    using (SPWeb web = site.OpenWeb(renteroWeb.ID))
                    {
                        SPUser userD = web.EnsureUser(Constants.ACTIVE_DIRECTORY_GROUP_NAME__DIRECTOR);
                        SPUser userI = web.EnsureUser(Constants.ACTIVE_DIRECTORY_GROUP_NAME__INSTRUCTOR);
                        SPUser userS = web.EnsureUser(Constants.ACTIVE_DIRECTORY_GROUP_NAME__STUDENT);

                        foreach (SPPrincipal item in concernedList)
                        {
                            // Matching is by Name against the principals EnsureUser returns for
                            // the three group names; a principal matching none of them is ignored.
                            if (item.Name == userD.Name)
                            {
                                checkBoxDirector.Checked = true;
                            }
                            if (item.Name == userI.Name)
                            {
                                checkBoxInstructor.Checked = true;
                            }
                            if (item.Name == userS.Name)
                            {
                                checkBoxStudent.Checked = true;
                            }
                        }
                    }
                }
            });
        }

        private bool CheckIfRequiredFieldsAreFilled()
        {
            // Only emptiness is checked, so text made only of spaces counts as filled.
            bool result = (textBoxTitle.Text != string.Empty)
                        && (textBoxBody.Text != string.Empty)
                        && (textBoxExpiry.Text != string.Empty);

            return result;
        }

        private void FillTexts()
        {
            labelTitle.Text = Constants.MESSAGE__ENTER_TITLE;
            labelBody.Text = Constants.MESSAGE__ENTER_BODY;
            labelExpiry.Text = Constants.MESSAGE__ENTER_EXPIRY_DATE;
            labelDirector.Text = Constants.TEXT__DIRECTOR;
            labelInstructor.Text = Constants.TEXT__INSTRUCTOR;
            labelStudent.Text = Constants.TEXT__STUDENT;
        }

        private void EmptyFields()
        {
            textBoxTitle.Text = string.Empty;
            textBoxBody.Text = string.Empty;
            textBoxExpiry.Text = string.Empty;
            EmptyCheckBoxes();
        }

        private void EmptyCheckBoxes()
        {
            checkBoxDirector.Checked = false;
            checkBoxInstructor.Checked = false;
            checkBoxStudent.Checked = false;
        }
    }
}
