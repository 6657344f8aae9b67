// Stands in for Microsoft.SharePoint.SPList, SPListCollection, SPListItem, SPListItemCollection and SPFolder: lists
// kept in memory by title in their web, their items holding field values by name.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Microsoft.SharePoint
{
    public enum SPListTemplateType { GenericList, DocumentLibrary, Survey, Events, Announcements }

    public class SPListCollection : SPBaseCollection<SPList>
    {
        private readonly SPWeb web;

        internal SPListCollection(SPWeb web) { this.web = web; }

        public SPList this[string title] { get { return TryGetList(title) ?? throw new ArgumentException("No list named " + title + " in " + web.ServerRelativeUrl); } }

        public SPList this[Guid id] { get { return Items.FirstOrDefault(l => l.ID == id) ?? throw new ArgumentException("No list with the id " + id); } }

        public SPList TryGetList(string title)
        {
            lock (SPSite.Sync) return Items.FirstOrDefault(l => string.Equals(l.Title, title, StringComparison.OrdinalIgnoreCase));
        }

        public Guid Add(string title, string description, SPListTemplateType templateType)
        {
            lock (SPSite.Sync)
            {
                if (Items.Any(l => string.Equals(l.Title, title, StringComparison.OrdinalIgnoreCase)))
                    throw new InvalidOperationException("A list named " + title + " already exists in " + web.ServerRelativeUrl);
                // its URL is its own: a number is added to the title's when another list of the web has it (a renamed one)
                string url = (templateType == SPListTemplateType.DocumentLibrary ? "" : "Lists/") + title, unique = url;
                for (int n = 1; Items.Any(l => string.Equals(l.RootFolder.Url, unique, StringComparison.OrdinalIgnoreCase)); n++) unique = url + n;
                SPList list = new SPList(web, title, description, templateType, unique);
                Items.Add(list);
                return list.ID;
            }
        }

        public void Delete(Guid id) { lock (SPSite.Sync) Items.Remove(this[id]); }
    }

    public class SPList : SPSecurableObject
    {
        internal SPList(SPWeb web, string title, string description, SPListTemplateType templateType, string url)
        {
            ID = Guid.NewGuid();
            ParentWeb = web;
            Title = title;
            Description = description;
            BaseTemplate = templateType;
            Items = new SPListItemCollection(this);
            Fields = new SPFieldCollection(this);
            Fields.Add("Title", SPFieldType.Text, templateType == SPListTemplateType.Announcements);
            if (templateType == SPListTemplateType.Announcements) { Fields.Add("Body", SPFieldType.Note, false); Fields.Add("Expires", SPFieldType.DateTime, false); }
            if (templateType == SPListTemplateType.Events) { Fields.Add("Description", SPFieldType.Note, false); Fields.Add("EventDate", SPFieldType.DateTime, true); Fields.Add("EndDate", SPFieldType.DateTime, true); }
            RootFolder = new SPFolder(web, url);
        }

        public Guid ID { get; private set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public SPListTemplateType BaseTemplate { get; private set; }
        public SPWeb ParentWeb { get; private set; }
        public SPListItemCollection Items { get; private set; }
        public SPFieldCollection Fields { get; private set; }
        public SPFolder RootFolder { get; private set; }
        internal override SPSecurableObject Parent { get { return ParentWeb; } }

        public SPListItem GetItemById(int id) { return Items.GetItemById(id); }

        /// <summary>
        /// Nothing is saved here because a list has no stored state: a new Title or Description
        /// takes effect as soon as it is set, where SharePoint keeps it only after Update.
        /// </summary>
        public void Update() { }

        public void Delete() { ParentWeb.Lists.Delete(ID); }
    }

    public class SPFolder
    {
        private readonly SPWeb web;

        internal SPFolder(SPWeb web, string url) { this.web = web; Url = url; }

        public string Url { get; private set; }
        public string Name { get { return Url.Substring(Url.LastIndexOf('/') + 1); } }
        public string ServerRelativeUrl { get { return web.ServerRelativeUrl.TrimEnd('/') + "/" + Url; } }
    }

    public class SPListItemCollection : SPBaseCollection<SPListItem>
    {
        private readonly SPList list;
        private int lastId;

        internal SPListItemCollection(SPList list) { this.list = list; }

        /// <summary>A new item of the list; it joins the list at its first Update().</summary>
        public SPListItem Add() { return new SPListItem(list); }

        public SPListItem GetItemById(int id)
        {
            lock (SPSite.Sync) return Items.FirstOrDefault(i => i.ID == id) ?? throw new ArgumentException("No item " + id + " in " + list.Title);
        }

        public void DeleteItemById(int id) { GetItemById(id).Delete(); }

        /// <summary>The items as a table: an ID column and one column for each field value an item holds.</summary>
        public DataTable GetDataTable()
        {
            // With no items this returns a table with only the ID column, where SharePoint's
            // GetDataTable returns null. Columns come from the values the items hold, not from the
            // list's fields.
            DataTable table = new DataTable(list.Title);
            table.Columns.Add("ID", typeof(int));
            foreach (SPListItem item in this)
            {
                DataRow row = table.NewRow();
                row["ID"] = item.ID;
                foreach (KeyValuePair<string, object> value in item.Values)
                {
                    if (!table.Columns.Contains(value.Key)) table.Columns.Add(value.Key, value.Value == null ? typeof(object) : value.Value.GetType());
                    row[value.Key] = value.Value ?? DBNull.Value;
                }
                table.Rows.Add(row);
            }
            return table;
        }

        internal void Save(SPListItem item)
        {
            lock (SPSite.Sync)
            {
                if (item.ID != 0) return;
                item.ID = ++lastId;
                Items.Add(item);
            }
        }
    }

    public class SPListItem : SPSecurableObject
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        /// <summary>The content of a document library's file.</summary>
        internal byte[] FileContent;

        internal SPListItem(SPList list)
        {
            ParentList = list;
            UniqueId = Guid.NewGuid();
        }

        public int ID { get; internal set; }
        public Guid UniqueId { get; private set; }
        public SPList ParentList { get; private set; }
        public string Title { get { return this["Title"] as string; } }
        internal override SPSecurableObject Parent { get { return ParentList; } }

        public object this[string fieldName]
        {
            get { object value; return Values.TryGetValue(fieldName, out value) ? value : null; }
            // Any name is stored, where SharePoint throws an ArgumentException for a name that is
            // no field of the list.
            set { Values[fieldName] = value; }
        }

        /// <summary>Saves the item; a new one gets its ID, its author (the current user) and its creation time.</summary>
        public void Update()
        {
            if (ID == 0)
            {
                SPUser author = ParentList.ParentWeb.CurrentUser;
                if (author != null) this["Author"] = author.ID + ";#" + author.Name;
                this["Created"] = DateTime.Now;
            }
            ParentList.Items.Save(this);
        }

        public void Delete() { lock (SPSite.Sync) ParentList.Items.Items.Remove(this); }
    }
}
