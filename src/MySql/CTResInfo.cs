using System;

namespace MySqlProvider.MySql
{
    /// <summary>
    /// 资源信息(对应SYSTEM_RESOURCES)
    /// 资源表包括视频、电子书、课件等，通过IType类型区分资源类型，字段通用
    /// </summary>
    public class CTResInfo
    {
        #region 资源类型

        /// <summary>
        /// 资源类型 - 视频
        /// </summary>
        public const string RES_TYPE_VIDEO = "0";
        /// <summary>
        /// 资源类型 - 电子书
        /// </summary>
        public const string RES_TYPE_EBOOK = "1";

        #endregion

        /// <summary>
        /// 下载资源的主键编号
        /// </summary>
        public string recordid = string.Empty;
        /// <summary>
        /// 资源编号（推荐使用系统自动生成的ID）
        /// </summary>
        public string resourceid = string.Empty;
        /// <summary>
        /// 资源名称
        /// </summary>
        public string resourcename = string.Empty;
        /// <summary>
        /// 资源类型
        /// <i>（0：视频  1：电子书）</i>
        /// </summary>
        public string resourcetype = string.Empty;
        /// <summary>
        /// 资源类型
        /// </summary>
        public string classid = string.Empty;
        /// <summary>
        /// 体题
        /// </summary>
        public string title = string.Empty;
        /// <summary>
        /// 摘要
        /// </summary>
        public string resabstract = string.Empty;
        /// <summary>
        /// 视频路径
        /// </summary>
        public string fileurl = string.Empty;
        /// <summary>
        /// 图片路径
        /// </summary>
        public string imgurl = string.Empty;
        /// <summary>
        /// 年级
        /// </summary>
        public string node = string.Empty;
        /// <summary>
        /// 讲师
        /// <i>暂不使用</i>
        /// </summary>
        public string speaker = string.Empty;
        /// <summary>
        /// <i>暂不使用</i>
        /// </summary>
        public string length = string.Empty;
        /// <summary>
        /// 演讲日期
        /// <i>暂不使用</i>
        /// </summary>
        public DateTime speakdate = new DateTime();
        /// <summary>
        /// <i>暂不使用</i>
        /// </summary>
        public string author = string.Empty;
        /// <summary>
        /// 出版日期
        /// <i>暂不使用</i>
        /// </summary>
        public DateTime publishdate = new DateTime();
        /// <summary>
        /// 资源版本号
        /// </summary>
        public string version = string.Empty;
        /// <summary>
        /// <i>暂不使用</i>
        /// </summary>
        public string terminatype = string.Empty;
        /// <summary>
        /// 更新类型：增量、全量
        /// <i>暂不使用</i>
        /// </summary>
        public string updatetype = string.Empty;

        /// <summary>
        /// Audit and spare extension columns; strings start as empty and numbers as 0, so none is
        /// null unless a caller assigns null.
        /// </summary>
        public string createman = string.Empty;
        /// <summary>
        /// new DateTime() is DateTime.MinValue (0001-01-01), which here stands for "not set".
        /// </summary>
        public DateTime createtime = new DateTime();
        public string updateman = string.Empty;
        public DateTime updatetime = new DateTime();
        public string extstr1 = string.Empty;
        public string extstr2 = string.Empty;
        public string extstr3 = string.Empty;
        public string extstr4 = string.Empty;
        public DateTime extdate1 = new DateTime();
        public DateTime extdate2 = new DateTime();
        public int extint1 = 0;
        public int extint2 = 0;

        /// <summary>
        /// 文件存储地址
        /// 同FILEURL，扩展字段，暂留
        /// </summary>
        public string filepath = string.Empty;
        /// <summary>
        /// 图片存储地址
        /// 同IMGURL，扩展字段，暂留
        /// </summary>
        public string imgpath = string.Empty;
    }
}
