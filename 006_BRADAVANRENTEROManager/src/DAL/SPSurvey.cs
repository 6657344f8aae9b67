using System;
using System.Collections.Generic;

namespace BRADAVAN.RENTERO.Manager.DAL
{
    /// <summary>
    /// A SharePoint survey: its list, its questions and who may answer it
    /// </summary>
    public class SPSurvey
    {
        public string title;
        public string description;
        public Guid guid;
        public string relativeUrl;
        public List<SPQuestion> questions = new List<SPQuestion>();
        public Principals principals;
    }
}
