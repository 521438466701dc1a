/*
 * Runs a points-for-gifts redemption screen. listView1 lists products that allow points
 * redemption, and double-clicking one adds a row to the cart in listview2. The quantity buttons
 * and gift_Number edit the cart's focused row, Edit_Item_BY recomputes that row's subtotal, and
 * getTotle recomputes the totals. The member comes from txt_kahao, either by exact lookup or by
 * picking from the ListViewHuiYuan matches. mabutton3_Click re-reads the member, may ask for the
 * trade password, checks the balance, and hands one list of SQL statements to openTrans. Cart
 * subitems are fixed by position: 0 ID, 1 name, 2 quantity, 3 points per unit, 4 unit, 5 subtotal,
 * 6 retail price.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Forms;
using 会员管理系统.Class;
using 会员管理系统.会员管理;

namespace 会员管理系统.营销管理.积分兑换
{
    public partial class Frm_Comm_List : MetroForm
    {
        public Frm_Comm_List()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Takes a DataRow but only chains to the parameterless constructor, so the row is not
        /// used.
        /// </summary>
        public Frm_Comm_List(DataRow ds) : this()
        {
        }

        private void label1_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Selects which recalculation Edit_Item_BY performs; sale_number is its only member.
        /// </summary>
        enum Edit_Item_From
        {
            sale_number
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil. A null value is returned unchanged.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Creates the columns before filling the lists, because ListViewAddItems places values
        /// into subitems by position. Zero-width columns are hidden but still hold their subitem
        /// slots, so indexes 3, 5 and 7 stay aligned with the nine values res_listview1 adds.
        /// </summary>
        private void Frm_Comm_List_Load(object sender, EventArgs e)
        {
            new ListView_Cs("ID", 80, HorizontalAlignment.Center, listView1);
            new ListView_Cs("编号", 115, HorizontalAlignment.Center, listView1);
            new ListView_Cs("名称", 80, HorizontalAlignment.Center, listView1);
            new ListView_Cs("兑换需要积分", 115, HorizontalAlignment.Center, listView1);
            new ListView_Cs("分类", 0, HorizontalAlignment.Center, listView1);
            new ListView_Cs("单位", 0, HorizontalAlignment.Center, listView1);
            new ListView_Cs("进价", 0, HorizontalAlignment.Center, listView1);
            new ListView_Cs("零售价", 0, HorizontalAlignment.Center, listView1);
            new ListView_Cs("是否打折", 0, HorizontalAlignment.Center, listView1);
            listView1.View = View.Details;
            res_listview1("select * from t_set_shop_list where 允许积分='是 '");
            // The order of these columns defines the cart indexes used throughout the form.
            // Quantity is 2 and per-unit points is 3, subtotal (5) is the one summed by getTotle,
            // and retail price (6) is written as the outbound price.
            new ListView_Cs("ID", 50, HorizontalAlignment.Center, listview2);
            new ListView_Cs("名称", 125, HorizontalAlignment.Center, listview2);
            new ListView_Cs("数量", 70, HorizontalAlignment.Center, listview2);
            new ListView_Cs("兑换所需积分", 120, HorizontalAlignment.Center, listview2);
            new ListView_Cs("单位", 80, HorizontalAlignment.Center, listview2);
            new ListView_Cs("小计", 80, HorizontalAlignment.Center, listview2);
            new ListView_Cs("零售价", 140, HorizontalAlignment.Center, listview2);
            listview2.View = View.Details;

            // Member match list. Column 1, the card number, is what ListViewHuiYuan_DoubleClick
            // reads back.
            new ListView_Cs("ID", 50, HorizontalAlignment.Center, ListViewHuiYuan);
            new ListView_Cs("卡号", 132, HorizontalAlignment.Center, ListViewHuiYuan);
            new ListView_Cs("姓名", 130, HorizontalAlignment.Center, ListViewHuiYuan);
            new ListView_Cs("手机", 150, HorizontalAlignment.Right, ListViewHuiYuan);
            new ListView_Cs("性别", 100, HorizontalAlignment.Center, ListViewHuiYuan);
            new ListView_Cs("剩余金额", 102, HorizontalAlignment.Center, ListViewHuiYuan);
        }

        /// <summary>
        /// Clears listView1 and refills it with the nine named columns of each result row, in the
        /// same order as the columns built in Load. A query error is shown in a message box and
        /// leaves the list empty.
        /// </summary>
        private void res_listview1(string str_Sql)
        {
            try
            {
                listView1.Items.Clear();
                DataSet ds = global.sqlhelp.query(str_Sql, true, true);
                foreach (DataRow ds_row in ds.Tables[0].Rows)
                {
                    List<string> items = new List<string>
                    {
                        ds_row["ID"].ToString(),
                        ds_row["编号"].ToString(),
                        ds_row["名称"].ToString(),
                        ds_row["兑换需要积分"].ToString(),
                        ds_row["分类"].ToString(),
                        ds_row["单位"].ToString(),
                        ds_row["进价"].ToString(),
                        ds_row["零售价"].ToString(),
                        ds_row["允许打折"].ToString()
                    };
                    ListView_Cs.ListViewAddItems(listView1, items.ToArray());
                }

                // This runs on every keystroke in textBox1, so the first row is left unselected
                // and focus goes back to textBox1 so typing can continue.
                if (listView1.Items.Count > 0)
                {
                    listView1.Items[0].Selected = false;
                    listView1.Select();
                    textBox1.Focus();
                }
            }
            catch (Exception ex)
            {
                MetroMessageBox.Show(this, ex.Message);
            }
        }

        /// <summary>
        /// With an empty search box it loads every product ordered by id. Otherwise it hands off to
        /// button1_Click.
        /// </summary>
        public void ref_listview1()
        {
            if (textBox1.Text.Trim() == "")
            {

                try
                {
                    listView1.Items.Clear();
                    DataSet ds = global.sqlhelp.query("select * from t_set_shop_list order by id", true, true);
                    if (ds.Tables[0].Rows.Count == 0) return;
                    foreach (DataRow ds_row in ds.Tables[0].Rows)
                    {
                        List<string> items = new List<string>();

                        // Reads columns 0 to 10 by position rather than by name, so the table must
                        // have at least eleven columns in that order.
                        for (int i = 0; i <= 10; i++)
                        {
                            items.Add(ds_row[i].ToString());
                        }
                        ListView_Cs.ListViewAddItems(listView1, items.ToArray());
                    }
                    // Records column 1 of the last row. Under "order by id" that is the row with
                    // the highest id.
                    bianHao = ds.Tables[0].Rows[ds.Tables[0].Rows.Count - 1].ItemArray[1].ToString();
                    if (listView1.Items.Count > 0)
                    {
                        listView1.Items[0].Selected = true;
                        listView1.Select();
                    }
                }
                catch (Exception ex)
                {
                    MetroMessageBox.Show(this, ex.Message);
                }
            }
            else
            {
                button1_Click(null, null);
            }
        }

        /// <summary>
        /// Same fill as the parameterless overload but for caller-supplied SQL. An empty result
        /// leaves the list cleared with no message.
        /// </summary>
        public void ref_listview1(string sql)
        {
            try
            {
                listView1.Items.Clear();
                DataSet ds = global.sqlhelp.query(sql, true, true);
                if (ds.Tables[0].Rows.Count > 0)
                {


                    foreach (DataRow ds_row in ds.Tables[0].Rows)
                    {
                        List<string> items = new List<string>();

                        for (int i = 0; i <= 10; i++)
                        {
                            items.Add(ds_row[i].ToString());
                        }
                        ListView_Cs.ListViewAddItems(listView1, items.ToArray());
                    }
                    bianHao = ds.Tables[0].Rows[ds.Tables[0].Rows.Count - 1].ItemArray[1].ToString();
                    if (listView1.Items.Count > 0)
                    {
                        listView1.Items[0].Selected = true;
                        listView1.Select();
                    }
                }
            }
            catch (Exception ex)
            {
                MetroMessageBox.Show(this, ex.Message);
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {

        }

        private void btnFirst_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Builds a page query from global.pageCount and the sql field, newest id first. For
        /// example, with pageCount 20 and v = 3 it skips the top 40 ids and takes the next 20. Cnum
        /// keeps the page number.
        /// </summary>
        private void backgroundDowork(int v)
        {
            Cnum = v;
            string cmd = "select top " + global.pageCount + " * from  t_set_shop_list  where (id not in (select top " + (v - 1) * global.pageCount + "  id from t_set_shop_list  where " + sql + " order by id desc)) and " + sql + " order by id desc";
            listView1.Items.Clear();
            ref_listview1(cmd);
        }

        private void btnlast_Click(object sender, EventArgs e)
        {
        }

        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        int Tnum;
        int Cnum;
        /// <summary>
        /// If a cart row already has this product's name, it is selected and the method returns
        /// without raising its quantity. Matching is by name text, not by ID.
        /// </summary>
        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listview2.Items)
            {
                if (item.SubItems[1].Text == listView1.FocusedItem.SubItems[2].Text)
                {
                    item.Selected = true;
                    listview2.Focus();
                    item.Focused = true;
                    return;
                }
            }
            // A new cart row starts at quantity 1.00, and its subtotal is 1 × points per unit
            // formatted by getGF.
            List<string> items = new List<string>
            {
                listView1.FocusedItem.SubItems[0].Text,
                listView1.FocusedItem.SubItems[2].Text,
                "1.00",
                listView1.FocusedItem.SubItems[3].Text,
                listView1.FocusedItem.SubItems[5].Text,
                getGF(1, Convert.ToDouble(listView1.FocusedItem.SubItems[3].Text)),

                listView1.FocusedItem.SubItems[7].Text
            };
            ListView_Cs.ListViewAddItems(listview2, items.ToArray());
            // Focuses and selects the new last row so the quantity buttons and gift_Number act on
            // it.
            if (listview2.Items.Count > 0)
            {
                listview2.Items[listview2.Items.Count - 1].Focused = true;
                listview2.Items[listview2.Items.Count - 1].Selected = true;
                listview2.Select();
            }
            getTotle();
        }

        /// <summary>
        /// Multiplies quantity by per-unit points and formats to two decimals, for example 2 × 150
        /// gives "300.00".
        /// </summary>
        private string getGF(double num, double jf)
        {
            return (num * jf).ToString("0.00");
        }

        /// <summary>
        /// Used in backgroundDowork's WHERE clause. textBox1_TextChanged declares its own local
        /// named sql, which shadows this field and leaves it unchanged.
        /// </summary>
        string sql = "";
        /// <summary>
        /// Set by ref_listview1 to the code column of the last loaded product.
        /// </summary>
        string bianHao = "";
        /// <summary>
        /// Skips the placeholder text. Otherwise it re-queries points-enabled products whose code,
        /// name or abbreviation contains the typed text; typing "ab" becomes like '%ab%' on all
        /// three.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            if (this.textBox1.Text != "编码名称或缩写")
            {
                string keyword = SqlText(this.textBox1.Text);
                string sql = "select * from t_set_shop_list where   允许积分='是 ' and (编号 like  '%" + keyword + "%' or 名称 like  '%" + keyword + "%' or 名称缩写 like '%" + keyword + "%')";
                res_listview1(sql);
            }
        }

        /// <summary>
        /// Clears the placeholder when the box gets focus and switches the text to black for real
        /// input.
        /// </summary>
        private void textBox1_Enter(object sender, EventArgs e)
        {
            if (textBox1.Text == "编码名称或缩写") textBox1.Text = "";
            textBox1.ForeColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Restores the placeholder when the box is left empty. The text is greyed on leave whether
        /// or not it holds input.
        /// </summary>
        private void textBox1_Leave(object sender, EventArgs e)
        {
            if (textBox1.Text == "") textBox1.Text = "编码名称或缩写";
            textBox1.ForeColor = Color.LightGray;
        }

        private void txt_kahao_Enter(object sender, EventArgs e)
        {
            if (txt_kahao.Text == "输入会员卡或者手机号") txt_kahao.Text = "";
            txt_kahao.ForeColor = System.Drawing.Color.Black;

        }

        /// <summary>
        /// Pressing Enter in the card box runs the same exact lookup as the query button.
        /// </summary>
        private void txt_kahao_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                button1_Click_1(sender, e);
            }
        }

        /// <summary>
        /// Unrounded counterpart of getGF, returning the product as a double.
        /// </summary>
        public double get_jf(double num, double jf)
        {
            return num * jf;
        }


        private void txt_kahao_Leave(object sender, EventArgs e)
        {
            if (txt_kahao.Text == "")
            {
                txt_kahao.Text = "输入会员卡或者手机号";
                txt_kahao.ForeColor = System.Drawing.Color.LightGray;
            }
            else
                txt_kahao.ForeColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Looks up a member whose card number or phone exactly equals the input. No match clears
        /// the member labels. More than one match asks the user to pick from ListViewHuiYuan, which
        /// stays visible. A single match hides that list and continues.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            string Id = this.txt_kahao.Text;
            if (Id == "") return;
            try
            {
                DataSet ds = global.sqlhelp.query("select * from t_set_kaika where 卡号 ='" + SqlText(Id) + "' or 手机 =  '" + SqlText(Id) + "'", true, true);
                int num = ds.Tables[0].Rows.Count;
                if (num == 0)
                {
                    MetroMessageBox.Show(this, "信息不存在", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    txt_kahao.SelectAll();
                    lab_kh.Text = "";
                    lab_xm.Text = "";
                    lab_hyjb.Text = "";
                    lab_yxqz.Text = "";
                    lab_dh.Text = "";
                    lab_jfye.Text = "";
                    return;
                }
                if (num > 1)
                {
                    MetroMessageBox.Show(this, "此条信息有多个数据，请在列表里选择具体会员！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                ListViewHuiYuan.Visible = false;

                // Status "0" means frozen, and redemption details are not loaded for such a
                // member.
                if (ds.Tables[0].Rows[0]["状态"].ToString() == "0")
                {
                    MetroMessageBox.Show(this, "此会员已被冻结", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // The member counts as expired when the current time is later than 有效期至. A value
                // that DateTime.Parse cannot read throws and is reported by the catch.
                if (DateTime.Compare(DateTime.Now, DateTime.Parse(ds.Tables[0].Rows[0]["有效期至"].ToString())) > 0)
                {
                    MetroMessageBox.Show(this, "此会员已到期", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // At this point there is exactly one row, so the loop body runs once. Columns 1,
                // 3, 4 and 8 are read by position, and a blank points balance is shown as "0".
                foreach (DataRow row in ds.Tables[0].Rows)
                {

                    lab_kh.Text = row[1].ToString();
                    lab_xm.Text = row[3].ToString();
                    lab_hyjb.Text = row[4].ToString();
                    lab_yxqz.Text = row[8].ToString();
                    lab_dh.Text = row["手机"].ToString();
                    lab_jfye.Text = row["积分余额"].ToString() == "" ? "0" : row["积分余额"].ToString();
                }
                getTotle();
            }
            catch (Exception ex)
            {
                MetroMessageBox.Show(this, ex.Message);
            }

        }
        /// <summary>
        /// Resets both totals, then adds each cart row's quantity (column 2) and subtotal (column
        /// 5) through the label text, rounding to two decimals at each step. Rows of 2 and 1 with
        /// subtotals 300 and 80 give "3.00" and "380.00".
        /// </summary>
        public void getTotle()
        {
            total_num.Text = "0.00";
            lab_needJf.Text = "0.00";
            foreach (ListViewItem item in listview2.Items)
            {
                total_num.Text = (Convert.ToDouble(total_num.Text) + Convert.ToDouble(item.SubItems[2].Text)).ToString("0.00");
                lab_needJf.Text = (Convert.ToDouble(lab_needJf.Text) + Convert.ToDouble(item.SubItems[5].Text)).ToString("0.00");
            }

        }

        /// <summary>
        /// Filled from the member record in mabutton3_Click and compared with what the user types
        /// in the password dialog.
        /// </summary>
        private string JiaoyiPass;
        /// <summary>
        /// Sets the focused row's subtotal to quantity × per-unit points using default double
        /// formatting, so 2.5 × 150 is written as "375". It then refreshes the totals.
        /// </summary>
        private void Edit_Item_BY(Edit_Item_From edit_item_from)
        {
            switch (edit_item_from)
            {
                case Edit_Item_From.sale_number:
                    listview2.FocusedItem.SubItems[5].Text = (Convert.ToDouble(listview2.FocusedItem.SubItems[2].Text) * Convert.ToDouble(listview2.FocusedItem.SubItems[3].Text)).ToString();

                    break;
            }
            getTotle();

        }
        /// <summary>
        /// Adds 1 to the focused row's quantity and mirrors it into gift_Number. That assignment
        /// fires gift_Number_TextChanged, which writes the same value back and recalculates before
        /// Edit_Item_BY runs again here.
        /// </summary>
        private void Sale_Number_Add_Click(object sender, EventArgs e)
        {
            if (listview2.FocusedItem != null)
            {


                listview2.FocusedItem.SubItems[2].Text = (1 + Convert.ToDouble(listview2.FocusedItem.SubItems[2].Text)).ToString("0.00");

                gift_Number.Text = listview2.FocusedItem.SubItems[2].Text;
                Edit_Item_BY(Edit_Item_From.sale_number);
                listview2.Select();
            }

        }

        /// <summary>
        /// Lets through only backspace (character 8), digits and '.'. Text that still fails
        /// global.IsNumeric, such as two dots, is reverted by gift_Number_TextChanged.
        /// </summary>
        private void Sale_Number_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!(e.KeyChar == 8 || char.IsDigit(e.KeyChar) || e.KeyChar == '.'))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Acts only when the quantity is above 1, so the button never takes it below zero. For
        /// example, 1.50 becomes "0.50", after which the button stops acting.
        /// </summary>
        private void gift_Number_Minus_Click(object sender, EventArgs e)
        {
            if (listview2.FocusedItem != null && Convert.ToDouble(listview2.FocusedItem.SubItems[2].Text) > 1)
            {
                listview2.FocusedItem.SubItems[2].Text = (Convert.ToDouble(listview2.FocusedItem.SubItems[2].Text) - 1).ToString("0.00");
                if (Convert.ToDouble(listview2.FocusedItem.SubItems[2].Text) < 0) listview2.FocusedItem.SubItems[2].Text = "0.00";

                gift_Number.Text = listview2.FocusedItem.SubItems[2].Text;
                Edit_Item_BY(Edit_Item_From.sale_number);
                listview2.Select();
            }
        }

        /// <summary>
        /// With a focused cart row, numeric text becomes that row's quantity and triggers
        /// recalculation. Non-numeric text is replaced by the row's current quantity, which fires
        /// this handler again with a numeric value. The else belongs to the inner if, so nothing
        /// happens without a focused row.
        /// </summary>
        private void gift_Number_TextChanged(object sender, EventArgs e)
        {
            if (listview2.FocusedItem != null)
                if (global.IsNumeric(gift_Number.Text))
                {
                    listview2.FocusedItem.SubItems[2].Text = gift_Number.Text;
                    Edit_Item_BY(Edit_Item_From.sale_number);
                }
                else
                {
                    gift_Number.Text = listview2.FocusedItem.SubItems[2].Text;
                    return;
                }
        }

        /// <summary>
        /// Empties the cart and resets the totals when there is anything to clear. The quantity box
        /// always returns to "1.00".
        /// </summary>
        private void Item_Clear_Click(object sender, EventArgs e)
        {

            if (listview2.Items.Count > 0)
            {

                listview2.Items.Clear();
                getTotle();
            }
            gift_Number.Text = "1.00";
        }
        /// <summary>
        /// When the cart is not empty and lv has a focused row, copies subitem 4 of that row into
        /// gift_Number. The TextChanged handler then applies it to the row when numeric, or
        /// replaces it with the row's quantity otherwise.
        /// </summary>
        public void after_delete(ListView lv)
        {


            if (listview2.Items.Count > 0 && lv.FocusedItem != null)
            {

                gift_Number.Text = lv.FocusedItem.SubItems[4].Text;


            }

            else
            {
                gift_Number.Text = "1.00";
            }
        }

        /// <summary>
        /// Removes the focused cart row, recomputes the totals, refocuses the cart, and then lets
        /// after_delete resync the quantity box with whichever row is now focused.
        /// </summary>
        private void Item_delete_Click(object sender, EventArgs e)
        {
            if (listview2.FocusedItem != null)
            {
                listview2.FocusedItem.Remove();

                getTotle();
                listview2.Select();
                after_delete(listview2);

            }
        }

        private void materialRaisedButton1_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Maps Delete and F2 to the delete and clear buttons, matching their captions.
        /// </summary>
        private void Frm_Comm_List_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                Item_delete_Click(null, null);
            }
            else if (e.KeyCode == Keys.F2)
            {
                Item_Clear_Click(null, null);
            }
        }

        /// <summary>
        /// Bill number shared by the points log row and every product outbound row of one
        /// redemption.
        /// </summary>
        private string sale_bill;
        /// <summary>
        /// Requires a loaded member and a non-empty cart. The member is re-read by card number so
        /// the balance check uses the stored points rather than the label. All writes are collected
        /// in sqllist and nothing is written until openTrans.
        /// </summary>
        private async void mabutton3_Click(object sender, EventArgs e)
        {
            List<string> sqllist = new List<string>();
            int id = 0;
            double jifeng = 0;
            double money = 0;
            if (lab_kh.Text == "")
            {
                MetroMessageBox.Show(this, "先输入会员卡信息", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txt_kahao.SelectAll();

                txt_kahao.Focus();
                return;
            }
            if (listview2.Items.Count == 0)
            {
                MetroMessageBox.Show(this, "暂无商品信息", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            try
            {
                DataSet ds = global.sqlhelp.query("select * from t_set_kaika where 卡号='" + SqlText(lab_kh.Text) + "'", true, true);
                id = int.Parse(ds.Tables[0].Rows[0]["id"].ToString());
                jifeng = double.Parse(ds.Tables[0].Rows[0]["积分余额"].ToString());
                money = double.Parse(ds.Tables[0].Rows[0]["剩余金额"].ToString());

                JiaoyiPass = ds.Tables[0].Rows[0]["交易密码"].ToString();
                // The password prompt repeats until the typed text matches. Cancelling the dialog
                // closes this whole form, not just the redemption.
                if (JiaoyiPass != "" )
                {
                    while (true)
                    {
                        Frm_Edit_From_Ka from_Edit_From_Ka = new Frm_Edit_From_Ka("输入此会员交易密码", "请输入交易密码");
                        var dr = from_Edit_From_Ka.ShowDialog();
                        if (!(dr == DialogResult.OK))
                        {
                            from_Edit_From_Ka.Dispose();
                            this.Close();
                            return;
                        }
                        var pass = from_Edit_From_Ka.GetKa();
                        from_Edit_From_Ka.Dispose();
                        if (JiaoyiPass == pass)
                        {
                            break;
                        }
                    }
                }

                // Compares the stored balance with the displayed points needed. For example, a
                // balance of 500 and a need of 380 leaves 120 to be written back.
                if (jifeng >= Convert.ToDouble(lab_needJf.Text))
                {
                    jifeng -= double.Parse(lab_needJf.Text);
                }
                else
                {
                    MetroMessageBox.Show(this, "积分余额不足！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // Uses the member id here, before the loop below reuses id for product ids. Moving
                // these lines after the loop would update the wrong row.
                sqllist.Add("update t_set_kaika set 积分余额=" + jifeng + ",最后消费时间='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' where id = " + id + "");
                sale_bill = "jfdh" + DateTime.Now.ToString("yyyyMMddHHmmssffff");
                // Logs the spend by prefixing "-" to the points-needed text, so 380.00 is stored
                // as -380.00.
                sqllist.Add("insert into t_pos_outin (userid,shopname,usertype,cardNo,c_name,c_ka_type,c_change_type,c_beizhu,n_sale_bill,jifeng) values('" + id + "','" + SqlText(global.Static_DianPu) + "','" + SqlText(global.Static_UserName) + "','" + SqlText(lab_kh.Text) + "','" + SqlText(lab_xm.Text) + "','" + SqlText(lab_hyjb.Text) + "','积分兑换','单号:" + sale_bill + "','" + sale_bill + "','-" + SqlText(lab_needJf.Text) + "')");

                // For each cart row it reads unit, category and code from the product table. A
                // quantity whose text is exactly "0" returns before openTrans, so none of the
                // collected statements are run.
                for (int i = 0; i < listview2.Items.Count; i++)
                {
                    id = Convert.ToInt32(listview2.Items[i].SubItems[0].Text);
                    DataSet ds1 = global.sqlhelp.query("select 单位,分类,编号 from t_set_shop_list where id =" + id, true, true);
                    string  danwei = ds1.Tables[0].Rows[0].ItemArray[0].ToString();
                    string  fenlei = ds1.Tables[0].Rows[0].ItemArray[1].ToString();
                    string  bianhao = ds1.Tables[0].Rows[0]["编号"].ToString();
                    if (listview2.Items[i].SubItems[2].Text == "0") { MetroMessageBox.Show(this, "礼品数不能为0", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error); return; } 
                    // Retail price (column 6) and quantity (column 2) are inserted unquoted as
                    // numbers, while the row's subtotal is stored as the points consumed.
                    sqllist.Add("insert into t_set_product_outin (编号,名称,出库价格,出库数量,店名,分类,单位,操作人,备注,操作类型,会员卡号,销售单号,兑换消耗积分) values('" + SqlText(bianhao) + "','" + SqlText(listview2.Items[i].SubItems[1].Text) + "'," + listview2.Items[i].SubItems[6].Text + "," + listview2.Items[i].SubItems[2].Text + ",'" + SqlText(global.Static_DianPu) + "','" + SqlText(fenlei) + "','" + SqlText(danwei) + "','" + SqlText(global.Static_UserName) + "','积分兑换礼物','积分兑换礼物','" + SqlText(this.lab_kh.Text) + "','" + sale_bill + "','"+ SqlText(listview2.Items[i].SubItems[5].Text) + "')");
                }

                // Hands the whole statement list, with its label, to the helper in one call.
                global.sqlhelp.openTrans(sqllist, "积分兑换礼物");
                var url = string.Format("您好:{0}，您会员卡积分兑换成功,消耗积分{1},剩余积分{2}.{3}祝您生活愉快!【华思会员管理系统】", lab_xm.Text, lab_needJf.Text,jifeng.ToString(),global.Static_DianPu);
                // Runs after openTrans, so an exception here, for example from bool.Parse on
                // global.static_message_jifen, is reported by the catch after the statements were
                // already handed to openTrans.
                await HttpRequestHelper.HttpGetRequestAsync(url, this.lab_dh.Text, bool.Parse(global.static_message_jifen));
                MetroMessageBox.Show(this, "礼品兑换成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Empties the cart and reruns the member lookup so the labels show the reduced
                // balance.
                Item_Clear_Click(sender, e);
                button1_Click_1(sender, e);

                return;
                
            }
            catch (Exception ex)
            {
                MetroMessageBox.Show(this, ex.Message);
            }
        }

        /// <summary>
        /// Hover darkens the button. Leave restores the same RGB as the designer's BackColor.
        /// </summary>
        private void mabutton3_MouseEnter(object sender, EventArgs e)
        {
            var a = (Button)sender;
            a.BackColor = ColorTranslator.FromHtml("#255a7e");
        }

        private void mabutton3_MouseLeave(object sender, EventArgs e)
        {
            var a = (Button)sender;
            a.BackColor = Color.FromArgb(79, 125, 164);
        }

        private void lab_needJifeng_MouseEnter(object sender, EventArgs e)
        {
            var a = (Button)sender;
            a.BackColor = ColorTranslator.FromHtml("#255a7e");
        }

        private void lab_needJifeng_MouseLeave(object sender, EventArgs e)
        {
            var a = (Button)sender;
            a.BackColor = Color.FromArgb(79, 125, 164);
        }

        /// <summary>
        /// Any non-placeholder text shows ListViewHuiYuan, which sits at the same location and size
        /// as the cart and covers it while visible. The list is filled with members whose card
        /// number or phone contains the text. Leaving the box empty sets the placeholder, which
        /// hides the list again.
        /// </summary>
        private void txt_kahao_TextChanged(object sender, EventArgs e)
        {
            if (txt_kahao.Text != "输入会员卡或者手机号")
            {
                if (txt_kahao.Text.Length < 1)
                {
                    ListViewHuiYuan.Visible = false;
                    return;
                }
                else
                {
                    ListViewHuiYuan.Visible = true;
                }
                string keyword = SqlText(txt_kahao.Text);
                string sql = "select * from t_set_kaika where  (卡号 like  '%" + keyword + "%' or 手机 like  '%" + keyword + "%')";
                try
                {
                    ListViewHuiYuan.Items.Clear();
                    DataSet ds = global.sqlhelp.query(sql, true, true);

                    foreach (DataRow ds_row in ds.Tables[0].Rows)
                    {
                        List<string> items = new List<string>
                        {
                            ds_row["id"].ToString(),
                            ds_row["卡号"].ToString(),
                            ds_row["姓名"].ToString(),
                            ds_row["手机"].ToString(),
                            ds_row["性别"].ToString(),
                            ds_row["剩余金额"].ToString()
                        };
                        ListView_Cs.ListViewAddItems(ListViewHuiYuan, items.ToArray());
                    }


                }
                catch (Exception ex)
                {
                    MetroMessageBox.Show(this, ex.Message);
                }
            }
            else
            {
                ListViewHuiYuan.Visible = false;
            }
        }

        /// <summary>
        /// After confirmation, writes the card number into txt_kahao, which reruns the fuzzy
        /// search. The exact lookup then loads the member and hides the list when exactly one
        /// record matches.
        /// </summary>
        private void ListViewHuiYuan_DoubleClick(object sender, EventArgs e)
        {
            DialogResult dr = MetroMessageBox.Show(this, "确定使用此会员信息？会员卡号:" + ListViewHuiYuan.FocusedItem.SubItems[1].Text, "询问", MessageBoxButtons.YesNo);
            if (dr == DialogResult.Yes)
            {
                this.txt_kahao.Text = ListViewHuiYuan.FocusedItem.SubItems[1].Text;
                button1_Click_1(sender, e);
            }
        }

        /// <summary>
        /// Clicking a cart row syncs the quantity box with it through after_delete.
        /// </summary>
        private void listview2_Click(object sender, EventArgs e)
        {
            after_delete(listview2);
        }
    }
}
