// The library's start: records an update log and a download log for the device named on the
// command line, bundles the waiting logs into a file and prints what the database holds for it.
using System;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using MySqlProvider;
using MySqlProvider.MySql;

if (args.Length == 0)
{
    Console.WriteLine("usage: dotnet run --project example -- <equipid>");
    return 1;
}
CTDao.CONNSTR = Environment.GetEnvironmentVariable("CTDAO_CONNSTR")
    ?? "Server=127.0.0.1;DataBase=test;Uid=ctdao;Pwd=ctdao;charset=utf8";
CTDao dao = CTDao.getInstance();

dao.saveUpdateLog(CTLogInfo.getLogInfo_CTUpdate(args[0], "2.1"));
dao.saveUpdateLog(CTLogInfo.getLogInfo_CTDownload(args[0], "R100"));

DataRow[] waiting = dao.SelectLogNoFile().Tables[0].Rows.Cast<DataRow>().ToArray();
string recordids = string.Join(",", waiting.Select(row => "'" + row["recordid"] + "'"));
string content = string.Join("\n", waiting.Select(row => row["logmsg"]));
string filename = args[0] + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".log";
string filemd5 = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(content))).ToLower();
Console.WriteLine("UpdateLogFiled: " + dao.UpdateLogFiled(recordids, filename, filemd5) + " logs into " + filename);

foreach (DataRow file in dao.GetFileName().Tables[0].Rows)
    Console.WriteLine("GetFileName: " + file["FILENAME"] + " " + file["FILEMD5"]);
foreach (DataRow log in dao.GetLogByFileName(filename).Tables[0].Rows)
    Console.WriteLine("GetLogByFileName: " + log["LogMsg"]);
return 0;
