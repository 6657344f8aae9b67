/*
 * Runs SQL Server work over one SqlConnection and an optional SqlTransaction that an instance
 * holds between calls. Open creates and opens the connection only when none is open, from a passed
 * string or the one given to the constructor, and can begin a transaction at once. Every command
 * method goes through PrepareCommand, which reopens a closed connection, applies the stored
 * timeout and attaches the transaction. Close commits pending work before calling Dispose, while
 * Dispose on its own rolls that work back before releasing the connection. Most methods report
 * failure as false or -1, but both Execute overloads and ExecuteDataSet throw.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;


namespace BRADAVAN.Data
{
    public class SqlDataProvider : Database
    {

        #region "members"

        /// <summary>
        /// connection prtoperty, representing database open connection
        /// </summary>
        protected string m_ConnectionString;
        protected SqlConnection m_Connection;
        protected SqlTransaction m_Transaction;

        /// <summary>
        /// Seconds applied as CommandTimeout to every command PrepareCommand builds; Open
        /// overwrites it with the connection's own Connect Timeout, so a value set before Open is
        /// replaced.
        /// </summary>
        protected int m_ConnectionTimeOut;

        #endregion "members"

        #region "properties"

        public override int ConnectionTimeOut
        {
            get
            {
                return m_ConnectionTimeOut;
            }
            set
            {
                m_ConnectionTimeOut = value;
            }
        }
        public override string ConnectionString
        {
            get
            {
                // Reads the live connection rather than m_ConnectionString, so it fails until Open
                // has created m_Connection and again after Dispose has cleared it.
                return m_Connection.ConnectionString;
            }
        }

        public override string GetName
        {
            get
            {
                return m_Connection.DataSource;
            }
        }
        /// <summary>
        /// return if connection is open, or not
        /// </summary>
        public bool IsConnectionOpen
        {
            get
            {
                bool retVal = false;
                // The try covers a null m_Connection, before Open or after Dispose, so the answer
                // is false instead of a NullReferenceException.
                try
                {
                    retVal = (m_Connection.State == ConnectionState.Open);
                }
                catch
                {
                    //do nothing
                }
                return retVal;
            }

        }

        /// <summary>
        /// return if connection has active transaction, or not
        /// </summary>
        public bool InTransaction
        {
            get
            {
                bool retVal = false;
                if (m_Transaction != null)
                {
                    // SqlTransaction.Connection turns null once the transaction is committed or
                    // rolled back, so a finished transaction reads as false even while
                    // m_Transaction still holds it.
                    if (m_Transaction.Connection != null)
                        retVal = true;
                }

                return retVal;
            }
        }
        #endregion "properties"

        #region "constructors"

        public SqlDataProvider()
        {
            m_Connection = null;
            m_Transaction = null;
        }
        public SqlDataProvider(string connectionString)
        {
            m_Connection = null;
            m_Transaction = null;
            // A null or empty string leaves m_ConnectionString null, and Open(bool) then returns
            // false.
            if (!string.IsNullOrEmpty(connectionString))
                m_ConnectionString = connectionString;
        }

        #endregion "constructors"

        #region "Connection control"
        /// <summary>
        /// method used to open the database connection
        /// </summary>
        /// <param name="sConnectionString">The connection string used to connect</param>
        /// <param name="withTransaction"></param>
        /// <returns></returns>
        public override bool Open(string sConnectionString, bool withTransaction)
        {
            bool retVal = true;
            try
            {
                // When a connection is already open nothing happens and true is returned: the new
                // string and withTransaction are both ignored, so no second transaction begins.
                if (!IsConnectionOpen)
                {
                    
                    //create connection object
                    m_Connection = new SqlConnection(sConnectionString);
                    // The Connect Timeout from the string, 15 seconds when it names none, becomes
                    // the command timeout.
                    m_ConnectionTimeOut = m_Connection.ConnectionTimeout;
                    //open connection
                    m_Connection.Open();

                    if (withTransaction)
                    {
                        m_Transaction = m_Connection.BeginTransaction();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in building the connection, opening it or beginning the transaction,
                // a malformed string included, is reported only as false.
                retVal = false;
            }
            return retVal;
        }
        public override bool Open(bool withTransaction)
        {
            bool retVal = true;
            try
            {
                if (!IsConnectionOpen)
                {
                    // Only the string kept by the constructor is used here.
                    if (string.IsNullOrEmpty(m_ConnectionString))
                    {
                        throw new Exception("ConnectionString not found.");
                    }
                    //create connection object
                    m_Connection = new SqlConnection(m_ConnectionString);
                    m_ConnectionTimeOut = m_Connection.ConnectionTimeout;
                    //open connection
                    m_Connection.Open();

                    if (withTransaction)
                    {
                        m_Transaction = m_Connection.BeginTransaction();
                    }
                }
            }
            catch (Exception ex)
            {
                retVal = false;
            }
            return retVal;
        }

        public override bool Close()
        {
            //commit what the transaction holds before the connection is closed
            if (IsConnectionOpen && InTransaction) m_Transaction.Commit();
            // Dispose comes after the commit because it rolls back whatever transaction is still
            // live; once committed, InTransaction is false and Dispose only releases the
            // connection. True is returned even when nothing was open.
            Dispose();
            return true;
        }

        #endregion "Connection control"

        #region "Misc"

        /// <summary>
        /// dispose objects
        /// </summary>
        public override void Dispose()
        {
            //see if connection is opene, or not
            if (!IsConnectionOpen) return;

            //see if transaction exists: what was not committed is rolled back
            if (InTransaction)
            {
                // A transaction already committed or rolled back is skipped here, since
                // InTransaction is false for it.
                m_Transaction.Rollback();
                m_Transaction.Dispose();
                m_Transaction = null;
            }

            m_Connection.Dispose();
            // Nulling the field makes IsConnectionOpen false, so a second Dispose or Close returns
            // at once, and the next Open creates a fresh connection.
            m_Connection = null;
        }

        /// <summary>
        /// method used to commit the changes to the database
        /// </summary>
        /// <returns>true if the commit succeeded</returns>
        public override bool Commit()
        {
            bool retVal = true;
            try
            {
                // Throws when no transaction was begun or it has already finished; either case
                // comes back as false.
                m_Transaction.Commit();
            }
            catch (Exception ex)
            {
                retVal = false;
            }
            return retVal;
        }
        /// <summary>
        /// method used to rollback pending transactions made to the database
        /// </summary>
        /// <returns>true if the rollback succeeded</returns>
        public override bool Rollback()
        {
            bool retVal = true;
            try
            {
                m_Transaction.Rollback();
            }
            catch (Exception ex)
            {
                retVal = false;
            }
            return retVal;
        }
        #endregion "Misc"

        #region "Command"

        private void PrepareCommand(out SqlCommand command, CommandType commandType, String sSql, List<SqlParameter> cmdParms)
        {
            // Reopens a connection that was closed elsewhere; m_Connection must already exist, so
            // a command method called before Open fails here.
            if (m_Connection.State != ConnectionState.Open)
                m_Connection.Open();
            command = new SqlCommand(sSql, m_Connection);
            command.CommandTimeout = m_ConnectionTimeOut;
            command.CommandType = commandType;
            // A command on a connection with a pending local transaction must carry that
            // transaction, so it is attached whenever one was begun.
            if (m_Transaction != null)
                command.Transaction = m_Transaction;

            if (cmdParms != null)
            {
                foreach (SqlParameter parm in cmdParms)
                    command.Parameters.Add(parm);
            }
        }

        /// <summary>
        /// create a ExecuteReader with a SQL string and List<SqlParameter>User defined
        /// </summary>
        /// <param name="sSql"></param>
        /// <param name="reader"></param>
        /// <param name="commandParms"></param>
        /// <returns></returns>
        public bool ExecuteReader(string sSql, out SqlDataReader reader, List<SqlParameter> commandParms)
        {
            bool retVal = true;
            reader = null;

            try
            {
                SqlCommand command;
                PrepareCommand(out command, CommandType.Text, sSql, commandParms);
                // The reader keeps the connection busy until the caller closes it, so the caller
                // owns the reader.
                reader = command.ExecuteReader();
                command.Dispose();

            }
            catch (Exception ex)
            {
                retVal = false;
            }

            return retVal;

        }
       
        /// <summary>
        /// create a SqlCommand with a SQL string and List<SqlParameter>User defined
        /// </summary>
        /// <param name="sSql"></param>
        /// <param name="command"></param>
        /// <param name="commandParms"></param>
        /// <returns></returns>
        public bool CreateCommand(string sSql, out SqlCommand command, List<SqlParameter> commandParms)
        {
            bool retVal = true;
            command = null;

            try
            {
                // The caller owns the returned command and disposes it.
                PrepareCommand(out command, CommandType.Text, sSql, commandParms);
            }
            catch (Exception ex)
            {
                retVal = false;
            }

            return retVal;
        }
        
        /// <summary>
        /// Failures propagate as exceptions here; the result is the rows-affected count from
        /// ExecuteNonQuery, which is -1 for statements that report none.
        /// </summary>
        public int Execute(string sSql, CommandType pCommandType)
        {
            int retVal = 0;

            SqlCommand command;
            PrepareCommand(out command, pCommandType, sSql, null);

            retVal = command.ExecuteNonQuery();

            command.Dispose();

            return retVal;
        }

        public int ExecuteScalar(string sSql, CommandType pCommandType, List<SqlParameter> paramList)
        {
            int retVal = 0;

            try
            {
                SqlCommand command;
                PrepareCommand(out command, pCommandType, sSql, paramList);

                // The first column of the first row is converted through its text form, so a
                // COUNT(*) of 42 gives "42" and then 42; a null result or a non-integer value
                // lands in the catch.
                retVal = Int32.Parse(command.ExecuteScalar().ToString());

                command.Dispose();

            }
            catch (Exception ex)
            {
                // -1 marks any failure in preparing, running or converting.
                retVal = -1;
            }
            return retVal;
        }

        public int Execute(string sSql, CommandType pCommandType, List<SqlParameter> commandParms)
        {
            int retVal = 0;

            SqlCommand command;
            PrepareCommand(out command, pCommandType, sSql, commandParms);

            retVal = command.ExecuteNonQuery();

            command.Dispose();

            return retVal;
        }

        public DataSet ExecuteDataSet(string sSql, CommandType pCommandType, List<SqlParameter> commandParms)
        {
            DataSet ds = new DataSet();

            SqlCommand command;
            PrepareCommand(out command, pCommandType, sSql, commandParms);

            SqlDataAdapter da = new SqlDataAdapter(command);
            // Fill adds one DataTable per result set, named Table, Table1 and so on; exceptions
            // propagate to the caller.
            da.Fill(ds);
            da.Dispose();
            return ds;
        }

        #endregion "Command"

    }
}
