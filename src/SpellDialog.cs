/*
 * Runs a sliding-tile picture puzzle in a Windows Forms window and passes every board change to a
 * SpellManager, whose data object holds the tiles, the blank cell and the image. Game state lives
 * in the button captions ("开始"/"停止", "暂停"/"继续") together with the canSpell, emptyIn and
 * beginCountDown flags, and many handlers branch on those captions. While a game runs, the last
 * tile sits in lastImagePictureBox and the blank sits inside the grid. Clicks on the grid move
 * tiles through the manager, and the game is won only when the last tile is clicked back into the
 * last cell. A one-second timer advances the elapsed time and the optional countdown. Settings are
 * read from AccessFile at startup and written back when the form closes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SpellPictureGame.Properties;

namespace SpellPictureGame {
	/// <summary>
	/// 拼图对话框
	/// </summary>
	public class SpellDialog : Form {
		#region 窗体控件

		private System.ComponentModel.IContainer components = null;
		private MenuStrip menuStrip1;
		private Timer gameTimer;
		private Label userDataLabel;
		private ToolStripMenuItem 文件FToolStripMenuItem1;
		private ToolStripMenuItem 排行榜PToolStripMenuItem;
		private ToolStripMenuItem 退出QToolStripMenuItem;
		private ToolStripMenuItem 工具TToolStripMenuItem1;
		private ToolStripMenuItem choiceImageToolStripMenuItem1;
		private ToolStripMenuItem soundTurnOnToolStripMenuItem;
		private ToolStripMenuItem 帮助HToolStripMenuItem;
		private ToolStripMenuItem 关于AToolStripMenuItem;
		private ToolStripMenuItem showPictureToolStripMenuItem;
		private ProgressBar countDownProgressBar;
		private Button pauseButton;
		private TextBox nameTextBox;
		private Label useTimeLabel;
		private Label moveTimeLabel;
		private Label label3;
		private Label label2;
		private ComboBox gradeComboBox;
		private Label label4;
		private Label label1;
		private Button startButton;
		private PictureBox miniPictureBox;
		private PictureBox spellPictureBox;
		private ToolStripMenuItem gameRuleToolStripMenuItem;
		private PictureBox lastImagePictureBox;
		private GroupBox groupBox1;
		private ComboBox minuteComboBox;
		private ComboBox secondComboBox;
		private Label label5;
		private Label label7;
		private TextBox textBox1;
		private CheckBox countdownCheckBox;
		private Label label8;
		private Label label6;
		private ToolStripMenuItem 视图VToolStripMenuItem;
		private ToolStripMenuItem 界面尺寸MToolStripMenuItem;
		private ToolStripMenuItem 最大LToolStripMenuItem;
		private ToolStripMenuItem 中CToolStripMenuItem;
		private ToolStripMenuItem 最小MToolStripMenuItem;
		private ToolStripMenuItem 导入图片IToolStripMenuItem;
		private ToolStripMenuItem promptToolStripMenuItem;

		#endregion

		#region 成员域

		/// <summary>
		/// True only between StartSpell and a stop or a win; grid clicks are ignored while it is
		/// false.
		/// </summary>
		private bool canSpell = false;
		/// <summary>
		/// Set by ControlCountdown from the checkbox; the timer advances the countdown bar only
		/// while this and the checkbox are both true.
		/// </summary>
		private bool beginCountDown = false;
		private SetData setData;
		private int grade;
		private int moveTime;
		private DateTime useTime;
		/// <summary>
		/// Countdown length in whole seconds, computed by SetCountDownValue when a game starts.
		/// </summary>
		private int countDownTime;
		private ToolStripMenuItem[] toolArr;
		private SpellManager manager;
		private PromptData prompt;
		/// <summary>
		/// True while the last tile is out in lastImagePictureBox and the blank is inside the grid;
		/// false when the last tile is back in its cell.
		/// </summary>
		private bool emptyIn = false;
		/// <summary>
		/// Form size recorded at the start of a resize drag; OnSpellDialogSizeChanged measures the
		/// width change from it.
		/// </summary>
		private int spellDialogResizeBeginSizeW;
		private int spellDialogResizeBeginSizeH;
		private PlayMusic player = new PlayMusic();

		#endregion

		/// <summary>
		/// 构造函数
		/// </summary>
		public SpellDialog() {
			this.InitializeComponent();
			// This fires OnGradeSelectedIndexChanged, which sets grade to 3 before the manager is
			// built; the manager is still null, so the last-tile box is not repositioned yet.
			this.gradeComboBox.SelectedIndex = 0;
			// DateTime.MinValue has a time of day of zero, so the label starts at a zero elapsed
			// time.
			useTimeLabel.Text = DateTime.MinValue.ToLongTimeString();
			this.manager = new SpellManager(this.grade,this.spellPictureBox.Width);
			this.manager.data.CurrentImageChanged+=new EventHandler(SetChoiceImageMenuStripToolImage);
			this.spellPictureBox.Image = this.manager.GetStartImage();
			this.miniPictureBox.Image = Resources.davidptImage;
			this.IsFinished = false;
			this.RebuildImageMenuItem();
			//
			//设置用户数据的位置
			//
			this.SetUserDataLabel();

			//
			//初始化倒计时间
			//
			this.InitCountdown();
			// The side box starts with the empty image because no tile has been taken out yet.
			lastImagePictureBox.Image = Spell.GetEmptyImage(Resources.emptyImage);
			// Seeds the resize baseline so a size change made before any drag, such as one from
			// the size menu, still has a reference point.
			spellDialogResizeBeginSizeW = this.Width;
			spellDialogResizeBeginSizeH = this.Height;

			//
			//初始化菜单
			//
			InitDialogSetting();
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpellDialog));
			this.menuStrip1 = new MenuStrip();
			this.文件FToolStripMenuItem1 = new ToolStripMenuItem();
			this.排行榜PToolStripMenuItem = new ToolStripMenuItem();
			this.退出QToolStripMenuItem = new ToolStripMenuItem();
			this.视图VToolStripMenuItem = new ToolStripMenuItem();
			this.界面尺寸MToolStripMenuItem = new ToolStripMenuItem();
			this.最大LToolStripMenuItem = new ToolStripMenuItem();
			this.中CToolStripMenuItem = new ToolStripMenuItem();
			this.最小MToolStripMenuItem = new ToolStripMenuItem();
			this.工具TToolStripMenuItem1 = new ToolStripMenuItem();
			this.choiceImageToolStripMenuItem1 = new ToolStripMenuItem();
			this.soundTurnOnToolStripMenuItem = new ToolStripMenuItem();
			this.showPictureToolStripMenuItem = new ToolStripMenuItem();
			this.导入图片IToolStripMenuItem = new ToolStripMenuItem();
			this.promptToolStripMenuItem = new ToolStripMenuItem();
			this.帮助HToolStripMenuItem = new ToolStripMenuItem();
			this.gameRuleToolStripMenuItem = new ToolStripMenuItem();
			this.关于AToolStripMenuItem = new ToolStripMenuItem();
			this.gameTimer = new Timer(this.components);
			this.userDataLabel = new Label();
			this.countDownProgressBar = new ProgressBar();
			this.pauseButton = new Button();
			this.nameTextBox = new TextBox();
			this.useTimeLabel = new Label();
			this.moveTimeLabel = new Label();
			this.label3 = new Label();
			this.label2 = new Label();
			this.gradeComboBox = new ComboBox();
			this.label4 = new Label();
			this.label1 = new Label();
			this.startButton = new Button();
			this.miniPictureBox = new PictureBox();
			this.spellPictureBox = new PictureBox();
			this.lastImagePictureBox = new PictureBox();
			this.groupBox1 = new GroupBox();
			this.countdownCheckBox = new CheckBox();
			this.textBox1 = new TextBox();
			this.minuteComboBox = new ComboBox();
			this.secondComboBox = new ComboBox();
			this.label5 = new Label();
			this.label8 = new Label();
			this.label6 = new Label();
			this.label7 = new Label();
			this.menuStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.miniPictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spellPictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lastImagePictureBox)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			//
			// menuStrip1
			//
			this.menuStrip1.Items.AddRange(new ToolStripItem[] {
				this.文件FToolStripMenuItem1,
				this.视图VToolStripMenuItem,
				this.工具TToolStripMenuItem1,
				this.帮助HToolStripMenuItem});
			this.menuStrip1.Location = new Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new Size(580, 25);
			this.menuStrip1.TabIndex = 0;
			this.menuStrip1.Text = "menuStrip1";
			//
			// 文件FToolStripMenuItem1
			//
			this.文件FToolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] {
				this.排行榜PToolStripMenuItem,
				this.退出QToolStripMenuItem});
			this.文件FToolStripMenuItem1.Name = "文件FToolStripMenuItem1";
			this.文件FToolStripMenuItem1.Size = new Size(58, 21);
			this.文件FToolStripMenuItem1.Text = "文件(&F)";
			//
			// 排行榜PToolStripMenuItem
			//
			this.排行榜PToolStripMenuItem.Name = "排行榜PToolStripMenuItem";
			this.排行榜PToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.P;
			this.排行榜PToolStripMenuItem.Size = new Size(171, 22);
			this.排行榜PToolStripMenuItem.Text = "排行榜(&P)";
			this.排行榜PToolStripMenuItem.Click += new EventHandler(this.OnOrderToolStripMenuItemClick);
			//
			// 退出QToolStripMenuItem
			//
			this.退出QToolStripMenuItem.Name = "退出QToolStripMenuItem";
			this.退出QToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.Q;
			this.退出QToolStripMenuItem.Size = new Size(171, 22);
			this.退出QToolStripMenuItem.Text = "退出(&Q)";
			this.退出QToolStripMenuItem.Click += new EventHandler(this.quitToolStripMenuItem_Click);
			//
			// 视图VToolStripMenuItem
			//
			this.视图VToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
				this.界面尺寸MToolStripMenuItem});
			this.视图VToolStripMenuItem.Name = "视图VToolStripMenuItem";
			this.视图VToolStripMenuItem.Size = new Size(60, 21);
			this.视图VToolStripMenuItem.Text = "视图(&V)";
			//
			// 界面尺寸MToolStripMenuItem
			//
			this.界面尺寸MToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
				this.最大LToolStripMenuItem,
				this.中CToolStripMenuItem,
				this.最小MToolStripMenuItem});
			this.界面尺寸MToolStripMenuItem.Name = "界面尺寸MToolStripMenuItem";
			this.界面尺寸MToolStripMenuItem.Size = new Size(144, 22);
			this.界面尺寸MToolStripMenuItem.Text = "界面尺寸(&M)";
			//
			// 最大LToolStripMenuItem
			//
			this.最大LToolStripMenuItem.Name = "最大LToolStripMenuItem";
			this.最大LToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.L;
			this.最大LToolStripMenuItem.Size = new Size(169, 22);
			this.最大LToolStripMenuItem.Text = "最大(&L)";
			this.最大LToolStripMenuItem.Click += new EventHandler(this.最大LToolStripMenuItem_Click);
			//
			// 中CToolStripMenuItem
			//
			this.中CToolStripMenuItem.Name = "中CToolStripMenuItem";
			this.中CToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.C;
			this.中CToolStripMenuItem.Size = new Size(169, 22);
			this.中CToolStripMenuItem.Text = "中(&C)";
			this.中CToolStripMenuItem.Click += new EventHandler(this.中CToolStripMenuItem_Click);
			//
			// 最小MToolStripMenuItem
			//
			this.最小MToolStripMenuItem.Name = "最小MToolStripMenuItem";
			this.最小MToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.M;
			this.最小MToolStripMenuItem.Size = new Size(169, 22);
			this.最小MToolStripMenuItem.Text = "最小(&M)";
			this.最小MToolStripMenuItem.Click += new EventHandler(this.最小MToolStripMenuItem_Click);
			//
			// 工具TToolStripMenuItem1
			//
			this.工具TToolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] {
				this.choiceImageToolStripMenuItem1,
				this.soundTurnOnToolStripMenuItem,
				this.showPictureToolStripMenuItem,
				this.导入图片IToolStripMenuItem,
				this.promptToolStripMenuItem});
			this.工具TToolStripMenuItem1.Name = "工具TToolStripMenuItem1";
			this.工具TToolStripMenuItem1.Size = new Size(59, 21);
			this.工具TToolStripMenuItem1.Text = "工具(&T)";
			//
			// choiceImageToolStripMenuItem1
			//
			this.choiceImageToolStripMenuItem1.AutoToolTip = true;
			this.choiceImageToolStripMenuItem1.Name = "choiceImageToolStripMenuItem1";
			this.choiceImageToolStripMenuItem1.Size = new Size(183, 22);
			this.choiceImageToolStripMenuItem1.Text = "选择图片(&C)";
			this.choiceImageToolStripMenuItem1.ToolTipText = "sdd";
			//
			// soundTurnOnToolStripMenuItem
			//
			this.soundTurnOnToolStripMenuItem.Checked = true;
			this.soundTurnOnToolStripMenuItem.CheckState = CheckState.Checked;
			this.soundTurnOnToolStripMenuItem.Name = "soundTurnOnToolStripMenuItem";
			this.soundTurnOnToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.S;
			this.soundTurnOnToolStripMenuItem.Size = new Size(183, 22);
			this.soundTurnOnToolStripMenuItem.Text = "开启声音(&S)";
			this.soundTurnOnToolStripMenuItem.Click += new EventHandler(this.OnSoundTurnOnToolStripMenuItemClick);
			//
			// showPictureToolStripMenuItem
			//
			this.showPictureToolStripMenuItem.Name = "showPictureToolStripMenuItem";
			this.showPictureToolStripMenuItem.Size = new Size(183, 22);
			this.showPictureToolStripMenuItem.Text = "查看图片(&L)";
			this.showPictureToolStripMenuItem.Click += new EventHandler(this.OnShowCurentPictureToolStripMenuClick);
			//
			// 导入图片IToolStripMenuItem
			//
			this.导入图片IToolStripMenuItem.Name = "导入图片IToolStripMenuItem";
			this.导入图片IToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.A;
			this.导入图片IToolStripMenuItem.Size = new Size(183, 22);
			this.导入图片IToolStripMenuItem.Text = "导入图片(&I)";
			this.导入图片IToolStripMenuItem.Click += new EventHandler(this.OnAppendFileMenuItemClick);
			//
			// promptToolStripMenuItem
			//
			this.promptToolStripMenuItem.Name = "promptToolStripMenuItem";
			this.promptToolStripMenuItem.Size = new Size(183, 22);
			this.promptToolStripMenuItem.Text = "提示(&P)";
			this.promptToolStripMenuItem.Click += new EventHandler(this.OnPromptToolStripMenuItemClick);
			//
			// 帮助HToolStripMenuItem
			//
			this.帮助HToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
				this.gameRuleToolStripMenuItem,
				this.关于AToolStripMenuItem});
			this.帮助HToolStripMenuItem.Name = "帮助HToolStripMenuItem";
			this.帮助HToolStripMenuItem.Size = new Size(61, 21);
			this.帮助HToolStripMenuItem.Text = "帮助(&H)";
			//
			// gameRuleToolStripMenuItem
			//
			this.gameRuleToolStripMenuItem.Name = "gameRuleToolStripMenuItem";
			this.gameRuleToolStripMenuItem.Size = new Size(140, 22);
			this.gameRuleToolStripMenuItem.Text = "游戏规则(&R)";
			this.gameRuleToolStripMenuItem.Click += new EventHandler(this.OnGameRuleToolStripMenuItemClick);
			//
			// 关于AToolStripMenuItem
			//
			this.关于AToolStripMenuItem.Name = "关于AToolStripMenuItem";
			this.关于AToolStripMenuItem.Size = new Size(140, 22);
			this.关于AToolStripMenuItem.Text = "关于(&A)";
			this.关于AToolStripMenuItem.Click += new EventHandler(this.OnAboutToolStripMenuClick);
			//
			// gameTimer
			//
			this.gameTimer.Interval = 1000;
			this.gameTimer.Tick += new EventHandler(this.OnGameTimerTick);
			//
			// userDataLabel
			//
			this.userDataLabel.AutoSize = true;
			this.userDataLabel.BackColor = SystemColors.Control;
			this.userDataLabel.Font = new Font("华文行楷", 14F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			this.userDataLabel.ForeColor = Color.Blue;
			this.userDataLabel.Location = new Point(237, 78);
			this.userDataLabel.Name = "userDataLabel";
			this.userDataLabel.Size = new Size(0, 16);
			this.userDataLabel.TabIndex = 9;
			//
			// countDownProgressBar
			//
			this.countDownProgressBar.Location = new Point(12, 298);
			this.countDownProgressBar.Name = "countDownProgressBar";
			this.countDownProgressBar.Size = new Size(128, 15);
			this.countDownProgressBar.TabIndex = 36;
			this.countDownProgressBar.Visible = false;
			//
			// pauseButton
			//
			this.pauseButton.Enabled = false;
			this.pauseButton.Location = new Point(85, 217);
			this.pauseButton.Name = "pauseButton";
			this.pauseButton.Size = new Size(55, 23);
			this.pauseButton.TabIndex = 35;
			this.pauseButton.Text = "暂停";
			this.pauseButton.UseVisualStyleBackColor = true;
			this.pauseButton.Click += new EventHandler(this.OnPauseButtonClick);
			//
			// nameTextBox
			//
			this.nameTextBox.Location = new Point(51, 162);
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Size = new Size(89, 21);
			this.nameTextBox.TabIndex = 34;
			this.nameTextBox.Text = "Ixmelix";
			//
			// useTimeLabel
			//
			this.useTimeLabel.AutoSize = true;
			this.useTimeLabel.BackColor = SystemColors.Control;
			this.useTimeLabel.Font = new Font("宋体", 11F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
			this.useTimeLabel.Location = new Point(73, 273);
			this.useTimeLabel.Name = "useTimeLabel";
			this.useTimeLabel.Size = new Size(16, 15);
			this.useTimeLabel.TabIndex = 32;
			this.useTimeLabel.Text = "0";
			//
			// moveTimeLabel
			//
			this.moveTimeLabel.AutoSize = true;
			this.moveTimeLabel.BackColor = SystemColors.Control;
			this.moveTimeLabel.Font = new Font("宋体", 11F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
			this.moveTimeLabel.Location = new Point(73, 250);
			this.moveTimeLabel.Name = "moveTimeLabel";
			this.moveTimeLabel.Size = new Size(16, 15);
			this.moveTimeLabel.TabIndex = 33;
			this.moveTimeLabel.Text = "0";
			//
			// label3
			//
			this.label3.AutoSize = true;
			this.label3.Location = new Point(16, 276);
			this.label3.Name = "label3";
			this.label3.Size = new Size(65, 12);
			this.label3.TabIndex = 31;
			this.label3.Text = "所用时间：";
			//
			// label2
			//
			this.label2.AutoSize = true;
			this.label2.Location = new Point(16, 253);
			this.label2.Name = "label2";
			this.label2.Size = new Size(65, 12);
			this.label2.TabIndex = 30;
			this.label2.Text = "移动次数：";
			//
			// gradeComboBox
			//
			this.gradeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.gradeComboBox.FormattingEnabled = true;
			this.gradeComboBox.Items.AddRange(new object[] {
				"3",
				"4",
				"5",
				"6"});
			this.gradeComboBox.Location = new Point(51, 189);
			this.gradeComboBox.Name = "gradeComboBox";
			this.gradeComboBox.Size = new Size(89, 20);
			this.gradeComboBox.TabIndex = 29;
			this.gradeComboBox.SelectedIndexChanged += new EventHandler(this.OnGradeSelectedIndexChanged);
			//
			// label4
			//
			this.label4.AutoSize = true;
			this.label4.Location = new Point(16, 165);
			this.label4.Name = "label4";
			this.label4.Size = new Size(41, 12);
			this.label4.TabIndex = 27;
			this.label4.Text = "昵称：";
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new Point(16, 192);
			this.label1.Name = "label1";
			this.label1.Size = new Size(35, 12);
			this.label1.TabIndex = 28;
			this.label1.Text = "等级:";
			//
			// startButton
			//
			this.startButton.Location = new Point(16, 217);
			this.startButton.Name = "startButton";
			this.startButton.Size = new Size(55, 23);
			this.startButton.TabIndex = 26;
			this.startButton.Text = "开始";
			this.startButton.UseVisualStyleBackColor = true;
			this.startButton.Click += new EventHandler(this.OnStartButtonClick);
			//
			// miniPictureBox
			//
			this.miniPictureBox.BorderStyle = BorderStyle.Fixed3D;
			this.miniPictureBox.Location = new Point(12, 28);
			this.miniPictureBox.Name = "miniPictureBox";
			this.miniPictureBox.Size = new Size(128, 129);
			this.miniPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
			this.miniPictureBox.TabIndex = 25;
			this.miniPictureBox.TabStop = false;
			//
			// spellPictureBox
			//
			this.spellPictureBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.spellPictureBox.BorderStyle = BorderStyle.FixedSingle;
			this.spellPictureBox.Location = new Point(146, 28);
			this.spellPictureBox.Name = "spellPictureBox";
			this.spellPictureBox.Size = new Size(300, 300);
			this.spellPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
			this.spellPictureBox.TabIndex = 14;
			this.spellPictureBox.TabStop = false;
			this.spellPictureBox.MouseClick += new MouseEventHandler(this.OnSpellPictureBoxMouseClick);
			this.spellPictureBox.SizeChanged += new EventHandler(this.OnSpellPictrueBoxSizeChanged);
			//
			// lastImagePictureBox
			//
			this.lastImagePictureBox.Location = new Point(445, 228);
			this.lastImagePictureBox.Name = "lastImagePictureBox";
			this.lastImagePictureBox.Size = new Size(100, 100);
			this.lastImagePictureBox.SizeMode = PictureBoxSizeMode.Zoom;
			this.lastImagePictureBox.TabIndex = 37;
			this.lastImagePictureBox.TabStop = false;
			this.lastImagePictureBox.Click += new EventHandler(this.LastSonImagePictrueBoxClick);
			//
			// groupBox1
			//
			this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.groupBox1.Controls.Add(this.countdownCheckBox);
			this.groupBox1.Controls.Add(this.textBox1);
			this.groupBox1.Controls.Add(this.minuteComboBox);
			this.groupBox1.Controls.Add(this.secondComboBox);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Location = new Point(452, 28);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(120, 183);
			this.groupBox1.TabIndex = 38;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "倒计时";
			//
			// countdownCheckBox
			//
			this.countdownCheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.countdownCheckBox.AutoSize = true;
			this.countdownCheckBox.Location = new Point(10, 20);
			this.countdownCheckBox.Name = "countdownCheckBox";
			this.countdownCheckBox.Size = new Size(84, 16);
			this.countdownCheckBox.TabIndex = 39;
			this.countdownCheckBox.Text = "开始倒计时";
			this.countdownCheckBox.UseVisualStyleBackColor = true;
			this.countdownCheckBox.CheckedChanged += new EventHandler(this.OnCountdownCheckBoxCheckedChanged);
			//
			// textBox1
			//
			this.textBox1.BackColor = SystemColors.Control;
			this.textBox1.BorderStyle = BorderStyle.None;
			this.textBox1.Font = new Font("宋体", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			this.textBox1.Location = new Point(6, 110);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new Size(110, 66);
			this.textBox1.TabIndex = 6;
			this.textBox1.Text = "注意：\r\n  如果没有在这段时间内完成拼图，这次拼图就失败！需重新开始！";
			//
			// minuteComboBox
			//
			this.minuteComboBox.DropDownHeight = 80;
			this.minuteComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.minuteComboBox.DropDownWidth = 37;
			this.minuteComboBox.Enabled = false;
			this.minuteComboBox.FormattingEnabled = true;
			this.minuteComboBox.IntegralHeight = false;
			this.minuteComboBox.Location = new Point(46, 50);
			this.minuteComboBox.Name = "minuteComboBox";
			this.minuteComboBox.Size = new Size(48, 20);
			this.minuteComboBox.TabIndex = 0;
			//
			// secondComboBox
			//
			this.secondComboBox.DropDownHeight = 80;
			this.secondComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.secondComboBox.Enabled = false;
			this.secondComboBox.FormattingEnabled = true;
			this.secondComboBox.IntegralHeight = false;
			this.secondComboBox.Location = new Point(46, 76);
			this.secondComboBox.Name = "secondComboBox";
			this.secondComboBox.Size = new Size(48, 20);
			this.secondComboBox.TabIndex = 0;
			//
			// label5
			//
			this.label5.AutoSize = true;
			this.label5.Location = new Point(99, 79);
			this.label5.Name = "label5";
			this.label5.Size = new Size(17, 12);
			this.label5.TabIndex = 1;
			this.label5.Text = "秒";
			//
			// label8
			//
			this.label8.AutoSize = true;
			this.label8.Location = new Point(8, 79);
			this.label8.Name = "label8";
			this.label8.Size = new Size(41, 12);
			this.label8.TabIndex = 1;
			this.label8.Text = "秒钟：";
			//
			// label6
			//
			this.label6.AutoSize = true;
			this.label6.Location = new Point(8, 53);
			this.label6.Name = "label6";
			this.label6.Size = new Size(41, 12);
			this.label6.TabIndex = 1;
			this.label6.Text = "分钟：";
			//
			// label7
			//
			this.label7.AutoSize = true;
			this.label7.Location = new Point(99, 54);
			this.label7.Name = "label7";
			this.label7.Size = new Size(17, 12);
			this.label7.TabIndex = 1;
			this.label7.Text = "分";
			//
			// SpellDialog
			//
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(580, 336);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.lastImagePictureBox);
			this.Controls.Add(this.countDownProgressBar);
			this.Controls.Add(this.spellPictureBox);
			this.Controls.Add(this.pauseButton);
			this.Controls.Add(this.nameTextBox);
			this.Controls.Add(this.menuStrip1);
			this.Controls.Add(this.useTimeLabel);
			this.Controls.Add(this.miniPictureBox);
			this.Controls.Add(this.moveTimeLabel);
			this.Controls.Add(this.startButton);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.gradeComboBox);
			this.DoubleBuffered = true;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip1;
			this.MaximizeBox = false;
			this.MaximumSize = new Size(987, 900);
			this.MinimumSize = new Size(588, 370);
			this.Name = "SpellDialog";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "David拼图";
			this.ResizeBegin += new EventHandler(this.OnSpellDialogResizeBegin);
			this.SizeChanged += new EventHandler(this.OnSpellDialogSizeChanged);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.miniPictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spellPictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lastImagePictureBox)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// 设置userdataLabel到图拼控件
		/// </summary>
		private void SetUserDataLabel(){
			
			// Puts the label inside the picture box so that its transparent background shows the
			// puzzle image behind it; the location is relative to the picture box.
			this.spellPictureBox.Controls.Add(userDataLabel);
			userDataLabel.BackColor = Color.Transparent;
			userDataLabel.Location = new Point(10,60);
		}

		/// <summary>
		/// 初始化倒计时间的设置
		/// </summary>
		private void InitCountdown() {
			// Fills both combo boxes with the integers 0 to 59. SetCountDownValue parses their
			// Text back into numbers.
			for (int i = 0; i < 60; i++) {
				this.minuteComboBox.Items.Add(i);
			}
			// The default countdown is 1 minute 0 seconds.
			this.minuteComboBox.SelectedIndex = 1;

			for (int i = 0; i < 60; i++) {
				this.secondComboBox.Items.Add(i);
			}
			this.secondComboBox.SelectedIndex = 0;
		}

		/// <summary>
		/// 利用AccessFile类支持的方法设置图拼游戏的配置菜单
		/// </summary>
		private void InitDialogSetting() {
			this.setData = AccessFile.GetSetData();
			this.nameTextBox.Text = setData.Name;
			this.soundTurnOnToolStripMenuItem.Checked = this.setData.Sound;
			// Maps a stored grade of 3–6 onto combo indices 0–3; OnClosing applies the inverse.
			// Changing the index fires the grade handler again, and this time the manager exists.
			this.gradeComboBox.SelectedIndex = this.setData.Grade - 3;
			// Setting Checked to true raises CheckedChanged, which calls ControlCountdown(true)
			// and so StopSpell. No game is running yet, so no confirmation is shown.
			this.countdownCheckBox.Checked = this.setData.CountDown;
			
		}
		
		/// <summary>
		/// 已完成游戏
		/// </summary>
		private bool IsFinished {
			// Write-only flag: it enables the "查看图片" menu after a win and disables it when a new
			// game starts.
			set {
				this.showPictureToolStripMenuItem.Enabled = value;
			}
		}

		/// <summary>
		/// 追加文件菜单点击事件
		/// </summary>
		/// <param name="sender">触发事件对象</param>
		/// <param name="e">触发事件数据</param>
		private void OnAppendFileMenuItemClick(object sender,EventArgs e) {
			//若图片未完成拼图且已开始拼图则终止拼图
			if (this.startButton.Text == "停止" && (!this.manager.ShowDropGame()))
			{
					// The user declined to abandon the running game, so nothing changes.
					return;
			}
			this.StopSpell();
			//对话框文件设置
			OpenFileDialog openFileDialog = new OpenFileDialog();
			// Three filter entries, one per extension; multi-select lets several files be imported
			// in one go.
			openFileDialog.Filter = "JPGE Files (*.jpg)|*.jpg|BMP Files(*.bmp)|*.bmp|PNG Files(*.png)|*.png";
			openFileDialog.Multiselect = true;
			if (this.soundTurnOnToolStripMenuItem.Checked)
			{
				player.PlayOpenMusic();
			}
			//显示对话框供用户选择图片
			if (openFileDialog.ShowDialog() == DialogResult.OK) {
				//1、获取选择的图片名称
				string[] openFilePathes = openFileDialog.FileNames;
				string name;
				// Only the first selected file becomes the current puzzle; the others are only
				// saved and listed.
				if (openFilePathes.Length != 0) {
					name = Path.GetFileNameWithoutExtension(openFilePathes[0]);
				} else {
					name = null;
				}

				//2、追加图片
				AccessFile.SaveImages(openFilePathes);

				//3、重新设置数据集合(更新捆绑)
				this.manager.pictureNames = AccessFile.GetPicturesNames();

				//4、重新加载图片
				if (name != null) {
					// LoadSpellImage searches pictureNames for this name; if no entry matches, the
					// selected index stays as it was, but the image is still loaded by name.
					LoadSpellImage(name);
				}

				//5、重建菜单
				RebuildImageMenuItem();
			}
			// The dialog is disposed whether or not the user confirmed.
			openFileDialog.Dispose();
		}

		/// <summary>
		/// 开始按钮点击事件
		/// </summary>
		/// <param name="sender">触发事件对象</param>
		/// <param name="e">触发事件数据</param>
		private void OnStartButtonClick(object sender,EventArgs e) {
			// The counters are reset on both branches, so a stop followed by a start always begins
			// from zero moves and zero time.
			IsFinished = false;
			moveTime = 0;
			useTime = DateTime.MinValue;
			if (this.startButton.Text == "开始") {
				StartSpell();
			} else {
				StopSpell();
			}
		}
		
		/// <summary>
		/// 开始拼图,初始化数据
		/// </summary>
		public void StartSpell() {
			this.pauseButton.Text = "暂停";
			this.startButton.Text = "停止";
			this.moveTimeLabel.Text = moveTime.ToString();
			this.useTimeLabel.Text = useTime.ToLongTimeString();
			this.userDataLabel.Text = "";
			if (this.soundTurnOnToolStripMenuItem.Checked) {
				this.player.PlayStartMusic();
			}
			// The grid is rebuilt only when the chosen grade differs from the manager's; otherwise
			// the existing tile rectangles are reused.
			if (this.grade != this.manager.data.Grade) {

				this.manager.ResetGrade(this.grade, this.spellPictureBox.Width);
			}
			this.miniPictureBox.Image = this.manager.data.Image;
			// Shuffle first, then SetLastImageOut swaps the last tile out and puts the blank into
			// the last cell, so play starts with the blank in the grid.
			this.spellPictureBox.Image = this.manager.BuildRadomImage();
			this.SetLastImageOut();
			this.lastImagePictureBox.Image = this.manager.data.LastImage;
			//开始拼图游戏
			this.gameTimer.Start();
			this.pauseButton.Enabled = true;
			this.canSpell = true;
			this.spellPictureBox.Enabled = true;
			//判断倒计时是否开启,从而设置倒计时时间
			if (this.countdownCheckBox.Checked) {
				// The countdown length is read once at start; CheckControlEnabled then locks the
				// minute and second boxes until the game ends.
				SetCountDownValue();
			}
			//禁用开始后不可更改的控件
			CheckControlEnabled();
		}
		
		/// <summary>
		/// 停止拼图,设置数据
		/// </summary>
		public void StopSpell() {
			if (this.soundTurnOnToolStripMenuItem.Checked) {
				this.player.PlayStartMusic();
			}
			//保证游戏结束后停留在最后一个图片处
			SetEmptyImageOut();
			this.startButton.Text = "开始";
			this.canSpell = false;
			// Stops the clock without resetting useTime; OnStartButtonClick clears it on the next
			// start.
			this.gameTimer.Enabled = false;
			this.spellPictureBox.Image = this.manager.GetStartImage();
			this.pauseButton.Enabled = false;
			this.spellPictureBox.Enabled = false;
			//使开始后不让使用的控件可用
			CheckControlEnabled();
		}
		
		/// <summary>
		/// 图片框鼠标点击事件
		/// </summary>
		/// <param name="sender">触发事件对象</param>
		/// <param name="e">触发事件的数据</param>
		private void OnSpellPictureBoxMouseClick(object sender,MouseEventArgs e) {
			Point point = new Point(e.X,e.Y);
			// The manager decides whether the clicked point is a tile it allows to move; rejected
			// clicks do not count as moves.
			if (this.canSpell && this.manager.IsRightClick(point)) {
				if (this.soundTurnOnToolStripMenuItem.Checked) {
					this.player.PlayMoveMusic();
				}
				//设置移动次数
				this.moveTimeLabel.Text = ++this.moveTime+""; 
				//移动图片
				Image image;
				// With the blank in the grid, the manager draws the tile swap onto the current
				// image, and reassigning it makes the picture box repaint.
				if (this.emptyIn) {
					image = this.spellPictureBox.Image;
					this.manager.ChangeMiniPicture(image,point);
					this.spellPictureBox.Image = image;
				} else {
					// The last tile had been returned to its cell but the game was not won, so
					// this click sends it out again. CanMove is then recomputed from the blank's
					// new position and the grade.
					this.SetLastImageOut();
					this.manager.data.CanMove = 
					Spell.GetCanMove(this.manager.data.CurrentEmpty,this.manager.data.Grade);
				}
			}
		}

		/// <summary>
		/// 检查是否以拼好图片并进行一系列操作
		/// </summary>
		private void CheckAndSuccess() {
			//检查是否成功
			if (Spell.Check(this.manager.data.ArrCurrent) && (!this.emptyIn)) {
				ProcessSuccess();
				if (this.soundTurnOnToolStripMenuItem.Checked) {
					this.player.PlayFinishedMusic();
				}
				//设置该游戏后不可用的控件
				this.CheckControlEnabled();
			}
		}

		/// <summary>
		/// 拼图成功后的工作
		/// </summary>
		private void ProcessSuccess() {
			this.IsFinished = true;
			this.canSpell = false;
			UserData userData = new UserData(this.nameTextBox.Text,this.manager.data.Grade,this.moveTime,this.useTime);
			userData.PlayDateTime = DateTime.Now;
			// The rank is taken before the new record is appended, so it is measured against
			// earlier results only.
			int order = this.manager.GetOrderOfMoveTime(moveTime);
			//追加排序
			this.manager.AppendUserData(userData);
			//显示全图
			this.spellPictureBox.Image = this.manager.GetFinishedImage();
			// Example: order 2, 40 moves and 90 seconds give three lines, ending in the time
			// 00:01:30 in long-time format.
			this.userDataLabel.Text = "按移动次数排名：第" + order + "\n移动次数："+moveTime +"\n所用时间：" + useTime.ToLongTimeString();
			this.gameTimer.Stop();
			//重置开始按钮的文本
			this.startButton.Text = "开始";
			this.pauseButton.Enabled = false;
		}

		/// <summary>
		/// 退出菜单按钮点击事件
		/// </summary>
		/// <param name="sender">触发事件对象</param>
		/// <param name="e">触发事件数据</param>
		private void quitToolStripMenuItem_Click(object sender,EventArgs e) {
			this.Close();
		}

		/// <summary>
		/// 对话框关闭前，写数据到文件
		/// </summary>
		/// <param name="e">对话框关闭触发事件</param>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
			this.setData.Name = this.nameTextBox.Text;
			this.setData.Sound = this.soundTurnOnToolStripMenuItem.Checked;
			// Inverse of the mapping in InitDialogSetting: index 0 is stored as grade 3.
			this.setData.Grade = this.gradeComboBox.SelectedIndex + 3;
			this.setData.CountDown = this.countdownCheckBox.Checked;
			// Settings are saved before the close music plays and before base.OnClosing, and this
			// runs for every close path, including the Quit menu.
			AccessFile.WriteSetData(this.setData);
			if (this.soundTurnOnToolStripMenuItem.Checked) {
				this.player.PlayCloseMusic();
			}
			base.OnClosing(e);
		}
		
		/// <summary>
		/// 加载显示时产生的事件
		/// </summary>
		/// <param name="e">触发事件的数据</param>
		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			//设置选择图片菜单的当前图片
			if (this.manager.data.CurrentChoiceImage != null) {
				// The menu icon is filled only if the manager already has a current image; later
				// changes arrive through SetChoiceImageMenuStripToolImage.
				this.choiceImageToolStripMenuItem1.Image = this.manager.data.CurrentChoiceImage;
			}
		}

		/// <summary>
		/// 难度等级选择事件
		/// </summary>
		/// <param name="sender">触发事件对象</param>
		/// <param name="e">触发事件的数据</param>
		private void OnGradeSelectedIndexChanged(object sender,EventArgs e) {
			// The items are the strings "3" to "6", so the text is parsed directly into the grid
			// size.
			this.grade = int.Parse(this.gradeComboBox.SelectedItem as string);
			if (this.manager != null) {
				ChangeLastPictrueBoxSize();
			}
		}

		/// <summary>
		/// 倒计时间timer的tick事件
		/// </summary>
		/// <param name="sender">触发事件对象</param>
		/// <param name="e">触发事件的数据</param>
		private void OnGameTimerTick(object sender,EventArgs e) {
			// useTime starts at DateTime.MinValue, so its time of day equals the elapsed play
			// time.
			this.useTime = this.useTime.AddSeconds(1);
			this.useTimeLabel.Text = useTime.ToLongTimeString();
			//设置倒计时器
			if (this.countdownCheckBox.Checked && this.beginCountDown) {
				// Converts the elapsed time to seconds; for example, 1:05 elapsed gives 65.
				int useTimeSecond = this.useTime.Second + this.useTime.Minute * 60 + this.useTime.Hour * 60 * 60;
				//解决秒数设为0的问题，此问题出现时是秒数为0
				//因为进度条初始值没随着改变而改变
				if (this.countDownTime == 0) {
					// Prevents division by zero when both boxes are set to 0. The bar then reaches
					// 100 on the first tick and the game ends at once.
					this.countDownTime = 1;
				}
				// The bar shows the percentage of time used: with a 90-second limit, 45 seconds
				// gives 45*100/90 = 50.
				this.countDownProgressBar.Value = useTimeSecond*100 / this.countDownTime;
				if (this.countDownProgressBar.Value == 100) {
					// The game stops before the message box appears, so the board is already reset
					// while the message is shown.
					this.StopSpell();
					MessageBox.Show("时间到,你的挑战失败!下次再努力吧!","提示",MessageBoxButtons.OK);
					this.countDownProgressBar.Value = 0;
				}
			}
		}

		/// <summary>
		/// 排行榜菜单点击事件
		/// </summary>
		/// <param name="sender">触发事件对象</param>
		/// <param name="e">触发事件的数据</param>
		private void OnOrderToolStripMenuItemClick(object sender,EventArgs e) {
			UserDataDailog orderDialog = new UserDataDailog();
			// The owner is set so the ranking dialog opens tied to this form.
			orderDialog.Owner = this;
			orderDialog.ShowDialog();
			orderDialog.Dispose();
		}

		/// <summary>
		/// 暂停按钮点击事件
		/// </summary>
		/// <param name="sender">触发事件对象</param>
		/// <param name="e">触发事情的数据</param>
		private void OnPauseButtonClick(object sender,EventArgs e) {
			if (this.pauseButton.Text == "暂停") {
				PauseClick();
			} else {
				ContinueClick();
			}
		}

		/// <summary>
		/// 暂停事件
		/// </summary>
		private void PauseClick() {
			if (this.soundTurnOnToolStripMenuItem.Checked) {
				this.player.PlayStartMusic();
			}
			this.pauseButton.Text = "继续";
			this.gameTimer.Enabled = false;
			// The board is covered by the pause image and input is disabled; the tile data stays
			// untouched.
			this.spellPictureBox.Image = this.manager.GetPauseImage();
			this.spellPictureBox.Enabled = false;
			this.lastImagePictureBox.Enabled = false;
		}

		/// <summary>
		/// 继续点击事件
		/// </summary>
		private void ContinueClick() {
			if (this.soundTurnOnToolStripMenuItem.Checked) {
				this.player.PlayStartMusic();
			}
			this.pauseButton.Text = "暂停";
			this.gameTimer.Enabled = true;
			//开始后才能使用鼠标
			this.spellPictureBox.Image = this.manager.BuildImage();
			this.spellPictureBox.Enabled = true;
			this.lastImagePictureBox.Enabled = true;
		}

		/// <summary>
		/// 重新建立图片菜单
		/// </summary>
		private void RebuildImageMenuItem() {
			//清除选择图片菜单内容
			this.choiceImageToolStripMenuItem1.DropDownItems.Clear();
			//利用图片数组名称重建菜单
			toolArr = new ToolStripMenuItem[this.manager.pictureNames.Length];
			for (int i = 0; i < toolArr.Length; i++) {
				toolArr[i] = new ToolStripMenuItem();
				toolArr[i].Text = this.manager.pictureNames[i];
				// Each entry shows a thumbnail, and all entries share one click handler that
				// identifies the picture by the entry's Text.
				toolArr[i].Image = AccessFile.GetBreviaryImageFromName(this.manager.pictureNames[i]);
				// 菜单选中单击事件
				toolArr[i].Click += new EventHandler(this.OnChoosedToolStripMenuItemClick);
			}
			//设置图片项是否被勾选
			SetItemCheck();
			//添加子菜单
			choiceImageToolStripMenuItem1.DropDownItems.AddRange(toolArr);
		}

		/// <summary>
		/// 设置子菜单是否选定
		/// </summary>
		private void SetItemCheck(){
			for (int i = 0; i < toolArr.Length; i++) {
				// Exactly one entry is checked when currentIndexOfImageArr is within range;
				// otherwise none is.
				if (i == this.manager.currentIndexOfImageArr) {
					toolArr[i].Checked = true;
				} else {
					toolArr[i].Checked = false;
				}
			}
		}
		
		/// <summary>
		/// 菜单选中事件
		/// </summary>
		/// <param name="sender">触发事件对象</param>
		/// <param name="e">触发事件的数据</param>
		public void OnChoosedToolStripMenuItemClick(object sender,EventArgs e) {
			// Same confirmation rule as the import menu: a running game is abandoned only if the
			// user agrees.
			if (this.startButton.Text == "停止" && (!this.manager.ShowDropGame())) {
				return;
			}
			this.StopSpell();
			if (this.soundTurnOnToolStripMenuItem.Checked) {
				this.player.PlayOpenMusic();
			}
			ToolStripMenuItem item = sender as ToolStripMenuItem;
			// The entry's caption is the picture name used in the lookup.
			LoadSpellImage(item.Text);
			//重新设置子菜单项是否勾选
			SetItemCheck();
		}

		/// <summary>
		/// 加载拼图图片类
		/// </summary>
		/// <param name="name">图片的名字</param>
		public void LoadSpellImage(string name) {
			for (int i = 0; i < this.manager.pictureNames.Length; i++) {
				if (name == this.manager.pictureNames[i]) {
					this.manager.currentIndexOfImageArr = i;
					break;
				}
			}
			// The image is scaled to the current board width so it matches the tile rectangles
			// built for that width.
			this.manager.data.Image = Spell.ResizImage(AccessFile.GetSpellImageFromName(name), this.spellPictureBox.Width);
			this.miniPictureBox.Image = this.manager.data.Image;
			// Discards any tile held in the side box from the previous picture, so tiles from two
			// images are never mixed.
			ResetLastImage(this.manager.data.Image);
			spellPictureBox.Image = this.manager.GetStartImage();
		}

		/// <summary>
		/// 声音开关菜单点击事件
		/// </summary>
		/// <param name="sender">触发事件对象</param>
		/// <param name="e">触发事件的数据</param>
		private void OnSoundTurnOnToolStripMenuItemClick(object sender,EventArgs e) {
			this.soundTurnOnToolStripMenuItem.Checked = !this.soundTurnOnToolStripMenuItem.Checked;
		}

		/// <summary>
		/// 关于菜单点击事件
		/// </summary>
		/// <param name="sender">触发事件对象</param>
		/// <param name="e">触发事件的数据</param>
		private void OnAboutToolStripMenuClick(object sender,EventArgs e) {
			AboutDialog about = new AboutDialog();
			about.ShowDialog();
			about.Dispose();
		}

		/// <summary>
		/// 查看完整图片菜单点击事件
		/// </summary>
		/// <param name="sender">触发事件对象</param>
		/// <param name="e">触发事件的数据</param>
		private void OnShowCurentPictureToolStripMenuClick(object sender,EventArgs e) {
			this.spellPictureBox.Image = this.manager.data.Image;
			this.userDataLabel.Text = "";
		}
		
		/// <summary>
		/// 提示菜单点击事件
		/// </summary>
		/// <param name="sender">触发事件的对象</param>
		/// <param name="e">触发事件的数据</param>
		private void OnPromptToolStripMenuItemClick(object sender,EventArgs e) {
			InitPrompt();
			PromptToolStripMenuItemClick();
		}

		/// <summary>
		/// 初始化提示类
		/// </summary>
		public void InitPrompt() {
			//初始化数据
			this.prompt = new PromptData(this.manager.data.ArrCurrent);
			// Each call creates a new PromptData and subscribes it to the manager's move event so
			// it can track later moves.
			this.manager.MiniPictureMove += new EventHandler(this.prompt.OnMiniPictureMove);
		}

		/// <summary>
		/// 提示类函数的调用回来位置
		/// </summary>
		public void PromptToolStripMenuItemClick() {
			if (this.prompt == null) {
				this.prompt = new PromptData(this.manager.data.ArrCurrent);
			}
			// MovePath[MoveIndex] is the index of the tile to move next, and RectArr gives its
			// rectangle on the board.
			int index = this.prompt.MovePath[prompt.MoveIndex];
			// The highlight is drawn onto the image currently shown; the next redraw removes it.
			this.spellPictureBox.Image = Spell.DrawPromptImage(this.spellPictureBox.Image,this.manager.data.RectArr[index]);
		}

		/// <summary>
		/// 检查开始后不能使用的控件，进行禁用
		/// </summary>
		public void CheckControlEnabled() {
			// The start button's caption stands for "no game running".
			if (this.startButton.Text == "开始") {
				this.gradeComboBox.Enabled = true;
				if (this.countdownCheckBox.Checked) {
					// The time boxes are enabled only when the countdown is on; if it is off they
					// keep their current state.
					this.minuteComboBox.Enabled = true;
					this.secondComboBox.Enabled = true;
					
				}
				// The side box is clickable only during a game, because clicking it moves the last
				// tile.
				this.lastImagePictureBox.Enabled = false;
			} else {
				this.gradeComboBox.Enabled = false;
				this.minuteComboBox.Enabled = false;
				this.secondComboBox.Enabled = false;
				this.lastImagePictureBox.Enabled = true;
			}
		}

		/// <summary>
		/// 改变窗体大小开始事件
		/// </summary>
		/// <param name="sender">触发事件对象</param>
		/// <param name="e">触发事件的数据</param>
		private void OnSpellDialogResizeBegin(object sender,EventArgs e) {
			this.spellDialogResizeBeginSizeW = this.Width;
			this.spellDialogResizeBeginSizeH = this.Height;
		}

		/// <summary>
		/// 改变窗体大小事件
		/// </summary>
		/// <param name="sender">触发事件对象</param>
		/// <param name="e">触发事件的数据</param>
		private void OnSpellDialogSizeChanged(object sender,EventArgs e) {
			// AutoScale resizes the form inside InitializeComponent, before the manager exists.
			if (this.manager == null) {
				return;
			}
			// The width change since the last drag start drives both dimensions.
			int wReSize = this.Width - this.spellDialogResizeBeginSizeW;
			//拼图框为正方形同时设置窗体的新高度
			this.Height = this.spellDialogResizeBeginSizeH + wReSize;

			// Tile rectangles must follow the new board width, or clicks would map to the wrong
			// cells.
			this.manager.CreateRectangle(this.spellPictureBox.Width);
			// Redraws only while a game is running and not paused; a paused board keeps its pause
			// image.
			if (this.startButton.Text == "停止" && this.pauseButton.Text == "暂停") {
					this.spellPictureBox.Image = this.manager.BuildImage();
			}
		}

		/// <summary>
		/// 游戏规则菜单提示介绍
		/// </summary>
		/// <param name="sender">触发事件对象</param>
		/// <param name="e">触发事件的数据</param>
		private void OnGameRuleToolStripMenuItemClick(object sender,EventArgs e) {
			GameRuleDialog gameRule = new GameRuleDialog();
			gameRule.ShowDialog();
			gameRule.Dispose();
		}

		/// <summary>
		/// 开始倒计时间复选框改变事件
		/// </summary>
		/// <param name="sender">触发事件对象</param>
		/// <param name="e">触发事件的数据</param>
		private void OnCountdownCheckBoxCheckedChanged(object sender,EventArgs e) {
			//不能判断countdownCheckBox.Checked此时它为选中
			//点击后立刻触发这个事件，checked才为真，所以判断
			if (this.countdownCheckBox.Checked && this.startButton.Text == "停止" 
					&& (!this.manager.ShowDropGame())) {
				// The user refused to abandon the running game, so the checkbox is unchecked
				// again. That raises this handler once more, and it then turns the countdown off.
				this.countdownCheckBox.Checked = false;
				//当游戏开始并没拼图成功，和继续游戏过继不成功会产生事件，使程序无法继续游戏
			} else ControlCountdown(this.countdownCheckBox.Checked);
		}

		/// <summary>
		/// 控制倒计时的显示、开始
		/// </summary>
		/// <param name="beginTime">是否开始游戏</param>
		private void ControlCountdown(bool beginTime) {
			if (beginTime) {
				// Turning the countdown on always stops any running game, so the limit applies to
				// a fresh start.
				this.StopSpell();
				this.countDownProgressBar.Visible = true;
				this.minuteComboBox.Enabled = true;
				this.secondComboBox.Enabled = true;
				this.beginCountDown = true;
			} else {
				this.countDownProgressBar.Visible = false;
				this.minuteComboBox.Enabled = false;
				this.secondComboBox.Enabled = false;
				this.beginCountDown = false;
			}
		}
		
		/// <summary>
		/// 设置倒计时间的值
		/// </summary>
		private void SetCountDownValue() {
			int min = int.Parse(this.minuteComboBox.Text);
			int second = int.Parse(this.secondComboBox.Text);
			// For example, 1 minute and 30 seconds give a limit of 90 seconds.
			this.countDownTime = min * 60 + second;
		}
		
		/// <summary>
		/// 空白图片框的单击事件移动图片
		/// </summary>
		/// <param name="sender">触发事件对象</param>
		/// <param name="e">触发事件的数据</param>
		private void LastSonImagePictrueBoxClick(object sender,EventArgs e) {
			int index = this.manager.data.CurrentEmpty;
			// The tile can go back only when the blank is at the last cell and the tile is
			// actually out.
			if (index == this.manager.data.ArrCurrent.Length - 1 && this.emptyIn) {
				//播放移动声音
				if (this.soundTurnOnToolStripMenuItem.Checked) {
					this.player.PlayMoveMusic();
				}
				this.SetEmptyImageOut();
				// Only the last cell may be clicked next, and clicking it sends the tile out
				// again.
				this.manager.data.CanMove = new int[]{index};
			}
			// Runs on every click, so a win is detected as soon as the last tile returns.
			CheckAndSuccess();
		}

		/// <summary>
		/// 完成拼接设置空白图片内容和语气设置为空白图片,
		/// 最后一个图片已被鼠标单击
		/// </summary>
		public void ChangeLastAndEmptyImage() {
			int lastIndex = this.manager.data.ArrCurrent.Length - 1;
			Image image = this.manager.data.LastImage;
			// Swaps the held image with the grid's last tile image. Calling this twice restores
			// the original layout, which is why SetLastImageOut and SetEmptyImageOut always use it
			// in pairs.
			this.manager.data.LastImage = this.manager.data.SonImage[lastIndex];
			this.manager.data.SonImage[lastIndex] = image;
			this.spellPictureBox.Image = this.manager.BuildImage();
			this.lastImagePictureBox.Image = this.manager.data.LastImage;
		}

		/// <summary>
		/// 拼接图标改变大小完成事件
		/// </summary>
		/// <param name="sender">触发事件对象</param>
		/// <param name="e">触发事件的数据</param>
		private void OnSpellPictrueBoxSizeChanged(object sender,EventArgs e) {
			if (this.manager != null) {
				ChangeLastPictrueBoxSize();
			}
		}

		/// <summary>
		/// 改变最后一个空白图的大小和位置
		/// </summary>
		private void ChangeLastPictrueBoxSize() {
			int spellSize = this.spellPictureBox.Width;
			int x = this.spellPictureBox.Location.X;
			int y = this.spellPictureBox.Location.Y;
			// One cell's size: with a 300-pixel board and grade 3 the box is 100 square.
			int lastSize = spellSize / this.grade;
			int lastX = x + spellSize;
			// Aligns the box with the bottom row, just right of the board: 28 + 100*2 = 228 for
			// the example above, with x = 146 + 300 = 446.
			int lastY = (int)(y + ((float)spellSize / this.grade) * (this.grade - 1));
			this.lastImagePictureBox.Location = new Point(lastX,lastY);
			this.lastImagePictureBox.Width = this.lastImagePictureBox.Height = lastSize;
		}

		/// <summary>
		/// 设置没有移动过移动块
		/// </summary>
		private void SetLastImageOut() {
			if (!this.emptyIn) {
				// Guarded by the flag so a repeated call cannot swap the tile back by accident.
				this.emptyIn = true;
				this.ChangeLastAndEmptyImage();
			}
		}

		/// <summary>
		/// 设置空白块从图片中出来
		/// </summary>
		private void SetEmptyImageOut() {
			if (this.emptyIn) {
				this.ChangeLastAndEmptyImage();
				this.emptyIn = false;
			}
		}

		/// <summary>
		/// 重置空白图片块
		/// </summary>
		/// <param name="image"></param>
		private void ResetLastImage(Image image) {
			// Two separate empty images are used, one for the data and one for display.
			this.manager.data.LastImage = Spell.GetEmptyImage(Resources.emptyImage);
			this.lastImagePictureBox.Image = Spell.GetEmptyImage(Resources.emptyImage);
			this.emptyIn = false;
		}

		/// <summary>
		/// 设置选择图片菜单的选择图片
		/// </summary>
		/// <param name="sender">触发事件对象</param>
		/// <param name="e">触发事件的数据</param>
		private void SetChoiceImageMenuStripToolImage(object sender,EventArgs e) {
			// The event passes the image as its sender; any other sender makes "as" yield null,
			// which clears the icon.
			this.choiceImageToolStripMenuItem1.Image = sender as Image;
		}
		
		/// <summary>
		/// 改变窗口大小点击事件
		/// </summary>
		/// <param name="sender">触发事件对象</param>
		/// <param name="e">触发事件的数据</param>
		private void 最大LToolStripMenuItem_Click(object sender,EventArgs e) {
			ChangeFormSize(0);
		}

		/// <summary>
		/// 改变窗口大小中小
		/// </summary>
		/// <param name="sender">触发事件对象</param>
		/// <param name="e">触发事件的数据</param>
		private void 中CToolStripMenuItem_Click(object sender,EventArgs e) {
			// Asks for the maximum size minus 200, that is 787×700.
			ChangeFormSize(200);
		}

		/// <summary>
		/// 改变窗口大小最小
		/// </summary>
		/// <param name="sender">触发事件对象</param>
		/// <param name="e">触发事件的数据</param>
		private void 最小MToolStripMenuItem_Click(object sender,EventArgs e) {
			// 987 − 588 = 399, which brings the width down to the minimum of 588.
			int sub = this.MaximumSize.Width-this.MinimumSize.Width;
			ChangeFormSize(sub);
		}

		/// <summary>
		/// 改变窗的大小
		/// </summary>
		/// <param name="num">改变的数值大小</param>
		private void ChangeFormSize(int num){
			Size size = new Size(this.MaximumSize.Width-num,this.MaximumSize.Height-num);
			// Setting Size raises SizeChanged, which replaces the height with baseline height plus
			// width change. The final height therefore follows the width, not num.
			this.Size = size;
		}
	}
}
