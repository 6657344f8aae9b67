/*
 * Exercises SqlDataProvider against the RENTERO and SLK databases of the shared "sql" server. It
 * covers opening with or without a transaction, running statements, scalars, readers, data sets
 * and stored procedures, and what Commit, Rollback, Close and Dispose do to pending rows. Each
 * test makes its own provider and calls Open before any command and Close afterwards. Params turns
 * name/value pairs into the SqlParameter list those methods take.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using BRADAVAN.Data;
using Xunit;

namespace BRADAVAN.Tests
{
    [Collection("sql")]
    public class SqlDataProviderTests
    {
        private static List<SqlParameter> Params(params object[] nameValues)
        {
            var list = new List<SqlParameter>();
            for (int i = 0; i < nameValues.Length; i += 2) list.Add(new SqlParameter((string)nameValues[i], nameValues[i + 1]));
            return list;
        }

        /// <summary>
        /// Execute returns the affected row count, which is 1 for this single-row insert. CreatedBy
        /// is sent as DBNull.Value so that NULL is stored.
        /// </summary>
        private static int InsertLevel(SqlDataProvider db, string name, int priority)
        {
            return db.Execute("INSERT INTO Level (Name, Priority, Created, CreatedBy) VALUES (@NAME, @PRIORITY, @CREATED, @CREATEDBY)",
                CommandType.Text, Params("@NAME", name, "@PRIORITY", priority, "@CREATED", DateTime.Now, "@CREATEDBY", DBNull.Value));
        }

        /// <summary>
        /// Uses a separate, non-transactional provider, so it counts what earlier work left in the
        /// table once that work's provider was closed or disposed.
        /// </summary>
        private static int CountLevels(string name)
        {
            var db = new SqlDataProvider(SqlServerFixture.Rentero);
            db.Open(false);
            int count = db.ExecuteScalar("SELECT COUNT(*) FROM Level WHERE Name = @NAME", CommandType.Text, Params("@NAME", name));
            db.Close();
            return count;
        }

        [Fact]
        public void OpensWithAndWithoutTransaction()
        {
            var db = new SqlDataProvider(SqlServerFixture.Rentero);
            Assert.True(db.Open(false));
            Assert.True(db.IsConnectionOpen);
            Assert.False(db.InTransaction);
            db.Close();
            Assert.False(db.IsConnectionOpen);
            Assert.True(db.Open(true));
            Assert.True(db.InTransaction);
            db.Close();

            // Open returns false instead of throwing, both when there is no connection string and
            // when the database name in it is changed to one that does not exist.
            Assert.False(new SqlDataProvider().Open(false));
            Assert.False(new SqlDataProvider().Open(SqlServerFixture.Rentero.Replace("RENTERO", "YOK"), false));
        }

        [Fact]
        public void ExecutesInsertAndReadsItBack()
        {
            var db = new SqlDataProvider(SqlServerFixture.Rentero);
            db.Open(false);
            Assert.Equal(1, db.Execute("INSERT INTO Level (Name, Priority, Created) VALUES (N'Okuma ' + 'Yazma', 7, GETDATE())", CommandType.Text));
            // ExecuteScalar returns an int, here the identity of the row just inserted on the same
            // connection.
            int id = db.ExecuteScalar("SELECT @@IDENTITY", CommandType.Text, null);
            Assert.True(id > 0);
            Assert.Equal(7, db.ExecuteScalar("SELECT Priority FROM Level WHERE Id = " + id, CommandType.Text, null));
            DataRow row = db.ExecuteDataSet("SELECT * FROM Level WHERE Id = @ID", CommandType.Text, Params("@ID", id)).Tables[0].Rows[0];
            db.Close();
            Assert.Equal("Okuma Yazma", row["Name"]);
            // Deleted and CreatedBy were left out of the insert, so these values are the table's
            // default for Deleted and NULL for CreatedBy.
            Assert.Equal(false, row["Deleted"]);
            Assert.Equal(DateTime.Today, ((DateTime)row["Created"]).Date);
            Assert.Equal(DBNull.Value, row["CreatedBy"]);
        }

        [Fact]
        public void ReadsWithParametersLikeSearchOrderedByPriority()
        {
            // The random tag keeps rows from other tests out of the LIKE search. The third row
            // lacks the tag and must not be found.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            var db = new SqlDataProvider(SqlServerFixture.Rentero);
            db.Open(true);
            InsertLevel(db, "Üçüncü " + tag, 3);
            InsertLevel(db, "Birinci " + tag, 1);
            InsertLevel(db, "Başka", 2);
            db.Commit();
            db.Close();

            db.Open(false);
            SqlDataReader reader;
            // Rows come back ordered by Priority, so priority 1 comes before priority 3 even
            // though it was inserted second.
            Assert.True(db.ExecuteReader("SELECT * FROM Level WHERE Deleted=0 AND Name like '%' + @NAME + '%' ORDER BY Priority", out reader, Params("@NAME", tag)));
            var found = new List<string>();
            while (reader.Read())
            {
                Assert.IsType<int>(reader["Priority"]);
                found.Add((string)reader["Name"]);
            }
            reader.Close();
            db.Close();
            Assert.Equal(new[] { "Birinci " + tag, "Üçüncü " + tag }, found);
        }

        [Fact]
        public void RollbackOrDisposeLeavesNoRowCommitOrCloseKeepsIt()
        {
            var db = new SqlDataProvider(SqlServerFixture.Rentero);
            // Four cases are checked at the end by name: rolled back, committed, disposed with the
            // transaction open, and closed with it open. Only the committed and the closed rows
            // remain.
            db.Open(true);
            Assert.Equal(1, InsertLevel(db, "Geri alınan", 5));
            Assert.True(db.Rollback());
            db.Close();
            db.Open(true);
            InsertLevel(db, "Kalan", 5);
            Assert.True(db.Commit());
            db.Close();
            db.Open(true);
            InsertLevel(db, "Bırakılan", 5);
            db.Dispose();
            db.Open(true);
            InsertLevel(db, "Kapatılan", 5);
            db.Close();
            Assert.Equal(0, CountLevels("Geri alınan"));
            Assert.Equal(1, CountLevels("Kalan"));
            Assert.Equal(0, CountLevels("Bırakılan"));
            Assert.Equal(1, CountLevels("Kapatılan"));
        }

        [Fact]
        public void SqlErrorIsThrownButScalarErrorGivesMinusOne()
        {
            var db = new SqlDataProvider(SqlServerFixture.Rentero);
            db.Open(false);
            // Execute lets the SqlException for a missing table through, while ExecuteScalar turns
            // the syntax error into -1.
            Assert.Throws<SqlException>(() => db.Execute("INSERT INTO Yok (Name) VALUES ('x')", CommandType.Text));
            Assert.Equal(-1, db.ExecuteScalar("SELECT Name FROM Level WHERE", CommandType.Text, null));
            db.Close();
        }

        [Fact]
        public void RunsStoredProcedureAcrossDatabases()
        {
            var rentero = new SqlDataProvider(SqlServerFixture.Rentero);
            rentero.Open(false);
            InsertLevel(rentero, "Yordam", 4);
            rentero.Close();
            var db = new SqlDataProvider(SqlServerFixture.Slk);
            db.Open(true);
            // The procedure is created in SLK but reads RENTERO.dbo.Level by its three-part name.
            // LIKE 'Yordam%' matches only the row inserted above, giving a count of 1.
            db.Execute("CREATE PROCEDURE dbo.spLevelCount @NAME nvarchar(50) AS BEGIN SELECT COUNT(*) AS Adet FROM RENTERO.dbo.Level WHERE Name LIKE @NAME + '%' END", CommandType.Text);
            DataSet ds = db.ExecuteDataSet("spLevelCount", CommandType.StoredProcedure, Params("@NAME", "Yordam"));
            db.Close();
            Assert.Equal(1, ds.Tables[0].Rows[0]["Adet"]);
        }
    }
}
