using System;
using System.Data;
using System.Linq;
using MySql.Data.MySqlClient;
using Xunit;
using Helper = MySqlProvider.MySql.MySqlProvider;

// The tests share the tables of one database, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MySqlProvider.Tests
{
    /// <summary>
    /// The database that db/start.sh makes, or the one that CTDAO_CONNSTR names.
    /// </summary>
    static class TestDb
    {
        public static readonly string ConnStr = Environment.GetEnvironmentVariable("CTDAO_CONNSTR")
            ?? "Server=127.0.0.1;DataBase=test;Uid=ctdao;Pwd=ctdao;charset=utf8";

        public static CTDao Dao
        {
            get
            {
                CTDao.CONNSTR = ConnStr;
                return CTDao.getInstance();
            }
        }

        public static string NewId() => Guid.NewGuid().ToString("N");

        public static string Stamp(DateTime time) => time.ToString("yyyy-MM-dd HH:mm:ss");

        /// <summary>Runs sql with its values bound as ?p0, ?p1, ...</summary>
        public static int Exec(string sql, params object[] values) =>
            Helper.ExecuteNonQuery(ConnStr, CommandType.Text, sql, Params(values));

        public static DataRowCollection Rows(string sql, params object[] values) =>
            Helper.ExecuteDataSet(ConnStr, CommandType.Text, sql, Params(values)).Tables[0].Rows;

        public static string[] Column(DataSet ds, string column) =>
            ds.Tables[0].Rows.Cast<DataRow>().Select(row => row[column].ToString()).ToArray();

        static MySqlParameter[] Params(object[] values) =>
            values.Select((value, n) => new MySqlParameter("?p" + n, value)).ToArray();
    }
}
