/*
 * Adds columns and rows to a WinForms ListView and keeps the second column's width matched to
 * whether the rows fill the visible height. Column specs travel as ListView_Head values.
 * ListViewAddItems appends one row and then calls changeListHeadWidth, which remembers the second
 * column's first width in the ListView's Tag and narrows that column by 16 pixels once the row
 * count reaches the visible count.
 */
using System;
using System.Windows.Forms;

namespace 会员管理系统
{
    public class ListView_Cs
    {
        /// <summary>
        /// The constructor adds one column to lv as a side effect, and the instance itself holds no
        /// state.
        /// </summary>
        public ListView_Cs(string name, int width, HorizontalAlignment alient, ListView lv)
        {
            ListView_Head _ListViewHead = new ListView_Head();
            _ListViewHead.name = name;
            _ListViewHead.width = width;
            _ListViewHead.alient = alient;
            ListViewAddHeaderByOne(lv, _ListViewHead);
        }

        public static void ListViewAddHeaderByOne(ListView lv, ListView_Head listv)
        {
            lv.Columns.Add(listv.name, listv.width, listv.alient);
        }

        public static void ListViewAddHeader(ListView lv, params ListView_Head[] listv)
        {
            for (int i = 0; i < listv.Length; i++)
            {
                lv.Columns.Add(listv[i].name, listv[i].width, listv[i].alient);
            }
        }
        public static void ListViewAddItems(ListView lv, params string[] listv)
        {
            // The index is taken before the add, so the subitems attach to the new row even when
            // rows already exist. The first value becomes the row text and the rest become
            // subitems. An empty listv adds nothing.
            int Items_index = lv.Items.Count;

            for (int i = 0; i < listv.Length; i++)
            {
                if (i == 0)
                {
                    lv.Items.Add(listv[i]);
                }
                else
                {
                    lv.Items[Items_index].SubItems.Add(listv[i]);
                }
            }
            changeListHeadWidth(lv);
        }

        public struct ListView_Head
        {
            public string name;
            public int width;
            public HorizontalAlignment alient;
        }


        public static void changeListHeadWidth(ListView lv)
        {
            try {
                if (lv.Columns.Count > 1 && lv.Tag == null)
                {
                    // The Tag keeps the width seen on the first call that finds two or more
                    // columns, and that width serves as the baseline from then on.
                    lv.Tag = lv.Columns[1].Width;//获取初始化大小
                }
                int listview_width = Convert.ToInt32(lv.Tag);
                // Visible rows are counted at 33 pixels each, so a Height of 330 gives 10. With 10
                // or more items the width becomes the baseline minus 16; with fewer it goes back
                // to the baseline.
                int nNum = lv.Height / 33;
                if (lv.Items.Count < nNum)
                {
                    if (lv.Columns.Count > 1)
                        if (lv.Columns[1].Width != listview_width)
                            lv.Columns[1].Width = listview_width;
                }
                else
                {
                    if (lv.Columns.Count > 1)
                        if (lv.Columns[1].Width != listview_width - 16)
                            lv.Columns[1].Width = listview_width - 16;
                }
            }catch(Exception ex) { throw ex; }
        }
    }
}
