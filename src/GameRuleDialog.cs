/*
 * Shows the game rules as fixed text in a read-only, multiline, vertically scrolling text box with
 * an OK button. The button sets DialogResult to OK, is the AcceptButton, and takes tab index 0 so
 * it gets focus before the text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SpellPictureGame {
	/// <summary>
	/// 游戏规则对话框
	/// </summary>
	public class GameRuleDialog : Form {
		#region 窗体控件

		private System.ComponentModel.IContainer components = null;
		private TextBox ruleTextBox;
		private Button okButton;

		#endregion

		/// <summary>
		/// 构造函数
		/// </summary>
		public GameRuleDialog() {
			this.InitializeComponent();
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
			this.ruleTextBox = new TextBox();
			this.okButton = new Button();
			this.SuspendLayout();
			//
			// ruleTextBox
			//
			this.ruleTextBox.Location = new Point(12, 12);
			this.ruleTextBox.Multiline = true;
			this.ruleTextBox.Name = "ruleTextBox";
			this.ruleTextBox.ReadOnly = true;
			this.ruleTextBox.ScrollBars = ScrollBars.Vertical;
			this.ruleTextBox.Size = new Size(360, 200);
			this.ruleTextBox.TabIndex = 1;
			this.ruleTextBox.Text = "1、在“工具”菜单中选择图片，并选择等级（3*3到6*6）。\r\n" +
				"2、点击“开始”，图片被打乱，最后一块移到拼图框旁边，它的位置成为空白。\r\n" +
				"3、点击空白旁边的图片块，它就移到空白处。\r\n" +
				"4、所有图片块都回到原位后，点击拼图框旁边的最后一块把它放回去，拼图成功。\r\n" +
				"5、按移动次数在同等级的成绩中排名。\r\n" +
				"6、开启倒计时后，到了设定的时间还没拼好，本局失败。\r\n" +
				"7、“工具”菜单中的“提示”标出下一步要点击的图片块。";
			//
			// okButton
			//
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Location = new Point(297, 222);
			this.okButton.Name = "okButton";
			this.okButton.Size = new Size(75, 23);
			this.okButton.TabIndex = 0;
			this.okButton.Text = "确定";
			this.okButton.UseVisualStyleBackColor = true;
			//
			// GameRuleDialog
			//
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(384, 257);
			this.Controls.Add(this.ruleTextBox);
			this.Controls.Add(this.okButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GameRuleDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "游戏规则";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
