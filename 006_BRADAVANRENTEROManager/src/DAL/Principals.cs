using System.Collections.Generic;
using Microsoft.SharePoint;

namespace BRADAVAN.RENTERO.Manager.DAL
{
    /// <summary>
    /// Who manages a survey (director) and who may answer it (surveyContributerList)
    /// </summary>
    public class Principals
    {
        public SPPrincipal director;
        public List<SPPrincipal> surveyContributerList = new List<SPPrincipal>();
    }
}
