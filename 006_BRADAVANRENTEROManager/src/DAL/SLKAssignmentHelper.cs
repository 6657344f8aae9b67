/*
 * Reads assignments, per-learner assignment status and grades from the SLK database through the
 * shared Global.slkDbProvider, and returns them as DataSets or, for the title lookup, as a string.
 * Every method follows the same pattern. It notes whether the shared connection is already open,
 * opens it, runs one query, and in finally closes it only if it was closed on entry, so a caller
 * that already holds the connection open keeps it open. The text queries are built by joining the
 * table, column and parameter name constants below. The learner-specific queries first turn a user
 * name into a security ID through ADManager and match it against UserItem.[Key] through a
 * parameter. The two grade methods call stored procedures instead of building SQL text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using BRADAVAN.Data;
using BRADAVAN.AD.Manager;
using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager.DAL
{
    /// <summary>
    /// Holds only static members and no instance state; all methods share the one provider object,
    /// so they rely on its open/closed state rather than owning a connection.
    /// </summary>
    public class SLKAssignmentHelper
    {
        /// <summary>
        /// Table names, used both as FROM/JOIN targets and as qualifiers in front of column names,
        /// so changing one changes every query that qualifies columns with it.
        /// </summary>
        private static readonly string TABLE_NAME__USER_ITEM = "UserItem";
        private static readonly string TABLE_NAME__ASSIGNMENT_ITEM = "AssignmentItem";
        private static readonly string TABLE_NAME__LEARNER_ASSIGNMENT_ITEM = "LearnerAssignmentItem";
        private static readonly string TABLE_NAME__INSTRUCTOR_ASSIGNMENT_ITEM = "InstructorAssignmentItem";
        private static readonly string TABLE_NAME__ATTEMPT_ITEM = "AttemptItem";

        /// <summary>
        /// Several constants hold the same string (USER_ID and ASSIGNMENT_ID are both Id;
        /// LEARNER_ASSIGNMENT_ID and INSTRUCTOR_ASSIGNMENT_ID are both AssignmentId), so queries
        /// that join two tables having such a column prefix it with a table name to keep it
        /// unambiguous.
        /// </summary>
        private static readonly string COLUMN_NAME__USER_ID = "Id";
        /// <summary>
        /// Wherever this column is used it is wrapped in square brackets, because KEY is a reserved
        /// word in T-SQL.
        /// </summary>
        private static readonly string COLUMN_NAME__USER_KEY = "Key";
        private static readonly string COLUMN_NAME__USER_NAME = "Name";
        private static readonly string COLUMN_NAME__ASSIGNMENT_ID = "Id";
        private static readonly string COLUMN_NAME__ASSIGNMENT_TITLE = "Title";
        private static readonly string COLUMN_NAME__ASSIGNMENT_DESCRIPTION = "Description";
        private static readonly string COLUMN_NAME__ASSIGNMENT_DATE_CREATED = "DateCreated";
        private static readonly string COLUMN_NAME__ASSIGNMENT_START_DATE = "StartDate";
        private static readonly string COLUMN_NAME__ASSIGNMENT_DUE_DATE = "DueDate";
        private static readonly string COLUMN_NAME__ASSIGNMENT_POINTS_POSSIBLE = "PointsPossible";
        private static readonly string COLUMN_NAME__ASSIGNMENT_AUTO_RETURN = "AutoReturn";
        private static readonly string COLUMN_NAME__ASSIGNMENT_SHOW_ANSWERS_TO_LEARNERS = "ShowAnswersToLearners";
        private static readonly string COLUMN_NAME__ASSIGNMENT_CREATED_BY = "CreatedBy";
        private static readonly string COLUMN_NAME__ASSIGNMENT_SP_WEB_GUID = "SPWebGuid";
        private static readonly string COLUMN_NAME__LEARNER_ASSIGNMENT_ID = "AssignmentId";
        private static readonly string COLUMN_NAME__LEARNER__ID = "LearnerId";
        private static readonly string COLUMN_NAME__LEARNER_ISFINAL = "IsFinal";
        private static readonly string COLUMN_NAME__LEARNER_NONELEARNINGSTATUS = "NonELearningStatus";
        private static readonly string COLUMN_NAME__LEARNER_FINALPOINTS = "FinalPoints";
        private static readonly string COLUMN_NAME__LEARNER_INSTRUCTORCOMMENTS = "InstructorComments";
        private static readonly string COLUMN_NAME__ATTEMPT_COMPLETIONSTATUS = "CompletionStatus";
        private static readonly string COLUMN_NAME__ATTEMPT_ATTEMPTSTATUS = "AttemptStatus";
        private static readonly string COLUMN_NAME__ATTEMPT_FINISHEDTIMESTAMP = "FinishedTimestamp";
        private static readonly string COLUMN_NAME__ATTEMPT_STARTEDTIMESTAMP = "StartedTimestamp";
        private static readonly string COLUMN_NAME__ATTEMPT_SUCCESSSTATUS = "SuccessStatus";
        private static readonly string COLUMN_NAME__ATTEMPT_LEARNERASSIGNMENTID = "LearnerAssignmentId";
        private static readonly string COLUMN_NAME__ATTEMPT_TOTALPOINTS = "TotalPoints";
        private static readonly string COLUMN_NAME__INSTRUCTOR_ID = "InstructorId";
        private static readonly string COLUMN_NAME__INSTRUCTOR_ASSIGNMENT_ID = "AssignmentId";

        /// <summary>
        /// Each name must match exactly the placeholder written into the SQL text, or the stored
        /// procedure's parameter name, because the provider binds values by name.
        /// </summary>
        private static readonly string PARAMETER_NAME__SP_WEB_GUID = "@SPWebGuid";
        private static readonly string PARAMETER_NAME__INSTRUCTOR_ID = "@INSTRUCTORID";
        private static readonly string PARAMETER_NAME__ISFINAL = "@ISFINAL";
        private static readonly string PARAMETER_NAME__ASSIGNMENT_ID = "@ID";
        private static readonly string PARAMETER_NAME__PERSONID = "@PERSONID";
        private static readonly string PARAMETER_NAME__USER_KEY = "@USERKEY";



        /// <summary>
        /// Returns every assignment in the given web, together with the name of the user who
        /// created it.
        /// </summary>
        public static DataSet GetAllAssignmentsByWebId(Guid SPWebGuid)
        {
            DataSet ds;
            bool isOpen = false;

            // Captured before Open so that finally can restore the connection to its state on
            // entry.
            isOpen = Global.slkDbProvider.IsConnectionOpen;

            SqlDataProvider dp = Global.slkDbProvider;
            // Open is called outside the try, so if it fails the exception reaches the caller
            // directly and finally does not run.
            dp.Open(false);

            try
            {
                // SELECT STATEMENT
                string sqlCommand = string.Empty;
                // Id is qualified with AssignmentItem because the joined UserItem table also has
                // an Id column; the last column is the creator's UserItem.Name.
                sqlCommand = string.Format("SELECT {0}.{1}, {2}, {0}.{3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}.{11} ",
                    TABLE_NAME__ASSIGNMENT_ITEM,
                    COLUMN_NAME__ASSIGNMENT_ID,
                    COLUMN_NAME__ASSIGNMENT_TITLE,
                    COLUMN_NAME__ASSIGNMENT_DESCRIPTION,
                    COLUMN_NAME__ASSIGNMENT_DATE_CREATED,
                    COLUMN_NAME__ASSIGNMENT_START_DATE,
                    COLUMN_NAME__ASSIGNMENT_DUE_DATE,
                    COLUMN_NAME__ASSIGNMENT_POINTS_POSSIBLE,
                    COLUMN_NAME__ASSIGNMENT_AUTO_RETURN,
                    COLUMN_NAME__ASSIGNMENT_SHOW_ANSWERS_TO_LEARNERS,
                    TABLE_NAME__USER_ITEM,
                    COLUMN_NAME__USER_NAME);

                // FROM STATEMENT  
                sqlCommand += string.Format("FROM {0} ",
                    TABLE_NAME__ASSIGNMENT_ITEM);

                // As an inner join, this drops any assignment whose CreatedBy has no matching
                // UserItem row.
                sqlCommand += string.Format("INNER JOIN {0} ON {1}.{2} = {0}.{3} ",
                    TABLE_NAME__USER_ITEM,
                    TABLE_NAME__ASSIGNMENT_ITEM,
                    COLUMN_NAME__ASSIGNMENT_CREATED_BY,
                    COLUMN_NAME__USER_ID);

                // WHERE STATEMENT 
                sqlCommand += string.Format("WHERE {0} = '{1}'",
                    COLUMN_NAME__ASSIGNMENT_SP_WEB_GUID,
                    SPWebGuid.ToString());

                // The GUID is written into the text in its default hyphenated form between quotes,
                // so no parameters are needed and null is passed.
                ds = dp.ExecuteDataSet(sqlCommand, CommandType.Text, null);
            }
            catch (Exception ex)
            {
                // Any failure in building or running the query reaches the caller as a plain
                // Exception carrying this fixed message.
                throw new Exception("SLK  cannot be RETRIEVED. Thrown from SLKAssignmentHelper");
            }
            finally
            {
                // Closes only a connection this call opened; one that was already open is left to
                // its owner.
                if (!isOpen)
                {
                    dp.Close();
                }
            }

            // ds is assigned only inside the try, and every failing path there throws, so it is
            // always set when execution reaches this line.
            return ds;
        }

        // These queries are utilized when an individual Learner accesses their assignments 
        public static DataSet GetAllAssignmentsFromOfferedCourseByLearnerNameAndWebId(Guid SPWebGuid, Person person)
        {
            // Returns the assignments of one web that the given person is enrolled in as a
            // learner, with the same columns as GetAllAssignmentsByWebId.
            DataSet ds = null;
            bool isOpen = false;

            isOpen = Global.slkDbProvider.IsConnectionOpen;

            SqlDataProvider dp = Global.slkDbProvider;
            dp.Open(false);

            try
            {
                ADManager adm = new ADManager();

                string userKey = string.Empty;
                string sqlCommand = string.Empty;

                // person.UserName is dereferenced inside the try, so a null person becomes the
                // generic exception thrown below.
                userKey = adm.getSecurityIDOfUser(person.UserName);

                List<SqlParameter> listParams = new List<SqlParameter>();
                // A null security ID is sent as DBNull; [Key] = NULL matches no row under standard
                // null comparison, so the result is then empty.
                listParams.Add(new SqlParameter(PARAMETER_NAME__USER_KEY, (object)userKey ?? DBNull.Value));

                // SELECT STATEMENT  
                sqlCommand = string.Format("SELECT {0}.{1}, {2}, {0}.{3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}.{11}",
                    TABLE_NAME__ASSIGNMENT_ITEM,
                    COLUMN_NAME__ASSIGNMENT_ID,
                    COLUMN_NAME__ASSIGNMENT_TITLE,
                    COLUMN_NAME__ASSIGNMENT_DESCRIPTION,
                    COLUMN_NAME__ASSIGNMENT_DATE_CREATED,
                    COLUMN_NAME__ASSIGNMENT_START_DATE,
                    COLUMN_NAME__ASSIGNMENT_DUE_DATE,
                    COLUMN_NAME__ASSIGNMENT_POINTS_POSSIBLE,
                    COLUMN_NAME__ASSIGNMENT_AUTO_RETURN,
                    COLUMN_NAME__ASSIGNMENT_SHOW_ANSWERS_TO_LEARNERS,
                    TABLE_NAME__USER_ITEM,
                    COLUMN_NAME__USER_NAME);

                // FROM STATEMENT  
                sqlCommand += string.Format(" FROM {0} ",
                    TABLE_NAME__ASSIGNMENT_ITEM);

                // Each fragment here starts and ends with a space, so the pieces stay separated
                // when they are joined.
                sqlCommand += string.Format(" INNER JOIN {0} ON {1}.{2} = {0}.{3} ",
                    TABLE_NAME__USER_ITEM,
                    TABLE_NAME__ASSIGNMENT_ITEM,
                    COLUMN_NAME__ASSIGNMENT_CREATED_BY,
                    COLUMN_NAME__USER_ID);
                // WHERE STATEMENT 


                /*
                 *  SELECT {0}.{1}, {2}, {0}.{3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}.{11}
                 *  FROM AssignmentItem 
                 *  INNER JOIN UserItem ON AssignmentItem.CreatedBy = UserItem.Id
                 *  WHERE AssignmentItem.SPWebGuid = 'SPWebGuid
                 *  AND AssignmentItem.Id IN (
                 *      SELECT AssignmentId 
                 *      FROM LearnerAssignmentItem 
                 *      WHERE LearnerId IN (
                 *          SELECT Id 
                 *          FROM UserItem
                 *          WHERE [Key] = 'Name') )
                 */ 
                sqlCommand += string.Format(" WHERE {0} = '{1}'",
                        COLUMN_NAME__ASSIGNMENT_SP_WEB_GUID,
                        SPWebGuid.ToString());


                // ADD CLAUSE SO THAT ONLY ASSIGNMENT THAT LEARNER HAS RIGHTS TO VIEW ARE DISPLAYED

                sqlCommand += string.Format(" AND {0}.{1} IN (", TABLE_NAME__ASSIGNMENT_ITEM, COLUMN_NAME__ASSIGNMENT_ID);

                // The middle level of the nested filter maps learner user Ids to the assignment
                // Ids of their LearnerAssignmentItem rows; the outer IN opened just above keeps
                // only AssignmentItem rows with those Ids.
                sqlCommand += string.Format(" SELECT {0} FROM {1} WHERE {2} IN (", 
                    COLUMN_NAME__LEARNER_ASSIGNMENT_ID,
                    TABLE_NAME__LEARNER_ASSIGNMENT_ITEM,
                    COLUMN_NAME__LEARNER__ID);

                // The innermost level finds the UserItem Ids whose [Key] equals the security ID.
                // The closing ") )" closes both open IN lists, so the three fragments must stay in
                // this order.
                sqlCommand += string.Format(" SELECT {0} FROM {1} WHERE [{2}] = {3}) )",
                    COLUMN_NAME__USER_ID,
                    TABLE_NAME__USER_ITEM,
                    COLUMN_NAME__USER_KEY,
                    PARAMETER_NAME__USER_KEY);


                // Only the security ID is bound as a parameter; the web GUID is already part of
                // the text.
                ds = dp.ExecuteDataSet(sqlCommand, CommandType.Text, listParams);
            }
            catch (Exception ex)
            {
                throw new Exception("SLK  cannot be RETRIEVED. Thrown from SLKAssignmentHelper");
            }
            finally
            {
                if (!isOpen)
                {
                    dp.Close();
                }
            }

            return ds;
        }

        /// <summary>
        /// Returns the person's assignments across all webs (there is no SPWebGuid filter) that are
        /// due after now and before dueDate; SPWebGuid is returned so callers can tell which web
        /// each one belongs to.
        /// </summary>
        public static DataSet GetAllAssignmentsByLearner(Person person, DateTime dueDate)
        {
            DataSet ds = null;
            bool isOpen = false;

            isOpen = Global.slkDbProvider.IsConnectionOpen;

            SqlDataProvider dp = Global.slkDbProvider;
            dp.Open(false);

            try
            {
                ADManager adm = new ADManager();

                string userKey = string.Empty;
                string sqlCommand = string.Empty;

                // Same lookup as in GetAllAssignmentsFromOfferedCourseByLearnerNameAndWebId: the
                // person's user name is turned into the security ID that is matched against
                // UserItem.[Key].
                userKey = adm.getSecurityIDOfUser(person.UserName);

                List<SqlParameter> listParams = new List<SqlParameter>();
                listParams.Add(new SqlParameter(PARAMETER_NAME__USER_KEY, (object)userKey ?? DBNull.Value));

                // SELECT STATEMENT
                sqlCommand = string.Format("SELECT {0}, {1}, {2}, {3}, {4} ",
                    COLUMN_NAME__ASSIGNMENT_TITLE,
                    COLUMN_NAME__ASSIGNMENT_DESCRIPTION,
                    COLUMN_NAME__ASSIGNMENT_START_DATE,
                    COLUMN_NAME__ASSIGNMENT_DUE_DATE,
                    COLUMN_NAME__ASSIGNMENT_SP_WEB_GUID);

                // FROM STATEMENT  
                sqlCommand += string.Format("FROM {0} ",
                    TABLE_NAME__ASSIGNMENT_ITEM);

                // WHERE STATEMENT 
                sqlCommand += string.Format(" WHERE {0}.{1} IN (", TABLE_NAME__ASSIGNMENT_ITEM, COLUMN_NAME__ASSIGNMENT_ID);

                // The learner's UserItem Ids are mapped to their assignment Ids here, in the same
                // nested filter used by the web-scoped learner query.
                sqlCommand += string.Format("SELECT {0} FROM {1} WHERE {2} IN (",
                    COLUMN_NAME__LEARNER_ASSIGNMENT_ID,
                    TABLE_NAME__LEARNER_ASSIGNMENT_ITEM,
                    COLUMN_NAME__LEARNER__ID);

                // The closing ") )" ends both IN lists; the due-date conditions that follow apply
                // to the outer AssignmentItem query.
                sqlCommand += string.Format("SELECT {0} FROM {1} WHERE [{2}] = {3}) )",
                    COLUMN_NAME__USER_ID,
                    TABLE_NAME__USER_ITEM,
                    COLUMN_NAME__USER_KEY,
                    PARAMETER_NAME__USER_KEY);

                // Format "s" renders the date as yyyy-MM-ddTHH:mm:ss, which SQL Server reads
                // regardless of locale. Both bounds are strict: with dueDate =
                // DateTime.Now.AddDays(7), an assignment due in three days is returned, while one
                // due exactly at dueDate is not; a dueDate earlier than now returns nothing.
                sqlCommand += string.Format("AND {0} < '{1}'",
                    COLUMN_NAME__ASSIGNMENT_DUE_DATE,
                    dueDate.ToString("s"));

                // The lower bound uses the server's local clock, so already-overdue assignments
                // are left out.
                sqlCommand += string.Format("AND {0} > '{1}'",
                    COLUMN_NAME__ASSIGNMENT_DUE_DATE,
                    DateTime.Now.ToString("s"));

                ds = dp.ExecuteDataSet(sqlCommand, CommandType.Text, listParams);
            }
            catch (Exception ex)
            {
                // Unlike the other methods, this rethrows the caught exception object itself
                // instead of wrapping it in a fixed message.
                throw ex;
            }
            finally
            {
                if (!isOpen)
                {
                    dp.Close();
                }
            }

            return ds;
        }


        /// <summary>
        /// Returns one row per learner-assignment of the given assignment, with the learner's name,
        /// the learner-assignment fields and, where one exists, the attempt fields.
        /// </summary>
        public static DataSet GetAllAssignmentStatusByAssignment(int assignmentId)
        {
            DataSet ds;
            bool isOpen = false;

            isOpen = Global.slkDbProvider.IsConnectionOpen;

            SqlDataProvider dp = Global.slkDbProvider;
            dp.Open(false);

            try
            {
                // SELECT STATEMENT
                string sqlCommand = string.Empty;
                // Placeholder {7} is UserItem, so Name is read from the learner's user row while
                // the other columns come from LearnerAssignmentItem.
                sqlCommand = string.Format(
                    " SELECT {0}.{1}, {7}.{2}, {0}.{3}, {0}.{4}, {0}.{5}, {0}.{6},",
                    TABLE_NAME__LEARNER_ASSIGNMENT_ITEM,
                    COLUMN_NAME__LEARNER_ASSIGNMENT_ID,
                    COLUMN_NAME__USER_NAME,
                    COLUMN_NAME__LEARNER_ISFINAL,
                    COLUMN_NAME__LEARNER_NONELEARNINGSTATUS,
                    COLUMN_NAME__LEARNER_FINALPOINTS,
                    COLUMN_NAME__LEARNER_INSTRUCTORCOMMENTS,
                    TABLE_NAME__USER_ITEM);

                // These AttemptItem columns are NULL on rows for learners with no attempt.
                sqlCommand += string.Format(" {0}.{1}, {0}.{2}, {0}.{3}, {0}.{4}, {0}.{5}, {0}.{6} ",
                    TABLE_NAME__ATTEMPT_ITEM,
                    COLUMN_NAME__ATTEMPT_COMPLETIONSTATUS,
                    COLUMN_NAME__ATTEMPT_ATTEMPTSTATUS,
                    COLUMN_NAME__ATTEMPT_FINISHEDTIMESTAMP,
                    COLUMN_NAME__ATTEMPT_STARTEDTIMESTAMP,
                    COLUMN_NAME__ATTEMPT_SUCCESSSTATUS,
                    COLUMN_NAME__ATTEMPT_TOTALPOINTS);


                // FROM STATEMENT  
                sqlCommand += string.Format(" FROM {0} ",
                    TABLE_NAME__ATTEMPT_ITEM);

                // The RIGHT OUTER JOIN keeps learner-assignment rows that have no attempt. A
                // learner with two attempts yields two rows. Here the ASSIGNMENT_ID constant
                // ("Id") names LearnerAssignmentItem's own key.
                sqlCommand += string.Format(" RIGHT OUTER JOIN {0} ON {1}.{2} = {0}.{3} ",
                    TABLE_NAME__LEARNER_ASSIGNMENT_ITEM,
                    TABLE_NAME__ATTEMPT_ITEM,
                    COLUMN_NAME__ATTEMPT_LEARNERASSIGNMENTID,
                    COLUMN_NAME__ASSIGNMENT_ID);
                
                // Inner join: a learner-assignment row whose LearnerId has no UserItem row is
                // dropped.
                sqlCommand += string.Format(" JOIN {0} ON {1}.{2} = {0}.{3} ",
                    TABLE_NAME__USER_ITEM,
                    TABLE_NAME__LEARNER_ASSIGNMENT_ITEM,
                    COLUMN_NAME__LEARNER__ID,
                    COLUMN_NAME__USER_ID);

                // WHERE STATEMENT 
                sqlCommand += string.Format(" WHERE {0}.{1} = {2} ",
                    TABLE_NAME__LEARNER_ASSIGNMENT_ITEM,
                    COLUMN_NAME__LEARNER_ASSIGNMENT_ID,
                    assignmentId);

                // assignmentId is an int formatted into the text, so the filter reads, for
                // example, LearnerAssignmentItem.AssignmentId = 42.
                ds = dp.ExecuteDataSet(sqlCommand, CommandType.Text, null);
            }
            catch (Exception ex)
            {
                throw new Exception("SLK  cannot be RETRIEVED. Thrown from SLKAssignmentHelper");
            }
            finally
            {
                if (!isOpen)
                {
                    dp.Close();
                }
            }

            return ds;
        }


        // These queries are utilized when an individual Learner accesses their assignments
        public static DataSet GetAllAssignmentStatusByAssignmentAndPerson(int assignmentId, string personName)
        {
            // Like GetAllAssignmentStatusByAssignment, but limited to rows whose learner's
            // UserItem.[Key] equals the security ID resolved from personName.
            DataSet ds;
            bool isOpen = false;

            isOpen = Global.slkDbProvider.IsConnectionOpen;

            SqlDataProvider dp = Global.slkDbProvider;
            dp.Open(false);

            try
            {
                ADManager adm = new ADManager();

                string userKey = string.Empty;
                string sqlCommand = string.Empty;

                // personName is passed to ADManager as given, with no Person object involved.
                userKey = adm.getSecurityIDOfUser(personName);

                List<SqlParameter> listParams = new List<SqlParameter>();
                // A null security ID is sent as DBNull, which matches no [Key], so the result is
                // empty.
                listParams.Add(new SqlParameter(PARAMETER_NAME__USER_KEY, (object)userKey ?? DBNull.Value));

                // SELECT STATEMENT
                sqlCommand = string.Format(
                    " SELECT {0}.{1}, {7}.{2}, {0}.{3}, {0}.{4}, {0}.{5}, {0}.{6},",
                    TABLE_NAME__LEARNER_ASSIGNMENT_ITEM,
                    COLUMN_NAME__LEARNER_ASSIGNMENT_ID,
                    COLUMN_NAME__USER_NAME,
                    COLUMN_NAME__LEARNER_ISFINAL,
                    COLUMN_NAME__LEARNER_NONELEARNINGSTATUS,
                    COLUMN_NAME__LEARNER_FINALPOINTS,
                    COLUMN_NAME__LEARNER_INSTRUCTORCOMMENTS,
                    TABLE_NAME__USER_ITEM);

                sqlCommand += string.Format(" {0}.{1}, {0}.{2}, {0}.{3}, {0}.{4}, {0}.{5}, {0}.{6} ",
                    TABLE_NAME__ATTEMPT_ITEM,
                    COLUMN_NAME__ATTEMPT_COMPLETIONSTATUS,
                    COLUMN_NAME__ATTEMPT_ATTEMPTSTATUS,
                    COLUMN_NAME__ATTEMPT_FINISHEDTIMESTAMP,
                    COLUMN_NAME__ATTEMPT_STARTEDTIMESTAMP,
                    COLUMN_NAME__ATTEMPT_SUCCESSSTATUS,
                    COLUMN_NAME__ATTEMPT_TOTALPOINTS);


                // FROM STATEMENT  
                sqlCommand += string.Format(" FROM {0} ",
                    TABLE_NAME__ATTEMPT_ITEM);

                // Keeps learner-assignment rows that have no attempt, with NULL attempt columns,
                // and yields one row per attempt otherwise.
                sqlCommand += string.Format(" RIGHT OUTER JOIN {0} ON {1}.{2} = {0}.{3} ",
                    TABLE_NAME__LEARNER_ASSIGNMENT_ITEM,
                    TABLE_NAME__ATTEMPT_ITEM,
                    COLUMN_NAME__ATTEMPT_LEARNERASSIGNMENTID,
                    COLUMN_NAME__ASSIGNMENT_ID);

                sqlCommand += string.Format(" JOIN {0} ON {1}.{2} = {0}.{3} ",
                    TABLE_NAME__USER_ITEM,
                    TABLE_NAME__LEARNER_ASSIGNMENT_ITEM,
                    COLUMN_NAME__LEARNER__ID,
                    COLUMN_NAME__USER_ID);

                // WHERE STATEMENT 
                sqlCommand += string.Format(" WHERE {0}.{1} = {2} AND {3}.[{4}] = {5} ",
                    TABLE_NAME__LEARNER_ASSIGNMENT_ITEM,
                    COLUMN_NAME__LEARNER_ASSIGNMENT_ID,
                    assignmentId,
                    TABLE_NAME__USER_ITEM,
                    COLUMN_NAME__USER_KEY,
                    PARAMETER_NAME__USER_KEY);

                // The assignment Id is already in the text; only the security ID is bound as a
                // parameter.
                ds = dp.ExecuteDataSet(sqlCommand, CommandType.Text, listParams);
            }
            catch (Exception ex)
            {
                throw new Exception("SLK  cannot be RETRIEVED. Thrown from SLKAssignmentHelper");
            }
            finally
            {
                if (!isOpen)
                {
                    dp.Close();
                }
            }

            return ds;
        }




        /// <summary>
        /// Returns the title of the assignment with the given Id, or an empty string when the query
        /// returns no data.
        /// </summary>
        public static string GetAssignmentTitleById(int id)
        {
            DataSet ds;
            bool isOpen = false;

            isOpen = Global.slkDbProvider.IsConnectionOpen;

            SqlDataProvider dp = Global.slkDbProvider;
            dp.Open(false);

            try
            {
                // SELECT STATEMENT
                string sqlCommand = string.Empty;
                List<SqlParameter> listParams = new List<SqlParameter>();
                // The Id is bound as the @ID parameter rather than written into the text.
                listParams.Add(new SqlParameter(PARAMETER_NAME__ASSIGNMENT_ID, id));
                sqlCommand = string.Format("SELECT {0} FROM {1} WHERE {2}={3}",
                    COLUMN_NAME__ASSIGNMENT_TITLE,
                     TABLE_NAME__ASSIGNMENT_ITEM,
                    COLUMN_NAME__ASSIGNMENT_ID,
                    PARAMETER_NAME__ASSIGNMENT_ID);

                ds = dp.ExecuteDataSet(sqlCommand, CommandType.Text, listParams);
            }
            catch (Exception ex)
            {
                // The original message is appended directly after the fixed text, with no
                // separator.
                throw new Exception("SLK  cannot be RETRIEVED. Thrown from SLKAssignmentHelper" + ex.Message);
            }
            finally
            {
                if (!isOpen)
                {
                    dp.Close();
                }
            }
            // Reads the first column of the first row. A NULL title also comes back as an empty
            // string, because DBNull.ToString returns one.
            if (DataManager.HasData(ds))
                return ds.Tables[0].Rows[0][0].ToString();
            else return "";
        }

        /// <summary>
        /// Returns grade data for all assignments of a web by running the stored procedure
        /// spAssignmentGradesByWeb.
        /// </summary>
        public static DataSet GetAllAssignmentGradesByWeb(Guid spWebGuid)
        {
            DataSet ds;
            bool isOpen = false;

            isOpen = Global.slkDbProvider.IsConnectionOpen;

            SqlDataProvider dp = Global.slkDbProvider;
            // Passes true to Open, where the text-query methods pass false.
            dp.Open(true);

            try
            {
                string sqlCommand = string.Empty;
                List<SqlParameter> listParams = new List<SqlParameter>();
                // The GUID is bound as a typed parameter, not as text, and its name must match the
                // procedure's @SPWebGuid.
                listParams.Add(new SqlParameter(PARAMETER_NAME__SP_WEB_GUID, spWebGuid));
                // string.Format with no arguments returns the procedure name unchanged.
                sqlCommand = string.Format("spAssignmentGradesByWeb");

                ds = dp.ExecuteDataSet(sqlCommand, CommandType.StoredProcedure, listParams);
            }
            catch (Exception ex)
            {
                throw new Exception("SLK  cannot be RETRIEVED. Thrown from SLKAssignmentHelper" + ex.Message);
            }
            finally
            {
                if (!isOpen)
                {
                    dp.Close();
                }
            }

            return ds;
        }

        /// <summary>
        /// Returns the grades of one member in a web through spMemberAssignmentGradesByWeb. The
        /// member is identified by an integer person Id, not by a user name and security ID as in
        /// the other learner methods.
        /// </summary>
        public static DataSet GetAssignmentGradesByStudent(Guid spWebGuid, int personId)
        {
            DataSet ds;
            bool isOpen = false;

            isOpen = Global.slkDbProvider.IsConnectionOpen;

            SqlDataProvider dp = Global.slkDbProvider;
            dp.Open(true);

            try
            {
                string sqlCommand = string.Empty;
                List<SqlParameter> listParams = new List<SqlParameter>();
                listParams.Add(new SqlParameter(PARAMETER_NAME__SP_WEB_GUID, spWebGuid));
                // Both parameter names must match the procedure's parameters; the order in the
                // list does not matter, since they are bound by name.
                listParams.Add(new SqlParameter(PARAMETER_NAME__PERSONID, personId));
                sqlCommand = "spMemberAssignmentGradesByWeb";

                ds = dp.ExecuteDataSet(sqlCommand, CommandType.StoredProcedure, listParams);
            }
            catch (Exception ex)
            {
                // As in the other grade method, the original message is appended directly to the
                // fixed text.
                throw new Exception("SLK  cannot be RETRIEVED. Thrown from SLKAssignmentHelper" + ex.Message);
            }
            finally
            {
                if (!isOpen)
                {
                    dp.Close();
                }
            }

            return ds;
        }



    }
}
