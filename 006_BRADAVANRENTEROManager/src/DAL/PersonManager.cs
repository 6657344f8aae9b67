/*
 * Reads and writes the Person table and derives each person's roles from the role tables, whose
 * names are the EPerson member names (Director, Instructor, Student). Each method notes whether
 * Global.renteroDbProvider was already open and closes it, or rolls back, only when it opened the
 * connection itself. Save and Update share the column parameters built by BuildPersonParameters.
 * Both Search overloads share BuildSearchQuery, which adds one optional criterion for each filled
 * field and computes a Roles column with RolesExpression; GetRoles evaluates the same expression
 * for one id and splits the sum back into EPerson values. ResetPassword does not touch the
 * database: it changes the directory password through ADManager and mails the new password.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net.Configuration;
using System.Net.Mail;
using System.Text;
using System.Web.Security;
using BRADAVAN.AD.Manager;
using BRADAVAN.Data;


namespace BRADAVAN.RENTERO.Manager.DAL
{
    class PersonManager
    {

        #region " Constants "
        //Table constants 
        private static readonly string TABLE_NAME__PERSON = "Person";

        #region Objectspecific
        private static readonly string COLUMN_NAME__ID = "Id";
        private static readonly string COLUMN_NAME__NAME = "Name";
        private static readonly string COLUMN_NAME__LASTNAME = "LastName";
        private static readonly string COLUMN_NAME__USERNAME = "UserName";
        private static readonly string COLUMN_NAME__EMAIL = "Email";
        private static readonly string COLUMN_NAME__ADDRESS = "Address";
        private static readonly string COLUMN_NAME__PHONENO = "PhoneNo";
        private static readonly string COLUMN_NAME__ORGANIZATIONID = "OrganizationId";
        /// <summary>
        /// Optional text column: a null value is written as SQL NULL and read back as null.
        /// </summary>
        private static readonly string COLUMN_NAME__SECURITYID = "SecurityId";
        private static readonly string COLUMN_NAME__SIPADDRESS = "SipAddress";
        /// <summary>
        /// Soft-delete flag, set by UpdateDeleted. GetById and both searches return only rows where
        /// it is 0.
        /// </summary>
        private static readonly string COLUMN_NAME__DELETED = "Deleted";
        /// <summary>
        /// The alias of the computed role sum in the search and GetRoles queries; it is not a
        /// stored column of Person.
        /// </summary>
        private static readonly string COLUMN_NAME__ROLES = "Roles";
        /// <summary>
        /// The column of each role table that holds the Person Id; the role subqueries select it.
        /// </summary>
        private static readonly string COLUMN_NAME__PERSONID = "PersonId";
        /// <summary>
        /// Read only from the Student table, to narrow the student criterion of a search to one
        /// level.
        /// </summary>
        private static readonly string COLUMN_NAME__LEVELID = "LevelId";
        #endregion

        #region Audit Columns
        /// <summary>
        /// Set to the current time by Update and UpdateDeleted, never by Save.
        /// </summary>
        protected static readonly string COLUMN_NAME__CHANGED = "Changed";
        /// <summary>
        /// Set only by Save, on insert.
        /// </summary>
        protected static readonly string COLUMN_NAME__CREATED = "Created";
        #endregion

        //SQL related constants 
        private static readonly string PARAMETER_NAME__ID = "@ID";
        private static readonly string PARAMETER_NAME__NAME = "@NAME";
        private static readonly string PARAMETER_NAME__LASTNAME = "@LASTNAME";
        private static readonly string PARAMETER_NAME__USERNAME = "@USERNAME";
        private static readonly string PARAMETER_NAME__EMAIL = "@EMAIL";
        private static readonly string PARAMETER_NAME__ADDRESS = "@ADDRESS";
        private static readonly string PARAMETER_NAME__PHONENO = "@PHONENO";
        private static readonly string PARAMETER_NAME__ORGANIZATIONID = "@ORGANIZATIONID";
        private static readonly string PARAMETER_NAME__SECURITYID = "@SECURITYID";
        private static readonly string PARAMETER_NAME__SIPADDRESS = "@SIPADDRESS";
        private static readonly string PARAMETER_NAME__DELETED = "@DELETED";
        private static readonly string PARAMETER_NAME__CHANGED = "@CHANGED";
        private static readonly string PARAMETER_NAME__CREATED = "@CREATED";

        //Roles column: the sum of the EPerson values of the roles the person has
        private static readonly EPerson[] ROLES = { EPerson.Director, EPerson.Instructor, EPerson.Student };

        //Password reset mail
        private static readonly int PASSWORD_LENGTH = 10;
        private static readonly string MAIL_SUBJECT = "RENTERO şifreniz";
        /// <summary>
        /// Placeholders filled by ResetPassword: {0} first name, {1} last name, {2} user name, {3}
        /// the new password.
        /// </summary>
        private static readonly string MAIL_BODY = "Sayın {0} {1},\r\n\r\nRENTERO kullanıcı adınız: {2}\r\nYeni şifreniz: {3}\r\n";

        #endregion

        #region " Public Methods "

        #region "Insert/Update/Delete"
        /// <summary>
        /// Inserts a person and returns the new row's identity, or -1 when no row was inserted. Id,
        /// Deleted and Changed are not written, so their values are left to the table.
        /// </summary>
        public static int Save(Person person)
        {
            int retVal = -1;

            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            dbProvider.Open(true);
            try
            {
                //build the paramenter object 
                List<SqlParameter> parameters = BuildPersonParameters(person);
                // UserName is written only here; Update's SET list leaves it out, so a user name
                // cannot be changed through Update.
                parameters.Add(new SqlParameter(PARAMETER_NAME__USERNAME, person.UserName));
                // Local server time, not UTC.
                parameters.Add(new SqlParameter(PARAMETER_NAME__CREATED, System.DateTime.Now));

                #region "build the SQL insert statement"
                int iRowsAffected = -1;

                string strCommandText = string.Empty;
                // The ten columns here and the ten parameters in VALUES pair by position, so
                // adding or moving one means changing both lists in the same place.
                strCommandText = string.Format("INSERT INTO {0} ({1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}) ", TABLE_NAME__PERSON,
                                                COLUMN_NAME__NAME, COLUMN_NAME__LASTNAME, COLUMN_NAME__USERNAME, COLUMN_NAME__EMAIL,
                                                COLUMN_NAME__ADDRESS, COLUMN_NAME__PHONENO, COLUMN_NAME__ORGANIZATIONID,
                                                COLUMN_NAME__SECURITYID, COLUMN_NAME__SIPADDRESS, COLUMN_NAME__CREATED);
                strCommandText += string.Format("VALUES ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9})",
                                                PARAMETER_NAME__NAME, PARAMETER_NAME__LASTNAME, PARAMETER_NAME__USERNAME, PARAMETER_NAME__EMAIL,
                                                PARAMETER_NAME__ADDRESS, PARAMETER_NAME__PHONENO, PARAMETER_NAME__ORGANIZATIONID,
                                                PARAMETER_NAME__SECURITYID, PARAMETER_NAME__SIPADDRESS, PARAMETER_NAME__CREATED);

                iRowsAffected = dbProvider.Execute(strCommandText, CommandType.Text, parameters);
                if (iRowsAffected > 0)
                {
                    // GetLastInsertedId reads @@IDENTITY, which belongs to the current session, so
                    // it has to run before this method's finally block can close the connection.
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
                throw new Exception("Person cannot be SAVED.");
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
        /// Rewrites the columns from BuildPersonParameters and sets Changed to now, for the row
        /// with person.Id; UserName, Created and Deleted stay as they are. Optional fields that are
        /// null are written as NULL, which clears stored values. Returns false when no row has that
        /// id.
        /// </summary>
        public static bool Update(Person person)
        {
            bool retVal = false;

            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            dbProvider.Open(true);
            try
            {
                //build the paramenter object 
                List<SqlParameter> parameters = BuildPersonParameters(person);
                parameters.Add(new SqlParameter(PARAMETER_NAME__ID, person.Id));
                parameters.Add(new SqlParameter(PARAMETER_NAME__CHANGED, System.DateTime.Now));

                #region "build the SQL update" 
                int iRowsAffected = -1;
                string strCommandText = string.Empty;
                //UPDATE clause
                strCommandText = string.Format("UPDATE {0} SET {1}={2}, {3}={4}, {5}={6}, {7}={8}, {9}={10}, {11}={12}, {13}={14}, {15}={16}, {17}={18} "
                                                , TABLE_NAME__PERSON
                                                , COLUMN_NAME__NAME, PARAMETER_NAME__NAME
                                                , COLUMN_NAME__LASTNAME, PARAMETER_NAME__LASTNAME
                                                , COLUMN_NAME__EMAIL, PARAMETER_NAME__EMAIL
                                                , COLUMN_NAME__ADDRESS, PARAMETER_NAME__ADDRESS
                                                , COLUMN_NAME__PHONENO, PARAMETER_NAME__PHONENO
                                                , COLUMN_NAME__ORGANIZATIONID, PARAMETER_NAME__ORGANIZATIONID
                                                , COLUMN_NAME__SECURITYID, PARAMETER_NAME__SECURITYID
                                                , COLUMN_NAME__SIPADDRESS, PARAMETER_NAME__SIPADDRESS
                                                , COLUMN_NAME__CHANGED, PARAMETER_NAME__CHANGED
                                                );
                //WHERE clause
                strCommandText += string.Format("WHERE {0}={1}", COLUMN_NAME__ID, PARAMETER_NAME__ID);

                iRowsAffected = dbProvider.Execute(strCommandText, CommandType.Text, parameters);
                // Zero affected rows means the id matched nothing.
                retVal = (iRowsAffected > 0) ? true : false;
                #endregion
            }
            catch (Exception ex)
            {
                if (!OpenConnection)
                {
                    dbProvider.Rollback();
                }
                throw new Exception("Person cannot be UPDATED.");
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
        /// Writes person.IsDeleted into Deleted and stamps Changed; only Id and IsDeleted are read
        /// from person. Passing false brings a soft-deleted row back, so that GetById and the
        /// searches see it again.
        /// </summary>
        public static bool UpdateDeleted(Person person)
        {
            bool retVal = false;

            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            dbProvider.Open(true);
            try
            {
                //build the paramenter object 
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter(PARAMETER_NAME__ID, person.Id));
                parameters.Add(new SqlParameter(PARAMETER_NAME__DELETED, person.IsDeleted));
                parameters.Add(new SqlParameter(PARAMETER_NAME__CHANGED, System.DateTime.Now));

                #region "build the SQL update" 
                int iRowsAffected = -1;
                string strCommandText = string.Empty;
                strCommandText = string.Format("UPDATE {0} SET {1}={2}, {3}={4} ", TABLE_NAME__PERSON
                                                , COLUMN_NAME__DELETED, PARAMETER_NAME__DELETED
                                                , COLUMN_NAME__CHANGED, PARAMETER_NAME__CHANGED);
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
                // The same message is used whether the call marked the person as deleted or
                // brought the person back.
                throw new Exception("Person cannot be DELETED.");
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
        /// Sets a new password for the person's account in the directory and mails it to the person.
        /// </summary>
        public static void ResetPassword(Person person)
        {
            // Membership.GeneratePassword makes a 10-character password that contains at least 2
            // non-alphanumeric characters.
            string newPassword = Membership.GeneratePassword(PASSWORD_LENGTH, 2);
            // The directory password is changed before any mail is built. If sending fails below,
            // the account already has a new password that the person has not received.
            using (ADManager adManager = new ADManager())
            {
                adManager.changePassword(person.UserName, newPassword);
            }

            MailMessage message = new MailMessage();
            message.To.Add(person.Email);
            message.Subject = MAIL_SUBJECT;
            message.SubjectEncoding = Encoding.UTF8;
            // For Name "Ali", LastName "Kaya", UserName "akaya", the body greets "Ali Kaya" and
            // lists "akaya" and the new password, each on its own line.
            message.Body = string.Format(MAIL_BODY, person.Name, person.LastName, person.UserName, newPassword);
            message.BodyEncoding = Encoding.UTF8;

            //system.net/mailSettings/smtp of the configuration; Mono's SmtpClient reads only its network part itself
            SmtpSection smtpSection = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
            // The parameterless constructor takes its network settings from the configuration;
            // DeliveryMethod and the pickup folder are copied over by hand just below.
            SmtpClient smtpClient = new SmtpClient();
            smtpClient.DeliveryMethod = smtpSection.DeliveryMethod;
            // With pickup-directory delivery, the message is written as a file into that folder
            // instead of being sent over the network.
            if (smtpClient.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory)
            {
                smtpClient.PickupDirectoryLocation = smtpSection.SpecifiedPickupDirectory.PickupDirectoryLocation;
                // Creates the folder, and any missing parent folders, when it does not exist yet;
                // an existing folder is left as it is.
                Directory.CreateDirectory(smtpClient.PickupDirectoryLocation);
            }
            smtpClient.Send(message);
        }
        #endregion

        #region "Get/Search"
        /// <summary>
        /// Returns the person with that id, or null when there is no such row or the row has
        /// Deleted set.
        /// </summary>
        public static Person GetById(int id)
        {
            Person person = null;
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
                strCommandText = string.Format("select * from {0} ", TABLE_NAME__PERSON);
                strCommandText += string.Format("where {0}={1}", COLUMN_NAME__ID, PARAMETER_NAME__ID);
                // Deleted is compared with the literal 0, giving "select * from Person where
                // Id=@ID and Deleted=0 ".
                strCommandText += string.Format(" and {0}={1} ", COLUMN_NAME__DELETED, 0);

                isThereAnyRecord = dbProvider.ExecuteReader(strCommandText, out dataReader, parameters);
                if (isThereAnyRecord)
                {
                    // Only the first row is read; any further rows with the same id are ignored.
                    if (dataReader.Read())
                    {
                        person = ConstructPersonFromRecord(dataReader);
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
                throw new Exception("Person cannot be RETRIEVED.");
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

            return person;
        }

        /// <summary>
        /// Returns the roles of one person in the order Director, Instructor, Student. The query
        /// does not filter on Deleted, so a soft-deleted person still reports roles. The connection
        /// is opened with false, and no rollback is made.
        /// </summary>
        public static List<EPerson> GetRoles(int personId)
        {
            List<EPerson> retVal = new List<EPerson>();
            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            dbProvider.Open(false);
            try
            {
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter(PARAMETER_NAME__ID, personId));

                // Yields "SELECT <sum of CASE terms> AS Roles FROM Person WHERE Id=@ID", one row
                // with one number.
                string strCommandText = string.Format("SELECT {0} AS {1} FROM {2} WHERE {3}={4}", RolesExpression(), COLUMN_NAME__ROLES,
                                                      TABLE_NAME__PERSON, COLUMN_NAME__ID, PARAMETER_NAME__ID);
                int roles = dbProvider.ExecuteScalar(strCommandText, CommandType.Text, parameters);
                foreach (EPerson role in ROLES)
                {
                    // Each role is a separate bit, so the sum decodes uniquely. For a person in
                    // Director and Student, roles = 1 + 4 = 5: 5 & 1 = 1 adds Director, 5 & 2 = 0
                    // skips Instructor, and 5 & 4 = 4 adds Student. A result of 0 gives an empty
                    // list.
                    if (roles > 0 && (roles & (int)role) == (int)role)
                    {
                        retVal.Add(role);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Person roles cannot be RETRIEVED.");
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
        /// Persons whose fields contain the given fragments (empty ones are left out), with their roles in the Roles column.
        /// </summary>
        public static DataSet Search(SearchPersonParameters parameters)
        {
            // The connection is opened with false, and this overload never rolls back.
            DataSet retVal;
            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            dbProvider.Open(false);
            try
            {
                List<SqlParameter> sqlParameters = new List<SqlParameter>();
                // Always matches by substring, passing exactMatch = false; the DataSet also
                // carries the computed Roles column.
                string strSql = BuildSearchQuery(parameters, false, sqlParameters);

                retVal = dbProvider.ExecuteDataSet(strSql, CommandType.Text, sqlParameters);
            }
            catch (Exception ex)
            {
                throw new Exception("Person cannot be SEARCHED. Thrown from PersonManager.");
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
        /// Persons whose fields are the given ones (or contain them, when exactMatch is false).
        /// </summary>
        public static List<Person> Search(SearchPersonParameters parameters, bool exactMatch)
        {
            List<Person> retVal = new List<Person>();
            SqlDataReader dataReader = null;
            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            dbProvider.Open(false);
            try
            {
                List<SqlParameter> sqlParameters = new List<SqlParameter>();
                string strSql = BuildSearchQuery(parameters, exactMatch, sqlParameters);

                if (dbProvider.ExecuteReader(strSql, out dataReader, sqlParameters))
                {
                    while (dataReader.Read())
                    {
                        retVal.Add(ConstructPersonFromRecord(dataReader));
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Person cannot be SEARCHED. Thrown from PersonManager.");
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

        #endregion

        #region " Private Methods "
        /// <summary>
        /// Builds the parameters common to insert and update. The optional text fields are turned
        /// into DBNull.Value when null, because a SqlParameter whose Value is null is not sent at
        /// all, while DBNull.Value sends SQL NULL. Name, LastName and Email are passed as they are.
        /// </summary>
        private static List<SqlParameter> BuildPersonParameters(Person person)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter(PARAMETER_NAME__NAME, person.Name));
            parameters.Add(new SqlParameter(PARAMETER_NAME__LASTNAME, person.LastName));
            parameters.Add(new SqlParameter(PARAMETER_NAME__EMAIL, person.Email));
            parameters.Add(new SqlParameter(PARAMETER_NAME__ADDRESS, (object)person.Address ?? DBNull.Value));
            parameters.Add(new SqlParameter(PARAMETER_NAME__PHONENO, (object)person.PhoneNo ?? DBNull.Value));
            parameters.Add(new SqlParameter(PARAMETER_NAME__ORGANIZATIONID, person.OrganizationId));
            parameters.Add(new SqlParameter(PARAMETER_NAME__SECURITYID, (object)person.SecurityId ?? DBNull.Value));
            parameters.Add(new SqlParameter(PARAMETER_NAME__SIPADDRESS, (object)person.SipAddress ?? DBNull.Value));
            return parameters;
        }

        /// <summary>
        /// The sum of the EPerson values of the roles the row's person has (a row in the role's table).
        /// </summary>
        private static string RolesExpression()
        {
            List<string> terms = new List<string>();
            foreach (EPerson role in ROLES)
            {
                // Each term is, for example, "(CASE WHEN Person.Id IN (SELECT PersonId FROM
                // Instructor) THEN 2 ELSE 0 END)": the role's value when the person has a row in
                // that role's table, and 0 otherwise.
                terms.Add(string.Format("(CASE WHEN {0}.{1} IN (SELECT {2} FROM {3}) THEN {4} ELSE 0 END)",
                                        TABLE_NAME__PERSON, COLUMN_NAME__ID, COLUMN_NAME__PERSONID, role, (int)role));
            }
            return string.Join(" + ", terms.ToArray());
        }

        /// <summary>
        /// Returns the SQL text and, as a side effect, adds to sqlParameters the parameters that
        /// text refers to, so the caller must execute the text with that same list. The ids are
        /// formatted into the text as ints.
        /// </summary>
        private static string BuildSearchQuery(SearchPersonParameters parameters, bool exactMatch, List<SqlParameter> sqlParameters)
        {
            string strSql = string.Empty;

            strSql = string.Format("SELECT {0}.*, {1} AS {2} FROM {0} ", TABLE_NAME__PERSON, RolesExpression(), COLUMN_NAME__ROLES);
            // Every criterion after this starts with AND, and rows with Deleted set are always
            // excluded.
            strSql += string.Format(" WHERE {0}={1} ", COLUMN_NAME__DELETED, 0);
            strSql += BuildTextCriterion(COLUMN_NAME__NAME, PARAMETER_NAME__NAME, parameters.Name, exactMatch, sqlParameters);
            strSql += BuildTextCriterion(COLUMN_NAME__LASTNAME, PARAMETER_NAME__LASTNAME, parameters.LastName, exactMatch, sqlParameters);
            strSql += BuildTextCriterion(COLUMN_NAME__USERNAME, PARAMETER_NAME__USERNAME, parameters.UserName, exactMatch, sqlParameters);
            strSql += BuildTextCriterion(COLUMN_NAME__EMAIL, PARAMETER_NAME__EMAIL, parameters.Email, exactMatch, sqlParameters);
            strSql += BuildTextCriterion(COLUMN_NAME__ADDRESS, PARAMETER_NAME__ADDRESS, parameters.Address, exactMatch, sqlParameters);
            strSql += BuildTextCriterion(COLUMN_NAME__PHONENO, PARAMETER_NAME__PHONENO, parameters.PhoneNo, exactMatch, sqlParameters);
            // Zero or a negative value leaves organization out of the filter.
            if (parameters.OrganizationId > 0)
            {
                strSql += string.Format(" AND {0} = {1} ", COLUMN_NAME__ORGANIZATIONID, parameters.OrganizationId);
            }
            if (parameters.excludeOfferedCourseId > 0)
            {
                // Leaves out persons whose Id appears in the subquery text from
                // OfferedCourseManager.MembersQuery for that offered course.
                strSql += string.Format(" AND {0} NOT IN ({1}) ", COLUMN_NAME__ID, OfferedCourseManager.MembersQuery(parameters.excludeOfferedCourseId));
            }
            // Only whether PersonId is positive matters; the id itself is not used, and the
            // criterion keeps every person who has a row in the Director table.
            if (parameters.directorParameters.PersonId > 0)
            {
                strSql += string.Format(" AND {0} IN (SELECT {1} FROM {2}) ", COLUMN_NAME__ID, COLUMN_NAME__PERSONID, EPerson.Director);
            }
            if (parameters.instructorParameters.PersonId > 0)
            {
                strSql += string.Format(" AND {0} IN (SELECT {1} FROM {2}) ", COLUMN_NAME__ID, COLUMN_NAME__PERSONID, EPerson.Instructor);
            }
            if (parameters.studentParameters.PersonId > 0)
            {
                // The parenthesis is left open so that the LevelId filter can go inside the
                // subquery; it is closed after the if. With LevelId 3 the result is " AND Id IN
                // (SELECT PersonId FROM Student WHERE LevelId = 3) ".
                strSql += string.Format(" AND {0} IN (SELECT {1} FROM {2} ", COLUMN_NAME__ID, COLUMN_NAME__PERSONID, EPerson.Student);
                if (parameters.studentParameters.LevelId > 0)
                {
                    strSql += string.Format("WHERE {0} = {1}", COLUMN_NAME__LEVELID, parameters.studentParameters.LevelId);
                }
                strSql += ") ";
            }
            // Sorts by first name, then by last name.
            strSql += string.Format(" ORDER BY {0}, {1} ", COLUMN_NAME__NAME, COLUMN_NAME__LASTNAME);

            return strSql;
        }

        private static string BuildTextCriterion(string column, string parameterName, string value, bool exactMatch, List<SqlParameter> sqlParameters)
        {
            // An exact search leaves out only null, so an empty string looks for columns equal to
            // ''. A substring search also leaves out the empty string, which would otherwise match
            // every non-null value.
            if (exactMatch ? value == null : string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            sqlParameters.Add(new SqlParameter(parameterName, value));
            if (exactMatch)
            {
                return string.Format(" AND {0} = {1} ", column, parameterName);
            }
            return string.Format(" AND {0} like '%' + {1} + '%' ", column, parameterName);
        }
        #endregion

        #region "Construct from SqlDataReader"
        /// <summary>
        /// DBNull.ToString returns an empty string, so a NULL Address or PhoneNo comes back as "",
        /// while SecurityId and SipAddress become null through the as cast. Saving such a person
        /// back writes "" for the first two and NULL for the last two.
        /// </summary>
        private static Person ConstructPersonFromRecord(SqlDataReader reader)
        {
            Person person = new Person();

            person.Id = Convert.ToInt32(reader[COLUMN_NAME__ID]);
            person.Name = reader[COLUMN_NAME__NAME].ToString();
            person.LastName = reader[COLUMN_NAME__LASTNAME].ToString();
            person.UserName = reader[COLUMN_NAME__USERNAME].ToString();
            person.Email = reader[COLUMN_NAME__EMAIL].ToString();
            person.Address = reader[COLUMN_NAME__ADDRESS].ToString();
            person.PhoneNo = reader[COLUMN_NAME__PHONENO].ToString();
            // When the column is NULL, OrganizationId keeps the default value that the Person
            // object was given when it was created.
            if (reader[COLUMN_NAME__ORGANIZATIONID] != DBNull.Value)
            {
                person.OrganizationId = Convert.ToInt32(reader[COLUMN_NAME__ORGANIZATIONID]);
            }
            person.SecurityId = reader[COLUMN_NAME__SECURITYID] as string;
            person.SipAddress = reader[COLUMN_NAME__SIPADDRESS] as string;
            // When the column is NULL, IsDeleted keeps the default value that the Person object
            // was given when it was created.
            if (reader[COLUMN_NAME__DELETED] != DBNull.Value)
            {
                person.IsDeleted = Convert.ToBoolean(reader[COLUMN_NAME__DELETED]);
            }

            return person;
        }
        #endregion
    }
}
