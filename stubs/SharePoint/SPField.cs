// Stands in for Microsoft.SharePoint.SPField, SPFieldChoice and SPFieldCollection: the fields (columns) a list
// declares, such as a survey's questions.
using System;
using System.Collections.Specialized;
using System.Linq;

namespace Microsoft.SharePoint
{
    public enum SPFieldType { Text, Note, Number, Integer, Boolean, DateTime, Choice, MultiChoice, URL, User }

    public class SPField
    {
        internal SPField(SPList list, string title, SPFieldType type, bool required)
        {
            Id = Guid.NewGuid();
            ParentList = list;
            // The internal name is the display name unchanged here. SharePoint instead encodes
            // characters such as spaces into the internal name, for example as _x0020_.
            Title = InternalName = title;
            Type = type;
            Required = required;
        }

        public Guid Id { get; private set; }
        public string Title { get; set; }
        public string InternalName { get; private set; }
        public SPFieldType Type { get; private set; }
        public bool Required { get; set; }
        public bool Hidden { get; set; }
        public SPList ParentList { get; private set; }

        /// <summary>
        /// Update does nothing in this stub, so changes to Title or Required hold at once. In
        /// SharePoint they are saved only by Update.
        /// </summary>
        public void Update() { }
    }

    public class SPFieldChoice : SPField
    {
        internal SPFieldChoice(SPList list, string title, SPFieldType type, bool required) : base(list, title, type, required) { }

        public StringCollection Choices { get; } = new StringCollection();
    }

    public class SPFieldCollection : SPBaseCollection<SPField>
    {
        private readonly SPList list;

        internal SPFieldCollection(SPList list) { this.list = list; }

        public SPField this[string name]
        {
            get { return Find(name) ?? throw new ArgumentException("No field " + name + " in " + list.Title); }
        }

        public SPField this[Guid id] { get { return Items.FirstOrDefault(f => f.Id == id) ?? throw new ArgumentException("No field with the id " + id); } }

        public bool ContainsField(string name) { return Find(name) != null; }

        public SPField GetFieldByInternalName(string internalName)
        {
            return Items.FirstOrDefault(f => f.InternalName == internalName) ?? throw new ArgumentException("No field " + internalName + " in " + list.Title);
        }

        /// <summary>Adds a field and returns its internal name; choice fields come as SPFieldChoice.</summary>
        public string Add(string displayName, SPFieldType type, bool required)
        {
            lock (SPSite.Sync)
            {
                if (Find(displayName) != null) throw new ArgumentException("The field " + displayName + " already exists in " + list.Title);
                SPField field = type == SPFieldType.Choice || type == SPFieldType.MultiChoice
                    ? new SPFieldChoice(list, displayName, type, required) : new SPField(list, displayName, type, required);
                Items.Add(field);
                return field.InternalName;
            }
        }

        public void Delete(string name) { lock (SPSite.Sync) Items.Remove(this[name]); }

        private SPField Find(string name)
        {
            return Items.FirstOrDefault(f => string.Equals(f.InternalName, name, StringComparison.OrdinalIgnoreCase) || string.Equals(f.Title, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
