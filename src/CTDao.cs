/*
 * Reads and writes a MySQL database for three areas: log records in ct_c_loginfo (plus one read
 * and one delete on ct_l_loginfo), media resources in epg_r_resource with their favorites, and
 * messages and class lookups. Every method builds a parameterized SQL statement and hands it, with
 * the static CONNSTR, to MySqlProvider.ExecuteNonQuery or ExecuteDataSet. Log rows move through
 * LOGSTATE values: '0' when not yet in a file, '1' once assigned a FILENAME and FILEMD5, and '2'
 * once that file is marked as sent. Only state-2 rows are removed by deleteExecuteCompleteByState,
 * so the state updates imply the order SelectLogNoFile, UpdateLogFiled, UpdateLogUp, then cleanup.
 * Some methods catch errors and return null or write to the Windows Event Log, while others let
 * exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using MySql.Data.MySqlClient;
using MySqlProvider.MySql;

/// <summary>
/// 数据库操作类
/// </summary>

namespace MySqlProvider
{
    public class CTDao
    {
        /**
         * 正式交付数据库连接字符串
         */
        public static string CONNSTR = "Server=127.0.0.1;DataBase=test;Uid=root;Pwd=<password>;charset=utf8";
        /// <summary>
        /// Shared instance returned by getInstance; it is created when the class is first
        /// initialized.
        /// </summary>
        private static CTDao dbProcesser = new CTDao();

        /// <summary>
        /// Private so that code outside the class can only obtain the shared instance through
        /// getInstance.
        /// </summary>
        private CTDao()
        {
        }
        /// <summary>
        /// 返回CTDao实例
        /// </summary>
        /// <returns></returns>
        public static CTDao getInstance()
        {
            // Creates a new instance only if the shared field is null; otherwise every call
            // returns the same object.
            if (dbProcesser == null)
            {
                dbProcesser = new CTDao();
            }
            return dbProcesser;
        }
        /// <summary>
        /// Returns false for a null argument without touching the database, and true only when the
        /// insert reports a positive count.
        /// </summary>
        public bool saveUpdateLog(CTLogInfo logInfo)
        {
            if (logInfo == null)
                return false;

            // Fills only five columns, including createtime taken from the caller's object, so
            // saveLog differs in that it stamps the time itself.
            string mySql = " insert into ct_c_loginfo (recordid, equipid, createtime, logtype, logmsg) " +
                " values (?recordid, ?equipid, ?createtime, ?logtype, ?logmsg) ";
            MySqlParameter[] mps = {   
					new MySqlParameter("?recordid", MySqlDbType.VarChar,100),
					new MySqlParameter("?equipid", MySqlDbType.VarChar,100),
					new MySqlParameter("?createtime", MySqlDbType.DateTime),
					new MySqlParameter("?logtype", MySqlDbType.VarChar,10),
					new MySqlParameter("?logmsg", MySqlDbType.VarChar,1024)};
            mps[0].Value = logInfo.RecordID;
            mps[1].Value = logInfo.EquipID;
            mps[2].Value = logInfo.CreateTime;
            mps[3].Value = logInfo.LogType;
            mps[4].Value = logInfo.LogMsg;
            // The returned int is treated as a row count: any value above zero counts as success.
            int i = MySqlProvider.MySql.MySqlProvider.ExecuteNonQuery(CONNSTR, CommandType.Text, mySql, mps);

            if (i > 0)
                return true;
            return false;
        }
        /// <summary>
        /// 保存日志信息
        /// </summary>
        /// <param name="li"></param>
        public int saveLog(ISLogInfo li)
        {

            // Returns 0 for a null argument; otherwise it returns the provider's result unchanged,
            // so callers get a count rather than a bool.
            if (li == null)
                return 0;

            string mySql = " insert into ct_c_loginfo (recordid, equipid, appid, createtime, loglv, logtype, logmsg, logall, operateuserid, operatetime,CREATEMAN) " +
                " values (?recordid, ?equipid, ?appid, ?createtime, ?loglv, ?logtype, ?logmsg, ?logall, ?operateuserid, ?operatetime, ?CREATEMAN) ";
            MySqlParameter[] mps = {   
					new MySqlParameter("?recordid", MySqlDbType.VarChar,100),
					new MySqlParameter("?equipid", MySqlDbType.VarChar,100),
					new MySqlParameter("?appid", MySqlDbType.VarChar,100),
					new MySqlParameter("?createtime", MySqlDbType.DateTime),
					new MySqlParameter("?loglv", MySqlDbType.VarChar,100),
					new MySqlParameter("?logtype", MySqlDbType.VarChar,100),
					new MySqlParameter("?logmsg", MySqlDbType.VarChar,1024),
					new MySqlParameter("?logall", MySqlDbType.VarChar,4096),
					new MySqlParameter("?operateuserid", MySqlDbType.VarChar,100),
					new MySqlParameter("?operatetime", MySqlDbType.DateTime),
                    new MySqlParameter("?CREATEMAN",MySqlDbType.VarChar,50),
            };
            mps[0].Value = li.RecordId;
            mps[1].Value = li.EquipId;
            mps[2].Value = li.AppId;
            // createtime is always the current local clock at save time, formatted as "yyyy-MM-dd
            // HH:mm:ss" text and bound to a DateTime parameter; any time carried by li is ignored
            // for this column.
            mps[3].Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            mps[4].Value = li.LogLv;
            mps[5].Value = li.LogType;
            mps[6].Value = li.LogMsg;
            mps[7].Value = li.LogAll;
            mps[8].Value = li.OperateUserID;
            // operatetime, unlike createtime, comes from the caller's object as given.
            mps[9].Value = li.OperateTime;
            mps[10].Value = li.CREATEMAN;
            return MySqlProvider.MySql.MySqlProvider.ExecuteNonQuery(CONNSTR, CommandType.Text, mySql, mps);

        }

        //查询所有未处理日志
        public DataSet SelectLogAll()
        {
            // Selects every column of rows still in state '0'. Any exception is swallowed and null
            // is returned, so callers must test for null before reading tables.
            String mySql = " select * from ct_c_loginfo where LOGSTATE = '0' ";
            DataSet ds;
            try
            {
                ds = MySqlProvider.MySql.MySqlProvider.ExecuteDataSet(CONNSTR, CommandType.Text, mySql, null);
            }
            catch
            {
                return null;
            }

            return ds;
        }
        //更改删除时限日志
        public int UpdateLogbyDate(string dt)
        {
            // Sets state '1' on every row created before dt, whatever its current state. dt is
            // bound as a string, so it is compared against createtime using MySQL's
            // string-to-datetime conversion.
            string sql = " update ct_c_loginfo set LOGSTATE = '1' where createtime < ?dt";
            MySqlParameter[] mps = {   
					new MySqlParameter("?dt", MySqlDbType.VarChar)
					};
            mps[0].Value = dt;
            return MySqlProvider.MySql.MySqlProvider.ExecuteNonQuery(CONNSTR, CommandType.Text, sql, mps);
        }

        /// <summary>
        /// Returns one row per distinct equipid. There is no try/catch here, so database errors
        /// propagate to the caller.
        /// </summary>
        public DataSet getEquipList()
        {

            string mySql = "select distinct equipid from ct_c_loginfo";
            return MySqlProvider.MySql.MySqlProvider.ExecuteDataSet(CONNSTR, CommandType.Text, mySql, null);
        }

        public DataSet getLogMessageByEquipId(String equipId)
        {
            // Reads from ct_l_loginfo, not ct_c_loginfo, and returns only the LogMsg column.
            String sql = "select LogMsg from ct_l_loginfo where equipid = ?equipid";
            MySqlParameter[] mps = {   
					new MySqlParameter("?equipid", MySqlDbType.VarChar)
					};
            mps[0].Value = equipId;
            DataSet ds;
            try
            {
                ds = MySqlProvider.MySql.MySqlProvider.ExecuteDataSet(CONNSTR, CommandType.Text, sql, mps);
            }
            catch (Exception e)
            {
                // On failure the exception text is written to the Event Log under source
                // "CTLogReporter" and null is returned in place of a DataSet.
                System.Diagnostics.EventLog.WriteEntry("CTLogReporter", "根据设备ID检索所有日志异常:" + e.ToString(), System.Diagnostics.EventLogEntryType.Error);
                return null;
            }
            return ds;
        }
        //删除已经回传日志
        public void deleteExecuteComplete(string equipId, string executeTime)
        {
            try
            {
                // Removes ct_l_loginfo rows for one equipment id that were created before
                // executeTime; the time string is bound to a DateTime parameter.
                string mySql = " delete from ct_l_loginfo where equipId = ?equipId and createtime < ?createtime ";
                MySqlParameter[] mps = {   
					new MySqlParameter("?equipId", MySqlDbType.VarChar,100),
                    new MySqlParameter("?createtime", MySqlDbType.DateTime)
					};
                mps[0].Value = equipId;
                mps[1].Value = executeTime;
                MySqlProvider.MySql.MySqlProvider.ExecuteNonQuery(CONNSTR, CommandType.Text, mySql, mps);
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed; the method returns void, so callers cannot tell
                // whether any rows were deleted.
                System.Diagnostics.EventLog.WriteEntry("CTLogReporter", "清理已传日志失败:" + e.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// 删除已回传上传的日志
        /// </summary>
        /// <param name="createTime"></param>
        public void deleteExecuteCompleteByState(String createTime)
        {
            try
            {
                // Only rows already in state 2 and older than createTime are removed, so logs that
                // were never marked as sent survive cleanup.
                string mySql = " delete from ct_c_loginfo where LOGSTATE = 2 and createtime < ?createtime ";
                MySqlParameter[] mps = {   
                    new MySqlParameter("?createtime", MySqlDbType.DateTime)
					};
                mps[0].Value = createTime;
                MySqlProvider.MySql.MySqlProvider.ExecuteNonQuery(CONNSTR, CommandType.Text, mySql, mps);
            }
            catch (Exception e)
            {
                System.Diagnostics.EventLog.WriteEntry("CTLogReporter", "清理已传日志失败:" + e.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        //检索已生成文件的日志文件名及MD5
        public DataSet GetFileName()
        {
            // Groups state-1 rows by FILENAME to yield one row per generated file. UpdateLogFiled
            // and UpdateFileMd5 each write the same FILEMD5 to all rows of a file, so the value
            // picked for each group matches across its rows.
            String sql = "select FILENAME,FILEMD5 from ct_c_loginfo where LOGSTATE = 1 group by FILENAME";
            DataSet ds;
            try
            {
                ds = MySqlProvider.MySql.MySqlProvider.ExecuteDataSet(CONNSTR, CommandType.Text, sql, null);
            }
            catch (Exception e)
            {
                // Logs the exception to the Event Log and returns null in place of a DataSet.
                System.Diagnostics.EventLog.WriteEntry("CTLogReporter", "根据设备ID检索所有日志异常:" + e.ToString(), System.Diagnostics.EventLogEntryType.Error);
                return null;
            }
            return ds;
        }

        /// <summary>
        /// 根据日志文件名检索日志信息
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public DataSet GetLogByFileName(String filename)
        {
            // Matches on FILENAME alone, so rows of every LOGSTATE that share the name are
            // returned.
            String sql = "select LogMsg from ct_c_loginfo where FILENAME = ?filename";
            MySqlParameter[] mps = {   
					new MySqlParameter("?filename", MySqlDbType.VarChar)
					};
            mps[0].Value = filename;
            DataSet ds;
            try
            {
                ds = MySqlProvider.MySql.MySqlProvider.ExecuteDataSet(CONNSTR, CommandType.Text, sql, mps);
            }
            catch (Exception e)
            {
                System.Diagnostics.EventLog.WriteEntry("CTLogReporter", "根据设备ID检索所有日志异常:" + e.ToString(), System.Diagnostics.EventLogEntryType.Error);
                return null;
            }
            return ds;
        }

        //查询所有未生成文件的日志
        public DataSet SelectLogNoFile()
        {
            // Runs the same state-'0' query as SelectLogAll and follows the same rule of returning
            // null on any exception.
            String mySql = " select * from ct_c_loginfo where LOGSTATE = '0' ";
            DataSet ds;
            try
            {
                ds = MySqlProvider.MySql.MySqlProvider.ExecuteDataSet(CONNSTR, CommandType.Text, mySql, null);
            }
            catch
            {
                return null;
            }

            return ds;
        }
        /// <summary>
        /// 修改日志状态，填写文件名和Md5
        /// </summary>
        /// <returns></returns>
        public int UpdateLogFiled(string recordids, string filename, string filemd5)
        {
            // Parses a comma-separated id list. Each part is trimmed of whitespace and then of
            // surrounding single or double quotes, and empty parts are dropped. For example, "'a',
            // \"b\",,c" splits into "'a'", " \"b\"", "" and "c", and yields a, b and c.
            List<string> idList = new List<string>();
            if (recordids != null)
            {
                foreach (string part in recordids.Split(','))
                {
                    string id = part.Trim().Trim('\'', '"');
                    if (id.Length > 0)
                        idList.Add(id);
                }
            }
            // With no usable ids the method returns 0 without querying, which also avoids
            // producing an empty IN () list.
            if (idList.Count == 0)
                return 0;

            // Builds one placeholder per id from its index, so three ids give ?rid0, ?rid1 and
            // ?rid2.
            string[] idNames = idList.Select((id, n) => "?rid" + n).ToArray();
            // Only the generated placeholder names are concatenated into the SQL; the id values
            // themselves are bound as parameters below.
            string sql = " update ct_c_loginfo set LOGSTATE = '1',FILENAME=?filename,FILEMD5=?filemd5 where RECORDID in (" + string.Join(",", idNames) + ")";
            List<MySqlParameter> mps = new List<MySqlParameter> {   
					new MySqlParameter("?filename", MySqlDbType.VarChar),
					new MySqlParameter("?filemd5", MySqlDbType.VarChar)
					};
            // Indexes 0 and 1 are the filename and md5 parameters; they must be set before the id
            // parameters are appended after them.
            mps[0].Value = filename;
            mps[1].Value = filemd5;
            // Pairs each placeholder with the id at the same position, so idNames[n] and idList[n]
            // stay aligned.
            for (int n = 0; n < idList.Count; n++)
            {
                MySqlParameter idParam = new MySqlParameter(idNames[n], MySqlDbType.VarChar);
                idParam.Value = idList[n];
                mps.Add(idParam);
            }
            return MySqlProvider.MySql.MySqlProvider.ExecuteNonQuery(CONNSTR, CommandType.Text, sql, mps.ToArray());
        }
        //更改FileMD5值
        public int UpdateFileMd5(string filename, string filemd5)
        {
            // Overwrites FILEMD5 on every row that carries this filename, in any state, keeping
            // the hash uniform across the file's rows.
            string sql = " update ct_c_loginfo set FILEMD5=?filemd5 where FILENAME =?filename";
            MySqlParameter[] mps = {   
					new MySqlParameter("?filemd5", MySqlDbType.VarChar),
					new MySqlParameter("?filename", MySqlDbType.VarChar)
					};
            mps[0].Value = filemd5;
            mps[1].Value = filename;
            return MySqlProvider.MySql.MySqlProvider.ExecuteNonQuery(CONNSTR, CommandType.Text, sql, mps);
        }

        //更改已经回传LOG
        public int UpdateLogUp(string filename)
        {
            // Moves every row of the named file to state '2', which makes those rows eligible for
            // deleteExecuteCompleteByState.
            string sql = " update ct_c_loginfo set LOGSTATE = '2' where FILENAME=?filename";
            MySqlParameter[] mps = {   
					new MySqlParameter("?filename", MySqlDbType.VarChar)
					};
            mps[0].Value = filename;
            return MySqlProvider.MySql.MySqlProvider.ExecuteNonQuery(CONNSTR, CommandType.Text, sql, mps);
        }

        /// <summary>
        /// 查询超时资源
        /// </summary>
        /// <param name="overDueTime"></param>
        /// <returns></returns>
        public DataSet queryOverDueResource(DateTime overDueTime)
        {
            // Returns null without querying unless the cutoff lies strictly in the past.
            if (overDueTime >= System.DateTime.Now)
                return null;

            // Selects resources created before the cutoff that have no entry in epg_f_favorite.
            // FILEPATH and IMGPATH are aliased to fileurl and imgurl, so callers must read the
            // aliased column names.
            string sql = "select resourceid,FILEPATH as fileurl,IMGPATH as imgurl from epg_r_resource where createtime < ?overDueTime and resourceid not in(select resourceid from epg_f_favorite)";

            MySqlParameter[] mps = {   
					new MySqlParameter("?overDueTime", MySqlDbType.DateTime)
					};
            mps[0].Value = overDueTime;

            return MySqlProvider.MySql.MySqlProvider.ExecuteDataSet(CONNSTR, CommandType.Text, sql, mps);
        }

        /// <summary>
        /// 删除资源
        /// </summary>
        /// <param name="resourceid"></param>
        public void deleteResource(string resourceid)
        {
            // A null or empty id is a silent no-op. This deletes only the resource row and leaves
            // favorites untouched, unlike deleteResourceForce.
            if (String.IsNullOrEmpty(resourceid))
                return;

            string sql = "delete from epg_r_resource where resourceid = ?rid";
            MySqlParameter[] mps = {   
					new MySqlParameter("?rid", MySqlDbType.String)
					};
            mps[0].Value = resourceid;
            MySqlProvider.MySql.MySqlProvider.ExecuteNonQuery(CONNSTR, CommandType.Text, sql, mps);
        }

        /// <summary>
        ///添加资源
        /// </summary>
        /// <param name="cri"></param>
        /// <returns></returns>
        public bool addResource(CTResInfo cri)
        {

            // Returns false for a null object, an empty resourceid, or an id that already exists;
            // in those cases no insert is attempted.
            if (cri == null)
                return false;

            string resourceid = cri.resourceid;

            if (String.IsNullOrEmpty(resourceid))
                return false;

            // The existence check is a separate query run before the insert.
            if (checkResourceExist(resourceid))
                return false;

            string sql = " insert into epg_r_resource (RECORDID,RESOURCEID,RESOURCENAME,RESOURCETYPE,CLASSID,TITLE,RESABSTRACT,FILEURL,IMGURL,NODE,SPEAKER,LENGTH,SPEAKDATE,AUTHOR,PUBLISHDATE,VERSION,TERMINTYPE,UPDATETYPE,CREATEMAN,CREATETIME,UPDATEMAN,UPDATETIME,EXTSTR1,EXTSTR2,EXTSTR3,EXTSTR4,EXTDATE1,EXTDATE2,EXTINT1,EXTINT2,FILEPATH,IMGPATH) " +
                " values (?recordid, ?resourceid, ?resourcename, ?resourcetype, ?classid, ?title, ?resabstract, ?fileurl, ?imgurl, ?node, ?speaker, ?length, ?speakdate, ?author, ?publishdate, ?version, ?terminatype, ?updatetype, ?createman, ?createtime, ?updateman, ?updatetime, ?extstr1, ?extstr2, ?extstr3, ?extstr4, ?extdate1, ?extdate2, ?extint1, ?extint2, ?filepath, ?imgpath) ";

            // The order of this array fixes the meaning of the index assignments below (0 to 31).
            // Adding a column means updating the SQL column list, the placeholder list, this array
            // and the indexes together.
            MySqlParameter[] mps = {   
					new MySqlParameter("?recordid",MySqlDbType.VarChar, 100 ),
                    new MySqlParameter("?resourceid", MySqlDbType.VarChar,100),
                    new MySqlParameter("?resourcename", MySqlDbType.VarChar,500),
                    new MySqlParameter("?resourcetype", MySqlDbType.VarChar,50),
                    new MySqlParameter("?classid", MySqlDbType.VarChar,100),

                    new MySqlParameter("?title", MySqlDbType.VarChar,500),
                    new MySqlParameter("?resabstract", MySqlDbType.VarChar,4000),
                    new MySqlParameter("?fileurl", MySqlDbType.VarChar,500),
                    new MySqlParameter("?imgurl", MySqlDbType.VarChar,100),//100位长度
                    new MySqlParameter("?node", MySqlDbType.VarChar,500),
                    new MySqlParameter("?speaker", MySqlDbType.VarChar,100),
                    new MySqlParameter("?length", MySqlDbType.VarChar,100),
                    new MySqlParameter("?speakdate", MySqlDbType.DateTime),
                    new MySqlParameter("?author", MySqlDbType.VarChar,100),
                    new MySqlParameter("?publishdate", MySqlDbType.DateTime),

                    new MySqlParameter("?version", MySqlDbType.VarChar,50),
                    new MySqlParameter("?terminatype", MySqlDbType.VarChar,500),
                    new MySqlParameter("?updatetype", MySqlDbType.VarChar,50),
                    new MySqlParameter("?createman", MySqlDbType.VarChar,100),
                    new MySqlParameter("?createtime", MySqlDbType.DateTime),
                    
                    new MySqlParameter("?updateman", MySqlDbType.VarChar,100),
                    new MySqlParameter("?updatetime", MySqlDbType.DateTime),
                    new MySqlParameter("?extstr1", MySqlDbType.VarChar,500),
                    new MySqlParameter("?extstr2", MySqlDbType.VarChar,500),
                    new MySqlParameter("?extstr3", MySqlDbType.VarChar,500),

                    new MySqlParameter("?extstr4", MySqlDbType.VarChar,500),
					new MySqlParameter("?extdate1", MySqlDbType.DateTime ),
					new MySqlParameter("?extdate2", MySqlDbType.DateTime ),
					new MySqlParameter("?extint1", MySqlDbType.Int16),
					new MySqlParameter("?extint2", MySqlDbType.Int16),

                    new MySqlParameter("?filepath", MySqlDbType.VarChar,500),
                    new MySqlParameter("?imgpath", MySqlDbType.VarChar,500)
					};
            mps[0].Value = cri.recordid;
            mps[1].Value = cri.resourceid;
            mps[2].Value = cri.resourcename;
            mps[3].Value = cri.resourcetype;
            mps[4].Value = cri.classid;

            mps[5].Value = cri.title;
            mps[6].Value = cri.resabstract;
            mps[7].Value = cri.fileurl;
            mps[8].Value = cri.imgurl;
            mps[9].Value = cri.node;
            mps[10].Value = cri.speaker;
            // length is sent in its string form to match the VarChar parameter.
            mps[11].Value = cri.length.ToString();
            mps[12].Value = cri.speakdate;
            mps[13].Value = cri.author;
            mps[14].Value = cri.publishdate;

            mps[15].Value = cri.version;
            mps[16].Value = cri.terminatype;
            mps[17].Value = cri.updatetype;
            mps[18].Value = cri.createman;
            mps[19].Value = cri.createtime;

            mps[20].Value = cri.updateman;
            mps[21].Value = cri.updatetime;
            mps[22].Value = cri.extstr1;
            mps[23].Value = cri.extstr2;
            mps[24].Value = cri.extstr3;

            mps[25].Value = cri.extstr4;
            mps[26].Value = cri.extdate1;
            mps[27].Value = cri.extdate2;
            // The two extint values are bound as 16-bit integer parameters.
            mps[28].Value = cri.extint1;
            mps[29].Value = cri.extint2;

            mps[30].Value = cri.filepath;
            mps[31].Value = cri.imgpath;

            // Success is reported only when the insert returns a positive count.
            int i = MySqlProvider.MySql.MySqlProvider.ExecuteNonQuery(CONNSTR, CommandType.Text, sql, mps);

            if (i > 0)
                return true;
            return false;
        }

        /// <summary>
        /// 根据节点获取栏目编码
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public string GetClassIdByNode(string node)
        {
            // Returns an empty string for a null node. Otherwise the node is normalized to the
            // classpath form before lookup.
            if (node == null)
                return string.Empty;

            // Backslashes become slashes, a leading slash is added, and a single trailing slash is
            // removed. For example, "news\\sports\\" becomes "/news/sports". An empty string
            // becomes "/" and then "" again, and "a//" ends as "/a/" because only one slash is
            // stripped.
            node = node.Replace('\\', '/');
            if (!node.StartsWith("/"))
            {
                node = "/" + node;
            }
            if (node.EndsWith("/"))
            {
                node = node.Substring(0, node.Length - 1);
            }

            string sql = "select classid from epg_c_class where classpath = ?node";
            MySqlParameter[] mps = {   
					new MySqlParameter("?node", MySqlDbType.String)
					};
            mps[0].Value = node;
            DataSet ds = MySqlProvider.MySql.MySqlProvider.ExecuteDataSet(CONNSTR, CommandType.Text, sql, mps);

            // No match gives an empty string; if several classes share the path, the classid of
            // the first returned row is used.
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return string.Empty;

            return ds.Tables[0].Rows[0]["classid"].ToString();

        }
        /// <summary>
        ///添加消息
        /// </summary>
        /// <param name="cri"></param>
        /// <returns></returns>
        public bool addMessage(CTMessageInfo cri)
        {
            // Returns false for a null object or an empty messageid. Unlike addResource, it does
            // not check for duplicates; checkMessageExist is a separate method.
            if (cri == null)
                return false;

            string messageid = cri.messageid;

            if (String.IsNullOrEmpty(messageid))
                return false;

            string sql = " insert into epg_m_message (recordid,messageid,messagetype,starttime,endtime,messagetitle,messagecontent,messagestatus,EXTSTR1,EXTSTR2,EXTSTR3,EXTSTR4,EXTDATE1,EXTDATE2,EXTINT1,EXTINT2) " +
                " values (?recordid,?messageid,?messagetype,?starttime,?endtime,?messagetitle,?messagecontent,?messagestatus,?EXTSTR1,?EXTSTR2,?EXTSTR3,?EXTSTR4,?EXTDATE1,?EXTDATE2,?EXTINT1,?EXTINT2) ";

            // starttime and endtime are bound as VarChar, not DateTime, so their values are sent
            // as given.
            MySqlParameter[] mps = {   
					new MySqlParameter("?recordid",MySqlDbType.VarChar, 100 ),
                    new MySqlParameter("?messageid",MySqlDbType.VarChar, 100 ),
                    new MySqlParameter("?messagetype", MySqlDbType.VarChar,500),
                    new MySqlParameter("?starttime", MySqlDbType.VarChar,50),
                    new MySqlParameter("?endtime", MySqlDbType.VarChar,100),
                    new MySqlParameter("?messagetitle", MySqlDbType.VarChar,500),
                    new MySqlParameter("?messagecontent", MySqlDbType.VarChar,4000),
                    new MySqlParameter("?messagestatus", MySqlDbType.VarChar,500),
                    new MySqlParameter("?EXTSTR1", MySqlDbType.VarChar,500),
                    new MySqlParameter("?EXTSTR2", MySqlDbType.VarChar,500),
                    new MySqlParameter("?EXTSTR3", MySqlDbType.VarChar,500),
                    new MySqlParameter("?EXTSTR4", MySqlDbType.VarChar,500),
					new MySqlParameter("?EXTDATE1", MySqlDbType.DateTime ),
					new MySqlParameter("?EXTDATE2", MySqlDbType.DateTime ),
					new MySqlParameter("?EXTINT1", MySqlDbType.Int16),
					new MySqlParameter("?EXTINT2", MySqlDbType.Int16)
					};
            mps[0].Value = cri.recordid;
            mps[1].Value = cri.messageid;
            mps[2].Value = cri.messagetype;
            mps[3].Value = cri.starttime;
            mps[4].Value = cri.endtime;
            mps[5].Value = cri.messagetitle;
            mps[6].Value = cri.messagecontent;
            mps[7].Value = cri.messagestatus;
            mps[8].Value = cri.extstr1;
            mps[9].Value = cri.extstr2;
            mps[10].Value = cri.extstr3;
            mps[11].Value = cri.extstr4;
            mps[12].Value = cri.extdate1;
            mps[13].Value = cri.extdate2;
            mps[14].Value = cri.extint1;
            mps[15].Value = cri.extint2;
            // As in addResource, any positive count from the insert means success.
            int i = MySqlProvider.MySql.MySqlProvider.ExecuteNonQuery(CONNSTR, CommandType.Text, sql, mps);

            if (i > 0)
                return true;
            return false;
        }

        /// <summary>
        /// 根据resourceid获取资源信息
        /// </summary>
        /// <param name="resourceid"></param>
        /// <returns></returns>
        public DataSet getResourceBasicInfo(String resourceid)
        {
            // Returns null for an empty id; otherwise it returns the six listed columns for
            // matching rows, possibly as an empty table.
            if (string.IsNullOrEmpty(resourceid))
                return null;

            string sql = "select RESOURCEID,RESOURCENAME,RESOURCETYPE,TITLE,FILEPATH,IMGPATH from epg_r_resource where resourceid = ?resourceid";
            MySqlParameter[] mps = {   
					new MySqlParameter("?resourceid", MySqlDbType.String)
					};
            mps[0].Value = resourceid;

            return MySqlProvider.MySql.MySqlProvider.ExecuteDataSet(CONNSTR, CommandType.Text, sql, mps);
        }

        /// <summary>
        /// 强制删除数据库中的记录
        /// </summary>
        /// <param name="resourceId"></param>
        /// <returns></returns>
        public bool deleteResourceForce(String resourceId)
        {
            // Returns true for a null or empty id, and true after the deletes regardless of how
            // many rows they removed.
            if (string.IsNullOrEmpty(resourceId))
                return true;

            // The resource row is deleted first. No transaction spans this and the favorites
            // delete, so if the second call throws, the first has already run.
            string sql = "delete from epg_r_resource where resourceid= ?resourceid";
            MySqlParameter[] mps = {   
					new MySqlParameter("?resourceid", MySqlDbType.VarChar,100)
					};
            mps[0].Value = resourceId;
            MySqlProvider.MySql.MySqlProvider.ExecuteNonQuery(CONNSTR, CommandType.Text, sql, mps);

            // Removes every favorite that references the resource, so queryOverDueResource no
            // longer treats it as protected.
            sql = "delete from epg_f_favorite where resourceid= ?resourceid";
            MySqlParameter[] mps1 = {   
					new MySqlParameter("?resourceid", MySqlDbType.VarChar,100)
					};
            mps1[0].Value = resourceId;
            MySqlProvider.MySql.MySqlProvider.ExecuteNonQuery(CONNSTR, CommandType.Text, sql, mps1);

            return true;
        }

        /// <summary>
        /// 检查消息是否已经存在
        /// </summary>
        /// <param name="messageid"></param>
        /// <returns></returns>
        public bool checkMessageExist(string messageid)
        {
            // Returns false for an empty id, for a missing or empty result, or for a first cell
            // that does not parse as an int; it returns true when the count is 1 or more.
            if (string.IsNullOrEmpty(messageid))
                return false;

            string sql = "select count(1) from epg_m_message where messageid=?messageid";
            MySqlParameter[] mps = {   
					new MySqlParameter("?messageid", MySqlDbType.String)
					};
            mps[0].Value = messageid;

            DataSet ds = MySqlProvider.MySql.MySqlProvider.ExecuteDataSet(CONNSTR, CommandType.Text, sql, mps);

            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return false;

            int count = 0;

            try
            {
                // Reads the first cell of the first row as text and parses it, since count(1) is
                // returned as a single value.
                count = int.Parse(ds.Tables[0].Rows[0][0].ToString());
            }
            catch
            {
                return false;
            }

            if (count >= 1)
                return true;

            return false;

        }

        /// <summary>
        /// 检查资源是否已经存在
        /// </summary>
        /// <param name="resourceid"></param>
        /// <returns></returns>
        public bool checkResourceExist(string resourceid)
        {
            // Uses the same counting rule as checkMessageExist, applied to epg_r_resource;
            // addResource relies on it to refuse duplicate resourceids.
            if (string.IsNullOrEmpty(resourceid))
                return false;

            string sql = "select count(1) from epg_r_resource where resourceid=?resourceid";
            MySqlParameter[] mps = {   
					new MySqlParameter("?resourceid", MySqlDbType.String)
					};
            mps[0].Value = resourceid;

            DataSet ds = MySqlProvider.MySql.MySqlProvider.ExecuteDataSet(CONNSTR, CommandType.Text, sql, mps);

            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return false;

            int count = 0;

            try
            {
                // A parse failure falls to the catch below and reports the resource as absent.
                count = int.Parse(ds.Tables[0].Rows[0][0].ToString());
            }
            catch
            {
                return false;
            }

            if (count >= 1)
                return true;

            return false;

        }

    }

}
