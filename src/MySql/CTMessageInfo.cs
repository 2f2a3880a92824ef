using System;

namespace MySqlProvider.MySql
{
    /// <summary>
    /// 消息实体定义
    /// </summary>
    public class CTMessageInfo
    {
        /// <summary>
        /// Primary key of the message row, separate from messageid.
        /// </summary>
        public string recordid = string.Empty;
        /// <summary>
        /// 消息编号
        /// </summary>
        public string messageid = string.Empty;
        /// <summary>
        /// 消息类型
        /// </summary>
        public string messagetype = string.Empty;
        /// <summary>
        /// 消息标题
        /// </summary>
        public string messagetitle = string.Empty;
        /// <summary>
        /// 消息内容
        /// </summary>
        public string messagecontent = string.Empty;
        /// <summary>
        /// 发布开始日期
        /// </summary>
        public DateTime starttime = new DateTime();
        /// <summary>
        /// 发布终止日期
        /// </summary>
        public DateTime endtime = new DateTime();
        /// <summary>
        /// 状态: 0-正常，1-已展示
        /// 前后台
        /// </summary>
        public string messagestatus = string.Empty;
        /// <summary>
        /// 创建人
        /// </summary>
        public string createman = string.Empty;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime createtime = new DateTime();
        /// <summary>
        /// 更新人
        /// </summary>
        public string updateman = string.Empty;
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime updatetime = new DateTime();
        /// <summary>
        /// Spare extension columns, empty or 0 until a caller sets them.
        /// </summary>
        public string extstr1 = string.Empty;
        public string extstr2 = string.Empty;
        public string extstr3 = string.Empty;
        public string extstr4 = string.Empty;
        /// <summary>
        /// Unset dates stay at DateTime.MinValue rather than null.
        /// </summary>
        public DateTime extdate1 = new DateTime();
        public DateTime extdate2 = new DateTime();
        public int extint1 = 0;
        public int extint2 = 0;
    }
}
