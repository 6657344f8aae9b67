/*
 * Keeps the OfferedCourse table, which holds classes of a course with dates, an active flag, a web
 * URL and a web Guid. It also keeps the per-role membership tables that link those classes to
 * Person rows. A membership table is named by appending the EPerson value to OfferedCourse, each
 * with OfferedCourseId and PersonId columns, and every member operation reaches it through
 * MemberTable. All work runs on the shared Global.renteroDbProvider; a method closes the
 * connection, and for writes rolls back on failure, only if it was closed on entry, so callers can
 * open it first to group calls. DataSet reads share GetDataSet, and single objects come from
 * ConstructOfferedCourseFromRecord, which undoes the NULL mappings made by BuildParameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using BRADAVAN.Data;


namespace BRADAVAN.RENTERO.Manager.DAL
{
    public class OfferedCourseManager
    {

        #region " Constants "
        //Table constants 
        private static readonly string TABLE_NAME__OFFEREDCOURSE = "OfferedCourse";
        /// <summary>
        /// Person is only read, through the member subquery in GetMembers.
        /// </summary>
        private static readonly string TABLE_NAME__PERSON = "Person";

        #region Objectspecific
        private static readonly string COLUMN_NAME__ID = "Id";
        private static readonly string COLUMN_NAME__COURSEID = "CourseId";
        private static readonly string COLUMN_NAME__OFFEREDNAME = "OfferedName";
        private static readonly string COLUMN_NAME__DESCRIPTION = "Description";
        private static readonly string COLUMN_NAME__STARTDATE = "StartDate";
        private static readonly string COLUMN_NAME__ENDDATE = "EndDate";
        private static readonly string COLUMN_NAME__ISACTIVE = "IsActive";
        private static readonly string COLUMN_NAME__WEBURL = "WebUrl";
        private static readonly string COLUMN_NAME__SPWEBGUID = "SPWebGuid";
        /// <summary>
        /// OfferedCourseId and PersonId are the two columns every membership table is queried by.
        /// </summary>
        private static readonly string COLUMN_NAME__OFFEREDCOURSEID = "OfferedCourseId";
        private static readonly string COLUMN_NAME__PERSONID = "PersonId";
        /// <summary>
        /// Name and LastName are Person columns, used only to sort GetMembers.
        /// </summary>
        private static readonly string COLUMN_NAME__NAME = "Name";
        private static readonly string COLUMN_NAME__LASTNAME = "LastName";
        #endregion

        //SQL related constants 
        private static readonly string PARAMETER_NAME__ID = "@ID";
        private static readonly string PARAMETER_NAME__COURSEID = "@COURSEID";
        private static readonly string PARAMETER_NAME__OFFEREDNAME = "@OFFEREDNAME";
        private static readonly string PARAMETER_NAME__DESCRIPTION = "@DESCRIPTION";
        private static readonly string PARAMETER_NAME__STARTDATE = "@STARTDATE";
        private static readonly string PARAMETER_NAME__ENDDATE = "@ENDDATE";
        private static readonly string PARAMETER_NAME__ISACTIVE = "@ISACTIVE";
        private static readonly string PARAMETER_NAME__WEBURL = "@WEBURL";
        private static readonly string PARAMETER_NAME__SPWEBGUID = "@SPWEBGUID";
        private static readonly string PARAMETER_NAME__PERSONID = "@PERSONID";

        #endregion

        #region " Public Methods "

        #region "Insert/Update/Delete"
        public static int Save(OfferedCourse offeredCourse)
        {
            // -1 is returned when the insert affects no row.
            int retVal = -1;

            // Read before Open so the method knows whether it owns the connection; only then does
            // it roll back and close.
            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            dbProvider.Open(true);
            try
            {
                //build the paramenter object 
                List<SqlParameter> parameters = BuildParameters(offeredCourse);

                #region "build the SQL insert statement"
                int iRowsAffected = -1;

                string strCommandText = string.Empty;
                // Id is left out of the column list and read back afterwards through @@IDENTITY.
                strCommandText = string.Format("INSERT INTO {0} ({1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}) ", TABLE_NAME__OFFEREDCOURSE,
                                                COLUMN_NAME__COURSEID, COLUMN_NAME__OFFEREDNAME, COLUMN_NAME__DESCRIPTION, COLUMN_NAME__STARTDATE
                                                , COLUMN_NAME__ENDDATE, COLUMN_NAME__ISACTIVE, COLUMN_NAME__WEBURL, COLUMN_NAME__SPWEBGUID);
                strCommandText += string.Format("VALUES ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7})",
                                                    PARAMETER_NAME__COURSEID, PARAMETER_NAME__OFFEREDNAME, PARAMETER_NAME__DESCRIPTION, PARAMETER_NAME__STARTDATE
                                                    , PARAMETER_NAME__ENDDATE, PARAMETER_NAME__ISACTIVE, PARAMETER_NAME__WEBURL, PARAMETER_NAME__SPWEBGUID);

                iRowsAffected = dbProvider.Execute(strCommandText, CommandType.Text, parameters);
                if (iRowsAffected > 0)
                {
                    DataManager dataManager = new DataManager();
                    // Fetched on the same connection before finally can close it, since @@IDENTITY
                    // gives the last identity value created on that connection.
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
                // Callers receive only this message.
                throw new Exception("OfferedCourse cannot be SAVED.");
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

        public static bool Update(OfferedCourse offeredCourse)
        {
            bool retVal = false;

            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            dbProvider.Open(true);
            try
            {
                //build the paramenter object 
                List<SqlParameter> parameters = BuildParameters(offeredCourse);
                // @ID is added after the shared parameters because only the WHERE clause uses it;
                // Save never binds it.
                parameters.Add(new SqlParameter(PARAMETER_NAME__ID, offeredCourse.Id));

                #region "build the SQL update" 
                int iRowsAffected = -1;
                // Every column but Id is overwritten from the object, so fields the caller left
                // unset are written as they stand. An EndDate of DateTime.MaxValue clears the
                // stored end date.
                string strCommandText = string.Empty;
                //UPDATE clause
                strCommandText = string.Format("UPDATE {0} SET {1}={2} , {3}={4}, {5}={6}, {7}={8}, {9}={10}, {11}={12}, {13}={14}, {15}={16} "
                                                , TABLE_NAME__OFFEREDCOURSE
                                                , COLUMN_NAME__COURSEID, PARAMETER_NAME__COURSEID
                                                , COLUMN_NAME__OFFEREDNAME, PARAMETER_NAME__OFFEREDNAME
                                                , COLUMN_NAME__DESCRIPTION, PARAMETER_NAME__DESCRIPTION
                                                , COLUMN_NAME__STARTDATE, PARAMETER_NAME__STARTDATE
                                                , COLUMN_NAME__ENDDATE, PARAMETER_NAME__ENDDATE
                                                , COLUMN_NAME__ISACTIVE, PARAMETER_NAME__ISACTIVE
                                                , COLUMN_NAME__WEBURL, PARAMETER_NAME__WEBURL
                                                , COLUMN_NAME__SPWEBGUID, PARAMETER_NAME__SPWEBGUID
                                                );
                //WHERE clause
                strCommandText += string.Format("WHERE {0}={1}", COLUMN_NAME__ID, PARAMETER_NAME__ID);

                iRowsAffected = dbProvider.Execute(strCommandText, CommandType.Text, parameters);
                // False when no class has the Id.
                retVal = (iRowsAffected > 0) ? true : false;
                #endregion
            }
            catch (Exception ex)
            {
                if (!OpenConnection)
                {
                    dbProvider.Rollback();
                }
                throw new Exception("OfferedCourse cannot be UPDATED.");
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
        /// Deletes the class together with its students and instructors.
        /// </summary>
        public static bool Delete(OfferedCourse offeredCourse)
        {
            bool retVal = false;
            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            dbProvider.Open(true);
            try
            {
                //build the paramenter object 
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter(PARAMETER_NAME__ID, offeredCourse.Id));

                #region "build the SQL delete"
                int iRowsAffected = -1;
                string strCommandText = string.Empty;
                // Member rows of both roles are removed before the class, so no membership row is
                // left holding the id of a deleted class; their counts do not affect the result.
                // Only the Student and Instructor tables are cleared, the same two that
                // MembersQuery reads.
                foreach (EPerson role in new EPerson[] { EPerson.Student, EPerson.Instructor })
                {
                    // Example for Id 7 and Student: DELETE FROM  OfferedCourseStudent WHERE
                    // OfferedCourseId=7.
                    strCommandText = string.Format("DELETE FROM  {0} WHERE {1}={2}", MemberTable(role), COLUMN_NAME__OFFEREDCOURSEID, offeredCourse.Id);
                    dbProvider.Execute(strCommandText, CommandType.Text);
                }

                //DELETE clause
                strCommandText = string.Format("DELETE FROM  {0} ", TABLE_NAME__OFFEREDCOURSE);
                //WHERE clause
                strCommandText += string.Format("WHERE {0}={1}", COLUMN_NAME__ID, PARAMETER_NAME__ID);

                iRowsAffected = dbProvider.Execute(strCommandText, CommandType.Text, parameters);
                // True only when the class row itself was removed. For an unknown id the member
                // deletes match nothing and the result is false.
                retVal = (iRowsAffected > 0) ? true : false;
                #endregion
            }
            catch (Exception ex)
            {
                if (!OpenConnection)
                {
                    dbProvider.Rollback();
                }
                throw new Exception("OfferedCourse cannot be DELETED.");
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

        /// <returns>the number of persons added to the class in the role</returns>
        public static int AddMembers(int offeredCourseId, List<int> personIds, EPerson role)
        {
            // Sums the rows each insert affects, so three ids that are all inserted give 3. An
            // empty list returns 0 after opening and closing the connection.
            int retVal = 0;
            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            dbProvider.Open(true);
            try
            {
                // Built once; only the bound values change from person to person.
                string strCommandText = string.Format("INSERT INTO {0} ({1}, {2}) ", MemberTable(role), COLUMN_NAME__OFFEREDCOURSEID, COLUMN_NAME__PERSONID);
                strCommandText += string.Format("VALUES ({0}, {1})", PARAMETER_NAME__ID, PARAMETER_NAME__PERSONID);
                foreach (int personId in personIds)
                {
                    List<SqlParameter> parameters = new List<SqlParameter>();
                    parameters.Add(new SqlParameter(PARAMETER_NAME__ID, offeredCourseId));
                    parameters.Add(new SqlParameter(PARAMETER_NAME__PERSONID, personId));
                    // A failure on any person ends the loop, and the exception below follows;
                    // counts added so far are not returned.
                    retVal += dbProvider.Execute(strCommandText, CommandType.Text, parameters);
                }
            }
            catch (Exception ex)
            {
                if (!OpenConnection)
                {
                    dbProvider.Rollback();
                }
                throw new Exception("Members cannot be ADDED to the OfferedCourse.");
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

        /// <returns>the number of persons taken out of the class in the role</returns>
        public static int DeleteMembers(int offeredCourseId, List<int> personIds, EPerson role)
        {
            int retVal = 0;
            // Returns before touching the connection, because an empty list would leave the IN ()
            // clause with nothing in it, which is not valid SQL.
            if (personIds.Count == 0) return retVal;
            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            dbProvider.Open(true);
            try
            {
                // Ids are joined into the text. Example: course 7, ids [3, 5], Student gives
                // DELETE FROM  OfferedCourseStudent WHERE OfferedCourseId=7 AND PersonId IN (3,5).
                // The result counts only rows actually removed, so ids not in the class add
                // nothing.
                string strCommandText = string.Format("DELETE FROM  {0} WHERE {1}={2} AND {3} IN ({4})", MemberTable(role),
                                                COLUMN_NAME__OFFEREDCOURSEID, offeredCourseId, COLUMN_NAME__PERSONID, string.Join(",", personIds));
                retVal = dbProvider.Execute(strCommandText, CommandType.Text);
            }
            catch (Exception ex)
            {
                if (!OpenConnection)
                {
                    dbProvider.Rollback();
                }
                throw new Exception("Members cannot be DELETED from the OfferedCourse.");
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
        public static OfferedCourse GetById(int id)
        {
            OfferedCourse offeredCourse = null;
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
                strCommandText = string.Format("select * from {0} ", TABLE_NAME__OFFEREDCOURSE);
                strCommandText += string.Format("where {0}={1}", COLUMN_NAME__ID, PARAMETER_NAME__ID);

                // The flag tells whether rows exist; Read still has to advance to the first one,
                // and only that row is mapped.
                isThereAnyRecord = dbProvider.ExecuteReader(strCommandText, out dataReader, parameters);
                if (isThereAnyRecord)
                {
                    if (dataReader.Read())
                    {
                        offeredCourse = ConstructOfferedCourseFromRecord(dataReader);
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
                throw new Exception("OfferedCourse cannot be RETRIEVED.");
            }
            finally
            {
                // The reader is closed before the connection under it.
                if (dataReader != null)
                {
                    dataReader.Close();
                }
                if (!OpenConnection)
                {
                    dbProvider.Close();
                }
            }

            return offeredCourse;
        }

        public static DataSet Search(SearchOfferedCourseParameters parameters)
        {
            string strSql = string.Format("SELECT * FROM {0} WHERE 1=1 ", TABLE_NAME__OFFEREDCOURSE);
            // A CourseId of zero or below means classes of every course.
            if (parameters.CourseId > 0)
            {
                strSql += string.Format(" AND {0} = {1} ", COLUMN_NAME__COURSEID, parameters.CourseId);
            }
            // Unless AllStatuses is set, only classes with IsActive = 1 are kept, sorted by
            // StartDate ascending. Example: CourseId 3 with AllStatuses false gives SELECT * FROM
            // OfferedCourse WHERE 1=1  AND CourseId = 3  AND IsActive = 1  ORDER BY StartDate.
            if (!parameters.AllStatuses)
            {
                strSql += string.Format(" AND {0} = {1} ", COLUMN_NAME__ISACTIVE, 1);
            }
            strSql += string.Format(" ORDER BY {0} ", COLUMN_NAME__STARTDATE);

            return GetDataSet(strSql, "OfferedCourse cannot be SEARCHED. Thrown from OfferedCourseManager.");
        }

        /// <summary>
        /// The persons (Person columns) who are in the class in the role.
        /// </summary>
        public static DataSet GetMembers(int offeredCourseId, EPerson role)
        {
            // Picks the Person rows whose Id appears in the role's membership table for the class,
            // ordered by Name and then LastName. Because of the IN subquery, a person listed twice
            // in the membership table still appears once.
            string strSql = string.Format("SELECT {0}.* FROM {0} WHERE {1} IN (SELECT {2} FROM {3} WHERE {4} = {5}) ORDER BY {6}, {7} ",
                                          TABLE_NAME__PERSON, COLUMN_NAME__ID, COLUMN_NAME__PERSONID, MemberTable(role),
                                          COLUMN_NAME__OFFEREDCOURSEID, offeredCourseId, COLUMN_NAME__NAME, COLUMN_NAME__LASTNAME);

            return GetDataSet(strSql, "Members of the OfferedCourse cannot be RETRIEVED.");
        }

        /// <summary>
        /// The class whose web has the Guid, null when there is none.
        /// </summary>
        public static OfferedCourse GetBySPWebGuid(Guid webGuid)
        {
            // The Guid is written inside quotes in its default hyphenated form, which SQL Server
            // converts for the comparison.
            string strSql = string.Format("SELECT {0} FROM {1} WHERE {2} = '{3}' ", COLUMN_NAME__ID, TABLE_NAME__OFFEREDCOURSE, COLUMN_NAME__SPWEBGUID, webGuid);
            DataSet ds = GetDataSet(strSql, "OfferedCourse cannot be RETRIEVED.");
            // Two round trips: this query finds only the Id, then GetById loads the full row. With
            // several matches the first row's class is used, and with none the result is null.
            return DataManager.HasData(ds) ? GetById(Convert.ToInt32(ds.Tables[0].Rows[0][COLUMN_NAME__ID])) : null;
        }

        /// <summary>
        /// All the classes of the course, open and closed.
        /// </summary>
        public static DataSet GetByCourse(int courseId)
        {
            // Unlike Search, there is no IsActive filter here.
            string strSql = string.Format("SELECT * FROM {0} WHERE {1} = {2} ORDER BY {3} ", TABLE_NAME__OFFEREDCOURSE, COLUMN_NAME__COURSEID, courseId, COLUMN_NAME__STARTDATE);
            return GetDataSet(strSql, "OfferedCourse cannot be SEARCHED. Thrown from OfferedCourseManager.");
        }

        /// <summary>
        /// The classes in the status that the person is in, in any of the roles.
        /// </summary>
        public static DataSet GetDataSetByMember(int personId, EOfferedCourseStatus status, params EPerson[] roles)
        {
            // Same query as GetByMember, returned as a DataSet instead of objects.
            return GetDataSet(MemberOfferedCoursesQuery(personId, status, roles), "OfferedCourses of the member cannot be RETRIEVED.");
        }

        public static List<OfferedCourse> GetByMember(int personId, EOfferedCourseStatus status, params EPerson[] roles)
        {
            List<OfferedCourse> retVal = new List<OfferedCourse>();
            SqlDataReader dataReader = null;
            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            dbProvider.Open(false);
            try
            {
                // roles must hold at least one value. With none, the IN list is empty, the query
                // fails, and the exception below is thrown.
                if (dbProvider.ExecuteReader(MemberOfferedCoursesQuery(personId, status, roles), out dataReader, new List<SqlParameter>()))
                {
                    while (dataReader.Read())
                    {
                        retVal.Add(ConstructOfferedCourseFromRecord(dataReader));
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("OfferedCourses of the member cannot be RETRIEVED.");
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

        /// <summary>
        /// The persons (Person objects) who are in the class in the role.
        /// </summary>
        public static List<Person> GetMemberList(int offeredCourseId, EPerson role)
        {
            List<Person> retVal = new List<Person>();
            // Each row supplies only an Id; the Person is then filled by its own Load call rather
            // than from the row's columns, and the list keeps GetMembers' Name, LastName order.
            foreach (DataRow row in GetMembers(offeredCourseId, role).Tables[0].Rows)
            {
                Person person = new Person();
                person.Id = Convert.ToInt32(row[COLUMN_NAME__ID]);
                person.Load();
                retVal.Add(person);
            }
            return retVal;
        }

        /// <summary>
        /// Whether the person is in the class in the role.
        /// </summary>
        public static bool CheckMember(int personId, int offeredCourseId, EPerson role)
        {
            bool retVal = false;
            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            dbProvider.Open(false);
            try
            {
                // Both ids are written into the text. COUNT(*) gives 0 or more, so a person
                // entered twice in the role still yields true.
                string strCommandText = string.Format("SELECT COUNT(*) FROM {0} WHERE {1}={2} AND {3}={4}", MemberTable(role),
                                                COLUMN_NAME__OFFEREDCOURSEID, offeredCourseId, COLUMN_NAME__PERSONID, personId);
                retVal = dbProvider.ExecuteScalar(strCommandText, CommandType.Text, null) > 0;
            }
            catch (Exception ex)
            {
                throw new Exception("Member of the OfferedCourse cannot be CHECKED.");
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

        /// <summary>
        /// The query of the Ids of the class's members, students and instructors.
        /// </summary>
        internal static string MembersQuery(int offeredCourseId)
        {
            // UNION drops duplicates, so a person who is both student and instructor appears once.
            // Example for class 7: SELECT PersonId FROM OfferedCourseStudent WHERE OfferedCourseId
            // = 7 UNION SELECT PersonId FROM OfferedCourseInstructor WHERE OfferedCourseId = 7.
            return string.Format("SELECT {0} FROM {1} WHERE {2} = {3} UNION SELECT {0} FROM {4} WHERE {2} = {3}", COLUMN_NAME__PERSONID,
                                 MemberTable(EPerson.Student), COLUMN_NAME__OFFEREDCOURSEID, offeredCourseId, MemberTable(EPerson.Instructor));
        }

        /// <summary>
        /// Open classes (IsActive = 1) of the person in the roles; Current: also started and not yet ended.
        /// </summary>
        private static string MemberOfferedCoursesQuery(int personId, EOfferedCourseStatus status, EPerson[] roles)
        {
            // One subquery per role, joined with UNION, so a class is returned once even when the
            // person holds several roles in it.
            List<string> memberQueries = new List<string>();
            foreach (EPerson role in roles)
            {
                memberQueries.Add(string.Format("SELECT {0} FROM {1} WHERE {2} = {3}", COLUMN_NAME__OFFEREDCOURSEID, MemberTable(role), COLUMN_NAME__PERSONID, personId));
            }
            // Example, person 12 as Student: SELECT * FROM OfferedCourse WHERE IsActive = 1 AND Id
            // IN (SELECT OfferedCourseId FROM OfferedCourseStudent WHERE PersonId = 12) followed
            // by ORDER BY StartDate.
            string strSql = string.Format("SELECT * FROM {0} WHERE {1} = 1 AND {2} IN ({3}) ", TABLE_NAME__OFFEREDCOURSE, COLUMN_NAME__ISACTIVE, COLUMN_NAME__ID, string.Join(" UNION ", memberQueries));
            // Current adds a window against the database server's clock: the class started on or
            // before now, and its EndDate is now or later or is NULL, which is how
            // DateTime.MaxValue is stored. Active and its aliases keep only the IsActive = 1
            // filter.
            if (status == EOfferedCourseStatus.Current)
            {
                strSql += string.Format(" AND {0} <= GETDATE() AND ({1} IS NULL OR {1} >= GETDATE()) ", COLUMN_NAME__STARTDATE, COLUMN_NAME__ENDDATE);
            }
            strSql += string.Format(" ORDER BY {0} ", COLUMN_NAME__STARTDATE);
            return strSql;
        }

        #region "Construct from SqlDataReader"
        /// <summary>
        /// Shared runner for the DataSet reads. The SQL arrives complete, so an empty parameter
        /// list is passed, and message is what callers see if the query or the connection fails.
        /// </summary>
        private static DataSet GetDataSet(string strSql, string message)
        {
            DataSet retVal;
            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            dbProvider.Open(false);
            try
            {
                retVal = dbProvider.ExecuteDataSet(strSql, CommandType.Text, new List<SqlParameter>());
            }
            catch (Exception ex)
            {
                throw new Exception(message);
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
        /// The table of the class's members in the role: OfferedCourseStudent, OfferedCourseInstructor.
        /// </summary>
        private static string MemberTable(EPerson role)
        {
            // The EPerson value's name is appended, e.g. EPerson.Student gives
            // OfferedCourseStudent, so renaming an enum member changes the table that is used.
            return TABLE_NAME__OFFEREDCOURSE + role;
        }

        /// <summary>
        /// Shared by Save and Update; parameters are matched to the SQL by name, so their order
        /// here does not matter.
        /// </summary>
        private static List<SqlParameter> BuildParameters(OfferedCourse offeredCourse)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter(PARAMETER_NAME__COURSEID, offeredCourse.CourseId));
            // Null strings go in as DBNull so the column is stored as NULL; read back, they become
            // empty strings, not null.
            parameters.Add(new SqlParameter(PARAMETER_NAME__OFFEREDNAME, (object)offeredCourse.OfferedName ?? DBNull.Value));
            parameters.Add(new SqlParameter(PARAMETER_NAME__DESCRIPTION, (object)offeredCourse.Description ?? DBNull.Value));
            // An EndDate equal to DateTime.MaxValue is stored as NULL.
            // ConstructOfferedCourseFromRecord turns NULL back into MaxValue, and the Current
            // filter treats NULL as not yet ended.
            parameters.Add(new SqlParameter(PARAMETER_NAME__STARTDATE, offeredCourse.StartDate));
            //open-ended: no end date
            parameters.Add(new SqlParameter(PARAMETER_NAME__ENDDATE, offeredCourse.EndDate == DateTime.MaxValue ? (object)DBNull.Value : offeredCourse.EndDate));
            parameters.Add(new SqlParameter(PARAMETER_NAME__ISACTIVE, offeredCourse.IsActive));
            parameters.Add(new SqlParameter(PARAMETER_NAME__WEBURL, (object)offeredCourse.WebUrl ?? DBNull.Value));
            // Guid.Empty is stored as NULL, so such a class has no SPWebGuid for GetBySPWebGuid to
            // match.
            parameters.Add(new SqlParameter(PARAMETER_NAME__SPWEBGUID, offeredCourse.SPWebGuid == Guid.Empty ? (object)DBNull.Value : offeredCourse.SPWebGuid));
            return parameters;
        }

        /// <summary>
        /// Reverses BuildParameters: a NULL EndDate becomes DateTime.MaxValue, a NULL SPWebGuid
        /// leaves the property as the new object holds it, and NULL text columns become empty
        /// strings. Id, CourseId, StartDate and IsActive are converted directly, so a NULL in any
        /// of them throws, and the calling method reports a retrieval failure.
        /// </summary>
        private static OfferedCourse ConstructOfferedCourseFromRecord(SqlDataReader reader)
        {
            OfferedCourse offeredCourse = new OfferedCourse();

            offeredCourse.Id = Convert.ToInt32(reader[COLUMN_NAME__ID]);
            offeredCourse.CourseId = Convert.ToInt32(reader[COLUMN_NAME__COURSEID]);
            offeredCourse.OfferedName = reader[COLUMN_NAME__OFFEREDNAME].ToString();
            offeredCourse.Description = reader[COLUMN_NAME__DESCRIPTION].ToString();
            offeredCourse.StartDate = Convert.ToDateTime(reader[COLUMN_NAME__STARTDATE]);
            offeredCourse.EndDate = reader[COLUMN_NAME__ENDDATE] != DBNull.Value ? Convert.ToDateTime(reader[COLUMN_NAME__ENDDATE]) : DateTime.MaxValue;
            offeredCourse.IsActive = Convert.ToInt32(reader[COLUMN_NAME__ISACTIVE]);
            offeredCourse.WebUrl = reader[COLUMN_NAME__WEBURL].ToString();
            if (reader[COLUMN_NAME__SPWEBGUID] != DBNull.Value)
                offeredCourse.SPWebGuid = (Guid)reader[COLUMN_NAME__SPWEBGUID];

            return offeredCourse;
        }
        #endregion

        #endregion
    }
}
