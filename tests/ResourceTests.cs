/*
 * Tests add, read and delete resources through CTDao, check the overdue query against creation
 * times and favourites, look up a class id from a path, and add messages. Each record gets fresh
 * ids from TestDb.NewId, so rows left by other tests cannot match.
 */
using System;
using MySqlProvider.MySql;
using Xunit;

namespace MySqlProvider.Tests
{
    /// <summary>
    /// Jobs 8 to 10: resources, category codes and messages.
    /// </summary>
    public class ResourceTests
    {
        readonly CTDao dao = TestDb.Dao;

        /// <summary>
        /// Builds an e-book resource with fresh ids and the given creation time, and asserts that
        /// adding it succeeded.
        /// </summary>
        CTResInfo AddResource(DateTime createtime)
        {
            CTResInfo res = new CTResInfo { recordid = TestDb.NewId(), resourceid = TestDb.NewId(), resourcename = "课件", resourcetype = CTResInfo.RES_TYPE_EBOOK, title = "t", filepath = "/f", imgpath = "/i", createtime = createtime };
            Assert.True(dao.addResource(res));
            return res;
        }

        [Fact]
        public void Resource_AddReadAndDelete()
        {
            CTResInfo res = AddResource(DateTime.Now);

            Assert.True(dao.checkResourceExist(res.resourceid));
            // Adding the same resource a second time is expected to fail.
            Assert.False(dao.addResource(res));
            // Columns come back as id, name, type, title, file path and image path, and
            // RES_TYPE_EBOOK reads as "1".
            Assert.Equal(new object[] { res.resourceid, "课件", "1", "t", "/f", "/i" }, dao.getResourceBasicInfo(res.resourceid).Tables[0].Rows[0].ItemArray);

            dao.deleteResource(res.resourceid);
            Assert.False(dao.checkResourceExist(res.resourceid));
            // An unknown id gives an empty table here, while an empty id gives null.
            Assert.Empty(dao.getResourceBasicInfo(res.resourceid).Tables[0].Rows);
        }

        [Fact]
        public void Resource_NullOrEmptyIdsAreRefused()
        {
            Assert.False(dao.addResource(null));
            // A resource with no ids set is refused.
            Assert.False(dao.addResource(new CTResInfo()));
            Assert.Null(dao.getResourceBasicInfo(""));
            Assert.False(dao.checkResourceExist(""));
            Assert.False(dao.checkResourceExist(TestDb.NewId()));
        }

        [Fact]
        public void DeleteResourceForce_AlsoDropsTheFavourite()
        {
            CTResInfo res = AddResource(DateTime.Now);
            // The favourite row references the resource, and deleteResourceForce is expected to
            // remove it as well.
            TestDb.Exec("insert into epg_f_favorite (resourceid) values (?p0)", res.resourceid);

            Assert.True(dao.deleteResourceForce(res.resourceid));
            Assert.False(dao.checkResourceExist(res.resourceid));
            Assert.Empty(TestDb.Rows("select 1 from epg_f_favorite where resourceid = ?p0", res.resourceid));
        }

        [Fact]
        public void QueryOverDueResource_ListsOldResourcesThatAreNotFavourites()
        {
            CTResInfo old = AddResource(DateTime.Now.AddDays(-10));
            CTResInfo fresh = AddResource(DateTime.Now);
            CTResInfo oldFavourite = AddResource(DateTime.Now.AddDays(-10));
            TestDb.Exec("insert into epg_f_favorite (resourceid) values (?p0)", oldFavourite.resourceid);

            // With a five-day cutoff, only the old resource that is not a favourite should be
            // listed.
            string[] ids = TestDb.Column(dao.queryOverDueResource(DateTime.Now.AddDays(-5)), "resourceid");
            Assert.Contains(old.resourceid, ids);
            Assert.DoesNotContain(fresh.resourceid, ids);
            Assert.DoesNotContain(oldFavourite.resourceid, ids);
            Assert.Null(dao.queryOverDueResource(DateTime.Now.AddMinutes(1)));
        }

        [Fact]
        public void GetClassIdByNode_NormalisesThePath()
        {
            string classid = TestDb.NewId();
            // The stored classpath is "/<classid>/b".
            TestDb.Exec("insert into epg_c_class (classid, classpath) values (?p0, ?p1)", classid, "/" + classid + "/b");

            // Backslashes and a trailing separator are turned into the stored form, so both
            // spellings find the class.
            Assert.Equal(classid, dao.GetClassIdByNode(classid + "\\b\\"));
            Assert.Equal(classid, dao.GetClassIdByNode("/" + classid + "/b"));
            // A single segment does not match the stored path, and both it and null give an empty
            // string, not null.
            Assert.Equal(string.Empty, dao.GetClassIdByNode(classid));
            Assert.Equal(string.Empty, dao.GetClassIdByNode(null));
        }

        [Fact]
        public void Message_AddAndCheck()
        {
            CTMessageInfo msg = new CTMessageInfo { recordid = TestDb.NewId(), messageid = TestDb.NewId(), messagetitle = "通知", starttime = DateTime.Now, endtime = DateTime.Now.AddDays(1) };

            Assert.True(dao.addMessage(msg));
            Assert.True(dao.checkMessageExist(msg.messageid));
            Assert.False(dao.addMessage(null));
            // A message without ids is refused, as is null.
            Assert.False(dao.addMessage(new CTMessageInfo()));
            Assert.False(dao.checkMessageExist(""));
            Assert.False(dao.checkMessageExist(TestDb.NewId()));
        }
    }
}
