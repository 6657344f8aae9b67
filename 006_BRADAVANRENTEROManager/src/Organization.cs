/*
 * An organization unit that may sit under another through ParentOrganizationId, kept through
 * OrganizationManager. Save sets Id to the returned id, and Load copies Name and
 * ParentOrganizationId from the row for Id, leaving them when none is found. Delete returns a
 * status code instead of a bool, so callers can tell which link blocks it.
 */
using System.Collections.Generic;
using System.Data;
using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager
{
    public class Organization
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int ParentOrganizationId { get; set; }

        public int Save()
        {
            int id = OrganizationManager.Save(this);
            Id = id;
            return id;
        }

        public bool Update()
        {
            return OrganizationManager.Update(this);
        }

        /// <returns>1 when deleted; -1 on failure; -2 when a course and -3 when a person belongs to the unit.</returns>
        public int Delete()
        {
            return OrganizationManager.Delete(this);
        }

        public void Load()
        {
            Organization organization = OrganizationManager.GetById(Id);
            if (organization != null)
            {
                Name = organization.Name;
                ParentOrganizationId = organization.ParentOrganizationId;
            }
        }

        public List<Organization> GetChildOrganizations()
        {
            // Asks the manager for the units under this one, by this unit's Id.
            return OrganizationManager.GetChildOrganizations(Id);
        }

        public static DataSet Search(SearchOrganizationParameters parameters)
        {
            return OrganizationManager.Search(parameters);
        }
    }

    public struct SearchOrganizationParameters
    {
        public string Name;
    }
}
