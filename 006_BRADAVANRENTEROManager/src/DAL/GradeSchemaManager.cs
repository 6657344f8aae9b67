/*
 * Stores, changes, removes and looks up grade schema rows in a SQL database, all through the
 * shared provider Global.renteroDbProvider. Every method that opens the provider first notes
 * whether its connection was already open, and it only rolls back or closes when it was not, so a
 * caller that opened the connection keeps control of it. The write paths and the count checks call
 * Open(true), while GetById and Search call Open(false). Delete runs in a set order: first it
 * checks whether any Course row uses the schema, then it removes the schema's GradeSchemaPoint
 * rows through GradeSchemaPointManager, and only then does it delete the schema row itself. Save,
 * Update, GetById, Search and the schema-row delete step replace any caught failure with a new
 * exception that carries only a fixed message.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using BRADAVAN.Data;
using System.Data;
namespace BRADAVAN.RENTERO.Manager.DAL
{
    /// <summary>
    /// Every member is static, so the class holds no state of its own beyond the shared provider
    /// connection in Global.renteroDbProvider.
    /// </summary>
    class GradeSchemaManager
    {
        #region [ Table Names ]
        /// <summary>
        /// Course and GradeSchemaPoint are only read, through the COUNT(*) checks that Delete runs
        /// before it removes anything.
        /// </summary>
        static readonly string TABLE_NAME__GRADE_SCHEMA = "GradeSchema";
        static readonly string TABLE_NAME__COURSE = "Course";
        static readonly string TABLE_NAME__GRADE_SCHEMA_POINT = "GradeSchemaPoint";
        #endregion

        #region [ Column Names ]
        /// <summary>
        /// These names go into the SQL text and are also used as reader keys in
        /// ConstructGradeSchemaFromRecord, so they must match the database columns exactly.
        /// </summary>
        static readonly string COLUMN_NAME__ID = "Id";
        static readonly string COLUMN_NAME__NAME = "Name";
        static readonly string COLUMN_NAME__PASSING_GRADE = "PassingGrade";
        static readonly string COLUMN_NAME__DELETED = "Deleted";
        static readonly string COLUMN_NAME__GRADESCHEMAID = "GradeSchemaId";
        static readonly string COLUMN_NAME__CHANGED = "Changed";
        static readonly string COLUMN_NAME__CHANGEDBY = "ChangedBy";
        static readonly string COLUMN_NAME__CREATED = "Created";
        static readonly string COLUMN_NAME__CREATEDBY = "CreatedBy";
        #endregion

        #region [ Parameter Names ]
        /// <summary>
        /// Each placeholder formatted into a query must have a SqlParameter with the same name in
        /// the list that is passed to the provider.
        /// </summary>
        static readonly string PARAMETER_NAME__ID = "@ID";
        static readonly string PARAMETER_NAME__NAME = "@NAME";
        static readonly string PARAMETER_NAME__PASSING_GRADE = "@PASSINGGRADE";
        static readonly string PARAMETER_NAME__DELETED = "@DELETED";
        static readonly string PARAMETER_NAME__CHANGED = "@CHANGED";
        static readonly string PARAMETER_NAME__CHANGEDBY = "@CHANGEDBY";
        static readonly string PARAMETER_NAME__CREATEDBY = "@CREATEDBY";
        static readonly string PARAMETER_NAME__CREATED = "@CREATED";
        #endregion

        /// <summary>
        /// Saves the specified grade schema into the database and returns any exceptions that occur.
        /// </summary>
        /// <param name="gradeSchema">The grade schema object to be saved.</param>
        /// <returns>Returns Id of the saved GradeSchema record if the grade schema has successfully saved into the db; otherwise, returns -1</returns>
        public static int Save(GradeSchema gradeSchema)
        {
            // Stays -1 when the insert reports no affected rows.
            int retVal = -1;
            bool isConnectionOpen = false;
            // Read before Open so the catch and finally blocks know whether this call opened the
            // connection and must close it.
            isConnectionOpen = Global.renteroDbProvider.IsConnectionOpen;

            //Open database connection
            Global.renteroDbProvider.Open(true);
            try
            {
                //Construct parameters
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter(PARAMETER_NAME__ID, gradeSchema.Id));
                parameters.Add(new SqlParameter(PARAMETER_NAME__NAME, gradeSchema.Name));
                parameters.Add(new SqlParameter(PARAMETER_NAME__PASSING_GRADE, gradeSchema.PassingGrade));
                // The Created timestamp comes from this process's local clock, not from the
                // database server.
                parameters.Add(new SqlParameter(PARAMETER_NAME__CREATED, System.DateTime.Now));
                // A CreatedBy of zero or less is stored as NULL.
                if (gradeSchema.CreatedBy > 0) parameters.Add(new SqlParameter(PARAMETER_NAME__CREATEDBY, gradeSchema.CreatedBy));
                else parameters.Add(new SqlParameter(PARAMETER_NAME__CREATEDBY, DBNull.Value));

                //Execute query
                int result = -1;
                string queryOne = string.Empty;
                // The two parts build "INSERT INTO GradeSchema (Name, PassingGrade, Created,
                // CreatedBy) VALUES (@NAME, @PASSINGGRADE, @CREATED, @CREATEDBY)". The Id column
                // is left for the database to assign.
                queryOne = string.Format("INSERT INTO {0} ({1}, {2}, {3}, {4}) ", TABLE_NAME__GRADE_SCHEMA, COLUMN_NAME__NAME, COLUMN_NAME__PASSING_GRADE, COLUMN_NAME__CREATED, COLUMN_NAME__CREATEDBY);
                queryOne += string.Format("VALUES ({0}, {1}, {2}, {3})", PARAMETER_NAME__NAME, PARAMETER_NAME__PASSING_GRADE, PARAMETER_NAME__CREATED, PARAMETER_NAME__CREATEDBY);
                result = Global.renteroDbProvider.Execute(queryOne, CommandType.Text, parameters);
                if (result > 0)
                {
                    DataManager dataManager = new DataManager();
                    // The new Id is only fetched when at least one row was inserted, through a
                    // separate DataManager call made after the insert.
                    retVal = dataManager.GetLastInsertedId();
                }
            }
            catch(Exception)
            {
                // Rollback is only called when this call opened the connection. The caught
                // exception is not attached, so callers see just the fixed message.
                if (!(isConnectionOpen)) Global.renteroDbProvider.Rollback();
                throw new System.Exception("Grade Schema cannot be SAVED.");
            }
            finally
            {
                // Leaves the connection open when the caller had already opened it.
                if (!(isConnectionOpen)) Global.renteroDbProvider.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Updates the specified grade schema into the database and returns any exceptions that occur.
        /// </summary>
        /// <param name="gradeSchema">The grade schema object with the updated details.</param>
        /// <returns>Returns true if the grade schema has successfully updated into the db; otherwise, returns false</returns>
        public static bool Update(GradeSchema gradeSchema)
        {
            bool retVal = false;
            // Uses the same ownership rule as Save: the connection is only closed or rolled back
            // here if it was closed on entry.
            bool isConnectionOpen = Global.renteroDbProvider.IsConnectionOpen;

            //Open database connection
            Global.renteroDbProvider.Open(true);
            try 
            {
                //Construct parameters
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter(PARAMETER_NAME__NAME, gradeSchema.Name));
                parameters.Add(new SqlParameter(PARAMETER_NAME__ID, gradeSchema.Id));
                parameters.Add(new SqlParameter(PARAMETER_NAME__PASSING_GRADE, gradeSchema.PassingGrade));
                // Writing Deleted here lets Update soft-delete or restore a schema. GetById and
                // Search only return rows whose Deleted value is 0.
                parameters.Add(new SqlParameter(PARAMETER_NAME__DELETED, gradeSchema.IsDeleted));
                parameters.Add(new SqlParameter(PARAMETER_NAME__CHANGED, System.DateTime.Now));
                // A ChangedBy of zero or less is stored as NULL.
                if (gradeSchema.ChangedBy > 0) parameters.Add(new SqlParameter(PARAMETER_NAME__CHANGEDBY, gradeSchema.ChangedBy));
                else parameters.Add(new SqlParameter(PARAMETER_NAME__CHANGEDBY, DBNull.Value));

                //Execute query
                int result = -1;
                string queryOne = string.Empty;
                // Produces "UPDATE GradeSchema SET Name=@NAME, PassingGrade=@PASSINGGRADE,
                // Deleted=@DELETED, Changed=@CHANGED, ChangedBy=@CHANGEDBY WHERE Id=@ID". Created
                // and CreatedBy are not changed.
                queryOne = string.Format("UPDATE {0} SET {1}={2}, {3}={4}, {5}={6}, {7}={8}, {9}={10} ", TABLE_NAME__GRADE_SCHEMA, COLUMN_NAME__NAME, PARAMETER_NAME__NAME, COLUMN_NAME__PASSING_GRADE, PARAMETER_NAME__PASSING_GRADE, COLUMN_NAME__DELETED, PARAMETER_NAME__DELETED, COLUMN_NAME__CHANGED, PARAMETER_NAME__CHANGED, COLUMN_NAME__CHANGEDBY, PARAMETER_NAME__CHANGEDBY);
                queryOne += string.Format("WHERE {0}={1}", COLUMN_NAME__ID, PARAMETER_NAME__ID);
                result = Global.renteroDbProvider.Execute(queryOne, CommandType.Text, parameters);
                // An Id that matches no row gives false rather than an exception.
                retVal = (result > 0);
            }
            catch(Exception)
            {
                if (!(isConnectionOpen)) Global.renteroDbProvider.Rollback();
                throw new System.Exception("Grade Schema cannot be UPDATED");
            }
            finally
            {
                if (!(isConnectionOpen)) Global.renteroDbProvider.Close();  
            }
            return retVal;
        }

        /// <summary>
        /// Deletes the specified grade schema from the database and returns any exceptions that occur.
        /// </summary>
        /// <param name="gradeSchema">The grade schema object to be deleted.</param>
        /// <returns>Returns true if the grade schema has successfully deleted from the db; otherwise, returns false</returns>
        public static bool Delete(GradeSchema gradeSchema)
        {
            bool retVal = false;
            bool isConnectionOpen = Global.renteroDbProvider.IsConnectionOpen;
            // A schema that any Course row references is left alone, and the method returns false
            // without ever reaching Open. The check opens and closes the connection on its own.
            if (!isGradeSchemaUsedInCourse(gradeSchema.Id))
            {
                // Controls whether the second stage, which deletes the schema row, runs at all.
                bool areGradeSchemaPointsDeleted = false;
                //Open database connection
                Global.renteroDbProvider.Open(true);
                try
                {
                    // Dependent points are removed before the schema row, so the schema row is
                    // never deleted while points still reference it.
                    if (isGradeSchemaHaveGradeSchemaPoints(gradeSchema.Id))
                    {
                        areGradeSchemaPointsDeleted = GradeSchemaPointManager.DeleteGradeSchemaPointsWithGradeSchemaId(gradeSchema.Id);
                    }
                    else
                    {
                        areGradeSchemaPointsDeleted = true;
                    }
                }
                catch (Exception)
                {
                    // This block has no finally, so it closes the connection itself. The bare
                    // throw rethrows the original exception with its stack trace, unlike the other
                    // catch blocks.
                    if (!(isConnectionOpen)) Global.renteroDbProvider.Rollback();
                    if (!(isConnectionOpen)) Global.renteroDbProvider.Close();
                    throw;
                }
                // The schema row is only deleted when removing the points reported success, or
                // when there were no points to remove.
                if (areGradeSchemaPointsDeleted)
                {
                    try 
                    {
                        //Construct parameters
                        List<SqlParameter> parameters = new List<SqlParameter>();
                        parameters.Add(new SqlParameter(PARAMETER_NAME__ID, gradeSchema.Id));

                        //Execute query
                        int result = -1;
                        string queryOne = string.Empty;
                        queryOne = string.Format("DELETE FROM  {0} ", TABLE_NAME__GRADE_SCHEMA);
                        queryOne += string.Format("WHERE {0}={1}", COLUMN_NAME__ID, PARAMETER_NAME__ID);
                        result = Global.renteroDbProvider.Execute(queryOne, CommandType.Text, parameters);
                        // True when the row with that Id was removed.
                        retVal = (result > 0);
                    }
                    catch(Exception)
                    {
                        if (!(isConnectionOpen)) Global.renteroDbProvider.Rollback();
                        throw new System.Exception("Grade Schema cannot be DELETED.");
                    }
                    finally
                    {
                        // Closes the connection opened before the first stage, but only if this
                        // call opened it.
                        if (!(isConnectionOpen)) Global.renteroDbProvider.Close();
                    }
                }
                else if (!(isConnectionOpen))
                {
                    // The points could not be removed, so the connection opened here is rolled
                    // back and closed, and the method returns false.
                    Global.renteroDbProvider.Rollback();
                    Global.renteroDbProvider.Close();
                }
            }
            // Returns false when a course uses the schema, when the points were not deleted, or
            // when no row had the given Id.
            return retVal;
        }

        /// <summary>
        /// Gets the Grade schema with the given Id.
        /// </summary>
        /// <param name="id">The Id of the grade schema to be retrieved.</param>
        /// <returns>The Grade schema object if found; otherwise null;</returns>
        public static GradeSchema GetById(int id)
        {
            // Stays null when no matching row exists or when that row is soft-deleted.
            GradeSchema retVal = null;
            bool isThereAnyRecord = false;
            bool isConnectionOpen = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataReader reader = null;
            try 
            {
                //Open database connection
                Global.renteroDbProvider.Open(false);

                //Construct parameters
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter(PARAMETER_NAME__ID, id));

                //Execute query
                string sqlQuery = string.Empty;
                sqlQuery = string.Format("select * from {0} ", TABLE_NAME__GRADE_SCHEMA);
                sqlQuery += string.Format(" where {0}={1}", COLUMN_NAME__ID, PARAMETER_NAME__ID);
                // The literal 0 is formatted straight into the text, giving "... where Id=@ID and
                // Deleted=0".
                sqlQuery += string.Format(" and {0}={1} ", COLUMN_NAME__DELETED, 0);
                // The provider returns whether any rows came back and hands the reader back
                // through the out parameter. Only the first row is read.
                isThereAnyRecord = Global.renteroDbProvider.ExecuteReader(sqlQuery, out reader, parameters);
                if (isThereAnyRecord)
                {
                    if (reader.Read()) retVal = ConstructGradeSchemaFromRecord(reader);
                }
            }
            catch (Exception)
            {
                throw new System.Exception("Grade Schema cannot be RETRIEVED.");
            }
            finally
            {
                // The reader is closed before the connection. This runs whether or not the query
                // succeeded.
                if (reader != null) reader.Close();
                if (!isConnectionOpen) Global.renteroDbProvider.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Gets the list of grade schemas with the given parameters
        /// </summary>
        /// <param name="parameters">Grade schema seach parameters</param>
        /// <returns>Returns a non-empty DataSet if grade schemas found</returns>
        public static DataSet Search(SearchGradeSchemaParameters parameters)
        {
            DataSet retVal;
            bool isConnectionOpen = false;
            isConnectionOpen = Global.renteroDbProvider.IsConnectionOpen;

            //Open database connection
            Global.renteroDbProvider.Open(false);
            SqlDataReader reader = null;
            try
            {
                List<SqlParameter> sqlParameters = new List<SqlParameter>();
                string queryOne = string.Empty;
                queryOne = string.Format("SELECT * FROM {0} ", TABLE_NAME__GRADE_SCHEMA);
                // The query always starts from rows that are not deleted, and each optional filter
                // then appends its own AND clause.
                queryOne += string.Format(" WHERE {0}={1} ", COLUMN_NAME__DELETED, 0);
                if (!string.IsNullOrEmpty(parameters.Name))
                {
                    // The wildcards are joined in SQL while the search text stays a parameter. For
                    // example, Name "Math" gives Name LIKE '%' + @NAME + '%', which matches
                    // "Applied Math".
                    queryOne += string.Format("AND {0} LIKE '%' + {1} + '%' ", COLUMN_NAME__NAME, PARAMETER_NAME__NAME);
                    sqlParameters.Add(new SqlParameter(PARAMETER_NAME__NAME, parameters.Name));
                }
                // A PassingGrade of 0 or less means no grade filter. A positive value must match
                // the stored value exactly.
                if (parameters.PassingGrade > 0.0F)
                {
                    queryOne += string.Format("AND {0} = {1} ", COLUMN_NAME__PASSING_GRADE, PARAMETER_NAME__PASSING_GRADE);
                    sqlParameters.Add(new SqlParameter(PARAMETER_NAME__PASSING_GRADE, parameters.PassingGrade));
                }
                // Example with both filters: "SELECT * FROM GradeSchema WHERE Deleted=0 AND Name
                // LIKE '%' + @NAME + '%' AND PassingGrade = @PASSINGGRADE ORDER BY Name".
                queryOne += string.Format(" ORDER BY {0} ", COLUMN_NAME__NAME);
                // With no filters set, the parameter list stays empty and every non-deleted schema
                // is returned.
                retVal = Global.renteroDbProvider.ExecuteDataSet(queryOne, CommandType.Text, sqlParameters);
            }
            catch(Exception)
            {
                throw new System.Exception("Grade Schema cannot be RETRIEVED. Thrown from GradeSchemaPoint.");
            }
            finally
            {
                if (reader != null) reader.Close();
                if (!(isConnectionOpen)) Global.renteroDbProvider.Close();
            }
            return retVal;
        }

        #region [ DB-Objects to Entities ]
        /// <summary>
        /// This will construct a Grade schema object
        /// </summary>
        /// <param name="reader">SQL DataReader with the record</param>
        /// <returns></returns>
        private static GradeSchema ConstructGradeSchemaFromRecord(SqlDataReader reader)
        {
            // Builds the object from the row the reader is currently on, so the caller must call
            // Read first.
            GradeSchema gradeSchema = new GradeSchema();
            
            // Id and Name are read without a NULL check, while PassingGrade and Deleted below keep
            // the GradeSchema defaults when their column is NULL.
            gradeSchema.Id = int.Parse(reader[COLUMN_NAME__ID].ToString());
            gradeSchema.Name = reader[COLUMN_NAME__NAME].ToString();

            if(reader[COLUMN_NAME__PASSING_GRADE] !=DBNull.Value)
                gradeSchema.PassingGrade = float.Parse(reader[COLUMN_NAME__PASSING_GRADE].ToString());
            if (reader[COLUMN_NAME__DELETED] != DBNull.Value) 
                gradeSchema.IsDeleted = Convert.ToBoolean(reader[COLUMN_NAME__DELETED]);

            return gradeSchema;
        }

        /// <summary>
        /// Counts the Course rows whose GradeSchemaId equals the given id, and returns true for any
        /// count above zero. Delete uses this to refuse removing a schema that is in use.
        /// </summary>
        internal static bool isGradeSchemaUsedInCourse(int gradeSchemaId)
        {
            bool retVal = false;
            int count;
            bool isConnectionOpen = false;
            isConnectionOpen = Global.renteroDbProvider.IsConnectionOpen;

            string queryOne = string.Empty;
            // The int id is formatted straight into the SQL text, so the provider is given a null
            // parameter list.
            queryOne = string.Format("SELECT COUNT(*) FROM {0} WHERE {1}={2} ", TABLE_NAME__COURSE, COLUMN_NAME__GRADESCHEMAID, gradeSchemaId);

            // Opens with the same ownership rule as the public methods and closes in finally only
            // if the connection was closed on entry.
            Global.renteroDbProvider.Open(true);
            try
            {
                count = Global.renteroDbProvider.ExecuteScalar(queryOne, CommandType.Text, null);
                // For example, a count of 3 gives true and a count of 0 gives false.
                retVal = !(count == 0);
            }
            catch { }
            finally
            {
                if (!(isConnectionOpen)) Global.renteroDbProvider.Close();
            }
           return retVal;
        }

        /// <summary>
        /// Does the same kind of count as isGradeSchemaUsedInCourse, but over GradeSchemaPoint.
        /// Delete uses it to decide whether GradeSchemaPointManager must remove points before the
        /// schema row is deleted.
        /// </summary>
        private static bool isGradeSchemaHaveGradeSchemaPoints(int gradeSchemaId)
        {
            bool retVal = false;
            int count;
            bool isConnectionOpen = false;
            isConnectionOpen = Global.renteroDbProvider.IsConnectionOpen;

            string queryOne = string.Empty;
            // Produces, for id 7, "SELECT COUNT(*) FROM GradeSchemaPoint WHERE GradeSchemaId=7".
            queryOne = string.Format("SELECT COUNT(*) FROM {0} WHERE {1}={2} ", TABLE_NAME__GRADE_SCHEMA_POINT, COLUMN_NAME__GRADESCHEMAID, gradeSchemaId);

            Global.renteroDbProvider.Open(true);
            try
            {
                count = Global.renteroDbProvider.ExecuteScalar(queryOne, CommandType.Text, null);
                retVal = !(count == 0);
            }
            catch { }
            finally
            {
                if (!(isConnectionOpen)) Global.renteroDbProvider.Close();
            }
            return retVal;
        }
 
        #endregion
    }
}
