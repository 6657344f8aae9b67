/*
 * Maps Course objects to rows of the Course table through the shared Global.renteroDbProvider:
 * Save inserts, Update and Delete address a row by Id, GetById rebuilds one Course and Search
 * returns a filtered DataSet. Save and Update share BuildParameters for the five written columns,
 * while ConstructCourseFromRecord also reads Id and WebUrl, so WebUrl is read here but never
 * written. Each method opens the connection for itself only when no caller has it open and closes
 * it again in finally; a caller that opened it first keeps control of it, including rollback.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using BRADAVAN.Data;


namespace BRADAVAN.RENTERO.Manager.DAL
{
    class CourseManager
    {

        #region " Constants "
        //Table constants 
        private static readonly string TABLE_NAME__COURSE = "Course";

        #region Objectspecific
        private static readonly string COLUMN_NAME__ID = "Id";
        private static readonly string COLUMN_NAME__NAME = "Name";
        private static readonly string COLUMN_NAME__INFORMATION = "Information";
        private static readonly string COLUMN_NAME__ORGANIZATIONID = "OrganizationId";
        private static readonly string COLUMN_NAME__LEVELID = "LevelId";
        private static readonly string COLUMN_NAME__GRADESCHEMAID = "GradeSchemaId";
        private static readonly string COLUMN_NAME__WEBURL = "WebUrl";
        #endregion

        //SQL related constants 
        private static readonly string PARAMETER_NAME__ID = "@ID";
        private static readonly string PARAMETER_NAME__NAME = "@NAME";
        private static readonly string PARAMETER_NAME__INFORMATION = "@INFORMATION";
        private static readonly string PARAMETER_NAME__ORGANIZATIONID = "@ORGANIZATIONID";
        private static readonly string PARAMETER_NAME__LEVELID = "@LEVELID";
        private static readonly string PARAMETER_NAME__GRADESCHEMAID = "@GRADESCHEMAID";

        #endregion

        #region " Public Methods "

        #region "Insert/Update/Delete"
        /// <summary>
        /// Returns the new id from DataManager.GetLastInsertedId after a successful insert, or -1
        /// when no row was affected; course.Id is ignored here.
        /// </summary>
        public static int Save(Course course)
        {
            int retVal = -1;

            // Records whether the connection was open before this call; only when it was not does
            // this method roll back on failure and close it afterwards.
            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            dbProvider.Open(true);
            try
            {
                //build the paramenter object 
                List<SqlParameter> parameters = BuildParameters(course);

                #region "build the SQL insert statement"
                int iRowsAffected = -1;

                string strCommandText = string.Empty;
                // Columns and parameter names follow the same order, and the parameter names match
                // those BuildParameters creates.
                strCommandText = string.Format("INSERT INTO {0} ({1}, {2}, {3}, {4}, {5}) ", TABLE_NAME__COURSE,
                                                COLUMN_NAME__NAME, COLUMN_NAME__INFORMATION, COLUMN_NAME__ORGANIZATIONID
                                                , COLUMN_NAME__LEVELID, COLUMN_NAME__GRADESCHEMAID);
                strCommandText += string.Format("VALUES ({0}, {1}, {2}, {3}, {4})",
                                                    PARAMETER_NAME__NAME, PARAMETER_NAME__INFORMATION, PARAMETER_NAME__ORGANIZATIONID
                                                    , PARAMETER_NAME__LEVELID, PARAMETER_NAME__GRADESCHEMAID);

                iRowsAffected = dbProvider.Execute(strCommandText, CommandType.Text, parameters);
                if (iRowsAffected > 0)
                {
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
                // The caller receives this fixed message rather than the underlying database
                // exception.
                throw new Exception("Course cannot be SAVED.");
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
        /// Sets all five writable columns of the row with the matching Id; false when no row has
        /// that Id.
        /// </summary>
        public static bool Update(Course course)
        {
            bool retVal = false;

            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            dbProvider.Open(true);
            try
            {
                //build the paramenter object 
                List<SqlParameter> parameters = BuildParameters(course);
                // @ID is appended after the shared parameters; binding by name makes its position
                // irrelevant.
                parameters.Add(new SqlParameter(PARAMETER_NAME__ID, course.Id));

                #region "build the SQL update" 
                int iRowsAffected = -1;
                string strCommandText = string.Empty;
                //UPDATE clause
                strCommandText = string.Format("UPDATE {0} SET {1}={2} , {3}={4}, {5}={6}, {7}={8}, {9}={10} "
                                                , TABLE_NAME__COURSE
                                                , COLUMN_NAME__NAME, PARAMETER_NAME__NAME
                                                , COLUMN_NAME__INFORMATION, PARAMETER_NAME__INFORMATION
                                                , COLUMN_NAME__ORGANIZATIONID, PARAMETER_NAME__ORGANIZATIONID
                                                , COLUMN_NAME__LEVELID, PARAMETER_NAME__LEVELID
                                                , COLUMN_NAME__GRADESCHEMAID, PARAMETER_NAME__GRADESCHEMAID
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
                throw new Exception("Course cannot be UPDATED.");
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
        /// Deletes only the Course row by Id; true when a row was removed.
        /// </summary>
        public static bool Delete(Course course)
        {
            bool retVal = false;
            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            dbProvider.Open(true);
            try
            {
                //build the paramenter object 
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter(PARAMETER_NAME__ID, course.Id));

                #region "build the SQL delete"
                int iRowsAffected = -1;
                string strCommandText = string.Empty;
                //DELETE clause
                strCommandText = string.Format("DELETE FROM  {0} ", TABLE_NAME__COURSE);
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
                throw new Exception("Course cannot be DELETED.");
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
        /// Returns null when no row has the id, and Course.Load then leaves its fields as they
        /// were.
        /// </summary>
        public static Course GetById(int id)
        {
            Course course = null;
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
                strCommandText = string.Format("select * from {0} ", TABLE_NAME__COURSE);
                strCommandText += string.Format("where {0}={1}", COLUMN_NAME__ID, PARAMETER_NAME__ID);

                // The returned flag gates the read, so dataReader is used only when ExecuteReader
                // returns true.
                isThereAnyRecord = dbProvider.ExecuteReader(strCommandText, out dataReader, parameters);
                if (isThereAnyRecord)
                {
                    if (dataReader.Read())
                    {
                        course = ConstructCourseFromRecord(dataReader);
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
                throw new Exception("Course cannot be RETRIEVED.");
            }
            finally
            {
                // The reader is closed before the connection, on every path.
                if (dataReader != null)
                {
                    dataReader.Close();
                }
                if (!OpenConnection)
                {
                    dbProvider.Close();
                }
            }

            return course;
        }

        /// <summary>
        /// Opens with Open(false) and, unlike the write methods, does not roll back on failure.
        /// </summary>
        public static DataSet Search(SearchCourseParameters parameters)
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

                // WHERE 1=1 lets each optional filter be appended as an AND clause without
                // tracking whether it is the first.
                strSql = string.Format("SELECT * FROM {0} WHERE 1=1 ", TABLE_NAME__COURSE);
                if (parameters.OrganizationId > 0)
                {
                    // The id is an int, so it goes into the text directly; 0 or less adds no
                    // filter.
                    strSql += string.Format(" AND {0} = {1} ", COLUMN_NAME__ORGANIZATIONID, parameters.OrganizationId);
                }
                if (!string.IsNullOrEmpty(parameters.Name))
                {
                    // Contains match: the Name bio becomes LIKE '%' + @NAME + '%' and matches
                    // Marine biology and biochemistry alike. The search text stays a parameter, so
                    // quotes in it are compared as text.
                    strSql += string.Format(" AND {0} like '%' + {1} + '%' ", COLUMN_NAME__NAME, PARAMETER_NAME__NAME);
                    sqlParameters.Add(new SqlParameter(PARAMETER_NAME__NAME, parameters.Name));
                }

                // With both filters unset the query returns every course, ordered by name.
                strSql += string.Format(" ORDER BY {0} ", COLUMN_NAME__NAME);
                #endregion

                retVal = dbProvider.ExecuteDataSet(strSql, CommandType.Text, sqlParameters);
            }
            catch (Exception ex)
            {
                throw new Exception("Course cannot be SEARCHED. Thrown from CourseManager.");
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

        #region "Construct from SqlDataReader"
        private static List<SqlParameter> BuildParameters(Course course)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter(PARAMETER_NAME__NAME, course.Name));
            // A null Information is sent as DBNull.Value so the column receives SQL NULL; Name is
            // passed as it is.
            parameters.Add(new SqlParameter(PARAMETER_NAME__INFORMATION, (object)course.Information ?? DBNull.Value));
            parameters.Add(new SqlParameter(PARAMETER_NAME__ORGANIZATIONID, course.OrganizationId));
            parameters.Add(new SqlParameter(PARAMETER_NAME__LEVELID, course.LevelId));
            parameters.Add(new SqlParameter(PARAMETER_NAME__GRADESCHEMAID, course.GradeSchemaId));
            return parameters;
        }

        /// <summary>
        /// Copies one reader row into a new Course, expecting the Id, Name, Information, WebUrl,
        /// OrganizationId, LevelId and GradeSchemaId columns that select * supplies.
        /// </summary>
        private static Course ConstructCourseFromRecord(SqlDataReader reader)
        {
            Course course = new Course();

            course.Id = Convert.ToInt32(reader[COLUMN_NAME__ID]);
            course.Name = reader[COLUMN_NAME__NAME].ToString();
            // A NULL string column becomes an empty string through DBNull.ToString.
            course.Information = reader[COLUMN_NAME__INFORMATION].ToString();
            course.WebUrl = reader[COLUMN_NAME__WEBURL].ToString();

            // NULL ids leave the property at 0, the same value Search treats as no organization
            // filter.
            if (reader[COLUMN_NAME__ORGANIZATIONID] != DBNull.Value)
                course.OrganizationId = Convert.ToInt32(reader[COLUMN_NAME__ORGANIZATIONID]);
            if (reader[COLUMN_NAME__LEVELID] != DBNull.Value)
                course.LevelId = Convert.ToInt32(reader[COLUMN_NAME__LEVELID]);
            if (reader[COLUMN_NAME__GRADESCHEMAID] != DBNull.Value)
                course.GradeSchemaId = Convert.ToInt32(reader[COLUMN_NAME__GRADESCHEMAID]);

            return course;
        }
        #endregion

        #endregion
    }
}
