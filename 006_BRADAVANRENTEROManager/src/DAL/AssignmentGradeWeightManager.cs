/*
 * Stores and reads rows of the AssignmentGradeWeights table through the shared
 * Global.renteroDbProvider, mapping each row to an AssignmentGradeWeight with an Id, an
 * AssignmentItemId and a float Weight. Every public method follows one pattern: note whether the
 * shared provider was already open, open it, build parameterized SQL from the name constants
 * below, execute it, and close the provider in finally only if it was closed on entry. The three
 * writing methods pass true to Open and the two reading methods pass false. Any failure surfaces
 * as a plain Exception with a fixed message naming the operation.
 */
namespace BRADAVAN.RENTERO.Manager.DAL
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;

    /// <summary>
    /// Holds only static members, so callers use it without an instance; table and column names are
    /// formatted into the SQL text, while every value travels as a SqlParameter.
    /// </summary>
    internal class AssignmentGradeWeightManager
    {
        /// <summary>
        /// Name of the AssignmentGradeWeights table
        /// </summary>
        private static readonly string TABLE_NAME__ASSIGNMENT_GRADE_WEIGHTS = "AssignmentGradeWeights";

        /// <summary>
        /// Column name for Id field
        /// </summary>
        private static readonly string COLUMN_NAME__ID = "Id";

        /// <summary>
        /// Column name for AssignmentItemId field
        /// </summary>
        private static readonly string COLUMN_NAME__ASSIGNMENT_ITEM_ID = "AssignmentItemId";

        /// <summary>
        /// Column name for Weight field
        /// </summary>
        private static readonly string COLUMN_NAME__WEIGHT = "Weight";

        /// <summary>
        /// Parameter name of ID column
        /// </summary>
        private static readonly string PARAMETER_NAME__ID = "@ID";

        /// <summary>
        /// Parameter name of AssignmentItemId column
        /// </summary>
        private static readonly string PARAMETER_NAME__ASSIGNMENT_ITEM_ID = "@ASSIGNMENTITEMID";

        /// <summary>
        /// Parameter name of Weight column
        /// </summary>
        private static readonly string PARAMETER_NAME__WEIGHT = "@WEIGHT";

        /// <summary>
        /// Save an AssignmentGradeWeight
        /// </summary>
        /// <param name="assignmentGradeWeight">AssignmentGradeWeight object that needs to be saved</param>
        /// <returns>Saved AssignmentGradeWeight id</returns>
        public static int Save(AssignmentGradeWeight assignmentGradeWeight)
        {
            // result holds the affected-row count; lastInsertedId stays -1, and -1 is what the
            // caller gets when the insert affects no rows.
            int result = -1;
            int lastInsertedId = -1;
            bool isConnectionOpen = false;

            // Read before Open so the method knows whether a caller already holds the provider
            // open; only when it was closed beforehand does this method roll back and close it, so
            // an outer caller's open connection is left as it was.
            isConnectionOpen = Global.renteroDbProvider.IsConnectionOpen;
            BRADAVAN.Data.SqlDataProvider dp = Global.renteroDbProvider;
            dp.Open(true);
            try
            {
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter(PARAMETER_NAME__ASSIGNMENT_ITEM_ID, assignmentGradeWeight.AssignmentItemId));
                parameters.Add(new SqlParameter(PARAMETER_NAME__WEIGHT, assignmentGradeWeight.Weight));

                string sql = string.Empty;
                // Together with the next statement this builds INSERT INTO AssignmentGradeWeights
                // (AssignmentItemId,Weight) VALUES(@ASSIGNMENTITEMID,@WEIGHT); the Id property is
                // not part of the insert, and the new row's id is looked up afterwards instead.
                sql = string.Format("INSERT INTO {0} ({1},{2})", TABLE_NAME__ASSIGNMENT_GRADE_WEIGHTS,
                                    COLUMN_NAME__ASSIGNMENT_ITEM_ID, COLUMN_NAME__WEIGHT);
                sql += string.Format(" VALUES({0},{1})",
                                     PARAMETER_NAME__ASSIGNMENT_ITEM_ID, PARAMETER_NAME__WEIGHT);

                result = dp.Execute(sql, CommandType.Text, parameters);
                // The id lookup runs only after at least one row was inserted and before the
                // finally block, so the shared provider is still open when DataManager is asked
                // for it.
                if (result > 0)
                {
                    DataManager dataManager = new DataManager();
                    lastInsertedId = dataManager.GetLastInsertedId();
                }
            }
            catch (Exception ex)
            {
                // Rollback is skipped when the provider was already open on entry, leaving that to
                // the caller who opened it; in both cases a new Exception with a fixed message
                // takes the place of the one caught.
                if (!isConnectionOpen)
                {
                    dp.Rollback();
                }
                throw new Exception("AssignmentGradeWeight cannot be SAVED.");
            }
            finally
            {
                if (!isConnectionOpen)
                {
                    dp.Close();
                }
            }
            // Returns the id from DataManager on success, or -1 when the insert reported zero
            // affected rows.
            return lastInsertedId;
        }

        /// <summary>
        /// Update AssignmentGradeWeight status
        /// </summary>
        /// <param name="assignmentGradeWeight">AssignmentGradeWeight that needs to be updated</param>
        /// <returns>true if update is successful, false otherwise</returns>
        public static bool Update(AssignmentGradeWeight assignmentGradeWeight)
        {
            bool result = false;
            bool isConnectionOpen = false;
            // Same open-state check as in Save: the provider is rolled back and closed below only
            // if this call found it closed.
            isConnectionOpen = Global.renteroDbProvider.IsConnectionOpen;
            BRADAVAN.Data.SqlDataProvider dp = Global.renteroDbProvider;
            dp.Open(true);
            try
            {
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter(PARAMETER_NAME__ID, assignmentGradeWeight.Id));
                parameters.Add(new SqlParameter(PARAMETER_NAME__ASSIGNMENT_ITEM_ID, assignmentGradeWeight.AssignmentItemId));
                parameters.Add(new SqlParameter(PARAMETER_NAME__WEIGHT, assignmentGradeWeight.Weight));

                int count = -1;
                string sql = string.Empty;

                // The four statements produce UPDATE AssignmentGradeWeights SET
                // AssignmentItemId=@ASSIGNMENTITEMID,Weight=@WEIGHT WHERE Id=@ID , overwriting
                // both data columns of the row whose Id matches.
                sql = string.Format("UPDATE {0} SET ", TABLE_NAME__ASSIGNMENT_GRADE_WEIGHTS);
                sql += string.Format(" {0}={1}", COLUMN_NAME__ASSIGNMENT_ITEM_ID, PARAMETER_NAME__ASSIGNMENT_ITEM_ID);
                sql += string.Format(",{0}={1}", COLUMN_NAME__WEIGHT, PARAMETER_NAME__WEIGHT);
                sql += string.Format(" WHERE {0}={1} ", COLUMN_NAME__ID, PARAMETER_NAME__ID);

                count = dp.Execute(sql, CommandType.Text, parameters);
                // An Id that matches no row affects zero rows and yields false rather than an
                // exception.
                result = count > 0;
            }
            catch (Exception ex)
            {
                if (!isConnectionOpen)
                {
                    dp.Rollback();
                }
                throw new Exception("AssignmentGradeWeight cannot be UPDATED.");
            }
            finally
            {
                if (!isConnectionOpen)
                {
                    dp.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Delete an AssignmentGradeWeight
        /// </summary>
        /// <param name="assignmentGradeWeight">AssignmentGradeWeight that needs to be deleted</param>
        /// <returns>true if delete operation is successful, false otherwise</returns>
        public static bool Delete(AssignmentGradeWeight assignmentGradeWeight)
        {
            bool result = false;
            bool isConnectionOpen = false;
            isConnectionOpen = Global.renteroDbProvider.IsConnectionOpen;
            BRADAVAN.Data.SqlDataProvider dp = Global.renteroDbProvider;
            dp.Open(true);
            try
            {
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter(PARAMETER_NAME__ID, assignmentGradeWeight.Id));

                int count = -1;
                string sql = string.Empty;

                // Only the Id of the passed object is used; its AssignmentItemId and Weight are
                // ignored.
                sql = string.Format("DELETE FROM {0} WHERE {1}={2}", TABLE_NAME__ASSIGNMENT_GRADE_WEIGHTS, 
                                                                   COLUMN_NAME__ID, PARAMETER_NAME__ID);

                count = dp.Execute(sql, CommandType.Text, parameters);
                // True when at least one row with that Id was removed; an Id that is not in the
                // table gives false.
                result = count > 0;
            }
            catch (Exception ex)
            {
                if (!isConnectionOpen)
                {
                    dp.Rollback();
                }
                throw new Exception("AssignmentGradeWeight cannot be DELETED");
            }
            finally
            {
                if (!isConnectionOpen)
                {
                    dp.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Get AssignmentGradeWeight with given id
        /// </summary>
        /// <param name="id">id of the AssignmentGradeWeight that needs to be retrieved</param>
        /// <returns>AssignmentGradeWeight</returns>
        public static AssignmentGradeWeight GetById(int id)
        {
            AssignmentGradeWeight assignmentGradeWeight = null;
            bool isConnectionOpen = false;
            isConnectionOpen = Global.renteroDbProvider.IsConnectionOpen;
            BRADAVAN.Data.SqlDataProvider dp = Global.renteroDbProvider;
            // Declared outside the try block so finally can close it whatever step fails.
            SqlDataReader reader = null;

            // Opened with false, as in Search, whereas the writing methods pass true.
            dp.Open(false);
            try
            {
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter(PARAMETER_NAME__ID, id));

                bool result = false;
                string sql = string.Empty;

                sql = string.Format("SELECT * FROM {0} ", TABLE_NAME__ASSIGNMENT_GRADE_WEIGHTS);
                sql += string.Format("WHERE {0}={1}", COLUMN_NAME__ID, PARAMETER_NAME__ID);

                // If ExecuteReader reports false or no row matches, assignmentGradeWeight stays
                // null and null is returned, so callers must check for it.
                result = dp.ExecuteReader(sql, out reader, parameters);
                if (result)
                {
                    // Only the first row is read, since Id is the lookup key.
                    if (reader.Read())
                    {
                        assignmentGradeWeight = ConstructAssignmentGradeWeightFromRecord(reader);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("AssignmentGradeWeight cannot be RETRIEVED.");
            }
            finally
            {
                // The reader is closed before the provider, and only when ExecuteReader assigned
                // one.
                if (reader != null)
                {
                    reader.Close();
                }
                if (!isConnectionOpen)
                {
                    dp.Close();
                }
            }
            return assignmentGradeWeight;
        }

        /// <summary>
        /// Search AssignmentGradeWeight based on the search parameters
        /// </summary>
        /// <param name="parameters">Search parameters</param>
        /// <returns>Resulting DataSet</returns>
        public static DataSet Search(SearchAssignmentGradeWeightParameters parameters)
        {
            DataSet searchResult = null;
            string sql = string.Empty;
            bool isConnectionOpen = false;

            isConnectionOpen = Global.renteroDbProvider.IsConnectionOpen;
            BRADAVAN.Data.SqlDataProvider dp = Global.renteroDbProvider;

            dp.Open(false);
            try
            {
                List<SqlParameter> sqlParameters = new List<SqlParameter>();
                // WHERE 1=1 lets each optional filter begin with AND however many of them are
                // added.
                sql = string.Format("SELECT * FROM {0} WHERE 1=1 ", TABLE_NAME__ASSIGNMENT_GRADE_WEIGHTS);

                // A filter is added only for a value above zero, so zero means no restriction; for
                // assignmentItemId 7 and weight 0 the query becomes SELECT * FROM
                // AssignmentGradeWeights WHERE 1=1  AND AssignmentItemId=@ASSIGNMENTITEMID with
                // one parameter, returning every weight row of item 7.
                if (parameters.assignmentItemId > 0)
                {
                    sql += string.Format(" AND {0}={1} ", COLUMN_NAME__ASSIGNMENT_ITEM_ID, PARAMETER_NAME__ASSIGNMENT_ITEM_ID);
                    sqlParameters.Add(new SqlParameter(PARAMETER_NAME__ASSIGNMENT_ITEM_ID, parameters.assignmentItemId));
                }
                // Weight is matched by exact equality, so a search for 0.25 returns only rows
                // whose stored weight compares equal to that exact value.
                if (parameters.weight > 0.0F)
                {
                    sql += string.Format(" AND {0}={1} ", COLUMN_NAME__WEIGHT, PARAMETER_NAME__WEIGHT);
                    sqlParameters.Add(new SqlParameter(PARAMETER_NAME__WEIGHT, parameters.weight));
                }

                // With neither filter set, the query selects every row of the table.
                searchResult = dp.ExecuteDataSet(sql, CommandType.Text, sqlParameters);
            }
            catch (Exception ex)
            {
                // Search and GetById throw the same message, so a caller cannot tell from the text
                // which one failed.
                throw new Exception("AssignmentGradeWeight cannot be RETRIEVED.");
            }
            finally
            {
                if (!isConnectionOpen)
                {
                    dp.Close();
                }
            }
            return searchResult;
        }

        /// <summary>
        /// Constructs AssignmentGradeWeight from DB record
        /// </summary>
        /// <param name="reader">SqlDataReader object</param>
        /// <returns>AssignmentGradeWeight</returns>
        private static AssignmentGradeWeight ConstructAssignmentGradeWeightFromRecord(SqlDataReader reader)
        {
            // Columns are read by name, so the column order of SELECT * does not matter; Weight
            // goes through ToString and float.Parse, which uses the current culture's number
            // format, and Convert.ToInt32 throws on a NULL Id or AssignmentItemId.
            return new AssignmentGradeWeight()
            {
                Id = Convert.ToInt32(reader[COLUMN_NAME__ID]),
                AssignmentItemId = Convert.ToInt32(reader[COLUMN_NAME__ASSIGNMENT_ITEM_ID]),
                Weight = float.Parse(reader[COLUMN_NAME__WEIGHT].ToString())
            };
        }
    }
}
