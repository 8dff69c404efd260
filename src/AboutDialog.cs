/*
 * Builds a fixed-size about box with one centred bold title label and an OK button. The button
 * sets the form's DialogResult to OK and is also the AcceptButton, so pressing Enter does the
 * same.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SpellPictureGame {
	/// <summary>
	/// 关于对话框
	/// </summary>
	public class AboutDialog : Form {
		#region 窗体控件

		private System.ComponentModel.IContainer components = null;
		private Label nameLabel;
		private Button okButton;

		#endregion

		/// <summary>
		/// 构造函数
		/// </summary>
		public AboutDialog() {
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
			this.nameLabel = new Label();
			this.okButton = new Button();
			this.SuspendLayout();
			//
			// nameLabel
			//
			this.nameLabel.Font = new Font("宋体", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
			this.nameLabel.Location = new Point(12, 20);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new Size(236, 30);
			this.nameLabel.TabIndex = 0;
			this.nameLabel.Text = "David拼图";
			this.nameLabel.TextAlign = ContentAlignment.MiddleCenter;
			//
			// okButton
			//
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Location = new Point(92, 66);
			this.okButton.Name = "okButton";
			this.okButton.Size = new Size(75, 23);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "确定";
			this.okButton.UseVisualStyleBackColor = true;
			//
			// AboutDialog
			//
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(260, 101);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.okButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "关于";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
