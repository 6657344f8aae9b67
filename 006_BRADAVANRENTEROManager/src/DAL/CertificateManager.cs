/*
 * Reads and writes certificates and their course links in the Certificate and CertificateCourse
 * tables through the shared Global.renteroDbProvider. Each method first records whether the
 * connection was already open, then opens it, and closes it in finally only if it was not open
 * before, so a caller that opened it beforehand keeps it across several calls. On failure a method
 * rolls back only when it owns the connection, then throws a new Exception with a fixed message.
 * Inserts, updates, deletes and single-row reads open with Open(true); the DataSet queries go
 * through GetDataSet, which opens with Open(false) and never rolls back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using BRADAVAN.Data;


namespace BRADAVAN.RENTERO.Manager.DAL
{
    class CertificateManager
    {

        #region " Constants "
        //Table constants 
        private static readonly string TABLE_NAME__CERTIFICATE = "Certificate";
        private static readonly string TABLE_NAME__CERTIFICATE_COURSE = "CertificateCourse";
        private static readonly string TABLE_NAME__COURSE = "Course";

        #region Objectspecific
        private static readonly string COLUMN_NAME__ID = "Id";
        private static readonly string COLUMN_NAME__TITLE = "Title";
        private static readonly string COLUMN_NAME__TEXT = "Text";
        private static readonly string COLUMN_NAME__CERTIFICATEID = "CertificateId";
        private static readonly string COLUMN_NAME__COURSEID = "CourseId";
        private static readonly string COLUMN_NAME__NAME = "Name";
        #endregion

        //SQL related constants 
        private static readonly string PARAMETER_NAME__ID = "@ID";
        private static readonly string PARAMETER_NAME__TITLE = "@TITLE";
        private static readonly string PARAMETER_NAME__TEXT = "@TEXT";
        private static readonly string PARAMETER_NAME__COURSEID = "@COURSEID";

        //AddCourse results
        private static readonly int ADD_COURSE_RESULT__COURSE_EXIST = -2;

        #endregion

        #region " Public Methods "

        #region "Insert/Update/Delete"
        /// <summary>
        /// Inserts Title and Text and returns the new row's id, read from
        /// DataManager.GetLastInsertedId after the insert; -1 when no row was affected. The
        /// certificate's own Id is not part of the insert.
        /// </summary>
        public static int Save(Certificate certificate)
        {
            int retVal = -1;

            // True when a caller already opened the connection; then this method neither rolls
            // back nor closes it, and both are left to that caller.
            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            dbProvider.Open(true);
            try
            {
                //build the paramenter object 
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter(PARAMETER_NAME__TITLE, certificate.Title));
                parameters.Add(new SqlParameter(PARAMETER_NAME__TEXT, certificate.Text));

                #region "build the SQL insert statement"
                int iRowsAffected = -1;

                string strCommandText = string.Empty;
                // Produces INSERT INTO Certificate (Title, Text) VALUES (@TITLE, @TEXT); the
                // values travel only as parameters.
                strCommandText = string.Format("INSERT INTO {0} ({1}, {2}) ", TABLE_NAME__CERTIFICATE,
                                                COLUMN_NAME__TITLE, COLUMN_NAME__TEXT);
                strCommandText += string.Format("VALUES ({0}, {1})",
                                                    PARAMETER_NAME__TITLE, PARAMETER_NAME__TEXT);

                iRowsAffected = dbProvider.Execute(strCommandText, CommandType.Text, parameters);
                if (iRowsAffected > 0)
                {
                    DataManager dataManager = new DataManager();
                    // Reached only after a successful insert; with no affected row retVal stays
                    // -1.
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
                throw new Exception("Certificate cannot be SAVED.");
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
        /// Overwrites Title and Text of the row whose Id matches; true when at least one row
        /// changed, false when no row has that Id.
        /// </summary>
        public static bool Update(Certificate certificate)
        {
            bool retVal = false;

            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            dbProvider.Open(true);
            try
            {
                //build the paramenter object 
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter(PARAMETER_NAME__TITLE, certificate.Title));
                parameters.Add(new SqlParameter(PARAMETER_NAME__TEXT, certificate.Text));
                // @ID is added last, but SqlClient binds text-command parameters by name, so list
                // order does not matter.
                parameters.Add(new SqlParameter(PARAMETER_NAME__ID, certificate.Id));

                #region "build the SQL update" 
                int iRowsAffected = -1;
                string strCommandText = string.Empty;
                //UPDATE clause
                strCommandText = string.Format("UPDATE {0} SET {1}={2} , {3}={4} "
                                                , TABLE_NAME__CERTIFICATE
                                                , COLUMN_NAME__TITLE, PARAMETER_NAME__TITLE
                                                , COLUMN_NAME__TEXT, PARAMETER_NAME__TEXT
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
                throw new Exception("Certificate cannot be UPDATED.");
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
        /// Deletes the certificate together with its course list.
        /// </summary>
        public static bool Delete(Certificate certificate)
        {
            bool retVal = false;
            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            dbProvider.Open(true);
            try
            {
                //build the paramenter object 
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter(PARAMETER_NAME__ID, certificate.Id));

                #region "build the SQL delete"
                int iRowsAffected = -1;
                string strCommandText = string.Empty;
                // Removes the link rows first so no CertificateCourse row is left carrying this
                // certificate's id; how many were removed is not checked. The id is an int, so it
                // is formatted straight into the text.
                strCommandText = string.Format("DELETE FROM  {0} WHERE {1}={2}", TABLE_NAME__CERTIFICATE_COURSE, COLUMN_NAME__CERTIFICATEID, certificate.Id);
                dbProvider.Execute(strCommandText, CommandType.Text);

                //DELETE clause
                strCommandText = string.Format("DELETE FROM  {0} ", TABLE_NAME__CERTIFICATE);
                //WHERE clause
                strCommandText += string.Format("WHERE {0}={1}", COLUMN_NAME__ID, PARAMETER_NAME__ID);

                iRowsAffected = dbProvider.Execute(strCommandText, CommandType.Text, parameters);
                // True only when the Certificate row itself was deleted; removing link rows alone
                // still leaves it false.
                retVal = (iRowsAffected > 0) ? true : false;
                #endregion
            }
            catch (Exception ex)
            {
                if (!OpenConnection)
                {
                    dbProvider.Rollback();
                }
                throw new Exception("Certificate cannot be DELETED.");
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

        /// <returns>1 when added; -2 when the course is already in the certificate; otherwise -1</returns>
        public static int AddCourse(int certificateId, int courseId)
        {
            int retVal = -1;
            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            dbProvider.Open(true);
            try
            {
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter(PARAMETER_NAME__ID, certificateId));
                parameters.Add(new SqlParameter(PARAMETER_NAME__COURSEID, courseId));

                // Counts existing links before inserting. Example: certificate 5 already linked to
                // course 12 gives a count of 1, so the method returns -2 and inserts nothing.
                string strCommandText = string.Format("SELECT COUNT(*) FROM {0} WHERE {1}={2} AND {3}={4}", TABLE_NAME__CERTIFICATE_COURSE,
                                                COLUMN_NAME__CERTIFICATEID, certificateId, COLUMN_NAME__COURSEID, courseId);
                // No parameters are passed because both ids are already formatted into the text as
                // integers.
                if (dbProvider.ExecuteScalar(strCommandText, CommandType.Text, null) > 0)
                {
                    retVal = ADD_COURSE_RESULT__COURSE_EXIST;
                }
                else
                {
                    strCommandText = string.Format("INSERT INTO {0} ({1}, {2}) ", TABLE_NAME__CERTIFICATE_COURSE, COLUMN_NAME__CERTIFICATEID, COLUMN_NAME__COURSEID);
                    strCommandText += string.Format("VALUES ({0}, {1})", PARAMETER_NAME__ID, PARAMETER_NAME__COURSEID);
                    // The affected row count of the insert becomes the result, 1 for a single new
                    // link.
                    retVal = dbProvider.Execute(strCommandText, CommandType.Text, parameters);
                }
            }
            catch (Exception ex)
            {
                if (!OpenConnection)
                {
                    dbProvider.Rollback();
                }
                throw new Exception("Course cannot be ADDED to the Certificate.");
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

        public static bool RemoveCourse(int certificateId, List<int> courseIds)
        {
            bool retVal = false;
            // Returns false before opening the connection, which also keeps an empty IN () list
            // out of the SQL. A null list throws here.
            if (courseIds.Count == 0) return retVal;
            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            dbProvider.Open(true);
            try
            {
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter(PARAMETER_NAME__ID, certificateId));

                // Course ids are written into the IN list while the certificate id stays a
                // parameter; e.g. [3, 7] yields CourseId IN (3, 7). The result is true when at
                // least one link was removed.
                string strCommandText = string.Format("DELETE FROM  {0} WHERE {1}={2} AND {3} IN ({4})", TABLE_NAME__CERTIFICATE_COURSE,
                                                COLUMN_NAME__CERTIFICATEID, PARAMETER_NAME__ID, COLUMN_NAME__COURSEID,
                                                string.Join(", ", courseIds.ConvertAll(id => id.ToString()).ToArray()));
                retVal = dbProvider.Execute(strCommandText, CommandType.Text, parameters) > 0;
            }
            catch (Exception ex)
            {
                if (!OpenConnection)
                {
                    dbProvider.Rollback();
                }
                throw new Exception("Course cannot be REMOVED from the Certificate.");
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
        /// Returns null when no row matches; only the first row read is used.
        /// </summary>
        public static Certificate GetById(int id)
        {
            Certificate certificate = null;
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
                string strCommandText = string.Empty;
                strCommandText = string.Format("select * from {0} ", TABLE_NAME__CERTIFICATE);
                strCommandText += string.Format("where {0}={1}", COLUMN_NAME__ID, PARAMETER_NAME__ID);

                // Read runs only when ExecuteReader reported success, so dataReader is not touched
                // otherwise.
                if (dbProvider.ExecuteReader(strCommandText, out dataReader, parameters) && dataReader.Read())
                {
                    certificate = new Certificate();
                    certificate.Id = Convert.ToInt32(dataReader[COLUMN_NAME__ID]);
                    certificate.Title = dataReader[COLUMN_NAME__TITLE].ToString();
                    certificate.Text = dataReader[COLUMN_NAME__TEXT].ToString();
                }
                #endregion
            }
            catch (Exception ex)
            {
                if (!OpenConnection)
                {
                    dbProvider.Rollback();
                }
                throw new Exception("Certificate cannot be RETRIEVED.");
            }
            finally
            {
                // Closes the reader before the connection, on the error path as well.
                if (dataReader != null)
                {
                    dataReader.Close();
                }
                if (!OpenConnection)
                {
                    dbProvider.Close();
                }
            }

            return certificate;
        }

        public static DataSet GetAll()
        {
            // All certificates ordered by Title, with an empty parameter list.
            string strSql = string.Format("SELECT * FROM {0} ORDER BY {1} ", TABLE_NAME__CERTIFICATE, COLUMN_NAME__TITLE);
            return GetDataSet(strSql, new List<SqlParameter>());
        }

        /// <summary>
        /// Courses of the certificate (Course columns).
        /// </summary>
        public static DataSet GetCourses(int certificateId)
        {
            List<SqlParameter> sqlParameters = new List<SqlParameter>();
            sqlParameters.Add(new SqlParameter(PARAMETER_NAME__ID, certificateId));

            // Builds SELECT Course.* FROM Course INNER JOIN CertificateCourse ON Course.Id =
            // CertificateCourse.CourseId WHERE CertificateCourse.CertificateId=@ID ORDER BY
            // Course.Name, so only Course columns come back and a certificate without courses
            // gives an empty table.
            string strSql = string.Format("SELECT {0}.* FROM {0} INNER JOIN {1} ON {0}.{2} = {1}.{3} ", TABLE_NAME__COURSE, TABLE_NAME__CERTIFICATE_COURSE,
                                            COLUMN_NAME__ID, COLUMN_NAME__COURSEID);
            strSql += string.Format(" WHERE {0}.{1}={2} ORDER BY {3}.{4} ", TABLE_NAME__CERTIFICATE_COURSE, COLUMN_NAME__CERTIFICATEID, PARAMETER_NAME__ID,
                                            TABLE_NAME__COURSE, COLUMN_NAME__NAME);
            return GetDataSet(strSql, sqlParameters);
        }

        /// <summary>
        /// Shared runner for the read-only queries; unlike the other methods it opens with
        /// Open(false) and does not roll back on failure.
        /// </summary>
        private static DataSet GetDataSet(string strSql, List<SqlParameter> sqlParameters)
        {
            DataSet retVal;
            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            dbProvider.Open(false);
            try
            {
                retVal = dbProvider.ExecuteDataSet(strSql, CommandType.Text, sqlParameters);
            }
            catch (Exception ex)
            {
                // The message is the same for GetAll and GetCourses, so a caller cannot tell from
                // it which query failed.
                throw new Exception("Certificate cannot be SEARCHED. Thrown from CertificateManager.");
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
    }
}
