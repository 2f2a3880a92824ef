/*
 * Holds one log record as eleven string properties, each a plain get/set over its own private
 * field with no validation or conversion. Every value, including the operate time, is stored as
 * text and stays null until assigned.
 */
namespace MySqlProvider {
    public class ISLogInfo {
        private string recordId;
        private string equipId;
        private string equipKey;
        private string appId;
        private string logLv;
        private string logType;
        private string logMsg;
        private string operateTime;
        private string operateUserID;
        private string logAll;
        private string _CREATEMAN;

        public string RecordId {
            get { return recordId; }
            set { recordId = value; }
        }
        public string EquipId {
            get { return equipId; }
            set { equipId = value; }
        }
        public string EquipKey {
            get { return equipKey; }
            set { equipKey = value; }
        }
        public string AppId {
            get { return appId; }
            set { appId = value; }
        }
        public string LogLv {
            get { return logLv; }
            set { logLv = value; }
        }
        public string LogType {
            get { return logType; }
            set { logType = value; }
        }
        public string LogMsg {
            get { return logMsg; }
            set { logMsg = value; }
        }
        /// <summary>
        /// The operate time is kept as a string, so formatting it or parsing it to a date is up to
        /// whoever sets or reads it.
        /// </summary>
        public string OperateTime {
            get { return operateTime; }
            set { operateTime = value; }
        }
        public string OperateUserID {
            get { return operateUserID; }
            set { operateUserID = value; }
        }
        public string LogAll {
            get { return logAll; }
            set { logAll = value; }
        }
        /// <summary>
        /// This property has an upper-case name and a field with a leading underscore, but it
        /// behaves like the others.
        /// </summary>
        public string CREATEMAN {
            get { return _CREATEMAN; }
            set { _CREATEMAN = value; }
        }
    }
}
