// Stands in for Microsoft.SharePoint.SPSite, SPWeb and SPWebCollection: the one site collection of the web process,
// kept in memory (fresh at each start), its URL taken from the current request, its webs by server-relative URL.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;

namespace Microsoft.SharePoint
{
    public class SPSite : IDisposable
    {
        internal static readonly object Sync = new object();
        private static readonly Guid id = Guid.NewGuid();
        internal static readonly SPUserCollection Users = new SPUserCollection();
        internal static readonly SPGroupCollection Groups = new SPGroupCollection();
        internal static readonly SPRoleDefinitionCollection RoleDefinitions = new SPRoleDefinitionCollection();
        private static readonly SPWeb rootWeb = NewRootWeb();
        private static int lastPrincipalId;

        internal SPSite() { }

        public SPSite(Guid id)
        {
            if (id != SPSite.id) throw new FileNotFoundException("No site collection with the id " + id);
        }

        public Guid ID { get { return id; } }

        public string Url
        {
            // The URL is the scheme and host of the current request, or a fixed local address
            // without one. It is not the site collection's own stored URL as in SharePoint.
            get { return HttpContext.Current == null ? "http://localhost" : HttpContext.Current.Request.Url.GetLeftPart(UriPartial.Authority); }
        }

        public SPWeb RootWeb { get { return rootWeb; } }

        /// <summary>The absolute URL of a server-relative URL: the site collection is at the root of the server.</summary>
        public string MakeFullUrl(string serverRelativeUrl) { return Url + serverRelativeUrl; }

        public SPWeb OpenWeb() { return rootWeb; }

        public SPWeb OpenWeb(Guid webId)
        {
            SPWeb web = rootWeb.Find(w => w.ID == webId);
            if (web == null) throw new FileNotFoundException("No web with the id " + webId);
            return web;
        }

        public SPWeb OpenWeb(string serverRelativeUrl)
        {
            string url = "/" + serverRelativeUrl.Trim('/');
            SPWeb web = rootWeb.Find(w => string.Equals(w.ServerRelativeUrl, url, StringComparison.OrdinalIgnoreCase));
            if (web == null) throw new FileNotFoundException("No web at " + url);
            return web;
        }

        // the root web as the RENTERO site holds it: with the list of its surveys, RENTEROAnket (title, survey list id);
        // the directors own the site, the instructors contribute to its webs (as the announcement lists), the students read them
        private static SPWeb NewRootWeb()
        {
            SPWeb web = new SPWeb(null, "", "RENTERO");
            web.Lists[web.Lists.Add("RENTEROAnket", "", SPListTemplateType.GenericList)].Fields.Add("SurveyId", SPFieldType.Text, true);
            foreach (Tuple<string, SPRoleType> grant in new[] { Tuple.Create("Directors", SPRoleType.Administrator), Tuple.Create("Instructors", SPRoleType.Contributor), Tuple.Create("Students", SPRoleType.Reader) })
            {
                SPRoleAssignment assignment = new SPRoleAssignment(web.EnsureUser(grant.Item1));
                assignment.RoleDefinitionBindings.Add(RoleDefinitions.GetByType(grant.Item2));
                web.RoleAssignments.Add(assignment);
            }
            return web;
        }

        internal static int NextPrincipalId() { lock (Sync) return ++lastPrincipalId; }

        /// <summary>
        /// Dispose is empty here, and so is SPWeb's below. SharePoint's Dispose frees the object's
        /// unmanaged resources.
        /// </summary>
        public void Dispose() { }
    }

    public class SPWeb : SPSecurableObject, IDisposable
    {
        internal SPWeb(SPWeb parent, string name, string title)
        {
            ID = Guid.NewGuid();
            ParentWeb = parent;
            Name = name;
            Title = title;
            Webs = new SPWebCollection(this);
            Lists = new SPListCollection(this);
            // Every web gets these same lists at creation, whatever its template. SharePoint
            // provisions lists from the web template.
            Lists.Add("Duyurular", "", SPListTemplateType.Announcements); // as a team site (LCID 1055) starts
            SPFieldCollection calendar = Lists[Lists.Add("Ders Takvimi", "", SPListTemplateType.Events)].Fields; // the class calendar, with its live classes
            calendar.Add("CanliDersBaglantisi", SPFieldType.URL, false); calendar.Add("CanliDersMi", SPFieldType.Boolean, false); calendar.Add("IstekMi", SPFieldType.Boolean, false); calendar.Add("OlusturanId", SPFieldType.Integer, false);
            Lists.Add("Ders Belgeleri", "", SPListTemplateType.DocumentLibrary); // and the libraries of RENTERO's webs
            Lists.Add("Medya Kutuphanesi", "", SPListTemplateType.DocumentLibrary);
            Lists.Add("Ders Wikisi", "", SPListTemplateType.DocumentLibrary); // the class wiki and forum of the menus
            Lists.Add("Ders Forumu", "", SPListTemplateType.GenericList);
            if (parent == null) BreakRoleInheritance(false);
        }

        public Guid ID { get; private set; }
        public string Name { get; private set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public bool AllowUnsafeUpdates { get; set; }
        public SPWeb ParentWeb { get; private set; }
        public bool IsRootWeb { get { return ParentWeb == null; } }
        public SPSite Site { get { return new SPSite(); } }
        public SPWebCollection Webs { get; private set; }
        public SPListCollection Lists { get; private set; }
        public SPUserCollection SiteUsers { get { return SPSite.Users; } }
        public SPGroupCollection SiteGroups { get { return SPSite.Groups; } }
        public SPRoleDefinitionCollection RoleDefinitions { get { return SPSite.RoleDefinitions; } }
        internal override SPSecurableObject Parent { get { return ParentWeb; } }

        public string ServerRelativeUrl
        {
            get { return IsRootWeb ? "/" : ParentWeb.ServerRelativeUrl.TrimEnd('/') + "/" + Name; }
        }

        public string Url { get { return Site.Url + (IsRootWeb ? "" : ServerRelativeUrl); } }

        /// <summary>The signed-in user of the request (the system account in elevated code), null when anonymous.</summary>
        public SPUser CurrentUser
        {
            get
            {
                if (SPSecurity.Elevated) return EnsureUser(@"SHAREPOINT\system");
                HttpContext http = HttpContext.Current;
                if (http == null || http.User == null || !http.User.Identity.IsAuthenticated) return null;
                return EnsureUser(http.User.Identity.Name);
            }
        }

        public SPUser EnsureUser(string loginName)
        {
            lock (SPSite.Sync)
            {
                SPUser user = SPSite.Users.Find(loginName);
                if (user == null) SPSite.Users.Items.Add(user = new SPUser(loginName));
                return user;
            }
        }

        /// <summary>
        /// Update does nothing, so Title and Description changes take effect at once. In SharePoint
        /// they are saved only by Update.
        /// </summary>
        public void Update() { }

        public void Delete()
        {
            if (IsRootWeb) throw new InvalidOperationException("The root web cannot be deleted");
            lock (SPSite.Sync) ParentWeb.Webs.Items.Remove(this);
        }

        internal SPWeb Find(Func<SPWeb, bool> match)
        {
            return match(this) ? this : Webs.Select(w => w.Find(match)).FirstOrDefault(w => w != null);
        }

        public void Dispose() { }
    }

    public class SPWebCollection : SPBaseCollection<SPWeb>
    {
        private readonly SPWeb parent;

        internal SPWebCollection(SPWeb parent) { this.parent = parent; }

        public SPWeb this[string name]
        {
            get { return Items.FirstOrDefault(w => string.Equals(w.Name, name, StringComparison.OrdinalIgnoreCase)) ?? throw new ArgumentException("No web named " + name); }
        }

        public SPWeb this[Guid id] { get { return Items.FirstOrDefault(w => w.ID == id) ?? throw new ArgumentException("No web with the id " + id); } }

        public SPWeb Add(string strWebUrl) { return Add(strWebUrl, strWebUrl.Trim('/'), "", 1055, null, false, false); }

        /// <summary>
        /// nLCID, strWebTemplate and bConvertIfThere are ignored in this stub. SharePoint uses the
        /// template and locale to provision the new web.
        /// </summary>
        public SPWeb Add(string strWebUrl, string strTitle, string strDescription, uint nLCID, string strWebTemplate, bool useUniquePermissions, bool bConvertIfThere)
        {
            string name = strWebUrl.Trim('/');
            lock (SPSite.Sync)
            {
                if (Items.Any(w => string.Equals(w.Name, name, StringComparison.OrdinalIgnoreCase)))
                    throw new InvalidOperationException("A web named " + name + " already exists under " + parent.ServerRelativeUrl);
                SPWeb web = new SPWeb(parent, name, strTitle) { Description = strDescription };
                if (useUniquePermissions) web.BreakRoleInheritance(false);
                Items.Add(web);
                return web;
            }
        }

        public void Delete(string strWebUrl) { this[strWebUrl.Trim('/')].Delete(); }
    }

    /// <summary>The shared part of the stand-in's collections: counted, indexed and enumerated over a snapshot.</summary>
    public abstract class SPBaseCollection<T> : IEnumerable<T>
    {
        internal readonly List<T> Items = new List<T>();

        public int Count { get { return Items.Count; } }

        public T this[int index] { get { return Items[index]; } }

        public IEnumerator<T> GetEnumerator()
        {
            lock (SPSite.Sync) return Items.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
