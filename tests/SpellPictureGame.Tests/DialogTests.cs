/*
 * Drives the ranking, rules and about dialogs through TestBase helpers that find controls by name
 * and click them. The ranking test writes two records, reads rows under three sort orders, then
 * clears and checks that the data file is gone while a backup still holds both records.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SpellPictureGame.Tests
{
    public class DialogTests : TestBase
    {
        /// <summary>
        /// Flattens an item's sub-items into their texts.
        /// </summary>
        private static string[] Row(ListViewItem item)
        {
            return item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
        }

        [Fact]
        public void RankingListsRecordsInEachOrderAndClearKeepsBackup()
        {
            DateTime day = new DateTime(2026, 1, 1);
            // slow has 10 moves + 100 s = 110 combined; many has 50 + 20 = 70. Their grades
            // differ, yet both are listed, so the list is not filtered by grade.
            UserData slow = new UserData("slow", 3, 10, DateTime.MinValue.AddSeconds(100)) { PlayDateTime = day };
            UserData many = new UserData("many", 4, 50, DateTime.MinValue.AddSeconds(20)) { PlayDateTime = day.AddDays(1) };
            AccessFile.WriteUserData(new[] { many, slow });

            UserDataDailog dialog = new UserDataDailog();
            dialog.Show();
            ListView list = Find<ListView>(dialog, "userDataListView");
            // The default sort is by moves, so slow (10) comes before many (50).
            Assert.Equal(new[] { "名次", "昵称", "移动次数", "综合" }, list.Columns.Cast<ColumnHeader>().Take(4).Select(c => c.Text));
            Assert.Equal(new[] { "1", "slow", "10", "110" }, Row(list.Items[0]).Take(4));
            Assert.Equal("many", list.Items[1].SubItems[1].Text);

            // Combined order puts many (70) before slow (110).
            Find<ComboBox>(dialog, "orderComboBox").SelectedIndex = 0;
            Assert.Equal(new[] { "名次", "昵称", "综合", "移动次数" }, list.Columns.Cast<ColumnHeader>().Take(4).Select(c => c.Text));
            Assert.Equal(new[] { "1", "many", "70", "50" }, Row(list.Items[0]).Take(4));

            // Completion-time order lists many, the later record, first.
            Find<ComboBox>(dialog, "orderComboBox").SelectedIndex = 3;
            Assert.Equal("完成时间", list.Columns[2].Text);
            Assert.Equal("many", list.Items[0].SubItems[1].Text);

            Click(dialog, "clearButton");
            Assert.Empty(list.Items);
            Assert.False(File.Exists(AccessFile.dataFileName));
            // Splitting on the tag yields one more piece than there are tags, so this counts two
            // records.
            Assert.Equal(2, File.ReadAllText(Path.Combine(dir, "userDataBackUp.spell")).Split(new[] { "<Record>" }, StringSplitOptions.None).Length - 1);
            dialog.Dispose();
        }

        [Fact]
        public void RuleAndAboutDialogsOpenAndClose()
        {
            foreach (Form dialog in new Form[] { new GameRuleDialog(), new AboutDialog() })
            {
                dialog.Show();
                Assert.Contains(dialog.Text, new[] { "游戏规则", "关于" });
                // okButton's DialogResult sets the form's DialogResult even though the form was
                // shown modeless.
                Click(dialog, "okButton");
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                dialog.Dispose();
            }
        }
    }
}
