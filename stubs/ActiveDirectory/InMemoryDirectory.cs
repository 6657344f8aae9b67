// Stands in for the Active Directory domain controller itself: the directory kept in memory (static, per process,
// fresh at each start), its initial content, the LDAP filters 002 builds and the credential check of enabled accounts.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text.RegularExpressions;

namespace System.DirectoryServices
{
    internal class DirectoryNode
    {
        public DirectoryNode Parent;
        public string Rdn;
        public string Password;
        public readonly List<DirectoryNode> Children = new List<DirectoryNode>();
        public readonly List<DirectoryNode> Members = new List<DirectoryNode>();
        public readonly Dictionary<string, List<object>> Attributes = new Dictionary<string, List<object>>(StringComparer.OrdinalIgnoreCase);

        public string Dn { get { return Parent == null ? Rdn : Rdn + "," + Parent.Dn; } }

        public string SchemaClass { get { return (string)Attributes["objectClass"].Last(); } }

        // member and memberOf are kept as links, so they follow renames and deletions
        public List<object> Values(string name)
        {
            if (name.Equals("memberOf", StringComparison.OrdinalIgnoreCase))
                return InMemoryDirectory.Subtree(InMemoryDirectory.Domain).Where(g => g.Members.Contains(this)).Select(g => (object)g.Dn).ToList();
            if (name.Equals("member", StringComparison.OrdinalIgnoreCase))
                return Members.Select(m => (object)m.Dn).ToList();
            List<object> values;
            return Attributes.TryGetValue(name, out values) ? new List<object>(values) : new List<object>();
        }
    }

    internal static class InMemoryDirectory
    {
        internal static readonly object Sync = new object();
        internal const string NetBiosName = "RENTERO";
        const string DomainSid = "S-1-5-21-2009152637-1409208714-3350267451";
        const int AccountDisable = 0x2;
        static int nextRid = 1100;
        internal static readonly DirectoryNode Domain = Seed();

        // initial directory: the OU 002 works in, the role groups and the accounts users sign in with
        static DirectoryNode Seed()
        {
            DirectoryNode domain = Insert(NewNode(null, "DC=rentero,DC=local", "domainDNS"));
            DirectoryNode ou = Insert(NewNode(Insert(NewNode(domain, "OU=UEPLSTOU", "organizationalUnit")), "OU=personelOU", "organizationalUnit"));
            string[][] accounts =
            {
                new[] { "yonetici", "Yönetici", "", "Directors" },
                new[] { "ayilmaz", "Ayşe", "Yılmaz", "Students" },
                new[] { "mdemir", "Mehmet", "Demir", "Instructors" }
            };
            foreach (string[] account in accounts)
            {
                DirectoryNode group = Insert(NewNode(ou, "CN=" + account[3], "group"));
                Set(group, "sAMAccountName", account[3]);
                Set(group, "groupType", unchecked((int)0x80000002));
                DirectoryNode user = NewNode(ou, "CN=" + account[0], "user");
                Set(user, "sAMAccountName", account[0]);
                Set(user, "givenName", account[1]);
                if (account[2] != "") Set(user, "sn", account[2]);
                Set(user, "displayName", (account[1] + " " + account[2]).Trim());
                Set(user, "UserPrincipalName", account[0] + "@rentero.local");
                Set(user, "mail", account[0] + "@rentero.local");
                Set(user, "userAccountControl", 0x10200);
                user.Password = "Rentero.2009";
                group.Members.Add(Insert(user));
            }
            return domain;
        }

        static void Set(DirectoryNode node, string name, object value)
        {
            node.Attributes[name] = new List<object> { value };
        }

        internal static DirectoryNode NewNode(DirectoryNode parent, string rdn, string schemaClass)
        {
            DirectoryNode node = new DirectoryNode { Parent = parent, Rdn = rdn };
            node.Attributes["objectClass"] = (schemaClass == "user" ? new[] { "top", "person", "organizationalPerson", "user" } : new[] { "top", schemaClass }).Cast<object>().ToList();
            return node;
        }

        internal static DirectoryNode Insert(DirectoryNode node)
        {
            if (node.Parent != null)
            {
                CheckFree(node.Parent, node.Rdn);
                node.Parent.Children.Add(node);
            }
            Set(node, "cn", node.Rdn.Substring(node.Rdn.IndexOf('=') + 1));
            if ((node.SchemaClass == "user" || node.SchemaClass == "group") && !node.Attributes.ContainsKey("objectSid"))
            {
                SecurityIdentifier sid = new SecurityIdentifier(DomainSid + "-" + nextRid++);
                byte[] binary = new byte[sid.BinaryLength];
                sid.GetBinaryForm(binary, 0);
                Set(node, "objectSid", binary);
            }
            if (node.SchemaClass == "user" && !node.Attributes.ContainsKey("userAccountControl"))
                Set(node, "userAccountControl", 0x200 | AccountDisable);
            return node;
        }

        internal static void CheckFree(DirectoryNode parent, string rdn)
        {
            if (parent.Children.Any(c => c.Rdn.Equals(rdn, StringComparison.OrdinalIgnoreCase)))
                throw Error(0x80071392, "The object already exists.");
        }

        internal static COMException Error(uint code, string message)
        {
            return new COMException(message, unchecked((int)code));
        }

        internal static IEnumerable<DirectoryNode> Subtree(DirectoryNode node)
        {
            return new[] { node }.Concat(node.Children.SelectMany(Subtree));
        }

        internal static DirectoryNode FindByDn(string dn)
        {
            DirectoryNode node = Subtree(Domain).FirstOrDefault(n => n.Dn.Equals(dn, StringComparison.OrdinalIgnoreCase));
            if (node == null)
                throw Error(0x80072030, "There is no such object on the server.");
            return node;
        }

        // LDAP filters: (&(...)(...)) and (attribute=value) with \XX escapes; objectSid matches its S-1-5-... form
        internal static bool Matches(DirectoryNode node, string filter, ref int i)
        {
            i++;
            if (filter[i] == '&')
            {
                bool all = true;
                for (i++; filter[i] == '('; )
                    all &= Matches(node, filter, ref i);
                i++;
                return all;
            }
            // Only (&...) and (attribute=value) are read here; an LDAP server also takes |, !,
            // presence and * wildcards, but a * here is compared as a plain character, so (cn=a*)
            // matches only a value that is literally a*.
            int equals = filter.IndexOf('=', i), end = filter.IndexOf(')', equals);
            string attribute = filter.Substring(i, equals - i);
            // Each \XX escape becomes one character on its own, whereas LDAP reads the escaped
            // bytes as UTF-8, so a non-ASCII letter sent as two escapes (\c3\b6) is two characters
            // here and matches no stored value that holds that letter.
            string value = Regex.Replace(filter.Substring(equals + 1, end - equals - 1), @"\\([0-9a-fA-F]{2})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
            i = end + 1;
            return node.Values(attribute).Any(v => string.Equals(v is byte[] ? new SecurityIdentifier((byte[])v, 0).Value : Convert.ToString(v), value, StringComparison.OrdinalIgnoreCase));
        }

        // user name as sAMAccountName, DOMAIN\name or user principal name
        internal static bool ValidateCredentials(string userName, string password)
        {
            string name = (userName ?? "").Substring((userName ?? "").IndexOf('\\') + 1);
            lock (Sync)
            {
                DirectoryNode user = Subtree(Domain).FirstOrDefault(n => n.SchemaClass == "user" &&
                    n.Values("sAMAccountName").Concat(n.Values("UserPrincipalName")).Any(v => name.Equals((string)v, StringComparison.OrdinalIgnoreCase)));
                return user != null && user.Password != null && user.Password == password &&
                    (Convert.ToInt32(user.Values("userAccountControl")[0]) & AccountDisable) == 0;
            }
        }
    }
}
