// Stands in for SharePoint's permissions: SPBasePermissions, role definitions, role assignments, and the securable
// objects (web, list, item) that hold them or inherit them from their parent.
using System;
using System.Linq;

namespace Microsoft.SharePoint
{
    [Flags]
    public enum SPBasePermissions : long
    {
        /// <summary>
        /// These are small consecutive bit values, and FullMask is -1 (every bit). SharePoint's own
        /// values are spread over the 64-bit mask, and its FullMask is the largest positive long.
        /// </summary>
        EmptyMask = 0, ViewListItems = 1, AddListItems = 2, EditListItems = 4, DeleteListItems = 8, Open = 16,
        ViewPages = 32, ManageLists = 64, ManageWeb = 128, ManagePermissions = 256, FullMask = -1
    }

    public enum SPRoleType { None, Reader, Contributor, WebDesigner, Administrator }

    public class SPRoleDefinition
    {
        internal SPRoleDefinition(string name, SPRoleType type, SPBasePermissions permissions)
        {
            Name = name;
            Type = type;
            BasePermissions = permissions;
        }

        public string Name { get; private set; }
        public SPRoleType Type { get; private set; }
        public SPBasePermissions BasePermissions { get; set; }
    }

    public class SPRoleDefinitionCollection : SPBaseCollection<SPRoleDefinition>
    {
        internal SPRoleDefinitionCollection()
        {
            const SPBasePermissions read = SPBasePermissions.ViewListItems | SPBasePermissions.Open | SPBasePermissions.ViewPages;
            const SPBasePermissions contribute = read | SPBasePermissions.AddListItems | SPBasePermissions.EditListItems | SPBasePermissions.DeleteListItems;
            // Only these four role definitions exist here. SharePoint also defines Limited Access,
            // and others depending on the template.
            Items.Add(new SPRoleDefinition("Full Control", SPRoleType.Administrator, SPBasePermissions.FullMask));
            Items.Add(new SPRoleDefinition("Design", SPRoleType.WebDesigner, contribute | SPBasePermissions.ManageLists));
            Items.Add(new SPRoleDefinition("Contribute", SPRoleType.Contributor, contribute));
            Items.Add(new SPRoleDefinition("Read", SPRoleType.Reader, read));
        }

        public SPRoleDefinition this[string name]
        {
            get { return Items.FirstOrDefault(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase)) ?? throw new ArgumentException("No role definition " + name); }
        }

        public SPRoleDefinition GetByType(SPRoleType type) { return Items.First(d => d.Type == type); }
    }

    public class SPRoleDefinitionBindingCollection : SPBaseCollection<SPRoleDefinition>
    {
        internal SPRoleDefinitionBindingCollection() { }

        public void Add(SPRoleDefinition roleDefinition) { lock (SPSite.Sync) if (!Items.Contains(roleDefinition)) Items.Add(roleDefinition); }

        public bool Contains(SPRoleDefinition roleDefinition) { return Items.Contains(roleDefinition); }
    }

    public class SPRoleAssignment
    {
        public SPRoleAssignment(SPPrincipal principal) { Member = principal; }

        public SPPrincipal Member { get; private set; }
        public SPRoleDefinitionBindingCollection RoleDefinitionBindings { get; } = new SPRoleDefinitionBindingCollection();
    }

    public class SPRoleAssignmentCollection : SPBaseCollection<SPRoleAssignment>
    {
        internal SPRoleAssignmentCollection() { }

        public void Add(SPRoleAssignment roleAssignment) { lock (SPSite.Sync) Items.Add(roleAssignment); }

        public void Remove(SPPrincipal principal) { lock (SPSite.Sync) Items.RemoveAll(a => a.Member == principal); }

        internal bool Grant(SPUser user, SPBasePermissions permissions)
        {
            SPBasePermissions granted = this.Where(a => a.Member.Includes(user))
                .SelectMany(a => a.RoleDefinitionBindings).Aggregate(SPBasePermissions.EmptyMask, (all, d) => all | d.BasePermissions);
            return (granted & permissions) == permissions;
        }
    }

    public abstract class SPSecurableObject
    {
        private SPRoleAssignmentCollection roleAssignments;

        internal abstract SPSecurableObject Parent { get; }

        public bool HasUniqueRoleAssignments { get { return roleAssignments != null; } }

        public SPRoleAssignmentCollection RoleAssignments { get { return roleAssignments ?? Parent.RoleAssignments; } }

        public void BreakRoleInheritance(bool copyRoleAssignments)
        {
            if (roleAssignments != null) return;
            SPRoleAssignmentCollection own = new SPRoleAssignmentCollection();
            if (copyRoleAssignments) own.Items.AddRange(Parent.RoleAssignments);
            roleAssignments = own;
        }

        public void ResetRoleInheritance() { if (Parent != null) roleAssignments = null; }

        /// <summary>Whether the current user holds all these permissions here (always, in elevated code).</summary>
        public bool DoesUserHavePermissions(SPBasePermissions permissionMask)
        {
            if (SPSecurity.Elevated) return true;
            SPUser user = SPContext.Current == null ? null : SPContext.Current.Web.CurrentUser;
            return user != null && RoleAssignments.Grant(user, permissionMask);
        }
    }
}
