/*
 * Writes one RENTEROException record as a row of the Exception table through the shared
 * Global.renteroDbProvider connection. Save builds a parameter list from the exception's
 * properties, assembles an INSERT text from the column and parameter name constants, and runs it
 * with Execute. It records whether the connection was already open before opening it, and only
 * rolls back or closes the connection when this call was the one that opened it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using BRADAVAN.RENTERO.Manager.Exceptions;

namespace BRADAVAN.RENTERO.Manager.DAL
{
    internal class ExceptionManager
    {
        #region Data Members

        /// <summary>
        /// Table targeted by the INSERT in Save; protected, so a derived class can see it.
        /// </summary>
        protected static readonly string TABLE_NAME__EXCEPTION = "Exception";
        
        private static readonly string COLUMN_NAME__ID = "Id";
        private static readonly string COLUMN_NAME__TIME = "Time";
        private static readonly string COLUMN_NAME__TYPE = "Type";
        private static readonly string COLUMN_NAME__METHOD = "Method";
        private static readonly string COLUMN_NAME__PARENT_PAGE = "ParentPage";
        private static readonly string COLUMN_NAME__PARENT_USER_CONTROL = "ParentUserControl";
        private static readonly string COLUMN_NAME__PARENT_CODE_BLOCK = "ParentCodeBlock";
        private static readonly string COLUMN_NAME__USER_NAME = "UserName";
        private static readonly string COLUMN_NAME__MESSAGE = "Message";

        /// <summary>
        /// Each placeholder must appear both in the parameter list and in the VALUES clause, or the
        /// command fails for an undeclared or missing parameter.
        /// </summary>
        private static readonly string PARAMETER_NAME__TIME = "@TIME";
        private static readonly string PARAMETER_NAME__TYPE = "@TYPE";
        private static readonly string PARAMETER_NAME__METHOD = "@METHOD";
        private static readonly string PARAMETER_NAME__PARENT_PAGE = "@PARENTPAGE";
        private static readonly string PARAMETER_NAME__PARENT_USER_CONTROL = "@PARENTUSERCONTROL";
        private static readonly string PARAMETER_NAME__PARENT_CODE_BLOCK = "@PARENTCODEBLOCK";
        private static readonly string PARAMETER_NAME__USER_NAME = "@USERNAME";
        private static readonly string PARAMETER_NAME__MESSAGE = "@MESSAGE";

        #endregion

        #region Database Operation

        /// <summary>
        /// Returns the value of Execute on success; on any failure the exception is rethrown, so
        /// the caller never receives a result for a failed insert.
        /// </summary>
        public static Int32 Save(RENTEROException renteroException)
        {
            Int32 returnValue = -1;

            //Store the connection state and open the connection
            bool isExceptionDbConnectOpen = Global.renteroDbProvider.IsConnectionOpen;
            // The state is read before Open so that the catch and finally blocks leave a
            // connection the caller had already opened untouched, along with any work pending on
            // it.
            Global.renteroDbProvider.Open(true);

            try
            {
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter(PARAMETER_NAME__TIME, renteroException.ExceptionTime));
                parameters.Add(new SqlParameter(PARAMETER_NAME__TYPE, renteroException.ExceptionType));
                parameters.Add(new SqlParameter(PARAMETER_NAME__METHOD, renteroException.ExceptionMethod));
                
                // Null or empty page names are stored as SQL NULL, not as an empty string; for
                // example, ParentPage "" becomes NULL in the row.
                if(String.IsNullOrEmpty(renteroException.ParentPage))
                    parameters.Add(new SqlParameter(PARAMETER_NAME__PARENT_PAGE, DBNull.Value));
                else
                    parameters.Add(new SqlParameter(PARAMETER_NAME__PARENT_PAGE, renteroException.ParentPage));
                
                if(String.IsNullOrEmpty(renteroException.ParentUserControl))
                    parameters.Add(new SqlParameter(PARAMETER_NAME__PARENT_USER_CONTROL, DBNull.Value));
                else
                    parameters.Add(new SqlParameter(PARAMETER_NAME__PARENT_USER_CONTROL, renteroException.ParentUserControl));

                // These three values are passed as they are, with no empty-to-NULL mapping like
                // the two above.
                parameters.Add(new SqlParameter(PARAMETER_NAME__PARENT_CODE_BLOCK, renteroException.ParentCodeBlock));
                parameters.Add(new SqlParameter(PARAMETER_NAME__USER_NAME, renteroException.UserName));
                parameters.Add(new SqlParameter(PARAMETER_NAME__MESSAGE, renteroException.ExceptionMessage));
                
                // Only the constant names are put into the text; every exception value travels as
                // a parameter.
                String cmd = String.Empty;
                cmd += String.Format(" INSERT INTO {0} ( ", TABLE_NAME__EXCEPTION);
                // Square brackets make SQL Server read Time, Type and Message as quoted
                // identifiers.
                cmd += String.Format(" [{0}], ", COLUMN_NAME__TIME);
                cmd += String.Format(" [{0}], ", COLUMN_NAME__TYPE);
                cmd += String.Format(" {0}, ", COLUMN_NAME__METHOD);
                cmd += String.Format(" {0}, ", COLUMN_NAME__PARENT_PAGE);
                cmd += String.Format(" {0}, ", COLUMN_NAME__PARENT_USER_CONTROL);
                cmd += String.Format(" {0}, ", COLUMN_NAME__PARENT_CODE_BLOCK);
                cmd += String.Format(" {0}, ", COLUMN_NAME__USER_NAME);
                cmd += String.Format(" [{0}] ", COLUMN_NAME__MESSAGE);
                cmd += String.Format(" ) VALUES ( ");
                // Placeholders follow the same order as the column list; swapping two would store
                // values in the wrong columns.
                cmd += String.Format(" {0}, ", PARAMETER_NAME__TIME);
                cmd += String.Format(" {0}, ", PARAMETER_NAME__TYPE);
                cmd += String.Format(" {0}, ", PARAMETER_NAME__METHOD);
                cmd += String.Format(" {0}, ", PARAMETER_NAME__PARENT_PAGE);
                cmd += String.Format(" {0}, ", PARAMETER_NAME__PARENT_USER_CONTROL);
                cmd += String.Format(" {0}, ", PARAMETER_NAME__PARENT_CODE_BLOCK);
                cmd += String.Format(" {0}, ", PARAMETER_NAME__USER_NAME);
                cmd += String.Format(" {0} ", PARAMETER_NAME__MESSAGE);
                cmd += String.Format(" ) ");
                returnValue = Global.renteroDbProvider.Execute(cmd, CommandType.Text, parameters);
            }
            catch (Exception)
            {
                // Rolls back only when this call opened the connection; a connection opened by the
                // caller is left for the caller to handle.
                if (!isExceptionDbConnectOpen)
                {
                    Global.renteroDbProvider.Rollback();
                }
                // A bare throw rethrows the original exception with its stack trace.
                throw;
            }
            finally
            {
                // Runs on success and on failure alike, closing only a connection this call
                // opened.
                if (!isExceptionDbConnectOpen)
                {
                    Global.renteroDbProvider.Close();
                }
            }
            return returnValue;
        }
        #endregion
    }
}
