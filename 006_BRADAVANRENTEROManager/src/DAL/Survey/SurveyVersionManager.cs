/*
 * Declares an internal class with no members in the survey data-access namespace.
 */
using BRADAVAN.RENTERO.Manager.Survey;
using System.Data.SqlClient;

namespace BRADAVAN.RENTERO.Manager.DAL.Survey
{
    internal class SurveyVersionManager
    {
    }
}
