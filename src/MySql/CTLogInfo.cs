/*
 * Builds device log entries. Each of the two static factories creates a CTLogInfo with a fresh
 * GUID record ID, the given device ID, the current local time and a fixed type code. It then
 * builds a pipe-separated message from that same time, the code, a fixed sub-code and the caller's
 * value. A private helper maps LOG_TYPE values to codes of the same style, but the factories write
 * their codes as literals and do not call it.
 */
using System;

namespace MySqlProvider.MySql
{
    public class CTLogInfo
    {
        private string recordID;
        private string equipID;
        private DateTime createTime;
        private string logType;
        private string logMsg;

        /// <summary>
        /// 记录编号
        /// </summary>
        public string RecordID
        {
            get { return recordID; }
            set { recordID = value; }
        }
        /// <summary>
        /// 设备编号
        /// </summary>
        public string EquipID
        {
            get { return equipID; }
            set { equipID = value; }
        }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime
        {
            get { return createTime; }
            set { createTime = value; }
        }
        /// <summary>
        /// 日志类型
        /// </summary>
        public string LogType
        {
            get { return logType; }
            set { logType = value; }
        }
        /// <summary>
        /// 日志内容
        /// </summary>
        public string LogMsg
        {
            get { return logMsg; }
            set { logMsg = value; }
        }

        /// <summary>
        /// 获取更新日志信息
        /// </summary>
        public static CTLogInfo getLogInfo_CTUpdate(string equid, string ver)
        {
            CTLogInfo logInfo = new CTLogInfo();
            logInfo.recordID = Guid.NewGuid().ToString();
            logInfo.equipID = equid;
            // CreateTime must be set before LogMsg, because the message reads createTime; if the
            // order is swapped, the message shows DateTime.MinValue.
            logInfo.CreateTime = DateTime.Now;
            logInfo.LogType = "015";
            // HH gives a 24-hour clock, and ver is appended as is, so a ver of "2.1" makes the
            // message end in " | 015 | 11 | 2.1".
            logInfo.LogMsg = logInfo.createTime.ToString("yyyy-MM-dd HH:mm:ss") + " | 015 | 11 | " + ver;            

            return logInfo;
        }

        /// <summary>
        /// 获取资源下载日志信息
        /// </summary>
        public static CTLogInfo getLogInfo_CTDownload(string equid, string resid)
        {
            CTLogInfo logInfo = new CTLogInfo();
            logInfo.recordID = Guid.NewGuid().ToString();
            logInfo.equipID = equid;
            logInfo.CreateTime = DateTime.Now;
            logInfo.LogType = "016";
            // Follows the update factory's pattern with type 016 and sub-code 01, and the resource
            // ID takes the version's place.
            logInfo.LogMsg = logInfo.createTime.ToString("yyyy-MM-dd HH:mm:ss") + " | 016 | 01 | " + resid;

            return logInfo;
        }

        /// <summary>
        /// 取得类型
        /// </summary>
        /// <param name="log_type"></param>
        /// <returns></returns>
        private static string getLOG_TYPE(LOG_TYPE log_type)
        {
            // UPDATE and RES_DOWNLOAD must keep matching the literals in the factories; an enum
            // value not listed here falls to the default and yields "000".
            switch (log_type)
            {
                case LOG_TYPE.LOCAL_PLAY:
                    return "002";
                case LOG_TYPE.SYS_RESOURCE:
                    return "006";
                case LOG_TYPE.SYS_ERROR:
                    return "009";
                case LOG_TYPE.POWER:
                    return "010";
                case LOG_TYPE.DISK_CLEAN:
                    return "014";
                case LOG_TYPE.UPDATE:
                    return "015";
                case LOG_TYPE.RES_DOWNLOAD:
                    return "016";
                default:
                    return "000";
            }
        }
    }
}
