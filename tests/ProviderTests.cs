/*
 * Tests call the static MySqlProvider helpers, aliased Helper, in three ways: with a connection
 * string, with a connection object, and inside a transaction. A failing statement is expected to
 * come back as -1 or null rather than as an exception.
 */
using System.Data;
using MySql.Data.MySqlClient;
using Xunit;
using Helper = MySqlProvider.MySql.MySqlProvider;

namespace MySqlProvider.Tests
{
    /// <summary>
    /// Job 11: the static MySql.Data helpers.
    /// </summary>
    public class ProviderTests
    {
        const string Insert = "insert into epg_c_class (classid, classpath) values (?classid, 'p')";
        const string Select = "select classpath from epg_c_class where classid = ?classid";
        const string Count = "select count(*) from epg_c_class where classid = ?classid";

        /// <summary>
        /// Each call needs a fresh parameter object, so Id builds a new one each time.
        /// </summary>
        static MySqlParameter Id(string classid) => new MySqlParameter("?classid", classid);

        [Fact]
        public void Helpers_RunStatementsByConnectionStringConnectionAndTransaction()
        {
            string byString = TestDb.NewId(), byConnection = TestDb.NewId(), rolledBack = TestDb.NewId();

            Assert.Equal(1, Helper.ExecuteNonQuery(TestDb.ConnStr, CommandType.Text, Insert, Id(byString)));
            // COUNT(*) comes back as a 64-bit integer, so the expected value is 1L, not 1.
            Assert.Equal(1L, Helper.ExecuteScalar(TestDb.ConnStr, CommandType.Text, Count, Id(byString)));
            using (MySqlDataReader reader = Helper.ExecuteReader(TestDb.ConnStr, CommandType.Text, Select, Id(byString)))
            {
                Assert.True(reader.Read());
                Assert.Equal("p", reader.GetString(0));
            }
            Assert.Equal("p", Helper.ExecuteDataSet(TestDb.ConnStr, CommandType.Text, Select, Id(byString)).Tables[0].Rows[0][0]);

            // The connection is never opened here; the assertion after the first call shows the
            // helper opens it and leaves it open.
            using (MySqlConnection conn = new MySqlConnection(TestDb.ConnStr))
            {
                Assert.Equal(1, Helper.ExecuteNonQuery(conn, CommandType.Text, Insert, Id(byConnection)));
                Assert.Equal(ConnectionState.Open, conn.State);
                Assert.Equal(1L, Helper.ExecuteScalar(conn, CommandType.Text, Count, Id(byConnection)));

                MySqlTransaction trans = conn.BeginTransaction();
                Assert.Equal(1, Helper.ExecuteNonQuery(trans, CommandType.Text, Insert, Id(rolledBack)));
                // The count runs on the same connection without the transaction and still sees the
                // uncommitted row, because it shares that session.
                Assert.Equal(1L, Helper.ExecuteScalar(conn, CommandType.Text, Count, Id(rolledBack)));
                trans.Rollback();
            }
            // A new connection counts 0 after the rollback, so the insert made through the
            // transaction was undone.
            Assert.Equal(0L, Helper.ExecuteScalar(TestDb.ConnStr, CommandType.Text, Count, Id(rolledBack)));
        }

        [Fact]
        public void Helpers_FailedStatementsGiveMinusOneOrNull()
        {
            const string bad = "select * from no_such_table";

            // ExecuteNonQuery signals failure with -1, while the reader, scalar and DataSet
            // helpers return null.
            Assert.Equal(-1, Helper.ExecuteNonQuery(TestDb.ConnStr, CommandType.Text, bad));
            Assert.Null(Helper.ExecuteReader(TestDb.ConnStr, CommandType.Text, bad));
            Assert.Null(Helper.ExecuteScalar(TestDb.ConnStr, CommandType.Text, bad));
            Assert.Null(Helper.ExecuteDataSet(TestDb.ConnStr, CommandType.Text, bad));
            using (MySqlConnection conn = new MySqlConnection(TestDb.ConnStr))
            {
                Assert.Equal(-1, Helper.ExecuteNonQuery(conn, CommandType.Text, bad));
                Assert.Null(Helper.ExecuteScalar(conn, CommandType.Text, bad));
                // The transaction is never committed; it ends when the using block disposes the
                // connection.
                Assert.Equal(-1, Helper.ExecuteNonQuery(conn.BeginTransaction(), CommandType.Text, bad));
            }
        }
    }
}
