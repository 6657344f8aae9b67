/*
 * Carries the DataSet of a person search from a selector control to its listeners through
 * SearchEventHandler. The result is created lazily, so listeners reading it never get null.
 */
using System;

namespace BRADAVAN.RENTERO.Manager.UI.Events
{
    public delegate void SearchEventHandler(Object sender, SearchEventArgs e);
    /// <summary>
    /// Arama sonuçlarının geçirildiği SearchEventArgs veri tutucusu.
    /// </summary>
    public class SearchEventArgs:EventArgs
    {
        private System.Data.DataSet searchResult;

        public System.Data.DataSet SearchResult
        {
            get
            {
                // An unassigned or null value is replaced by one empty DataSet, and later reads
                // return that same instance.
                if (searchResult == null)
                {
                    searchResult = new System.Data.DataSet();
                }
                return searchResult;
            }
            set
            {
                searchResult = value;
            }
        }
    }
}
