/*
 * Reads and writes rows of the Organization table through the shared Global.renteroDbProvider,
 * building parameterized SQL text from the name constants below. Each method first notes whether
 * the provider's connection was already open. It closes the connection in finally, or calls
 * Rollback on failure, only when it opened the connection itself, so a call made inside an outer
 * open connection leaves that connection to its owner. GetById and GetChildOrganizations both go
 * through GetList, which turns each reader row into an Organization with
 * ConstructOrganizationFromRecord. Delete first asks isOrganizationUsed whether a Course row or a
 * live Person row still points at the organization, and returns a negative code instead of
 * deleting when one does.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using BRADAVAN.Data;


namespace BRADAVAN.RENTERO.Manager.DAL
{
    /// <summary>
    /// Every member is static and works on the provider held in Global; the class keeps no state of
    /// its own.
    /// </summary>
    class OrganizationManager
    {

        #region " Constants "
        //Table constants 
        private static readonly string TABLE_NAME__ORGANIZATION = "Organization";
        /// <summary>
        /// Only read by Delete's reference check; a course pointing at the organization blocks its
        /// removal.
        /// </summary>
        private static readonly string TABLE_NAME__COURSE = "Course";
        /// <summary>
        /// Only read by Delete's reference check, where just the rows with Deleted = 0 count.
        /// </summary>
        private static readonly string TABLE_NAME__PERSON = "Person";

        #region Objectspecific
        private static readonly string COLUMN_NAME__ID = "Id";
        private static readonly string COLUMN_NAME__NAME = "Name";
        /// <summary>
        /// Holds the Id of the parent row; GetChildOrganizations selects on it to list the
        /// organizations directly below one parent.
        /// </summary>
        private static readonly string COLUMN_NAME__PARENTORGANIZATIONID = "ParentOrganizationId";
        /// <summary>
        /// The referencing column in the Course and Person tables that isOrganizationUsed counts
        /// on.
        /// </summary>
        private static readonly string COLUMN_NAME__ORGANIZATIONID = "OrganizationId";
        /// <summary>
        /// Exists only on Person; 0 marks a live row.
        /// </summary>
        private static readonly string COLUMN_NAME__DELETED = "Deleted";
        #endregion

        //SQL related constants 
        private static readonly string PARAMETER_NAME__ID = "@ID";
        private static readonly string PARAMETER_NAME__NAME = "@NAME";
        private static readonly string PARAMETER_NAME__PARENTORGANIZATIONID = "@PARENTORGANIZATIONID";

        //Delete results
        private static readonly int DELETE_RESULT__USED_IN_COURSE = -2;
        /// <summary>
        /// Delete returns -2 or -3 when a reference blocks it, 1 when the row was removed, and -1
        /// when no row had the id, so callers tell the outcomes apart by value alone.
        /// </summary>
        private static readonly int DELETE_RESULT__USED_BY_PERSON = -3;

        #endregion

        #region " Public Methods "

        #region "Insert/Update/Delete"
        /// <summary>
        /// Inserts the name and parent id and returns the new row's identity, or -1 when the insert
        /// affected no row; organization.Id is not read.
        /// </summary>
        public static int Save(Organization organization)
        {
            int retVal = -1;

            // Decides below whether this call owns the connection: only then does it roll back on
            // failure and close at the end.
            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            // Called before the try, so a failure to open reaches the caller unchanged instead of
            // being rewrapped by the catch.
            dbProvider.Open(true);
            try
            {
                //build the paramenter object 
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter(PARAMETER_NAME__NAME, organization.Name));
                parameters.Add(new SqlParameter(PARAMETER_NAME__PARENTORGANIZATIONID, organization.ParentOrganizationId));

                #region "build the SQL insert statement"
                int iRowsAffected = -1;

                string strCommandText = string.Empty;
                // Yields "INSERT INTO Organization (Name, ParentOrganizationId) VALUES (@NAME,
                // @PARENTORGANIZATIONID)"; Id is not listed, so the database assigns it.
                strCommandText = string.Format("INSERT INTO {0} ({1}, {2}) ", TABLE_NAME__ORGANIZATION,
                                                COLUMN_NAME__NAME, COLUMN_NAME__PARENTORGANIZATIONID);
                strCommandText += string.Format("VALUES ({0}, {1})",
                                                    PARAMETER_NAME__NAME, PARAMETER_NAME__PARENTORGANIZATIONID);

                iRowsAffected = dbProvider.Execute(strCommandText, CommandType.Text, parameters);
                if (iRowsAffected > 0)
                {
                    // GetLastInsertedId runs SELECT @@IDENTITY, which reports the last identity
                    // created in the current session, so it has to run here, on the same provider
                    // and before the finally block can close the connection.
                    DataManager dataManager = new DataManager();
                    retVal = dataManager.GetLastInsertedId();
                }
                #endregion
            }
            catch (Exception ex)
            {
                if (!OpenConnection)
                {
                    dbProvider.Rollback();
                }
                // Any failure in the try, including one from GetLastInsertedId, reaches callers as
                // this single message.
                throw new Exception("Organization cannot be SAVED.");
            }
            finally
            {
                if (!OpenConnection)
                {
                    dbProvider.Close();
                }
            }
            return retVal;
        }

        /// <summary>
        /// Rewrites Name and ParentOrganizationId of the row whose Id equals organization.Id;
        /// returns false when no row has that id, true otherwise.
        /// </summary>
        public static bool Update(Organization organization)
        {
            bool retVal = false;

            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            dbProvider.Open(true);
            try
            {
                //build the paramenter object 
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter(PARAMETER_NAME__NAME, organization.Name));
                parameters.Add(new SqlParameter(PARAMETER_NAME__PARENTORGANIZATIONID, organization.ParentOrganizationId));
                parameters.Add(new SqlParameter(PARAMETER_NAME__ID, organization.Id));

                #region "build the SQL update" 
                int iRowsAffected = -1;
                string strCommandText = string.Empty;
                //UPDATE clause
                strCommandText = string.Format("UPDATE {0} SET {1}={2} , {3}={4} "
                                                , TABLE_NAME__ORGANIZATION
                                                , COLUMN_NAME__NAME, PARAMETER_NAME__NAME
                                                , COLUMN_NAME__PARENTORGANIZATIONID, PARAMETER_NAME__PARENTORGANIZATIONID
                                                );
                //WHERE clause
                strCommandText += string.Format("WHERE {0}={1}", COLUMN_NAME__ID, PARAMETER_NAME__ID);

                iRowsAffected = dbProvider.Execute(strCommandText, CommandType.Text, parameters);
                // Zero affected rows means the id matched nothing, which becomes false rather than
                // an exception.
                retVal = (iRowsAffected > 0) ? true : false;
                #endregion
            }
            catch (Exception ex)
            {
                if (!OpenConnection)
                {
                    dbProvider.Rollback();
                }
                throw new Exception("Organization cannot be UPDATED.");
            }
            finally
            {
                if (!OpenConnection)
                {
                    dbProvider.Close();
                }
            }

            return retVal;
        }

        /// <summary>
        /// The two reference checks run before this method opens the connection; each opens and
        /// closes on its own unless an outer caller already holds the connection open.
        /// </summary>
        public static int Delete(Organization organization)
        {
            // An empty condition means every Course row with this OrganizationId counts, whatever
            // its other columns hold.
            if (isOrganizationUsed(TABLE_NAME__COURSE, organization.Id, string.Empty))
            {
                return DELETE_RESULT__USED_IN_COURSE;
            }
            // The condition becomes, for id 5, "SELECT COUNT(*) FROM Person WHERE OrganizationId=5
            // AND Deleted=0", so persons already marked deleted do not block the delete.
            if (isOrganizationUsed(TABLE_NAME__PERSON, organization.Id, string.Format(" AND {0}=0", COLUMN_NAME__DELETED)))
            {
                return DELETE_RESULT__USED_BY_PERSON;
            }

            int retVal = -1;
            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            dbProvider.Open(true);
            try
            {
                //build the paramenter object 
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter(PARAMETER_NAME__ID, organization.Id));

                #region "build the SQL delete"
                int iRowsAffected = -1;
                string strCommandText = string.Empty;
                //DELETE clause
                strCommandText = string.Format("DELETE FROM  {0} ", TABLE_NAME__ORGANIZATION);
                //WHERE clause
                strCommandText += string.Format("WHERE {0}={1}", COLUMN_NAME__ID, PARAMETER_NAME__ID);

                iRowsAffected = dbProvider.Execute(strCommandText, CommandType.Text, parameters);
                // Maps a row count of 0 to -1, the same value Delete returns when the connection
                // work fails before the result is set.
                retVal = (iRowsAffected > 0) ? 1 : -1;
                #endregion
            }
            catch (Exception ex)
            {
                if (!OpenConnection)
                {
                    dbProvider.Rollback();
                }
                throw new Exception("Organization cannot be DELETED.");
            }
            finally
            {
                if (!OpenConnection)
                {
                    dbProvider.Close();
                }
            }

            return retVal;
        }
        #endregion

        #region "Get/Search"
        /// <summary>
        /// Returns the first row from GetList, or null when no row has that id.
        /// </summary>
        public static Organization GetById(int id)
        {
            List<Organization> organizations = GetList(COLUMN_NAME__ID, PARAMETER_NAME__ID, id);
            return (organizations.Count > 0) ? organizations[0] : null;
        }

        /// <summary>
        /// Returns the organizations whose ParentOrganizationId equals the argument, ordered by
        /// Name; the list is empty when there are none.
        /// </summary>
        public static List<Organization> GetChildOrganizations(int parentOrganizationId)
        {
            return GetList(COLUMN_NAME__PARENTORGANIZATIONID, PARAMETER_NAME__PARENTORGANIZATIONID, parentOrganizationId);
        }

        /// <summary>
        /// Returns a DataSet with Id and Name of the matching organizations, ordered by Name. A
        /// null or empty parameters.Name drops the filter and lists them all. The connection is
        /// opened with false, and this method never calls Rollback.
        /// </summary>
        public static DataSet Search(SearchOrganizationParameters parameters)
        {
            DataSet retVal;
            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            dbProvider.Open(false);
            try
            {
                #region " Build the Sql query "
                string strSql = string.Empty;
                List<SqlParameter> sqlParameters = new List<SqlParameter>();

                // "WHERE 1=1" lets each optional criterion that follows start with AND.
                strSql = string.Format("SELECT {0}, {1} FROM {2} WHERE 1=1 ", COLUMN_NAME__ID, COLUMN_NAME__NAME, TABLE_NAME__ORGANIZATION);
                if (!string.IsNullOrEmpty(parameters.Name))
                {
                    // The '%' wrapping is concatenated in SQL, so the search text stays a
                    // parameter; any % or _ inside it still acts as a LIKE wildcard. For "ank",
                    // names containing "ank" anywhere match.
                    strSql += string.Format(" AND {0} like '%' + {1} + '%' ", COLUMN_NAME__NAME, PARAMETER_NAME__NAME);
                    sqlParameters.Add(new SqlParameter(PARAMETER_NAME__NAME, parameters.Name));
                }

                strSql += string.Format(" ORDER BY {0} ", COLUMN_NAME__NAME);
                #endregion

                retVal = dbProvider.ExecuteDataSet(strSql, CommandType.Text, sqlParameters);
            }
            catch (Exception ex)
            {
                throw new Exception("Organization cannot be SEARCHED. Thrown from OrganizationManager.");
            }
            finally
            {
                if (!OpenConnection)
                {
                    dbProvider.Close();
                }
            }
            return retVal;
        }
        #endregion

        #endregion

        #region " Private Methods "
        /// <summary>
        /// Serves GetById and GetChildOrganizations. It selects every column of the Organization
        /// rows where the given column equals value, ordered by Name. The column and parameter
        /// names are spliced into the text as they are; both callers pass this class's own
        /// constants.
        /// </summary>
        private static List<Organization> GetList(string columnName, string parameterName, int value)
        {
            List<Organization> organizations = new List<Organization>();
            SqlDataReader dataReader = null;
            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            dbProvider.Open(true);
            try
            {
                //build the paramenter object 
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter(parameterName, value));

                #region "build the SQL select"
                string strCommandText = string.Empty;
                strCommandText = string.Format("select * from {0} ", TABLE_NAME__ORGANIZATION);
                strCommandText += string.Format("where {0}={1} ", columnName, parameterName);
                strCommandText += string.Format("order by {0} ", COLUMN_NAME__NAME);

                // When ExecuteReader returns false, no row is read and the empty list is returned.
                if (dbProvider.ExecuteReader(strCommandText, out dataReader, parameters))
                {
                    while (dataReader.Read())
                    {
                        organizations.Add(ConstructOrganizationFromRecord(dataReader));
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                if (!OpenConnection)
                {
                    dbProvider.Rollback();
                }
                throw new Exception("Organization cannot be RETRIEVED.");
            }
            finally
            {
                // The reader is closed before the connection, so the connection is never closed
                // while a reader is still open on it.
                if (dataReader != null)
                {
                    dataReader.Close();
                }
                if (!OpenConnection)
                {
                    dbProvider.Close();
                }
            }

            return organizations;
        }

        /// <summary>
        /// Returns true when at least one row of tableName has OrganizationId equal to
        /// organizationId, with condition appended directly after the id. The condition must
        /// therefore start with a space, as " AND Deleted=0" does. The id is formatted into the
        /// text as an int, for example "SELECT COUNT(*) FROM Course WHERE OrganizationId=7 ".
        /// </summary>
        private static bool isOrganizationUsed(string tableName, int organizationId, string condition)
        {
            bool retVal = false;
            bool isConnectionOpen = Global.renteroDbProvider.IsConnectionOpen;

            string queryOne = string.Format("SELECT COUNT(*) FROM {0} WHERE {1}={2}{3} ", tableName, COLUMN_NAME__ORGANIZATIONID, organizationId, condition);

            // The try block has no catch, so an error in the count passes unchanged to Delete's
            // caller, and no rollback is made.
            Global.renteroDbProvider.Open(true);
            try
            {
                // A count of 0 gives false; any other count gives true.
                retVal = !(Global.renteroDbProvider.ExecuteScalar(queryOne, CommandType.Text, null) == 0);
            }
            finally
            {
                if (!(isConnectionOpen)) Global.renteroDbProvider.Close();
            }
            return retVal;
        }
        #endregion

        #region "Construct from SqlDataReader"
        /// <summary>
        /// Convert.ToInt32 throws on a DBNull value, so a row without a ParentOrganizationId makes
        /// GetList fail with its RETRIEVED exception.
        /// </summary>
        private static Organization ConstructOrganizationFromRecord(SqlDataReader reader)
        {
            Organization organization = new Organization();

            organization.Id = Convert.ToInt32(reader[COLUMN_NAME__ID]);
            organization.Name = reader[COLUMN_NAME__NAME].ToString();
            organization.ParentOrganizationId = Convert.ToInt32(reader[COLUMN_NAME__PARENTORGANIZATIONID]);

            return organization;
        }
        #endregion
    }
}
