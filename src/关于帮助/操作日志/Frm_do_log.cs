/*
 * Lists the sqllog entries in the report's date range where 操作记录, 操作结果 or 操作人 contains the search
 * text, newest first.
 */
using System.Data.SqlClient;
using System.Windows.Forms;

namespace 会员管理系统.关于帮助.操作日志
{
    public partial class Frm_do_log : 报表查询.Frm_Report
    {
        internal TextBox txt_search = new TextBox { Width = 160 };

        public Frm_do_log() : base("操作日志", "操作记录", "操作结果", "操作人", "时间")
        {
            Tool(txt_search);
        }

        protected override void Fill()
        {
            // The search text is wrapped in %, so an empty box matches every row in the range.
            Show(Rows("select 操作记录,操作结果,操作人,操作时间 from sqllog where 操作时间>=@from and 操作时间<@to and (操作记录 like @s or 操作结果 like @s or 操作人 like @s) order by 操作时间 desc", new SqlParameter("@s", "%" + txt_search.Text + "%")));
        }
    }
}
