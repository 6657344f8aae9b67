/*
 * Declares the contract a data provider fulfils: open a connection from a given or stored source,
 * optionally inside a transaction, close it, commit or roll back, and expose its timeout,
 * connection string and name.
 */
using System;
using System.Data.SqlClient;

namespace BRADAVAN.Data
{
    public abstract class Database : IDisposable
    {
        protected Database()
        {

        }
        abstract public bool Open(string sSource, bool withTransaction);
        abstract public bool Open(bool withTransaction);
        abstract public bool Close();
        abstract public int ConnectionTimeOut
        {
            get;
            set;
        }
        abstract public string ConnectionString
        {
            get;
        }
        abstract public string GetName
        {
            get;
        }

        abstract public void Dispose();

        abstract public bool Commit();
        abstract public bool Rollback();
    }
}
