// Stands in for System.DirectoryServices DirectorySearcher, SearchResult and its property collections as 002 calls
// them: FindOne over the subtree of the search root with the LDAP filters 002 builds, in the in-memory directory.
using System.Collections.Generic;
using System.Linq;

namespace System.DirectoryServices
{
    public enum SearchScope
    {
        Subtree = 2
    }

    public enum ReferralChasingOption
    {
        All = 0x60
    }

    public class DirectorySearcher
    {
        readonly DirectoryEntry searchRoot;

        public DirectorySearcher(DirectoryEntry searchRoot)
        {
            this.searchRoot = searchRoot;
        }

        public SearchScope SearchScope { get; set; }

        public ReferralChasingOption ReferralChasing { get; set; }

        public string Filter { get; set; }

        public SearchResult FindOne()
        {
            lock (InMemoryDirectory.Sync)
            {
                // SearchScope and ReferralChasing are ignored: the search always covers the search
                // root itself and its whole subtree, as System.DirectoryServices does only for
                // Subtree, its default.
                DirectoryNode found = InMemoryDirectory.Subtree(searchRoot.Node).FirstOrDefault(n =>
                {
                    int i = 0;
                    return InMemoryDirectory.Matches(n, Filter, ref i);
                });
                return found == null ? null : new SearchResult(searchRoot.Child(found, false), found);
            }
        }
    }

    public class SearchResult
    {
        readonly DirectoryEntry entry;

        internal SearchResult(DirectoryEntry entry, DirectoryNode node)
        {
            this.entry = entry;
            Properties = new ResultPropertyCollection();
            foreach (string name in node.Attributes.Keys.Concat(new[] { "memberOf" }))
            {
                List<object> values = node.Values(name);
                if (values.Count > 0)
                    Properties.Values[name] = new ResultPropertyValueCollection(values);
            }
        }

        public ResultPropertyCollection Properties { get; private set; }

        public DirectoryEntry GetDirectoryEntry()
        {
            return entry;
        }
    }

    public class ResultPropertyCollection
    {
        internal readonly Dictionary<string, ResultPropertyValueCollection> Values = new Dictionary<string, ResultPropertyValueCollection>(StringComparer.OrdinalIgnoreCase);

        public bool Contains(string propertyName)
        {
            return Values.ContainsKey(propertyName);
        }

        public ResultPropertyValueCollection this[string name]
        {
            get
            {
                ResultPropertyValueCollection values;
                return Values.TryGetValue(name, out values) ? values : new ResultPropertyValueCollection(new List<object>());
            }
        }
    }

    public class ResultPropertyValueCollection
    {
        readonly List<object> values;

        internal ResultPropertyValueCollection(List<object> values)
        {
            this.values = values;
        }

        public object this[int index]
        {
            get { return values[index]; }
        }
    }
}
