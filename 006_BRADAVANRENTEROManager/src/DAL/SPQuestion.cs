using System;
using System.Collections.Specialized;

namespace BRADAVAN.RENTERO.Manager.DAL
{
    /// <summary>
    /// A question of a SharePoint survey: a choice field of its list
    /// </summary>
    public class SPQuestion
    {
        public Guid id;
        public string title;
        public StringCollection choices;
        public bool required;
    }
}
