/*
 * Builds a demo window with a ListViewEx of two columns and three shop rows filling the form. A
 * text box at the top calls Sarch on every text change, so the rows are filtered as the user
 * types.
 */
using System;
using System.Windows.Forms;
using ControlEx;

namespace Example
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            var listView = new ListViewEx { Dock = DockStyle.Fill };
            listView.Columns.Add("店铺", 150);
            listView.Columns.Add("备注", 150);
            // InitListView runs before the first Add, because Add stores each row in the list this
            // call sets up.
            listView.InitListView();
            listView.Add("1001", "大鹏店", "", "首页");
            listView.Add("1002", "小米之家", "", "旗舰");
            listView.Add("1003", "Apple Store", "", "海外");

            var search = new TextBox { Dock = DockStyle.Top };
            search.TextChanged += (s, e) => listView.Sarch(search.Text);

            var form = new Form { Text = "ControlEx", Width = 340, Height = 220 };
            form.Controls.Add(listView);
            form.Controls.Add(search);
            Application.Run(form);
        }
    }
}
