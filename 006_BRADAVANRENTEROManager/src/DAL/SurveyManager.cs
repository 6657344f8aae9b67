/*
 * Declares an internal class with no members in the top-level data-access namespace.
 */
using BRADAVAN.RENTERO.Manager.Survey;
using System.Data.SqlClient;

namespace BRADAVAN.RENTERO.Manager.DAL
{
    internal class SurveyManager
    {
    }
}
