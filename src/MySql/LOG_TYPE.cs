namespace MySqlProvider.MySql
{
    /// <summary>
    /// 这里定义的是终端的操作类型
    /// </summary>
    public enum LOG_TYPE
    {
        /// <summary>
        /// 播放日志
        /// </summary>
        LOCAL_PLAY = 0,

        /// <summary>
        /// 资源日志
        /// </summary>
        SYS_RESOURCE = 1,
        /// <summary>
        /// 异常日志
        /// </summary>
        SYS_ERROR = 2,
        /// <summary>
        /// 开关机日志
        /// </summary>
        POWER = 3,
        /// <summary>
        /// 磁盘清理日志
        /// </summary>
        DISK_CLEAN = 4,
        /// <summary>
        /// 升级日志
        /// </summary>
        UPDATE = 5,
        /// <summary>
        /// 资源下载日志
        /// </summary>
        RES_DOWNLOAD = 6
    }
}
