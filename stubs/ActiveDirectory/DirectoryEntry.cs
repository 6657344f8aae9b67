// Stands in for System.DirectoryServices DirectoryEntry, DirectoryEntries, PropertyCollection and
// PropertyValueCollection as 002 calls them, over the in-memory directory (LDAP:// paths and the WinNT: root).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace System.DirectoryServices
{
    public class DirectoryEntry
    {
        string path, username, password, prefix;
        DirectoryNode node;
        bool isNew;
        PropertyCollection properties;

        public DirectoryEntry()
        {
        }

        public DirectoryEntry(string path, string username, string password)
        {
            this.path = path;
            this.username = username;
            this.password = password;
        }

        DirectoryEntry(DirectoryNode node, string prefix, bool isNew)
        {
            this.node = node;
            this.prefix = prefix;
            this.isNew = isNew;
        }

        internal DirectoryEntry Child(DirectoryNode child, bool isNew)
        {
            return new DirectoryEntry(child, prefix, isNew);
        }

        public string Path
        {
            get { return node != null ? prefix + node.Dn : path; }
            set { path = value; node = null; properties = null; }
        }

        // binds on first use: checks the credentials given, then finds the object the LDAP path names
        internal DirectoryNode Node
        {
            get
            {
                if (node == null)
                {
                    if (path == null || !path.StartsWith("LDAP://", StringComparison.OrdinalIgnoreCase))
                        throw new NotSupportedException(path);
                    lock (InMemoryDirectory.Sync)
                    {
                        // A null user name binds with no check here, where
                        // System.DirectoryServices binds with the caller's own credentials.
                        if (username != null && !InMemoryDirectory.ValidateCredentials(username, password))
                            throw InMemoryDirectory.Error(0x8007052E, "Logon failure: unknown user name or bad password.");
                        int slash = path.IndexOf('/', "LDAP://".Length);
                        DirectoryNode found = InMemoryDirectory.FindByDn(path.Substring(slash + 1));
                        prefix = path.Substring(0, slash + 1);
                        node = found;
                    }
                }
                return node;
            }
        }

        bool IsWinNTDomain
        {
            get { return node == null && path != null && path.StartsWith("WinNT://", StringComparison.OrdinalIgnoreCase); }
        }

        public string Name
        {
            get { return IsWinNTDomain ? path.Substring("WinNT://".Length) : Node.Rdn; }
        }

        public string SchemaClassName
        {
            get { return IsWinNTDomain ? "Domain" : Node.SchemaClass; }
        }

        public DirectoryEntries Children
        {
            get { return new DirectoryEntries(this); }
        }

        public PropertyCollection Properties
        {
            get { return properties ?? (properties = new PropertyCollection(Node)); }
        }

        public void CommitChanges()
        {
            lock (InMemoryDirectory.Sync)
            {
                if (properties != null)
                {
                    foreach (KeyValuePair<string, PropertyValueCollection> property in properties.Loaded.Where(p => p.Value.Changed))
                    {
                        List<object> values = property.Value.Values.Select(v => v is Enum ? (object)Convert.ToInt32(v) : v).ToList();
                        if (values.Count == 0)
                            node.Attributes.Remove(property.Key);
                        else
                            node.Attributes[property.Key] = values;
                        property.Value.Changed = false;
                    }
                }
                if (isNew)
                {
                    InMemoryDirectory.Insert(node);
                    isNew = false;
                }
            }
        }

        // SetPassword on a user; Add / Remove of a member (by its path) on a group
        public object Invoke(string methodName, params object[] args)
        {
            lock (InMemoryDirectory.Sync)
            {
                if (isNew)
                    throw InMemoryDirectory.Error(0x80072030, "There is no such object on the server.");
                // Only SetPassword on a user and Add or Remove on a group work here, and any other
                // name throws NotSupportedException, while System.DirectoryServices passes any
                // ADSI method name on to the object.
                if (Node.SchemaClass != (methodName == "SetPassword" ? "user" : "group") ||
                    (methodName != "SetPassword" && methodName != "Add" && methodName != "Remove"))
                    throw new NotSupportedException(methodName);
                if (methodName == "SetPassword")
                {
                    node.Password = (string)args[0];
                    return null;
                }
                DirectoryNode member = InMemoryDirectory.FindByDn(((string)args[0]).Substring(((string)args[0]).IndexOf('/', "LDAP://".Length) + 1));
                if (methodName == "Add")
                {
                    if (node.Members.Contains(member))
                        throw InMemoryDirectory.Error(0x80071392, "The object already exists.");
                    node.Members.Add(member);
                }
                else if (!node.Members.Remove(member))
                    throw InMemoryDirectory.Error(0x80072035, "The server is unwilling to process the request.");
                return null;
            }
        }

        public void Rename(string newName)
        {
            lock (InMemoryDirectory.Sync)
            {
                InMemoryDirectory.CheckFree(Node.Parent, newName);
                node.Rdn = newName;
                node.Attributes["cn"] = new List<object> { newName.Substring(newName.IndexOf('=') + 1) };
            }
        }

        public void Close()
        {
            properties = null;
        }
    }

    public class DirectoryEntries : IEnumerable
    {
        readonly DirectoryEntry owner;

        internal DirectoryEntries(DirectoryEntry owner)
        {
            this.owner = owner;
        }

        // a new child exists in the directory once it is committed
        public DirectoryEntry Add(string name, string schemaClassName)
        {
            return owner.Child(InMemoryDirectory.NewNode(owner.Node, name, schemaClassName), true);
        }

        public DirectoryEntry Find(string name, string schemaClassName)
        {
            lock (InMemoryDirectory.Sync)
            {
                DirectoryNode child = owner.Node.Children.FirstOrDefault(c => c.Rdn.Equals(name, StringComparison.OrdinalIgnoreCase) &&
                    c.Values("objectClass").Any(v => schemaClassName.Equals((string)v, StringComparison.OrdinalIgnoreCase)));
                if (child == null)
                    throw InMemoryDirectory.Error(0x80072030, "There is no such object on the server.");
                return owner.Child(child, false);
            }
        }

        // removing an object also takes it out of every group it belonged to
        public void Remove(DirectoryEntry entry)
        {
            lock (InMemoryDirectory.Sync)
            {
                if (!owner.Node.Children.Remove(entry.Node))
                    throw InMemoryDirectory.Error(0x80072030, "There is no such object on the server.");
                foreach (DirectoryNode group in InMemoryDirectory.Subtree(InMemoryDirectory.Domain))
                    group.Members.Remove(entry.Node);
            }
        }

        // the WinNT: root lists the domain
        public IEnumerator GetEnumerator()
        {
            if (string.Equals(owner.Path, "WinNT:", StringComparison.OrdinalIgnoreCase))
                return new[] { new DirectoryEntry("WinNT://" + InMemoryDirectory.NetBiosName, null, null) }.GetEnumerator();
            lock (InMemoryDirectory.Sync)
                return owner.Node.Children.Select(c => owner.Child(c, false)).ToList().GetEnumerator();
        }
    }

    public class PropertyCollection
    {
        readonly DirectoryNode node;
        internal readonly Dictionary<string, PropertyValueCollection> Loaded = new Dictionary<string, PropertyValueCollection>(StringComparer.OrdinalIgnoreCase);

        internal PropertyCollection(DirectoryNode node)
        {
            this.node = node;
        }

        public PropertyValueCollection this[string propertyName]
        {
            get
            {
                PropertyValueCollection values;
                if (!Loaded.TryGetValue(propertyName, out values))
                    lock (InMemoryDirectory.Sync)
                        Loaded[propertyName] = values = new PropertyValueCollection(node.Values(propertyName));
                return values;
            }
        }
    }

    public class PropertyValueCollection : IEnumerable
    {
        internal readonly List<object> Values;
        internal bool Changed;

        internal PropertyValueCollection(List<object> values)
        {
            Values = values;
        }

        public object Value
        {
            get { return Values.Count == 0 ? null : Values.Count == 1 ? Values[0] : Values.ToArray(); }
            set
            {
                Values.Clear();
                if (value != null)
                    Values.Add(value);
                Changed = true;
            }
        }

        public int Add(object value)
        {
            Values.Add(value);
            Changed = true;
            return Values.Count - 1;
        }

        public IEnumerator GetEnumerator()
        {
            return Values.GetEnumerator();
        }
    }
}
