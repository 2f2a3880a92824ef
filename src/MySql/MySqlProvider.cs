using System;
using System.Data;
using MySql.Data.MySqlClient;

namespace MySqlProvider.MySql
{
    /// <summary>
    /// Static helpers around MySql.Data; on failure each returns -1 or null instead of throwing.
    /// </summary>
    public class MySqlProvider
    {
        /// <summary>
        /// 数据库连接
        /// </summary>
        public static string CONN_STR = "Server=127.0.0.1;DataBase=ctcore;Uid=root;Pwd=YOUR_PASSWORD;charset=utf8";

        /// <summary>
        /// Prepare a command for execution
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="trans"></param>
        /// <param name="cmd"></param>
        /// <param name="cmdType"></param>
        /// <param name="cmdText"></param>
        /// <param name="cmdParms"></param>
        private static void PrepareCommand(MySqlConnection conn, MySqlTransaction trans, MySqlCommand cmd, CommandType cmdType, string cmdText, MySqlParameter[] cmdParms)
        {
            // Opens only a closed connection, so a caller's already open connection is reused
            // as is.
            if (conn.State != ConnectionState.Open) conn.Open();
            cmd.Connection = conn;
            cmd.CommandText = cmdText;
            // Attaches the transaction only when one is given; otherwise the command runs
            // outside any transaction.
            if (trans != null) cmd.Transaction = trans;
            cmd.CommandType = cmdType;
            if (cmdParms != null)
            {
                // Each parameter joins this command's collection; it is cleared after
                // execution so the same objects can be passed again.
                foreach (MySqlParameter parm in cmdParms)
                    cmd.Parameters.Add(parm);
            }
        }

        /// <summary>
        /// Execute a MySqlCommand (that returns no resultset) against the database specified in the connection string 
        /// using the provided parameters.
        /// </summary>
        /// <param name="connectionString">数据库连接字符串</param>
        /// <param name="cmdType">命令类型（存储过程、T-SQL语句）</param>
        /// <param name="cmdText">执行语句</param>
        /// <param name="cmdParms">MySqlParameter数组</param>
        /// <returns>执行结果</returns>
        public static int ExecuteNonQuery(string connectionString, CommandType cmdType, string cmdText, params MySqlParameter[] cmdParms)
        {
            try
            {
                MySqlCommand cmd = new MySqlCommand();

                using (MySqlConnection conn = new MySqlConnection(connectionString))
                {
                    PrepareCommand(conn, null, cmd, cmdType, cmdText, cmdParms);
                    int val = cmd.ExecuteNonQuery();
                    // Clears before returning so the caller's MySqlParameter objects can be added
                    // to another command.
                    cmd.Parameters.Clear();
                    return val;
                }
            }
            catch
            {
                // -1 marks failure, distinct from 0 affected rows; the caller gets no exception
                // details.
                return -1;
            }
        }

        /// <summary>
        /// Execute a MySqlCommand (that returns no resultset) using an existing database connection 
        /// using the provided parameters.
        /// </summary>
        /// <param name="conn">MySqlConnection</param>
        /// <param name="cmdType">命令类型（存储过程、T-SQL语句）</param>
        /// <param name="cmdText">执行语句</param>
        /// <param name="cmdParms">MySqlParameter数组</param>
        /// <returns>执行结果</returns>
        public static int ExecuteNonQuery(MySqlConnection conn, CommandType cmdType, string cmdText, params MySqlParameter[] cmdParms)
        {
            try
            {
                MySqlCommand cmd = new MySqlCommand();

                // The caller owns this connection; it is opened if needed but never closed here.
                PrepareCommand(conn, null, cmd, cmdType, cmdText, cmdParms);
                int val = cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();

                return val;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Execute a MySqlCommand (that returns no resultset) using an existing database transaction 
        /// using the provided parameters.
        /// </summary>
        /// <param name="trans">存在的MySqlTransaction</param>
        /// <param name="cmdType">命令类型（存储过程、T-SQL语句）</param>
        /// <param name="cmdText">执行语句</param>
        /// <param name="cmdParms">MySqlParameter数组</param>
        /// <returns>执行结果</returns>
        public static int ExecuteNonQuery(MySqlTransaction trans, CommandType cmdType, string cmdText, params MySqlParameter[] cmdParms)
        {
            try
            {
                MySqlCommand cmd = new MySqlCommand();

                // Runs on the transaction's own connection; committing or rolling back is left to
                // the caller.
                PrepareCommand(trans.Connection, trans, cmd, cmdType, cmdText, cmdParms);
                int val = cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();

                return val;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Execute a MySqlCommand that returns a resultset against the database specified in the connection string 
        /// using the provided parameters.
        /// </summary>
        /// <param name="connectionString">数据库连接字符串</param>
        /// <param name="cmdType">命令类型（存储过程、T-SQL语句）</param>
        /// <param name="cmdText">执行语句</param>
        /// <param name="cmdParms">MySqlParameter数组</param>
        /// <returns>MySqlDataReader</returns>
        public static MySqlDataReader ExecuteReader(string connectionString, CommandType cmdType, string cmdText, params MySqlParameter[] cmdParms)
        {
            try
            {
                MySqlCommand cmd = new MySqlCommand();
                // No using block: the returned reader owns the connection through CloseConnection,
                // so the caller must close or dispose the reader.
                MySqlConnection conn = new MySqlConnection(connectionString);

                try
                {
                    // we use a try/catch here because if the method throws an exception we want to 
                    // close the connection throw code, because no datareader will exist, hence the 
                    // commandBehaviour.CloseConnection will not work
                    PrepareCommand(conn, null, cmd, cmdType, cmdText, cmdParms);
                    MySqlDataReader rdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                    cmd.Parameters.Clear();
                    return rdr;
                }
                catch
                {
                    // No reader exists on this path, so the connection is closed here or it would
                    // stay open.
                    conn.Close();
                    throw;
                }
            }
            catch
            {
                // A null reader means failure; callers must check for null before reading.
                return null;
            }
        }

        /// <summary>
        /// Execute a MySqlCommand that returns the first column of the first record against the database specified in the connection string 
        /// using the provided parameters.
        /// </summary>
        /// <param name="connectionString">数据库连接字符串</param>
        /// <param name="cmdType">命令类型（存储过程、T-SQL语句）</param>
        /// <param name="cmdText">执行语句</param>
        /// <param name="cmdParms">MySqlParameter数组</param>
        /// <returns>执行结果（类型：Object）</returns>
        public static object ExecuteScalar(string connectionString, CommandType cmdType, string cmdText, params MySqlParameter[] cmdParms)
        {
            try
            {
                MySqlCommand cmd = new MySqlCommand();

                using (MySqlConnection conn = new MySqlConnection(connectionString))
                {
                    PrepareCommand(conn, null, cmd, cmdType, cmdText, cmdParms);
                    // Returns null both when no row comes back and when the call fails; a SQL NULL
                    // value arrives as DBNull.
                    object val = cmd.ExecuteScalar();
                    cmd.Parameters.Clear();
                    return val;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Execute a MySqlCommand that returns the first column of the first record against an existing database connection 
        /// using the provided parameters.
        /// </summary>
        /// <param name="conn">MySqlConnection</param>
        /// <param name="cmdType">命令类型（存储过程、T-SQL语句）</param>
        /// <param name="cmdText">执行语句</param>
        /// <param name="cmdParms">MySqlParameter数组</param>
        /// <returns>执行结果（类型：Object）</returns>
        public static object ExecuteScalar(MySqlConnection conn, CommandType cmdType, string cmdText, params MySqlParameter[] cmdParms)
        {
            try
            {
                MySqlCommand cmd = new MySqlCommand();

                PrepareCommand(conn, null, cmd, cmdType, cmdText, cmdParms);
                // The connection stays open afterwards, as it belongs to the caller.
                object val = cmd.ExecuteScalar();
                cmd.Parameters.Clear();
                return val;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Execute a MySqlCommand that returns a DataSet against the database specified in the connection string 
        /// using the provided parameters.
        /// </summary>
        /// <param name="connectionString">数据库连接字符串</param>
        /// <param name="cmdType">命令类型（存储过程、T-SQL语句）</param>
        /// <param name="cmdText">执行语句</param>
        /// <param name="cmdParms">MySqlParameter数组</param>
        /// <returns>执行结果（类型：DataSet）</returns>
        public static DataSet ExecuteDataSet(string connectionString, CommandType cmdType, string cmdText, params MySqlParameter[] cmdParms)
        {
            try
            {
                MySqlCommand cmd = new MySqlCommand();

                using (MySqlConnection conn = new MySqlConnection(connectionString))
                {
                    PrepareCommand(conn, null, cmd, cmdType, cmdText, cmdParms);
                    // Fill reads all result sets into the DataSet, so the data is still usable
                    // after the connection closes.
                    MySqlDataAdapter adp = new MySqlDataAdapter(cmd);
                    DataSet ds = new DataSet();
                    adp.Fill(ds);
                    // Closing here is redundant with the using block but harmless; the DataSet
                    // holds no link to the connection.
                    conn.Close();
                    cmd.Parameters.Clear();
                    return ds;
                }
            }
            catch
            {
                // null means failure; an empty result still gives a DataSet with empty tables.
                return null;
            }
        }
    }
}
