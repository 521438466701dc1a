/*
 * Exercises the database helper held in global.sqlhelp against a freshly reset test database:
 * logged updates, transactions, parameterized inserts, permission loading, a dashboard count, text
 * comparison and backup. Each test adds its own rows through the helper and reads results back
 * with the TestEnv query helpers, so it relies only on the state TestEnv.Reset leaves. Several
 * tests read the sqllog table, where calls made with the logging flag record an operation name,
 * the operator and a result.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using 会员管理系统.Class;
using Xunit;

namespace 会员管理系统.Tests
{
    public class DatabaseTests
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so this reset runs before each one and no
        /// test sees another's rows.
        /// </summary>
        public DatabaseTests()
        {
            TestEnv.Reset();
        }

        [Fact]
        public void Update_LogsSuccess_AndTheErrorOfAFailedStatement()
        {
            global.sqlhelp.update("insert into t_set_shop_type (分类) values('饮料')", true, "添加分类");
            Assert.Equal("操作成功", TestEnv.Scalar("select 操作结果 from sqllog where 操作记录='添加分类'"));
            Assert.Equal("admin", TestEnv.Scalar("select 操作人 from sqllog where 操作记录='添加分类'"));

            // A failing statement must still throw its SqlException to the caller, while its log
            // row stores the error text where a success would store the success marker.
            var ex = Assert.ThrowsAny<SqlException>(() => global.sqlhelp.update("insert into t_no_such_table (x) values(1)", true, "坏语句"));
            Assert.Contains("t_no_such_table", ex.Message);
            Assert.Contains("t_no_such_table", (string)TestEnv.Scalar("select 操作结果 from sqllog where 操作记录='坏语句'"));
        }

        [Fact]
        public void OpenTrans_RollsBackAllOnAFailure_AndKeepsItsLogRow()
        {
            // The second statement names a table that does not exist, so the batch fails and the
            // first insert must be rolled back with it.
            var sql = new List<string> { "insert into t_set_shop_type (分类) values('零食')", "insert into t_no_such_table (x) values(1)" };
            Assert.ThrowsAny<SqlException>(() => global.sqlhelp.openTrans(sql, "批量"));
            Assert.Empty(TestEnv.Query("select * from t_set_shop_type where 分类='零食'").Rows);
            // The log row of the failed batch survives the rollback, so the log write is not part
            // of the rolled-back work.
            Assert.NotEqual("操作成功", TestEnv.Scalar("select 操作结果 from sqllog where 操作记录='批量'"));

            // Take(1) reruns only the valid statement, showing that a batch without errors commits
            // its insert.
            global.sqlhelp.openTrans(sql.Take(1).ToList(), "批量2");
            Assert.Single(TestEnv.Query("select * from t_set_shop_type where 分类='零食'").Rows);
        }

        [Fact]
        public void UpdateWithPar_StoresTheParameters()
        {
            // Values with single quotes and a byte array go through SqlParameter, so they are
            // stored as given instead of being spliced into the SQL text.
            global.sqlhelp.updateWithPar("insert into t_set_login (员工号,姓名,归属店,密码,头像) values(@no,@name,@shop,@pass,@img)", new[] {
                new SqlParameter("@no", "10001"), new SqlParameter("@name", "O'Brien"), new SqlParameter("@shop", "总店"),
                new SqlParameter("@pass", "1'2"), new SqlParameter("@img", new byte[] { 1, 2, 3 }) });
            var row = TestEnv.Query("select * from t_set_login where 员工号='10001'").Rows[0];
            Assert.Equal("O'Brien", row["姓名"]);
            Assert.Equal("1'2", row["密码"]);
            Assert.Equal(new byte[] { 1, 2, 3 }, (byte[])row["头像"]);
        }

        [Fact]
        public void GetPerMission_ReadsTheOperatorsRights_NewRowsAllowed()
        {
            // Only salepd is set below; the asserts expect the permission columns left unset on a
            // new row to read as granted.
            global.sqlhelp.update("insert into t_set_login (员工号,姓名,归属店,密码) values('10002','小王','您的公司','')");
            int id = Convert.ToInt32(TestEnv.Scalar("select id from t_set_login where 姓名='小王'"));
            global.sqlhelp.update("update t_set_login set salepd='0' where id=" + id);
            // GetPerMission returns one value per entry of string_permisson and also fills
            // global.static_perMisson, which the asserts then read.
            var values = SetPerMission.GetPerMission(id);
            Assert.Equal(SetPerMission.string_permisson.Length, values.Length);
            Assert.False(global.static_perMisson.salepd);
            Assert.True(global.static_perMisson.kaika);
            Assert.True(global.static_perMisson.jfsz);
        }

        [Fact]
        public void LowStockCount_RunsTwiceOnTheSharedConnection()
        {
            // A lower limit of 5 against a stock of 3 makes this good count as low stock.
            global.sqlhelp.update("insert into t_set_shop_list (编号,名称,兑换需要积分,分类,单位,进价,零售价,允许打折,允许积分,名称缩写,库存下限) values('001','可乐',0,'默认商品','瓶',1,3,'是','否','kl',5)");
            global.sqlhelp.update("insert into t_set_product_outin (编号,名称,入库数量,出库数量,店名,单位,操作类型) values('001','可乐',3,0,'您的公司','瓶','商品入库')");
            var main = new FrmMain(null);
            // The counting method is private, so it is reached by reflection; calling it twice
            // checks that the shared connection can be reused and gives the same count of 1 both
            // times.
            var count = typeof(FrmMain).GetMethod("GetinventoryNumber", BindingFlags.NonPublic | BindingFlags.Instance);
            count.Invoke(main, null);
            count.Invoke(main, null);
            Assert.Equal(new[] { "sendinventoryNumber('1')", "sendinventoryNumber('1')" }, main.JavascriptLog.Where(s => s.StartsWith("sendinventoryNumber")));
        }

        [Fact]
        public void TextEquality_IgnoresTrailingSpaces()
        {
            global.sqlhelp.update("insert into t_set_shop_list (编号,名称,允许积分) values('g1','水杯','是')");
            global.sqlhelp.update("insert into t_set_shop_list (编号,名称,允许积分) values('g2','雨伞','否')");
            // The literal has a trailing space; SQL text equality pads the shorter side, so only
            // the row stored without it still matches.
            var rows = TestEnv.Query("select * from t_set_shop_list where 允许积分='是 '");
            Assert.Equal("水杯", Assert.Single(rows.Rows.Cast<System.Data.DataRow>())["名称"]);
        }

        [Fact]
        public void Backup_WritesADatabaseWithTheSameRows()
        {
            global.sqlhelp.update("insert into t_set_shop_type (分类) values('备份')");
            string dir = Path.Combine(TestEnv.Dir, "bak");
            // The path given to the server uses backslashes, while the file is read back below
            // through Path.Combine on the host path.
            string file = dir.Replace('/', '\\') + "\\数据备份.bak";
            global.sqlhelp.update("BACKUP DATABASE huiyuansoft_Data TO DISK = '" + file + "'", true, "手动备份数据库文件到:" + dir);
            var p = Process.Start(new ProcessStartInfo("sqlite3", "\"" + Path.Combine(dir, "数据备份.bak") + "\" \"select count(*) from t_set_shop_type\"") { UseShellExecute = false, RedirectStandardOutput = true });
            // Two category rows are expected: the one inserted above and one more that the reset
            // database already holds.
            Assert.Equal("2", p.StandardOutput.ReadToEnd().Trim());
        }
    }
}
