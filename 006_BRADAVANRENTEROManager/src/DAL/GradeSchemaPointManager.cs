/*
 * Stores, changes, removes and reads the rows of the GradeSchemaPoint table, where each row ties a
 * Value label to a StartPoint–EndPoint range inside one grade schema. Every method works on the
 * shared Global.renteroDbProvider connection. It notes whether that connection was already open,
 * opens it, and closes it (and for writes rolls back on failure) only if it was closed on entry,
 * so a caller that opened it first can chain several calls on it. Save refuses points of a schema
 * already used in a course. Both public delete paths meet in one private Delete. GetById maps its
 * row through ConstructGradeSchemaPointFromRecord, while Search returns a raw DataSet.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using BRADAVAN.Data;
using System.Data;
namespace BRADAVAN.RENTERO.Manager.DAL
{
    class GradeSchemaPointManager
    {
        #region [ Table Names ]
        static readonly string TABLE_NAME__GRADE_SCHEMA_POINT = "GradeSchemaPoint";
        #endregion

        #region [ Column Names ]
        static readonly string COLUMN_NAME__ID = "Id";
        static readonly string COLUMN_NAME__GRADESCHEMAID = "GradeSchemaId";
        static readonly string COLUMN_NAME__VALUE = "Value";
        static readonly string COLUMN_NAME__START_POINT = "StartPoint";
        static readonly string COLUMN_NAME__END_POINT = "EndPoint";
        #endregion

        #region [ Parameter Names ]
        static readonly string PARAMETER_NAME__ID = "@ID";
        static readonly string PARAMETER_NAME__GRADESCHEMAID = "@GRADESCHEMAID";
        static readonly string PARAMETER_NAME__VALUE = "@VALUE";
        static readonly string PARAMETER_NAME__START_POINT = "@STARTPOINT";
        static readonly string PARAMETER_NAME__END_POINT = "@ENDPOINT";
        #endregion

        /// <summary>
        /// Saves the specified grade schema point into the database.
        /// </summary>
        /// <returns>Id of the saved record; -2 if its grade schema is used in a course; otherwise -1</returns>
        public static int Save(GradeSchemaPoint gradeSchemaPoint)
        {
            // -1 stays the result when the insert reports no affected row.
            int retVal = -1;
            // Checked before any connection work here, so a schema already used in a course gives
            // -2 and nothing is inserted.
            if (GradeSchemaManager.isGradeSchemaUsedInCourse(gradeSchemaPoint.GradeSchemaId)) return -2;
            // Taken before Open, because afterwards the connection would always read as open and
            // this method would never close it or roll back.
            bool isConnectionOpen = Global.renteroDbProvider.IsConnectionOpen;

            //Open database connection
            Global.renteroDbProvider.Open(true);
            try
            {
                //Construct parameters
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter(PARAMETER_NAME__GRADESCHEMAID, gradeSchemaPoint.GradeSchemaId));
                parameters.Add(new SqlParameter(PARAMETER_NAME__VALUE, gradeSchemaPoint.Value));
                parameters.Add(new SqlParameter(PARAMETER_NAME__START_POINT, gradeSchemaPoint.StartPoint));
                parameters.Add(new SqlParameter(PARAMETER_NAME__END_POINT, gradeSchemaPoint.EndPoint));

                //Execute query
                int result = -1;
                string queryOne = string.Empty;
                queryOne = string.Format("INSERT INTO {0} ({1}, {2}, {3}, {4}) ", TABLE_NAME__GRADE_SCHEMA_POINT, COLUMN_NAME__GRADESCHEMAID, COLUMN_NAME__VALUE, COLUMN_NAME__START_POINT, COLUMN_NAME__END_POINT);
                queryOne += string.Format("VALUES ({0}, {1}, {2}, {3})", PARAMETER_NAME__GRADESCHEMAID, PARAMETER_NAME__VALUE, PARAMETER_NAME__START_POINT, PARAMETER_NAME__END_POINT);
                // Execute returns the affected row count, so a single successful insert gives 1.
                result = Global.renteroDbProvider.Execute(queryOne, CommandType.Text, parameters);
                if (result > 0)
                {
                    DataManager dataManager = new DataManager();
                    // Read on the same open connection as the insert, before finally may close it;
                    // @@IDENTITY is the last identity value created on that connection, so nothing
                    // else may run on it in between.
                    retVal = dataManager.GetLastInsertedId();
                }
            }
            catch (Exception)
            {
                // Only the method that opened the connection rolls back; when a caller had it
                // open, the failure reaches that caller only through the thrown exception.
                if (!(isConnectionOpen)) Global.renteroDbProvider.Rollback();
                throw new System.Exception("Grade Schema Point cannot be SAVED.");
            }
            finally
            {
                if (!(isConnectionOpen)) Global.renteroDbProvider.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Updates the specified grade schema point.
        /// </summary>
        /// <returns>Returns true if the grade schema point has successfully updated; otherwise, returns false</returns>
        public static bool Update(GradeSchemaPoint gradeSchemaPoint)
        {
            bool retVal = false;
            bool isConnectionOpen = Global.renteroDbProvider.IsConnectionOpen;

            //Open database connection
            Global.renteroDbProvider.Open(true);
            try
            {
                //Construct parameters
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter(PARAMETER_NAME__ID, gradeSchemaPoint.Id));
                parameters.Add(new SqlParameter(PARAMETER_NAME__GRADESCHEMAID, gradeSchemaPoint.GradeSchemaId));
                parameters.Add(new SqlParameter(PARAMETER_NAME__VALUE, gradeSchemaPoint.Value));
                parameters.Add(new SqlParameter(PARAMETER_NAME__START_POINT, gradeSchemaPoint.StartPoint));
                parameters.Add(new SqlParameter(PARAMETER_NAME__END_POINT, gradeSchemaPoint.EndPoint));

                //Execute query
                int result = -1;
                string queryOne = string.Empty;
                // All four data columns are overwritten and Id only selects the row, so a caller
                // changing one field must pass the whole point as it was read. Unlike Save, this
                // does not ask whether the schema is used in a course.
                queryOne = string.Format("UPDATE {0} SET {1}={2}, {3}={4}, {5}={6}, {7}={8} ", TABLE_NAME__GRADE_SCHEMA_POINT, COLUMN_NAME__GRADESCHEMAID, PARAMETER_NAME__GRADESCHEMAID, COLUMN_NAME__VALUE, PARAMETER_NAME__VALUE, COLUMN_NAME__START_POINT, PARAMETER_NAME__START_POINT, COLUMN_NAME__END_POINT, PARAMETER_NAME__END_POINT);
                queryOne += string.Format("WHERE {0}={1}", COLUMN_NAME__ID, PARAMETER_NAME__ID);
                result = Global.renteroDbProvider.Execute(queryOne, CommandType.Text, parameters);
                // False when no row has the Id, for example a point that was already deleted.
                retVal = (result > 0);
            }
            catch (Exception)
            {
                if (!(isConnectionOpen)) Global.renteroDbProvider.Rollback();
                throw new System.Exception("Grade Schema Point cannot be UPDATED");
            }
            finally
            {
                if (!(isConnectionOpen)) Global.renteroDbProvider.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Deletes the specified grade schema point.
        /// </summary>
        public static bool Delete(GradeSchemaPoint gradeSchemaPoint)
        {
            // True when the point's row was removed, false when no row had its Id.
            return Delete(COLUMN_NAME__ID, gradeSchemaPoint.Id);
        }

        /// <summary>
        /// Deletes all the points of the given grade schema.
        /// </summary>
        public static bool DeleteGradeSchemaPointsWithGradeSchemaId(int gradeSchemaId)
        {
            // True when at least one point of the schema was removed; a schema with no points
            // gives false, not an exception.
            return Delete(COLUMN_NAME__GRADESCHEMAID, gradeSchemaId);
        }

        private static bool Delete(string columnName, int id)
        {
            bool retVal = false;
            bool isConnectionOpen = Global.renteroDbProvider.IsConnectionOpen;

            //Open database connection
            Global.renteroDbProvider.Open(true);
            try
            {
                //Construct parameters
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter(PARAMETER_NAME__ID, id));

                //Execute query
                int result = -1;
                string queryOne = string.Empty;
                queryOne = string.Format("DELETE FROM  {0} ", TABLE_NAME__GRADE_SCHEMA_POINT);
                queryOne += string.Format("WHERE {0}={1}", columnName, PARAMETER_NAME__ID);
                result = Global.renteroDbProvider.Execute(queryOne, CommandType.Text, parameters);
                retVal = (result > 0);
            }
            catch (Exception)
            {
                if (!(isConnectionOpen)) Global.renteroDbProvider.Rollback();
                throw new System.Exception("Grade Schema Point cannot be DELETED.");
            }
            finally
            {
                if (!(isConnectionOpen)) Global.renteroDbProvider.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Gets the grade schema point with the given Id.
        /// </summary>
        /// <returns>The grade schema point if found; otherwise null</returns>
        public static GradeSchemaPoint GetById(int id)
        {
            GradeSchemaPoint retVal = null;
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
                sqlQuery = string.Format("select * from {0} ", TABLE_NAME__GRADE_SCHEMA_POINT);
                sqlQuery += string.Format(" where {0}={1}", COLUMN_NAME__ID, PARAMETER_NAME__ID);
                // The returned flag tells whether the reader has rows; Read is still needed to
                // move onto the first one.
                isThereAnyRecord = Global.renteroDbProvider.ExecuteReader(sqlQuery, out reader, parameters);
                if (isThereAnyRecord)
                {
                    // Only the first row is mapped, so a second row with the same Id would be
                    // ignored.
                    if (reader.Read()) retVal = ConstructGradeSchemaPointFromRecord(reader);
                }
            }
            catch (Exception)
            {
                throw new System.Exception("Grade Schema Point cannot be RETRIEVED.");
            }
            finally
            {
                // The reader is closed before the connection it reads from.
                if (reader != null) reader.Close();
                if (!isConnectionOpen) Global.renteroDbProvider.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Gets the grade schema points with the given parameters
        /// </summary>
        public static DataSet Search(SearchGradeSchemaPointParameters parameters)
        {
            DataSet retVal;
            bool isConnectionOpen = Global.renteroDbProvider.IsConnectionOpen;

            //Open database connection
            Global.renteroDbProvider.Open(false);
            try
            {
                List<SqlParameter> sqlParameters = new List<SqlParameter>();
                string queryOne = string.Empty;
                queryOne = string.Format("SELECT * FROM {0} WHERE 1=1 ", TABLE_NAME__GRADE_SCHEMA_POINT);
                // A GradeSchemaId of zero or below adds no filter, so the points of every schema
                // are returned. WHERE 1=1 lets the optional AND clause be appended without a
                // special case.
                if (parameters.GradeSchemaId > 0)
                {
                    queryOne += string.Format("AND {0} = {1} ", COLUMN_NAME__GRADESCHEMAID, PARAMETER_NAME__GRADESCHEMAID);
                    sqlParameters.Add(new SqlParameter(PARAMETER_NAME__GRADESCHEMAID, parameters.GradeSchemaId));
                }
                // Ascending StartPoint lists a schema's ranges in order, e.g. 0–49, then 50–69,
                // then 70–100.
                queryOne += string.Format(" ORDER BY {0} ", COLUMN_NAME__START_POINT);
                retVal = Global.renteroDbProvider.ExecuteDataSet(queryOne, CommandType.Text, sqlParameters);
            }
            catch (Exception)
            {
                throw new System.Exception("Grade Schema Point cannot be RETRIEVED. Thrown from GradeSchemaPoint.");
            }
            finally
            {
                if (!(isConnectionOpen)) Global.renteroDbProvider.Close();
            }
            return retVal;
        }

        #region [ DB-Objects to Entities ]
        /// <summary>
        /// Each numeric column goes through ToString and int.Parse. A NULL there becomes an empty
        /// string, int.Parse throws FormatException, and GetById reports it as a RETRIEVED failure.
        /// A NULL Value simply becomes an empty string.
        /// </summary>
        private static GradeSchemaPoint ConstructGradeSchemaPointFromRecord(SqlDataReader reader)
        {
            GradeSchemaPoint gradeSchemaPoint = new GradeSchemaPoint();

            gradeSchemaPoint.Id = int.Parse(reader[COLUMN_NAME__ID].ToString());
            gradeSchemaPoint.GradeSchemaId = int.Parse(reader[COLUMN_NAME__GRADESCHEMAID].ToString());
            gradeSchemaPoint.Value = reader[COLUMN_NAME__VALUE].ToString();
            gradeSchemaPoint.StartPoint = int.Parse(reader[COLUMN_NAME__START_POINT].ToString());
            gradeSchemaPoint.EndPoint = int.Parse(reader[COLUMN_NAME__END_POINT].ToString());

            return gradeSchemaPoint;
        }
        #endregion
    }
}
