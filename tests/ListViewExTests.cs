/*
 * These xUnit tests check how ListViewEx keeps its full collection, list, in step with the visible
 * Items. They cover init, add, remove, update, search, selection and getSpell. Most tests start
 * from the two-row Shops fixture, so each assertion compares against those known rows.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ControlEx;
using Xunit;

namespace ControlEx.Tests
{
    public class ListViewExTests
    {
        /// <summary>
        /// Fixture rows have distinct mall_ids, which the duplicate-id and search tests rely on.
        /// </summary>
        static ListViewEx Shops()
        {
            var lv = new ListViewEx();
            lv.InitListView();
            lv.Add("1", "大鹏店", "ck1", "r1");
            lv.Add("2", "小米", "ck2", "r2");
            return lv;
        }

        [Fact]
        public void InitListView_MakesAnEmptyListOrUsesTheGivenOne()
        {
            var lv = new ListViewEx();
            lv.InitListView();
            Assert.Empty(lv.list);
            var given = new List<ListViewItemEx>();
            lv.InitListView(given);
            Assert.Same(given, lv.list);
        }

        [Fact]
        public void Add_FillsTheRowOncePerMallId()
        {
            var lv = Shops();
            // This row reuses mall_id 1, so the call must change nothing: both counts stay at 2,
            // and row 0 keeps its first name, remark and cookie.
            lv.Add("1", "别的", "ck3", "r3");
            var item = (ListViewItemEx)lv.Items[0];
            Assert.Equal(2, lv.list.Count);
            Assert.Equal(2, lv.Items.Count);
            Assert.Equal("大鹏店", item.Text);
            Assert.Equal("r1", item.SubItems[1].Text);
            // Add derives the spelling from the name: the three characters of 大鹏店 give the
            // lowercase initials dpd.
            Assert.Equal("dpd", item.mallNameSpell);
            Assert.Equal("ck1", item.cookie);
        }

        [Fact]
        public void AddItem_AddsToListAndItemsOncePerMallId()
        {
            var lv = Shops();
            var item = new ListViewItemEx { mall_id = "9", mall_name = "nine", Text = "nine" };
            lv.AddItem(item);
            // The second item reuses mall_id 9 and is dropped, so both collections stay at three.
            lv.AddItem(new ListViewItemEx { mall_id = "9" });
            Assert.Equal(3, lv.list.Count);
            Assert.Equal(3, lv.Items.Count);
            Assert.Same(item, lv.Items[2]);
        }

        [Fact]
        public void Sarch_FindsByNameSpellingAndIdAndRestoresHiddenRows()
        {
            var lv = Shops();
            lv.Sarch("鹏");
            Assert.Equal("1", ((ListViewItemEx)Assert.Single(lv.Items)).mall_id);
            // This query matches only through the spelling field, since no name or id contains xm.
            lv.Sarch("xm");
            Assert.Equal("2", ((ListViewItemEx)Assert.Single(lv.Items)).mall_id);
            lv.Sarch("2");
            Assert.Equal("2", ((ListViewItemEx)Assert.Single(lv.Items)).mall_id);
            // A miss empties Items while list keeps both rows, which is what lets the empty query
            // below restore them.
            lv.Sarch("none");
            Assert.Empty(lv.Items);
            Assert.Equal(2, lv.list.Count);
            lv.Sarch("");
            Assert.Equal(2, lv.Items.Count);
        }

        [Fact]
        public void GetSelectItem_ReturnsNullOrTheSelectedRow()
        {
            using (var form = new Form())
            {
                var lv = Shops();
                form.Controls.Add(lv);
                form.Show();
                Assert.Null(lv.GetSelectItem());
                lv.Items[1].Selected = true;
                // The selected row is the very object held in list, not a copy.
                Assert.Same(lv.list[1], lv.GetSelectItem());
            }
        }

        [Fact]
        public void RemoveItem_RemovesFromListAndItemsAndIgnoresUnknownIds()
        {
            var lv = Shops();
            lv.RemoveItem("1");
            lv.RemoveItem("x");
            Assert.Equal("2", Assert.Single(lv.list).mall_id);
            Assert.Same(lv.list[0], Assert.Single(lv.Items));
        }

        [Fact]
        public void UpdateTxt_SetsTheSubItemOfThatRowAndIgnoresUnknownIds()
        {
            var lv = Shops();
            lv.UpdateTxt("2", 1, "new");
            // Index 0 addresses the row's own text, and index 1 the first sub-column.
            lv.UpdateTxt("2", 0, "renamed");
            lv.UpdateTxt("x", 1, "lost");
            Assert.Equal("new", lv.list[1].SubItems[1].Text);
            Assert.Equal("renamed", lv.list[1].Text);
            Assert.Equal("r1", lv.list[0].SubItems[1].Text);
        }

        [Fact]
        public void GetSpell_KeepsAsciiGivesLowercaseInitialsAndDropsCodesOutsideEveryRange()
        {
            // ASCII characters pass through unchanged, while the Chinese character becomes its
            // lowercase initial.
            Assert.Equal("a1d", new ListViewEx().getSpell("a1店"));
            // The full-width comma is not ASCII, and neither character falls in any range getSpell
            // maps, so the result is empty.
            Assert.Equal("", new ListViewEx().getSpell("，亍"));
        }
    }
}
