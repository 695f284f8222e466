/*
 * Keeps a backing list of shop items beside the visible rows of a details-view grid, so the rows
 * can be filtered and rebuilt from that list. Items enter both the list and the grid through
 * AddItem or Add, which skip any mall_id already present. Sarch refills the grid with list
 * matches, RemoveItem drops an item from both, and UpdateTxt edits one cell. InitListView must run
 * first, because the list starts null. getSpell turns a name into a letter key that Add stores on
 * each item for searching.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ControlEx
{
    /// <summary>
    /// 增强ListView控件
    /// </summary>
    public class ListViewEx : ListView
    {
        /// <summary>
        /// 新建mall list数据存储
        /// </summary>
        public List<ListViewItemEx> list { get; set; }

        /// <summary>
        /// 构造
        /// </summary>
        public ListViewEx()
        {
            this.GridLines = true;
            this.FullRowSelect = true;  //整行选中
            this.View = View.Details;  //设定view显示方式    
        }

        /// <summary>
        /// A passed list is used as given, without adding its items to the grid; a null argument
        /// gives an empty list.
        /// </summary>
        public void InitListView(List<ListViewItemEx> _list = null)
        {
            if (_list != null)
            {
                this.list = _list;
            }
            else
            {
                list = new List<ListViewItemEx>();
            }
        }

        public void AddItem(ListViewItemEx item)
        {
            // The id is checked against the backing list, not the grid, so this still works while
            // a search hides rows.
            if (this.list.FindAll(x => x.mall_id == item.mall_id).Count == 0)
            {
                this.list.Add(item);
                this.Items.Add(item);
            }
        }

        public void Sarch(string key)
        {
            // Contains is case-sensitive, and an item with a null name, spell or id throws here;
            // an empty key matches every item.
            var matches = this.list.FindAll(
                x => x.mall_name.Contains(key)
                || x.mallNameSpell.Contains(key)
                || x.mall_id.Contains(key));
            // The grid is cleared before the match count is checked, so a search with no match
            // leaves it empty.
            this.Items.Clear();
            if (matches.Count == 0) return;
            foreach (var item in matches)
            {
                this.Items.Add(item);
            }
        }

        public ListViewItemEx GetSelectItem()
        {
            // Only the first selected row is returned; null means no row is selected.
            if (SelectedItems.Count == 0) return null;
            return SelectedItems[0] as ListViewItemEx;
        }

        /// <summary>
        /// 添加项
        /// </summary>
        /// <param name="mall_id"></param>
        /// <param name="mall_name"></param>
        public void Add(string mall_id, string mall_name, string cookie, string remark)
        {
            // Unlike AddItem, this builds the item itself and fills the spell key; the remark
            // becomes the first sub-item after the name.
            if (list.FindAll(x => x.mall_id == mall_id).Count == 0)
            {
                var item = new ListViewItemEx();
                item.mall_id = mall_id;
                item.mallNameSpell = getSpell(mall_name);
                item.cookie = cookie;
                item.mall_name = mall_name;
                item.Text = mall_name;
                item.SubItems.Add(remark);
                list.Add(item);
                Items.Add(item);
            }
        }

        public void RemoveItem(string mall_id)
        {
            var index = list.FindIndex(x => x.mall_id == mall_id);
            if (index >= 0)
            {
                // The grid entry is removed by reference before the list entry, since its index is
                // needed to find it.
                Items.Remove(list[index]);
                list.RemoveAt(index);
            }
        }

        public void UpdateTxt(string mall_id, int subIndex, string text)
        {
            var index = list.FindIndex(x => x.mall_id == mall_id);
            if (index >= 0)
            {
                var item = list[index];
                // subIndex 0 is the name text; an index past the sub-item count throws.
                item.SubItems[subIndex].Text = text;
            }
        }
        public string getSpell(string cn)
        {
            string str = "";

            var chrCN = cn.ToCharArray();//把中文转化成char型数组 
            for (var j = 0; j < chrCN.Length; j++)
            {
                byte[] bytCN = System.Text.Encoding.GetEncoding("gb2312").GetBytes(chrCN[j].ToString());
                // Single-byte characters are copied as they are; each two-byte code gets one
                // letter or none.
                if (bytCN.Length > 1)
                {
                    int i1 = bytCN[0];
                    int i2 = bytCN[1];
                    // Example: bytes 200 and 10 give 200 * 256 + 10 = 51210.
                    long chrAsc = i1 * 256 + i2;

                    int[] zms = { 45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 48119, 49062, 49324, 49896, 50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52698, 52698, 52980, 53689, 54481 };
                    for (var i = 0; i < 26; i++)
                    {
                        int k = 55290;
                        // Each range runs from its table value up to the next one, and the last
                        // ends at 55290; 51210 falls in [50906, 51387) at i = 16.
                        if (i != 25) k = zms[i + 1];
                        if (zms[i] <= chrAsc && chrAsc < k)
                        {
                            // i = 16 gives byte 81, upper-case Q, lowered to q; a code outside
                            // every range adds nothing.
                            str += Encoding.Default.GetString(new byte[] { (byte)(65 + i), }).ToLower();
                            break;
                        }
                    }
                }
                else
                {
                    str += chrCN[j].ToString();
                }
            }
            return str;
        }
    }

    /// <summary>
    /// 带店铺信息的ListView项
    /// </summary>
    public class ListViewItemEx : ListViewItem
    {
        public ListViewItemEx()
        {
        }

        /// <summary>
        /// 店铺ID
        /// </summary>
        public string mall_id { get; set; }

        /// <summary>
        /// 店铺名称
        /// </summary>
        public string mall_name { get; set; }

        /// <summary>
        /// 店铺cookie
        /// </summary>
        public string cookie { get; set; }

        public string mallNameSpell { get; set; }
    }
}
