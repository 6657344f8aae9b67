/*
 * Writes and reads the rows that tie a person to the Director, Instructor and Student tables. Save
 * and Update first store the person through PersonManager, then write role rows with AddRole and
 * DeleteRole, which both run through Execute. Every method uses the shared
 * Global.renteroDbProvider and notes whether its connection was already open. Only the method that
 * opened the connection rolls it back or closes it, so the inner Execute calls leave those steps
 * to Save or Update. GetLevelId reads a student's level the same way.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using BRADAVAN.Data;


namespace BRADAVAN.RENTERO.Manager.DAL
{
    /// <summary>
    /// The roles of persons: a row with the person's Id in the Director, Instructor or Student table.
    /// </summary>
    public class PersonRoleManager
    {

        #region " Constants "
        //Table constants: the tables are named after the EPerson values

        #region Objectspecific
        private static readonly string COLUMN_NAME__PERSONID = "PersonId";
        private static readonly string COLUMN_NAME__LEVELID = "LevelId";
        #endregion

        //SQL related constants 
        private static readonly string PARAMETER_NAME__PERSONID = "@PERSONID";
        private static readonly string PARAMETER_NAME__LEVELID = "@LEVELID";

        private static readonly string EMAIL_PATTERN = @"^[\w.+-]+@[\w-]+(\.[\w-]+)+$";

        #endregion

        #region " Public Methods "

        public static bool isEmailValid(string email)
        {
            // Regex.IsMatch throws ArgumentNullException on a null email rather than returning
            // false.
            return Regex.IsMatch(email, EMAIL_PATTERN);
        }

        #region "Insert/Update/Delete"
        /// <summary>
        /// Saves the person carried by the first role of the group, then gives it the group's roles.
        /// </summary>
        internal static bool Save(PersonRoleGroup personGroup)
        {
            bool retVal = false;

            // Read before Open. When it is true, an outer caller owns the connection, and this
            // method neither rolls it back nor closes it.
            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            dbProvider.Open(true);
            try
            {
                // The first non-null role supplies the person's data, and every role present is
                // later given the same Id.
                Person person = (Person)personGroup.Director ?? (Person)personGroup.Instructor ?? personGroup.Student;
                int personId = PersonManager.Save(person);
                // A positive Id counts as saved. Otherwise retVal stays false and no role row is
                // written.
                if (personId > 0)
                {
                    retVal = true;
                    if (personGroup.Director != null)
                    {
                        personGroup.Director.Id = personId;
                        // &= does not short-circuit, so a failed role still lets the later roles
                        // be inserted, but the result becomes false. Non-student roles pass level
                        // 0, which AddRole ignores.
                        retVal &= AddRole(personId, EPerson.Director, 0);
                    }
                    if (personGroup.Instructor != null)
                    {
                        personGroup.Instructor.Id = personId;
                        retVal &= AddRole(personId, EPerson.Instructor, 0);
                    }
                    if (personGroup.Student != null)
                    {
                        personGroup.Student.Id = personId;
                        retVal &= AddRole(personId, EPerson.Student, personGroup.Student.LevelId);
                    }
                }
                // A failed save is rolled back here only when this call opened the connection.
                // Under an outer caller, the false result is left for that caller to act on.
                if (!retVal && !OpenConnection)
                {
                    dbProvider.Rollback();
                }
            }
            catch (Exception ex)
            {
                if (!OpenConnection)
                {
                    dbProvider.Rollback();
                }
                // The caught exception is replaced by one carrying only this message.
                throw new Exception("Person roles cannot be SAVED.");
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
        /// Updates the person carried by the first role of the group and leaves it exactly the group's roles.
        /// </summary>
        internal static bool Update(PersonRoleGroup personGroup)
        {
            bool retVal = false;

            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            dbProvider.Open(true);
            try
            {
                Person person = (Person)personGroup.Director ?? (Person)personGroup.Instructor ?? personGroup.Student;
                // Unlike Save, the person's Id must already be set, because the role rows are
                // keyed by person.Id.
                retVal = PersonManager.Update(person);
                if (retVal)
                {
                    // All three role rows are cleared whatever the group holds, and then the
                    // present roles are added again, so the person ends with exactly the group's
                    // roles. For example, a Director and Student given only Instructor loses both
                    // rows and gains one. The delete results are not checked; a missing row
                    // affects no rows and still reports success.
                    DeleteRole(person.Id, EPerson.Director);
                    DeleteRole(person.Id, EPerson.Instructor);
                    DeleteRole(person.Id, EPerson.Student);
                    if (personGroup.Director != null)
                    {
                        retVal &= AddRole(person.Id, EPerson.Director, 0);
                    }
                    if (personGroup.Instructor != null)
                    {
                        retVal &= AddRole(person.Id, EPerson.Instructor, 0);
                    }
                    if (personGroup.Student != null)
                    {
                        retVal &= AddRole(person.Id, EPerson.Student, personGroup.Student.LevelId);
                    }
                }
                if (!retVal && !OpenConnection)
                {
                    dbProvider.Rollback();
                }
            }
            catch (Exception ex)
            {
                if (!OpenConnection)
                {
                    dbProvider.Rollback();
                }
                throw new Exception("Person roles cannot be UPDATED.");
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

        internal static bool AddRole(int personId, EPerson role, int levelId)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter(PARAMETER_NAME__PERSONID, personId));

            // The enum name is the table name: Director gives "INSERT INTO Director (PersonId)
            // VALUES (@PERSONID)". Values go in as parameters; only names are formatted into the
            // text.
            string strCommandText = string.Format("INSERT INTO {0} ({1}) VALUES ({2})", role, COLUMN_NAME__PERSONID, PARAMETER_NAME__PERSONID);
            if (role == EPerson.Student)
            {
                parameters.Add(new SqlParameter(PARAMETER_NAME__LEVELID, levelId));
                // For Student with level 3, the text becomes "INSERT INTO Student (PersonId,
                // LevelId) VALUES (@PERSONID, @LEVELID)" with @LEVELID set to 3.
                strCommandText = string.Format("INSERT INTO {0} ({1}, {2}) VALUES ({3}, {4})", role,
                                               COLUMN_NAME__PERSONID, COLUMN_NAME__LEVELID, PARAMETER_NAME__PERSONID, PARAMETER_NAME__LEVELID);
            }
            return Execute(strCommandText, parameters, "Person role cannot be SAVED.");
        }

        internal static bool DeleteRole(int personId, EPerson role)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter(PARAMETER_NAME__PERSONID, personId));

            // Deletes every row of the role table for the person, so duplicate rows go too.
            string strCommandText = string.Format("DELETE FROM {0} WHERE {1}={2}", role, COLUMN_NAME__PERSONID, PARAMETER_NAME__PERSONID);
            return Execute(strCommandText, parameters, "Person role cannot be DELETED.");
        }
        #endregion

        #region "Get"
        internal static int GetLevelId(int personId)
        {
            int retVal = 0;
            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            // Opened with false, unlike the writes, and the catch below does no rollback.
            dbProvider.Open(false);
            try
            {
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter(PARAMETER_NAME__PERSONID, personId));

                string strCommandText = string.Format("SELECT {0} FROM {1} WHERE {2}={3}", COLUMN_NAME__LEVELID, EPerson.Student,
                                                      COLUMN_NAME__PERSONID, PARAMETER_NAME__PERSONID);
                // Any negative scalar result is raised to 0, so callers get either 0 or a level.
                retVal = Math.Max(0, dbProvider.ExecuteScalar(strCommandText, CommandType.Text, parameters));
            }
            catch (Exception ex)
            {
                throw new Exception("Student level cannot be RETRIEVED.");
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
        /// Runs one command through the shared provider. When nested under Save or Update, it joins
        /// their open connection and leaves rollback and close to them.
        /// </summary>
        private static bool Execute(string strCommandText, List<SqlParameter> parameters, string errorMessage)
        {
            bool retVal = false;

            bool OpenConnection = Global.renteroDbProvider.IsConnectionOpen;
            SqlDataProvider dbProvider = Global.renteroDbProvider;

            dbProvider.Open(true);
            try
            {
                // Any affected-row count of 0 or more counts as success, including a DELETE that
                // matched nothing.
                retVal = dbProvider.Execute(strCommandText, CommandType.Text, parameters) >= 0;
            }
            catch (Exception ex)
            {
                if (!OpenConnection)
                {
                    dbProvider.Rollback();
                }
                throw new Exception(errorMessage);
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
    }
}
