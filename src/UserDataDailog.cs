/*
 * Shows the saved records in a details list that can be re-sorted four ways and cleared. Selecting
 * a sort index reloads the records from the data file, orders them with the matching
 * Spell.OrderBy* call, and relabels the first six columns from columnTexts. Clearing deletes the
 * data file through AccessFile and empties the list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SpellPictureGame {
	/// <summary>
	/// 排行榜对话框
	/// </summary>
	public class UserDataDailog : Form {
		#region 窗体控件

		private System.ComponentModel.IContainer components = null;
		private ListView userDataListView;
		private ComboBox orderComboBox;
		private Label orderLabel;
		private Button clearButton;
		private Button closeButton;

		#endregion

		/// <summary>
		/// 每种排序的列标题，与Spell.OrderBy*添加的顺序一致
		/// </summary>
		private static readonly string[][] columnTexts = new string[][] {
			new string[] { "名次", "昵称", "综合", "移动次数", "所用时间", "完成时间" },
			new string[] { "名次", "昵称", "移动次数", "综合", "所用时间", "完成时间" },
			new string[] { "名次", "昵称", "所用时间", "综合", "移动次数", "完成时间" },
			new string[] { "名次", "昵称", "完成时间", "所用时间", "综合", "移动次数" }};

		/// <summary>
		/// 构造函数
		/// </summary>
		public UserDataDailog() {
			// Setting SelectedIndex after InitializeComponent fires the handler, so the records
			// load during construction. The designer's default headers match row 1 of columnTexts.
			this.InitializeComponent();
			// 默认按移动次数排序，与拼图成功后显示的排名一致
			this.orderComboBox.SelectedIndex = 1;
		}

		/// <summary>
		/// 释放使用的资源
		/// </summary>
		/// <param name="disposing">是否释放托管资源</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// 初始化窗体控件
		/// </summary>
		private void InitializeComponent() {
			this.userDataListView = new ListView();
			this.orderComboBox = new ComboBox();
			this.orderLabel = new Label();
			this.clearButton = new Button();
			this.closeButton = new Button();
			this.SuspendLayout();
			//
			// userDataListView
			//
			this.userDataListView.Columns.Add("名次", 40);
			this.userDataListView.Columns.Add("昵称", 70);
			this.userDataListView.Columns.Add("移动次数", 130);
			this.userDataListView.Columns.Add("综合", 70);
			this.userDataListView.Columns.Add("所用时间", 80);
			this.userDataListView.Columns.Add("完成时间", 130);
			this.userDataListView.FullRowSelect = true;
			this.userDataListView.Location = new Point(12, 38);
			this.userDataListView.Name = "userDataListView";
			this.userDataListView.Size = new Size(540, 250);
			this.userDataListView.TabIndex = 0;
			this.userDataListView.View = View.Details;
			//
			// orderLabel
			//
			this.orderLabel.AutoSize = true;
			this.orderLabel.Location = new Point(12, 15);
			this.orderLabel.Name = "orderLabel";
			this.orderLabel.Size = new Size(65, 12);
			this.orderLabel.TabIndex = 1;
			this.orderLabel.Text = "排序方式：";
			//
			// orderComboBox
			//
			this.orderComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.orderComboBox.Items.AddRange(new object[] {
				"综合",
				"移动次数",
				"所用时间",
				"完成时间"});
			this.orderComboBox.Location = new Point(83, 12);
			this.orderComboBox.Name = "orderComboBox";
			this.orderComboBox.Size = new Size(100, 20);
			this.orderComboBox.TabIndex = 2;
			this.orderComboBox.SelectedIndexChanged += new EventHandler(this.OnOrderComboBoxSelectedIndexChanged);
			//
			// clearButton
			//
			this.clearButton.Location = new Point(396, 296);
			this.clearButton.Name = "clearButton";
			this.clearButton.Size = new Size(75, 23);
			this.clearButton.TabIndex = 3;
			this.clearButton.Text = "清空";
			this.clearButton.UseVisualStyleBackColor = true;
			this.clearButton.Click += new EventHandler(this.OnClearButtonClick);
			//
			// closeButton
			//
			this.closeButton.DialogResult = DialogResult.Cancel;
			this.closeButton.Location = new Point(477, 296);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new Size(75, 23);
			this.closeButton.TabIndex = 4;
			this.closeButton.Text = "关闭";
			this.closeButton.UseVisualStyleBackColor = true;
			//
			// UserDataDailog
			//
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.closeButton;
			this.ClientSize = new Size(564, 331);
			this.Controls.Add(this.userDataListView);
			this.Controls.Add(this.orderLabel);
			this.Controls.Add(this.orderComboBox);
			this.Controls.Add(this.clearButton);
			this.Controls.Add(this.closeButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UserDataDailog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "排行榜";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// 排序方式选择事件，按选择的方式重新显示记录
		/// </summary>
		/// <param name="sender">触发事件对象</param>
		/// <param name="e">触发事件的数据</param>
		private void OnOrderComboBoxSelectedIndexChanged(object sender,EventArgs e) {
			// The index also picks the column labels, so the combo item order must match both
			// columnTexts and the switch.
			int index = this.orderComboBox.SelectedIndex;
			// The file is read on every change, so records written after the dialog opened still
			// appear.
			UserData[] dataArr = AccessFile.ReadUserData().ToArray();
			ListViewItem[] itemArr;
			switch (index) {
				case 0:
					itemArr = Spell.OrderByCollectivity(dataArr);
					break;
				case 1:
					itemArr = Spell.OrderByMoveTime(dataArr);
					break;
				case 2:
					itemArr = Spell.OrderByUseTime(dataArr);
					break;
				// Index 3 and any other value fall through to ordering by completion time.
				default:
					itemArr = Spell.OrderByPlayTime(dataArr);
					break;
			}
			// Only the header texts change and the columns keep their widths, so each OrderBy*
			// must fill sub-items in the matching order.
			for (int i = 0; i < columnTexts[index].Length; i++) {
				this.userDataListView.Columns[i].Text = columnTexts[index][i];
			}
			this.userDataListView.Items.Clear();
			this.userDataListView.Items.AddRange(itemArr);
		}

		/// <summary>
		/// 清空按钮点击事件，删除数据文件（保留备份）
		/// </summary>
		/// <param name="sender">触发事件对象</param>
		/// <param name="e">触发事件的数据</param>
		private void OnClearButtonClick(object sender,EventArgs e) {
			AccessFile.DelectUserData();
			// The list is emptied directly, without reloading the file.
			this.userDataListView.Items.Clear();
		}
	}
}
