// Stands in for Microsoft.SharePoint.SPPrincipal, SPUser, SPGroup and their collections: the users and groups of the
// site collection. Users come in by EnsureUser(login name); a login name such as "Directors", "Instructors" or
// "Students" names a group of the user directory (the Active Directory stand-in), which holds its members.
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.DirectoryServices;
using System.Linq;

namespace Microsoft.SharePoint
{
    public abstract class SPPrincipal
    {
        internal SPPrincipal(string name)
        {
            ID = SPSite.NextPrincipalId();
            Name = LoginName = name;
        }

        public int ID { get; private set; }
        public string Name { get; set; }
        public string LoginName { get; protected set; }

        internal abstract bool Includes(SPUser user);
    }

    public class SPUser : SPPrincipal
    {
        internal SPUser(string loginName) : base(loginName) { }

        public string Email { get; set; }

        public SPGroupCollection Groups
        {
            get
            {
                SPGroupCollection groups = new SPGroupCollection();
                groups.Items.AddRange(SPSite.Groups.Where(g => g.Includes(this)));
                return groups;
            }
        }

        internal override bool Includes(SPUser user) { return user == this || IsDirectoryMember(LoginName, user.LoginName); }

        // as SharePoint resolves a domain group: whether the directory (the Active Directory web.config names) lists the user in it
        private static bool IsDirectoryMember(string group, string user)
        {
            NameValueCollection settings = ConfigurationManager.AppSettings;
            DirectoryEntry domain = new DirectoryEntry("LDAP://" + settings["DCName"] + "/DC=" + settings["DomainName"].Replace(".", ",DC="), settings["ADUsername"], settings["ADPassword"]);
            SearchResult found = new DirectorySearcher(domain) { Filter = "(&(objectClass=group)(sAMAccountName=" + group.Substring(group.IndexOf('\\') + 1) + "))" }.FindOne();
            if (found == null) return false;
            string path = found.GetDirectoryEntry().Path, dn = path.Substring(path.IndexOf('/', "LDAP://".Length) + 1);
            // Only a direct member passes, since memberOf here lists only the groups that hold the
            // user. A user in a group nested inside this one is not found, though a Windows
            // sign-in token, which SharePoint goes by, also holds nested groups.
            return new DirectorySearcher(domain) { Filter = "(&(objectClass=user)(sAMAccountName=" + user.Substring(user.IndexOf('\\') + 1) + ")(memberOf=" + dn + "))" }.FindOne() != null;
        }
    }

    public class SPGroup : SPPrincipal
    {
        internal SPGroup(string name) : base(name) { }

        public string Description { get; set; }
        public SPPrincipal Owner { get; set; }
        public SPUserCollection Users { get; } = new SPUserCollection();

        public void AddUser(SPUser user) { lock (SPSite.Sync) if (!Users.Items.Contains(user)) Users.Items.Add(user); }

        public void RemoveUser(SPUser user) { lock (SPSite.Sync) Users.Items.Remove(user); }

        /// <summary>
        /// Nothing is saved here: a new Name, Description or Owner takes effect as soon as it is
        /// set, where SharePoint keeps it only after Update.
        /// </summary>
        public void Update() { }

        internal override bool Includes(SPUser user) { return Users.Items.Contains(user); }
    }

    public class SPUserCollection : SPBaseCollection<SPUser>
    {
        internal SPUserCollection() { }

        public SPUser this[string loginName] { get { return Find(loginName) ?? throw new ArgumentException("No user " + loginName); } }

        public SPUser GetByID(int id) { return Items.FirstOrDefault(u => u.ID == id) ?? throw new ArgumentException("No user with the id " + id); }

        public void Remove(string loginName) { lock (SPSite.Sync) Items.Remove(this[loginName]); }

        internal SPUser Find(string loginName)
        {
            return Items.FirstOrDefault(u => string.Equals(u.LoginName, loginName, StringComparison.OrdinalIgnoreCase));
        }
    }

    public class SPGroupCollection : SPBaseCollection<SPGroup>
    {
        internal SPGroupCollection() { }

        public SPGroup this[string name]
        {
            get { return Items.FirstOrDefault(g => string.Equals(g.Name, name, StringComparison.OrdinalIgnoreCase)) ?? throw new ArgumentException("No group " + name); }
        }

        public SPGroup GetByID(int id) { return Items.FirstOrDefault(g => g.ID == id) ?? throw new ArgumentException("No group with the id " + id); }

        public void Add(string name, SPPrincipal owner, SPUser defaultUser, string description)
        {
            lock (SPSite.Sync)
            {
                if (Items.Any(g => string.Equals(g.Name, name, StringComparison.OrdinalIgnoreCase))) throw new ArgumentException("The group " + name + " already exists");
                SPGroup group = new SPGroup(name) { Owner = owner, Description = description };
                if (defaultUser != null) group.Users.Items.Add(defaultUser);
                Items.Add(group);
            }
        }

        public void Remove(string name) { lock (SPSite.Sync) Items.Remove(this[name]); }
    }
}
