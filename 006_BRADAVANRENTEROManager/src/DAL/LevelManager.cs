/*
 * Stores and reads rows of the Level table through the shared Global.renteroDbProvider, using
 * parameterized SQL text built from the column and parameter constants below. Save inserts a row
 * and returns its new id, Update rewrites it, Delete removes it, GetById loads one row that is not
 * flagged deleted, and Search returns matching rows as a DataSet. Each method first notes whether
 * the provider connection was already open, then opens it. It rolls back and closes only if it
 * opened the connection itself, so a caller holding an open connection keeps control of it. Any
 * failure is rethrown as a plain Exception with a fixed message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using BRADAVAN.Data;


namespace BRADAVAN.RENTERO.Manager.DAL
{
    /// <summary>
    /// Only static members, so every call works on the one connection held in
    /// Global.renteroDbProvider rather than on state of its own.
    /// </summary>
    class LevelManager
    {

        #region " Constants "
        //Table constants 
        private static readonly string TABLE_NAME__LEVEL = "Level";

        #region Objectspecific
        /// <summary>
        /// Object columns; Deleted acts as a soft-delete flag that GetById and Search both filter
        /// on.
        /// </summary>
        private static readonly string COLUMN_NAME__ID = "Id";
        private static readonly string COLUMN_NAME__NAME = "Name";
        private static readonly string COLUMN_NAME__PRIORITY = "Priority";
        private static readonly string COLUMN_NAME__DELETED = "Deleted";
        #endregion

        #region Audit Columns
        /// <summary>
        /// Audit columns: Save writes only Created and CreatedBy, and Update writes only Changed
        /// and ChangedBy.
        /// </summary>
        protected static readonly string COLUMN_NAME__CHANGED = "Changed";
        protected static readonly string COLUMN_NAME__CHANGEDBY = "ChangedBy";
        protected static readonly string COLUMN_NAME__CREATED = "Created";
        protected static readonly string COLUMN_NAME__CREATEDBY = "CreatedBy";
        #endregion

        //SQL related constants 
        private static readonly string PARAMETER_NAME__ID = "@ID";
        /// <summary>
        /// Each parameter name is used both in the SQL text and in the matching SqlParameter, so
        /// the two must keep the same spelling.
        /// </summary>
        private static readonly string PARAMETER_NAME__NAME = "@NAME";
        private static readonly string PARAMETER_NAME__PRIORITY = "@PRIORITY";
        private static readonly string PARAMETER_NAME__DELETED = "@DELETED";
        private static readonly string PARAMETER_NAME__CHANGED = "@CHANGED";
        private static readonly string PARAMETER_NAME__CHANGEDBY = "@CHANGEDBY";
        private static readonly string PARAMETER_NAME__CREATEDBY = "@CREATEDBY";
        private static readonly string PARAMETER_NAME__CREATED = "@CREATED";



        #endregion

        #region " Public Methods "

        #region "Insert/Update/Delete"
        /// <summary>
        /// Inserts a new row from Name, Priority and the creation audit fields; any Id or IsDeleted
        /// on the object is ignored. Returns the id reported by DataManager.GetLastInsertedId, or
        /// -1 if the insert affected no rows.
        /// </summary>
        public static int Save(Level level)
        {

         
            int retVal = -1;

            // Captured before Open so the later Rollback and Close are skipped when a caller
            // already had the connection open.
            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            dbProvider.Open(true);
            try
            {
                //build the paramenter object 
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter(PARAMETER_NAME__NAME, level.Name));
                parameters.Add(new SqlParameter(PARAMETER_NAME__PRIORITY, level.Priority));
               

                // The creation time is the application's local clock at the moment of saving, not
                // a database default.
                parameters.Add(new SqlParameter(PARAMETER_NAME__CREATED, System.DateTime.Now));
                // A CreatedBy of zero or less counts as no user and is written as NULL rather than
                // as the number.
                if (level.CreatedBy > 0)
                {
                    parameters.Add(new SqlParameter(PARAMETER_NAME__CREATEDBY, level.CreatedBy));
                }
                else
                {
                    parameters.Add(new SqlParameter(PARAMETER_NAME__CREATEDBY, DBNull.Value));
                }

               

                #region "build the SQL insert statement"
                int iRowsAffected = -1;

                string strCommandText = string.Empty;
                // With the constants this gives INSERT INTO Level (Name, Priority, Created,
                // CreatedBy) VALUES (@NAME, @PRIORITY, @CREATED, @CREATEDBY).
                strCommandText = string.Format("INSERT INTO {0} ({1}, {2}, {3}, {4}) ", TABLE_NAME__LEVEL,
                                                COLUMN_NAME__NAME, COLUMN_NAME__PRIORITY
                                                , COLUMN_NAME__CREATED, COLUMN_NAME__CREATEDBY);
                strCommandText += string.Format("VALUES ({0}, {1}, {2}, {3})",
                                                    PARAMETER_NAME__NAME, PARAMETER_NAME__PRIORITY
                                                    , PARAMETER_NAME__CREATED, PARAMETER_NAME__CREATEDBY);

              
                iRowsAffected = dbProvider.Execute(strCommandText, CommandType.Text, parameters);
                // The new id is only fetched when a row was really inserted; otherwise retVal
                // stays at -1.
                if (iRowsAffected > 0)
                {
                    DataManager dataManager = new DataManager();
                    retVal = dataManager.GetLastInsertedId();
                   
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Only undo work when this method owns the connection; an outer caller that opened
                // it decides whether to roll back.
                if (!OpenConnection)
                {
                    dbProvider.Rollback();
                }
                // The original exception is not attached, so callers see only this message.
                throw new Exception("Level cannot be SAVED.");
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
        /// Rewrites Name, Priority, Deleted and the change audit fields of the row whose Id matches
        /// level.Id. Returns true if at least one row changed, false if no row has that Id.
        /// </summary>
        public static bool Update(Level level)
        {
            bool retVal = false;

            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            dbProvider.Open(true);
            try
            {
                //build the paramenter object 
                List<SqlParameter> parameters = new List<SqlParameter>();

                parameters.Add(new SqlParameter(PARAMETER_NAME__NAME, level.Name));
                parameters.Add(new SqlParameter(PARAMETER_NAME__PRIORITY, level.Priority));
                parameters.Add(new SqlParameter(PARAMETER_NAME__ID, level.Id));
                // Because Deleted is set from IsDeleted, Update can also soft-delete a level or
                // restore one.
                parameters.Add(new SqlParameter(PARAMETER_NAME__DELETED, level.IsDeleted));
                parameters.Add(new SqlParameter(PARAMETER_NAME__CHANGED, System.DateTime.Now));
                // Same rule as in Save: a ChangedBy of zero or less is stored as NULL.
                if (level.ChangedBy > 0)
                {
                    parameters.Add(new SqlParameter(PARAMETER_NAME__CHANGEDBY, level.ChangedBy));
                }
                else
                {
                    parameters.Add(new SqlParameter(PARAMETER_NAME__CHANGEDBY, DBNull.Value));
                }
             
               
                #region "build the SQL update" 
                int iRowsAffected = -1;
                string strCommandText = string.Empty;
                //UPDATE clause
                strCommandText = string.Format("UPDATE {0} SET {1}={2} , {3}={4}, {5}={6}, {7}={8}, {9}={10} "
                                                , TABLE_NAME__LEVEL
                                                , COLUMN_NAME__NAME, PARAMETER_NAME__NAME
                                                , COLUMN_NAME__PRIORITY, PARAMETER_NAME__PRIORITY
                                                , COLUMN_NAME__DELETED, PARAMETER_NAME__DELETED
                                                , COLUMN_NAME__CHANGED, PARAMETER_NAME__CHANGED
                                                , COLUMN_NAME__CHANGEDBY, PARAMETER_NAME__CHANGEDBY
                                                );
                //WHERE clause
                strCommandText += string.Format("WHERE {0}={1}", COLUMN_NAME__ID, PARAMETER_NAME__ID);


                iRowsAffected = dbProvider.Execute(strCommandText, CommandType.Text, parameters);
                retVal = (iRowsAffected > 0) ? true : false;
                #endregion
            }
            catch (Exception ex)
            {
                if (!OpenConnection)
                {
                    dbProvider.Rollback();
                }
                throw new Exception("Level cannot be UPDATED.");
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
        /// Removes the row with level.Id outright instead of setting Deleted; only Id is read from
        /// the object. Returns false when no row matched.
        /// </summary>
        public static bool Delete(Level level)
        {
            bool retVal = false;
            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            dbProvider.Open(true);
            try
            {
                //build the paramenter object 
                List<SqlParameter> parameters = new List<SqlParameter>();

                parameters.Add(new SqlParameter(PARAMETER_NAME__ID, level.Id));

                #region "build the SQL delete"
                int iRowsAffected = -1;
                string strCommandText = string.Empty;
                //DELETE clause
                strCommandText = string.Format("DELETE FROM  {0} ", TABLE_NAME__LEVEL);
                //WHERE clause
                strCommandText += string.Format("WHERE {0}={1}", COLUMN_NAME__ID, PARAMETER_NAME__ID);


                iRowsAffected = dbProvider.Execute(strCommandText, CommandType.Text, parameters);
                retVal = (iRowsAffected > 0) ? true : false;
                #endregion
            }
            catch (Exception ex)
            {
                if (!OpenConnection)
                {
                    dbProvider.Rollback();
                }
                throw new Exception("Level cannot be DELETED.");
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
        /// Loads one level by id, returning null when no row has that id or when the row has
        /// Deleted set.
        /// </summary>
        public static Level GetById(int id)
        {
            Level level = null;
            SqlDataReader dataReader = null;
            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;


            dbProvider.Open(true);

            try
            {
                //build the paramenter object 
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter(PARAMETER_NAME__ID, id));

                #region "build the SQL select"
                bool isThereAnyRecord = false;
                string strCommandText = string.Empty;
                strCommandText = string.Format("select * from {0} ", TABLE_NAME__LEVEL);
                strCommandText += string.Format("where {0}={1}", COLUMN_NAME__ID, PARAMETER_NAME__ID);
                // The literal 0 is written straight into the SQL, so only rows whose Deleted flag
                // is 0 are matched.
                strCommandText += string.Format(" and {0}={1} ", COLUMN_NAME__DELETED, 0);
               
                isThereAnyRecord = dbProvider.ExecuteReader(strCommandText, out dataReader, parameters);
                // The reader is only read when ExecuteReader reports records, and only the first
                // row is turned into a Level.
                if (isThereAnyRecord)
                {
                    if (dataReader.Read())
                    {
                        level = ConstructLevelFromRecord(dataReader);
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
                throw new Exception("Level cannot be RETRIEVED.");
            }
            finally
            {
                // The reader is closed before the connection, whether the read worked or threw.
                if (dataReader != null)
                {
                    dataReader.Close();
                }
                if (!OpenConnection)
                {
                    dbProvider.Close();
                }
            }

            return level;

        }

        /// <summary>
        /// Returns all levels not flagged deleted, narrowed by the optional filters in parameters
        /// and ordered by Priority.
        /// </summary>
        public static DataSet Search(SearchLevelParameters parameters)
        {
            DataSet retVal;
            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;


            // This call passes false to Open, unlike the other methods, which pass true.
            dbProvider.Open(false);
            SqlDataReader dataReader = null;
            try
            {

                #region " Build the Sql query "
                string strSql = string.Empty;
                List<SqlParameter> sqlParameters = new List<SqlParameter>();

                strSql = string.Format("SELECT * FROM {0} ", TABLE_NAME__LEVEL);
                strSql += string.Format(" WHERE {0}={1} ", COLUMN_NAME__DELETED, 0);
                // An empty or null Name means no name filter. Otherwise it matches as a substring:
                // Name "ad" gives LIKE '%' + @NAME + '%', which finds both "Admin" and "Lead".
                if (!string.IsNullOrEmpty(parameters.Name))
                {
                    strSql += string.Format(" AND {0} like '%' + {1} + '%' ", COLUMN_NAME__NAME, PARAMETER_NAME__NAME);
                    sqlParameters.Add(new SqlParameter(PARAMETER_NAME__NAME, parameters.Name));
                }
                // A Priority of zero or less means no priority filter. A positive value, for
                // example 3, is put into the SQL as the literal " AND Priority = 3 " rather than
                // as a parameter.
                if (parameters.Priority > 0)
                {
                    strSql += string.Format(" AND {0} = {1} ", COLUMN_NAME__PRIORITY, parameters.Priority);
                }


                // Results are sorted by Priority ascending, since no direction is given.
                strSql += string.Format(" ORDER BY {0} ", COLUMN_NAME__PRIORITY);
                #endregion

                retVal = dbProvider.ExecuteDataSet(strSql, CommandType.Text, sqlParameters);
            }
            catch (Exception ex)
            {

                throw new Exception("Level cannot be SEARCHED. Thrown from LevelManager.");
            }
            finally
            {
                if (dataReader != null)
                {
                    dataReader.Close();
                }
                if (!OpenConnection)
                {
                    dbProvider.Close();
                }
            }
            return retVal;
        }

        #endregion

        #region "Construct from SqlDataReader"
        /// <summary>
        /// Maps the current row of an open reader to a Level; the caller must already have called
        /// Read and got true. The audit columns are not copied onto the object.
        /// </summary>
        private static Level ConstructLevelFromRecord(SqlDataReader reader)
        {

            Level level = new Level();

            // Id and Priority go through Convert.ToInt32, so a NULL in either column would throw
            // here.
            level.Id = Convert.ToInt32(reader[COLUMN_NAME__ID]);
            level.Name = reader[COLUMN_NAME__NAME].ToString();
            level.Priority = Convert.ToInt32(reader[COLUMN_NAME__PRIORITY]);

            // A NULL Deleted column leaves IsDeleted as the Level constructor set it instead of
            // failing in Convert.ToBoolean.
            if (reader[COLUMN_NAME__DELETED] != DBNull.Value)
            {
                level.IsDeleted = Convert.ToBoolean(reader[COLUMN_NAME__DELETED]);
            }


            return level;
        }
        #endregion

      
        #endregion
    }
}
