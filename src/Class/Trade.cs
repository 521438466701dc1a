using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Controls;
using 会员管理系统.Class;
using 会员管理系统.会员管理;

namespace 会员管理系统
{
    /// <summary>What the dialogs share: statements with @p0.. parameters, the member lookup, money rows, points, layout, lists and date presets.</summary>
    static class Trade
    {
        public static readonly string[] PayNames = { "现金", "会员卡", "银行卡", "微信", "支付宝", "其他" };
        public static readonly string[] PayCols = { "n_pay_cash", "n_pay_card", "n_pay_bank", "n_pay_wx", "n_pay_zfb", "n_pay_qt" };

        public static SqlParameter P(string name, object value) => new SqlParameter(name, value ?? DBNull.Value);

        public static KeyValuePair<string, SqlParameter[]> Cmd(string sql, params object[] v)
        {
            return new KeyValuePair<string, SqlParameter[]>(sql, v.Select((x, i) => P("@p" + i, x)).ToArray());
        }

        public static DataTable Query(string sql, params object[] v)
        {
            var c = Cmd(sql, v);
            return global.sqlhelp.queryWithPar(c.Key, c.Value).Tables[0];
        }

        public static decimal Dec(object o)
        {
            decimal d;
            return decimal.TryParse(Convert.ToString(o), out d) ? d : 0;
        }

        public static void Msg(IWin32Window owner, string text, MessageBoxIcon icon = MessageBoxIcon.Exclamation)
        {
            MetroMessageBox.Show(owner, text, "提示", MessageBoxButtons.OK, icon);
        }

        /// <summary>The one member the condition finds, refused when missing, frozen or expired; the trade password asked when set.</summary>
        public static DataRow Member(IWin32Window owner, string where, params object[] v)
        {
            var t = Query("select * from t_set_kaika where " + where, v);
            string msg = t.Rows.Count == 0 ? "信息不存在" : t.Rows.Count > 1 ? "此条信息有多个数据，请按卡号查询！" : Refuse(t.Rows[0]);
            if (msg != null)
            {
                Msg(owner, msg);
                return null;
            }
            string pass = t.Rows[0]["交易密码"].ToString();
            if (pass == "") return t.Rows[0];
            var f = new Frm_Edit_From_Ka("输入此会员交易密码", "请输入交易密码");
            if (f.ShowDialog(owner) != DialogResult.OK) return null;
            if (f.GetKa() == pass) return t.Rows[0];
            Msg(owner, "交易密码错误");
            return null;
        }

        public static string Refuse(DataRow r)
        {
            return r["状态"].ToString() == "0" ? "此会员已被冻结" : r["有效期至"] is DateTime d && d < DateTime.Now ? "此会员已到期" : null;
        }

        /// <summary>A t_pos_outin row of the member with card ka (null for none); pays in the order of PayCols.</summary>
        public static KeyValuePair<string, SqlParameter[]> PosRow(object ka, string type, string note, string bill, decimal jifeng, decimal should, decimal shiji, params decimal[] pays)
        {
            var v = new List<object> { global.Static_DianPu, global.Static_UserName, type, note };
            v.AddRange(PayCols.Select((c, i) => (object)(i < pays.Length ? pays[i] : 0m)));
            v.AddRange(new object[] { should, shiji, bill, jifeng, ka });
            string p = string.Join(",", Enumerable.Range(2, 12).Select(i => "@p" + i));
            return Cmd("insert into t_pos_outin (userid,shopname,usertype,cardNo,c_name,c_ka_type,c_change_type,c_beizhu," + string.Join(",", PayCols) + ",n_pay_should,n_pay_shiji,n_sale_bill,jifeng) "
                + (ka == null ? "values(0,@p0,@p1,'','',''," + p + ")" : "select id,@p0,@p1,卡号,姓名,会员类型," + p + " from t_set_kaika where 卡号=@p14"), v.ToArray());
        }

        /// <summary>PosRow of money paid by pay (a PayNames entry, null for none), its bill named after the type.</summary>
        public static KeyValuePair<string, SqlParameter[]> Pos(string ka, string type, string pay, double money, double jifeng, string note)
        {
            decimal m = (decimal)money;
            return PosRow(ka, type, note, Bill(type.Substring(0, 2)), (decimal)jifeng, m, m, PayNames.Select(p => p == pay ? m : 0).ToArray());
        }

        /// <summary>Takes card money from a member and adds points; a sale also sets 最后消费时间.</summary>
        public static KeyValuePair<string, SqlParameter[]> Charge(object id, decimal card, decimal jifeng, bool sale)
        {
            return Cmd("update t_set_kaika set 剩余金额=剩余金额-@p0,积分余额=积分余额+@p1" + (sale ? ",最后消费时间=getdate()" : "") + " where id=@p2", card, jifeng, id);
        }

        public static decimal Points(decimal total)
        {
            return SetIni.ReadString("jifeng", "jifeng_xiaofei", "false").ToLower() == "false" ? 0 : total * Dec(SetIni.ReadString("jifeng", "jifengbili", "1"));
        }

        public static Task Sms(DataRow m, decimal total, decimal card, decimal jifeng)
        {
            string text = string.Format("尊敬的{0}，您本次消费{1:0.00}元，卡内余额{2:0.00}元，获得积分{3:0.##}。{4}", m["姓名"], total, Dec(m["剩余金额"]) - card, jifeng, global.Static_DianPu);
            return HttpRequestHelper.HttpGetRequestAsync(text, m["手机"].ToString(), bool.Parse(global.static_message_xiaofei));
        }

        public static string Bill(string prefix)
        {
            return prefix + DateTime.Now.ToString("yyyyMMddHHmmssffff");
        }

        /// <summary>Places c on p; a width, height or text of 0 or null is left as it is.</summary>
        public static T Put<T>(this Control p, T c, int x, int y, int w = 0, int h = 0, string text = null) where T : Control
        {
            c.Location = new Point(x, y);
            if (w > 0) c.Width = w;
            if (h > 0) c.Height = h;
            if (text != null) c.Text = text;
            p.Controls.Add(c);
            return c;
        }

        public static MetroButton Btn(Control p, int x, int y, string text, EventHandler click)
        {
            var b = Put(p, new MetroButton(), x, y, 90, 30, text);
            b.Click += click;
            return b;
        }

        public static MetroButton Btn(Control p, int x, int y, string text, Action click) => Btn(p, x, y, text, (s, e) => click());

        /// <summary>A list at (x, y) with the comma-separated columns cols, each cw wide or an equal share of w.</summary>
        public static ListView Grid(this Control p, int x, int y, int w, int h, string cols = "", int cw = 0)
        {
            var lv = Put(p, new ListView { View = View.Details, FullRowSelect = true, GridLines = true, HideSelection = false, MultiSelect = false }, x, y, w, h);
            var n = cols.Split(',');
            if (cols != "") foreach (var c in n) new ListView_Cs(c, cw > 0 ? cw : (w - 24) / n.Length, HorizontalAlignment.Center, lv);
            return lv;
        }

        /// <summary>One list row per table row, holding the row in its Tag: the columns cols, else the list's, else (a list without any) all,
        /// shown as its headers. Times at midnight show as dates, decimals with two places.</summary>
        public static void Fill(ListView lv, DataTable t, params string[] cols)
        {
            if (lv.Columns.Count == 0)
                foreach (DataColumn c in t.Columns) new ListView_Cs(c.ColumnName, (lv.Width - 24) / t.Columns.Count, HorizontalAlignment.Center, lv);
            if (cols.Length == 0) cols = lv.Columns.Cast<ColumnHeader>().Select(c => c.Text).ToArray();
            lv.Items.Clear();
            foreach (DataRow r in t.Rows)
            {
                ListView_Cs.ListViewAddItems(lv, cols.Select(c => r[c] is decimal m ? m.ToString("0.00") : r[c] is DateTime d && d.TimeOfDay.Ticks == 0 ? d.ToString("yyyy-MM-dd") : r[c].ToString()).ToArray());
                lv.Items[lv.Items.Count - 1].Tag = r;
            }
        }

        /// <summary>The 14 date presets and the two boxes they fill.</summary>
        public static void Range(Control p, int x, int y, out ComboBox cmb, out TextBox from, out TextBox to)
        {
            cmb = Put(p, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, x, y, 100);
            from = Put(p, new TextBox(), x + 110, y, 140);
            to = Put(p, new TextBox(), x + 270, y, 140);
            Put(p, new Label(), x + 252, y + 3, 18, 20, "至");
            Presets(cmb, from, to);
        }

        /// <summary>Puts the 14 date presets in c, which then fills from and to; preset i is chosen.</summary>
        public static void Presets(ComboBox c, TextBox from, TextBox to, int i = 0)
        {
            c.Items.AddRange("今天,昨天,前天,本周,上周,这个月,上个月,这季度,上季度,今年,去年,最近7天,最近30天,最近365天".Split(','));
            c.SelectedIndexChanged += (s, e) => new SetTimeFromComboxSelindex(c, from, to);
            c.SelectedIndex = i;
        }
    }
}
