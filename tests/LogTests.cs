/*
 * Tests run CTDao's log methods against the shared database, and each test makes its own device
 * and record ids with TestDb.NewId so rows left by other tests cannot match its queries. Across
 * the tests a log moves through LOGSTATE values: "0" when saved, "1" after UpdateLogFiled or
 * UpdateLogbyDate, and "2" after UpdateLogUp. Only state "2" rows older than the given time are
 * removed by deleteExecuteCompleteByState. Device messages in ct_l_loginfo are written with raw
 * SQL, then read and purged per device through the DAO.
 */
using System;
using System.Data;
using MySqlProvider.MySql;
using Xunit;

namespace MySqlProvider.Tests
{
    /// <summary>
    /// Jobs 1 to 7: device logs in ct_c_loginfo and ct_l_loginfo.
    /// </summary>
    public class LogTests
    {
        /// <summary>
        /// TestDb.Dao sets CTDao.CONNSTR before calling getInstance, so the DAO uses the test
        /// connection string.
        /// </summary>
        readonly CTDao dao = TestDb.Dao;

        /// <summary>
        /// Saves an update log and asserts the save succeeded, so every caller starts from a row in
        /// state "0".
        /// </summary>
        CTLogInfo SaveWaiting(string equipId)
        {
            CTLogInfo log = CTLogInfo.getLogInfo_CTUpdate(equipId, "2.1");
            Assert.True(dao.saveUpdateLog(log));
            return log;
        }

        /// <summary>
        /// Indexing [0][0] throws if the row is gone, so tests that expect a deletion query with
        /// TestDb.Rows and Assert.Empty instead.
        /// </summary>
        string StateOf(CTLogInfo log) =>
            TestDb.Rows("select LOGSTATE from ct_c_loginfo where recordid = ?p0", log.RecordID)[0][0].ToString();

        [Fact]
        public void SaveUpdateLog_StoresUpdateAndDownloadLogsWaiting()
        {
            string equipId = TestDb.NewId();
            CTLogInfo update = CTLogInfo.getLogInfo_CTUpdate(equipId, "2.1");
            CTLogInfo download = CTLogInfo.getLogInfo_CTDownload(equipId, "R100");

            Assert.True(dao.saveUpdateLog(update));
            Assert.True(dao.saveUpdateLog(download));
            // Saving null is expected to return false rather than throw.
            Assert.False(dao.saveUpdateLog(null));

            // Ordering by logtype puts the update log ("015") before the download log ("016"),
            // matching rows[0] and rows[1] below.
            DataRowCollection rows = TestDb.Rows("select recordid, logtype, logmsg, LOGSTATE from ct_c_loginfo where equipid = ?p0 order by logtype", equipId);
            Assert.Equal(2, rows.Count);
            Assert.Equal(new object[] { update.RecordID, "015", update.LogMsg, "0" }, rows[0].ItemArray);
            Assert.Equal(new object[] { download.RecordID, "016", download.LogMsg, "0" }, rows[1].ItemArray);
            // The download message ends with its type code, a "01" field and the version passed
            // in.
            Assert.EndsWith(" | 016 | 01 | R100", download.LogMsg);
        }

        [Fact]
        public void SaveLog_StampsCreateTimeAndKeepsTheOtherColumns()
        {
            ISLogInfo li = new ISLogInfo
            {
                RecordId = TestDb.NewId(), EquipId = "E1", AppId = "A1", LogLv = "INFO", LogType = "002",
                LogMsg = "播放", LogAll = "all", OperateUserID = "U1", OperateTime = "2026-01-02 03:04:05", CREATEMAN = "admin"
            };
            // One second of slack allows for createtime being stored without fractional seconds.
            DateTime before = DateTime.Now.AddSeconds(-1);

            // saveLog returns a row count: 1 for a log and 0 for null.
            Assert.Equal(1, dao.saveLog(li));
            Assert.Equal(0, dao.saveLog(null));

            DataRow row = TestDb.Rows("select * from ct_c_loginfo where recordid = ?p0", li.RecordId)[0];
            DateTime created = (DateTime)row["createtime"];
            Assert.InRange(created, before, DateTime.Now);
            // OperateTime is given as text but comes back as a DateTime, so the column holds a
            // date, not the string.
            Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), row["operatetime"]);
            // LOGSTATE reads "0" although the object never sets it.
            Assert.Equal(new object[] { "E1", "A1", "INFO", "002", "播放", "all", "U1", "admin", "0" },
                new[] { row["equipid"], row["appid"], row["loglv"], row["logtype"], row["logmsg"], row["logall"], row["operateuserid"], row["CREATEMAN"], row["LOGSTATE"] });
        }

        [Fact]
        public void SelectLogAllAndNoFile_ListOnlyWaitingLogs()
        {
            CTLogInfo waiting = SaveWaiting(TestDb.NewId());
            CTLogInfo filed = SaveWaiting(TestDb.NewId());
            // Filing the second log moves it to state "1", which both list queries are expected to
            // leave out.
            Assert.Equal(1, dao.UpdateLogFiled(filed.RecordID, TestDb.NewId(), "md5"));

            foreach (DataSet ds in new[] { dao.SelectLogAll(), dao.SelectLogNoFile() })
            {
                string[] ids = TestDb.Column(ds, "recordid");
                Assert.Contains(waiting.RecordID, ids);
                Assert.DoesNotContain(filed.RecordID, ids);
            }
        }

        [Fact]
        public void UpdateLogFiled_BundlesQuotedIdsIntoOneFile()
        {
            string equipId = TestDb.NewId();
            CTLogInfo a = SaveWaiting(equipId), b = SaveWaiting(equipId), c = SaveWaiting(equipId);
            string filename = TestDb.NewId() + ".log";

            // The id list mixes single quotes, double quotes, blanks and empty entries; a count of
            // 3 shows each id is stripped and empty pieces are skipped.
            Assert.Equal(3, dao.UpdateLogFiled(" '" + a.RecordID + "', \"" + b.RecordID + "\",," + c.RecordID + ", ", filename, "md5-1"));
            Assert.Equal("1", StateOf(b));

            // DataTable.Select filters GetFileName's rows in memory; the filename is hex digits
            // plus ".log", so quoting it inside the filter needs no escaping.
            Func<DataRow[]> files = () => dao.GetFileName().Tables[0].Select("FILENAME = '" + filename + "'");
            // Three logs share the file, yet Assert.Single expects GetFileName to list it once.
            Assert.Equal("md5-1", Assert.Single(files())["FILEMD5"]);
            // The logs are expected back in the order they were saved.
            Assert.Equal(new[] { a.LogMsg, b.LogMsg, c.LogMsg }, TestDb.Column(dao.GetLogByFileName(filename), "LogMsg"));

            // The count of 3 is one per log row filed under that name.
            Assert.Equal(3, dao.UpdateFileMd5(filename, "md5-2"));
            Assert.Equal("md5-2", Assert.Single(files())["FILEMD5"]);
        }

        [Fact]
        public void UpdateLogFiled_WithoutIdsChangesNothing()
        {
            CTLogInfo log = SaveWaiting(TestDb.NewId());

            // Both null and a list holding only blanks, quotes and commas are expected to change 0
            // rows.
            Assert.Equal(0, dao.UpdateLogFiled(null, "f", "m"));
            Assert.Equal(0, dao.UpdateLogFiled(" , '',\"\" ", "f", "m"));
            Assert.Equal("0", StateOf(log));
        }

        [Fact]
        public void UpdateLogUpAndDeleteByState_PurgeOnlyUploadedLogsOlderThanTheTime()
        {
            CTLogInfo uploaded = SaveWaiting(TestDb.NewId());
            // This log is filed but never uploaded, so it stays in state "1" and must survive the
            // purge.
            CTLogInfo filedOnly = SaveWaiting(TestDb.NewId());
            string filename = TestDb.NewId();
            dao.UpdateLogFiled(uploaded.RecordID, filename, "m");
            dao.UpdateLogFiled(filedOnly.RecordID, TestDb.NewId(), "m");

            Assert.Equal(1, dao.UpdateLogUp(filename));
            Assert.Equal("2", StateOf(uploaded));

            // A cutoff a day ago is earlier than the log's createtime, so nothing is deleted.
            dao.deleteExecuteCompleteByState(TestDb.Stamp(DateTime.Now.AddDays(-1)));
            Assert.Equal("2", StateOf(uploaded));

            // A cutoff one minute ahead covers the uploaded log, which is removed, while the state
            // "1" log stays.
            dao.deleteExecuteCompleteByState(TestDb.Stamp(DateTime.Now.AddMinutes(1)));
            Assert.Empty(TestDb.Rows("select 1 from ct_c_loginfo where recordid = ?p0", uploaded.RecordID));
            Assert.Equal("1", StateOf(filedOnly));
        }

        [Fact]
        public void UpdateLogbyDate_MarksOnlyLogsOlderThanTheTime()
        {
            CTLogInfo log = SaveWaiting(TestDb.NewId());

            dao.UpdateLogbyDate(TestDb.Stamp(DateTime.Now.AddDays(-1)));
            Assert.Equal("0", StateOf(log));

            // The assertion is ">= 1" because waiting logs left in the shared table by other tests
            // also match.
            Assert.True(dao.UpdateLogbyDate(TestDb.Stamp(DateTime.Now.AddMinutes(1))) >= 1);
            Assert.Equal("1", StateOf(log));
        }

        [Fact]
        public void LogsByDevice_ListEquipmentReadAndPurgeTheirMessages()
        {
            string equipId = TestDb.NewId();
            SaveWaiting(equipId);
            // getEquipList is expected to include a device that has logs in ct_c_loginfo.
            Assert.Contains(equipId, TestDb.Column(dao.getEquipList(), "equipid"));

            // ?p0 and ?p1 are reused: two rows for the device, ten days old and current, plus one
            // older row for a device id with "x" appended.
            TestDb.Exec("insert into ct_l_loginfo (equipid, LogMsg, createtime) values (?p0, 'old', ?p1), (?p0, 'new', ?p2), (?p3, 'other', ?p1)",
                equipId, DateTime.Now.AddDays(-10), DateTime.Now, equipId + "x");
            // Messages are expected oldest first.
            Assert.Equal(new[] { "old", "new" }, TestDb.Column(dao.getLogMessageByEquipId(equipId), "LogMsg"));

            // A cutoff five days ago removes only the ten-day-old row, and only for this device.
            dao.deleteExecuteComplete(equipId, TestDb.Stamp(DateTime.Now.AddDays(-5)));
            Assert.Equal(new[] { "new" }, TestDb.Column(dao.getLogMessageByEquipId(equipId), "LogMsg"));
            Assert.Equal(new[] { "other" }, TestDb.Column(dao.getLogMessageByEquipId(equipId + "x"), "LogMsg"));
        }
    }
}
