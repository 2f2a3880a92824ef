-- The tables that CTDao.cs's SQL names, with the columns its statements use, sized as its parameters.

CREATE TABLE IF NOT EXISTS ct_c_loginfo (
    recordid      VARCHAR(100),
    equipid       VARCHAR(100),
    appid         VARCHAR(100),
    createtime    DATETIME,
    loglv         VARCHAR(100),
    logtype       VARCHAR(100),
    logmsg        VARCHAR(1024),
    logall        VARCHAR(4096),
    operateuserid VARCHAR(100),
    operatetime   DATETIME,
    CREATEMAN     VARCHAR(50),
    LOGSTATE      CHAR(1) NOT NULL DEFAULT '0',
    FILENAME      VARCHAR(255),
    FILEMD5       VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS ct_l_loginfo (
    equipid    VARCHAR(100),
    LogMsg     VARCHAR(1024),
    createtime DATETIME
);

CREATE TABLE IF NOT EXISTS epg_r_resource (
    RECORDID     VARCHAR(100),
    RESOURCEID   VARCHAR(100),
    RESOURCENAME VARCHAR(500),
    RESOURCETYPE VARCHAR(50),
    CLASSID      VARCHAR(100),
    TITLE        VARCHAR(500),
    RESABSTRACT  VARCHAR(4000),
    FILEURL      VARCHAR(500),
    IMGURL       VARCHAR(100),
    NODE         VARCHAR(500),
    SPEAKER      VARCHAR(100),
    LENGTH       VARCHAR(100),
    SPEAKDATE    DATETIME,
    AUTHOR       VARCHAR(100),
    PUBLISHDATE  DATETIME,
    VERSION      VARCHAR(50),
    TERMINTYPE   VARCHAR(500),
    UPDATETYPE   VARCHAR(50),
    CREATEMAN    VARCHAR(100),
    CREATETIME   DATETIME,
    UPDATEMAN    VARCHAR(100),
    UPDATETIME   DATETIME,
    EXTSTR1      VARCHAR(500),
    EXTSTR2      VARCHAR(500),
    EXTSTR3      VARCHAR(500),
    EXTSTR4      VARCHAR(500),
    EXTDATE1     DATETIME,
    EXTDATE2     DATETIME,
    EXTINT1      SMALLINT,
    EXTINT2      SMALLINT,
    FILEPATH     VARCHAR(500),
    IMGPATH      VARCHAR(500)
);

CREATE TABLE IF NOT EXISTS epg_f_favorite (
    resourceid VARCHAR(100)
);

CREATE TABLE IF NOT EXISTS epg_c_class (
    classid   VARCHAR(100),
    classpath VARCHAR(500)
);

CREATE TABLE IF NOT EXISTS epg_m_message (
    recordid       VARCHAR(100),
    messageid      VARCHAR(100),
    messagetype    VARCHAR(500),
    starttime      VARCHAR(50),
    endtime        VARCHAR(100),
    messagetitle   VARCHAR(500),
    messagecontent VARCHAR(4000),
    messagestatus  VARCHAR(500),
    EXTSTR1        VARCHAR(500),
    EXTSTR2        VARCHAR(500),
    EXTSTR3        VARCHAR(500),
    EXTSTR4        VARCHAR(500),
    EXTDATE1       DATETIME,
    EXTDATE2       DATETIME,
    EXTINT1        SMALLINT,
    EXTINT2        SMALLINT
);
