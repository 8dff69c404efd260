/*
 * Drives SpellDialog through TestBase helpers that open it, find controls and private fields by
 * name, click cells and raise events. Together the tests cover settings load and save, shuffling
 * and moves, winning and ranking, pause, grade and window size, countdown, picture choice and
 * import, and sound. State passes between steps through SpellManager.data and the record and
 * settings files in the test folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SpellPictureGame.Tests
{
    public class SpellDialogTests : TestBase
    {
        [Fact]
        public void StartShowsFirstPictureAndLoadsSettingsThatClosingSaves()
        {
            // Settings are written before the dialog opens, so it starts from them.
            AccessFile.WriteSetData(new SetData { Name = "Tester", Sound = false, Grade = 5, CountDown = true });
            SpellDialog dialog = Open();

            Assert.Equal("David拼图", dialog.Text);
            Assert.Equal("Tester", Find<TextBox>(dialog, "nameTextBox").Text);
            Assert.False(Field<ToolStripMenuItem>(dialog, "soundTurnOnToolStripMenuItem").Checked);
            Assert.Equal("5", Find<ComboBox>(dialog, "gradeComboBox").SelectedItem);
            Assert.True(Find<CheckBox>(dialog, "countdownCheckBox").Checked);
            // Cell 4's colour, mostly blue, shows the first picture is on the board before any
            // game starts.
            Color center = CellPixel(dialog, 4);
            Assert.True(center.B > 200 && center.R < 60, center.ToString());

            Find<TextBox>(dialog, "nameTextBox").Text = "Other";
            // Index 1 is saved as grade 4.
            Find<ComboBox>(dialog, "gradeComboBox").SelectedIndex = 1;
            // Closing writes the settings; Sound and CountDown keep the values loaded at start.
            dialog.Close();
            SetData saved = AccessFile.GetSetData();
            Assert.Equal("Other", saved.Name);
            Assert.Equal(4, saved.Grade);
            Assert.False(saved.Sound);
            Assert.True(saved.CountDown);
        }

        [Fact]
        public void StartShufflesAndClicksNextToTheBlankMoveTiles()
        {
            SpellDialog dialog = Open();
            SpellManager manager = Manager(dialog);
            // Start shuffles the arrangement while the blank stays in cell 8.
            Click(dialog, "startButton");

            // arr is the same array that ChangeMiniPicture edits, so it reflects later moves.
            int[] arr = manager.data.ArrCurrent;
            Assert.Equal(Enumerable.Range(0, 9), arr.OrderBy(i => i));
            Assert.Equal(8, arr[8]);
            Assert.Same(manager.data.LastImage, Find<PictureBox>(dialog, "lastImagePictureBox").Image);
            Assert.True(Field<Timer>(dialog, "gameTimer").Enabled);

            // Cell 0 is not clickable with the blank at 8, so the count stays 0.
            ClickCell(dialog, 0);
            Assert.Equal("0", Find<Label>(dialog, "moveTimeLabel").Text);
            int tile = arr[5];
            // Cell 5 is clickable: its tile moves to 8 and the blank moves to 5.
            ClickCell(dialog, 5);
            Assert.Equal("1", Find<Label>(dialog, "moveTimeLabel").Text);
            Assert.Equal(new[] { tile, 8 }, new[] { arr[8], arr[5] });
            Assert.Equal(5, manager.data.CurrentEmpty);

            // 未拼好时把最后一块放回去不算成功，再点最后一格又把它拿出来
            ClickCell(dialog, 8);
            // The move back to 8 was move 2. Returning the last piece to an unsolved board keeps
            // the game running and leaves only cell 8 in CanMove.
            Raise(Find<PictureBox>(dialog, "lastImagePictureBox"), "OnClick", EventArgs.Empty);
            Assert.Equal("停止", Find<Button>(dialog, "startButton").Text);
            Assert.Equal(new[] { 8 }, manager.data.CanMove);
            ClickCell(dialog, 8);
            // Taking the piece out again is move 3 and restores the usual clickable set around
            // cell 8.
            Assert.Equal("3", Find<Label>(dialog, "moveTimeLabel").Text);
            Assert.Equal(Spell.GetCanMove(8, 3), manager.data.CanMove);

            // Stop resets the button, halts the timer and disables the board.
            Click(dialog, "startButton");
            Assert.Equal("开始", Find<Button>(dialog, "startButton").Text);
            Assert.False(Field<Timer>(dialog, "gameTimer").Enabled);
            Assert.False(Find<PictureBox>(dialog, "spellPictureBox").Enabled);
        }

        [Fact]
        public void WinShowsRankAmongSameGradeAndAppendsRecord()
        {
            // One grade-3 record and one grade-4 record, each with a single move.
            AccessFile.WriteUserData(new[] { new UserData("a", 3, 1, DateTime.MinValue), new UserData("b", 4, 1, DateTime.MinValue) });
            SpellDialog dialog = Open();
            SpellManager manager = Manager(dialog);
            Click(dialog, "startButton");
            // Replays the hint path so the board ends solved.
            foreach (int cell in new PromptData(manager.data.ArrCurrent).MovePath)
            {
                ClickCell(dialog, cell);
            }
            // Returning the last piece completes the game.
            Raise(Find<PictureBox>(dialog, "lastImagePictureBox"), "OnClick", EventArgs.Empty);

            int moves = int.Parse(Find<Label>(dialog, "moveTimeLabel").Text);
            // Rank 2: the grade-3 record with one move is ahead (a tie would also rank after it),
            // and the grade-4 record is not counted.
            Assert.StartsWith("按移动次数排名：第2\n移动次数：" + moves, Find<Label>(dialog, "userDataLabel").Text);
            Assert.Equal("开始", Find<Button>(dialog, "startButton").Text);
            UserData record = AccessFile.ReadUserData().Last();
            Assert.Equal(new object[] { "Ixmelix", 3, moves }, new object[] { record.Name, record.Grade, record.MoveTime });
            // The win appended a third record.
            Assert.Equal(3, AccessFile.ReadUserData().Count);

            // After winning, the menu shows the full picture object itself.
            Menu(dialog, "showPictureToolStripMenuItem");
            Assert.Same(manager.data.Image, Find<PictureBox>(dialog, "spellPictureBox").Image);
        }

        [Fact]
        public void RankCountsOnlySameGradeAndPutsTiesAfter()
        {
            AccessFile.WriteUserData(new[] { 10, 20, 20, 30 }.Select(m => new UserData("a", 3, m, DateTime.MinValue))
                .Concat(new[] { new UserData("b", 4, 5, DateTime.MinValue) }).ToArray());
            // Ahead of 20 at grade 3 are 10 and both ties, so the rank is 4.
            Assert.Equal(4, AccessFile.GetOrder(20, 3));
            // 5 beats every grade-3 record, so the rank is 1.
            Assert.Equal(1, AccessFile.GetOrder(5, 3));
            // The grade-4 record of 5 ties and counts ahead, so the rank is 2.
            Assert.Equal(2, AccessFile.GetOrder(5, 4));
            // There are no grade-6 records, so the rank is 1.
            Assert.Equal(1, AccessFile.GetOrder(50, 6));

            // 按用时排名：用时更少的记录排在前面
            AccessFile.WriteUserData(new[] { 90, 30, 50 }.Select(s => new UserData("a", 3, 1, DateTime.MinValue.AddSeconds(s))).ToArray());
            // 60 s ranks after 30 s and 50 s, so the rank is 3.
            Assert.Equal(3, Spell.GetOrder(DateTime.MinValue.AddSeconds(60), AccessFile.dataFileName));
        }

        [Fact]
        public void PauseHidesBoardAndStopsTimerUntilContinue()
        {
            SpellDialog dialog = Open();
            Click(dialog, "startButton");
            Click(dialog, "pauseButton");
            Assert.Equal("继续", Find<Button>(dialog, "pauseButton").Text);
            Assert.False(Field<Timer>(dialog, "gameTimer").Enabled);
            Assert.False(Find<PictureBox>(dialog, "spellPictureBox").Enabled);
            // The pause image makes cell 0 light, with red and green above 150.
            Color paused = CellPixel(dialog, 0);
            Assert.True(paused.R > 150 && paused.G > 150, paused.ToString());
            Assert.False(Find<PictureBox>(dialog, "lastImagePictureBox").Enabled);

            // Continue reverses each change made by pause.
            Click(dialog, "pauseButton");
            Assert.Equal("暂停", Find<Button>(dialog, "pauseButton").Text);
            Assert.True(Field<Timer>(dialog, "gameTimer").Enabled);
            Assert.True(Find<PictureBox>(dialog, "spellPictureBox").Enabled);
            Assert.True(Find<PictureBox>(dialog, "lastImagePictureBox").Enabled);
        }

        [Fact]
        public void GradeSetsGridOfNextGameAndBoxSize()
        {
            SpellDialog dialog = Open();
            // Index 2 is grade 5.
            Find<ComboBox>(dialog, "gradeComboBox").SelectedIndex = 2;
            PictureBox board = Find<PictureBox>(dialog, "spellPictureBox");
            // The last-piece box is one cell wide: the board width / 5.
            Assert.Equal(board.Width / 5, Find<PictureBox>(dialog, "lastImagePictureBox").Width);

            Click(dialog, "startButton");
            SpellManager manager = Manager(dialog);
            Assert.Equal(25, manager.data.ArrCurrent.Length);
            Assert.Equal(25, manager.data.SonImage.Length);
            // The board image's width matches the last cell's right edge.
            Assert.Equal(manager.data.RectArr[24].Right, board.Image.Width);
        }

        [Fact]
        public void CountdownFillsBarFromTheChosenLimit()
        {
            SpellDialog dialog = Open();
            Find<CheckBox>(dialog, "countdownCheckBox").Checked = true;
            Find<ComboBox>(dialog, "minuteComboBox").SelectedIndex = 0;
            Find<ComboBox>(dialog, "secondComboBox").SelectedIndex = 5;
            Click(dialog, "startButton");
            ProgressBar bar = Find<ProgressBar>(dialog, "countDownProgressBar");
            Assert.True(bar.Visible);
            // Waits for the first tick, then expects the bar to read 20.
            Assert.True(WaitFor(() => bar.Value > 0));
            Assert.Equal(20, bar.Value);
            // Stops the game so the timer does not keep running.
            Click(dialog, "startButton");
        }

        [Fact]
        public void ChoosingAPictureLoadsIt()
        {
            // A second picture, lime and not square, joins the first one in the folder.
            SavePicture(Path.Combine(dir, "second.jpg"), Color.Lime, 800, 500);
            SpellDialog dialog = Open();
            ToolStripItemCollection items = Field<ToolStripMenuItem>(dialog, "choiceImageToolStripMenuItem1").DropDownItems;
            // There is one menu item per picture, each with a 30-pixel-wide thumbnail.
            Assert.Equal(2, items.Count);
            ToolStripMenuItem second = items.Cast<ToolStripMenuItem>().Single(i => i.Text == "second");
            Assert.Equal(30, second.Image.Width);

            second.PerformClick();
            SpellManager manager = Manager(dialog);
            Assert.Equal("second", manager.pictureNames[manager.currentIndexOfImageArr]);
            Assert.True(second.Checked);
            Color center = CellPixel(dialog, 4);
            Assert.True(center.G > 200 && center.B < 60, center.ToString());
            // The 800×500 source is loaded as a square.
            Assert.Equal(manager.data.Image.Width, manager.data.Image.Height);
        }

        [Fact]
        public void ImportSavesSquareJpegsUnderFreeNames()
        {
            string source = Path.Combine(Path.GetTempPath(), "first.png");
            SavePicture(source, Color.Red, 400, 200);
            // The name first already exists, so the import saves under the next free name, first1.
            AccessFile.SaveImages(new[] { source });
            File.Delete(source);

            Assert.Equal(new[] { "first", "first1" }, AccessFile.GetPicturesNames().OrderBy(n => n));
            using (Image img = Image.FromFile(Path.Combine(dir, "first1.jpg")))
            {
                // The 400×200 PNG is saved as a 600×600 JPEG.
                Assert.Equal(new Size(600, 600), img.Size);
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg, img.RawFormat);
            }
        }

        [Fact]
        public void SoundMenuTurnsMoveSoundOnAndOff()
        {
            SpellDialog dialog = Open();
            PlayMusic player = Field<PlayMusic>(dialog, "player");
            // Turns sound off.
            Menu(dialog, "soundTurnOnToolStripMenuItem");
            Assert.False(Field<ToolStripMenuItem>(dialog, "soundTurnOnToolStripMenuItem").Checked);
            Click(dialog, "startButton");
            ClickCell(dialog, 5);
            // No player is created for a move while sound is off.
            Assert.False(WaitFor(() => player.player != null));

            Menu(dialog, "soundTurnOnToolStripMenuItem");
            // Sound is back on, and cell 8 is clickable with the blank now at 5, so this move
            // creates the player.
            ClickCell(dialog, 8);
            Assert.True(WaitFor(() => player.player != null));
        }

        [Fact]
        public void WindowSizeKeepsBoardSquareAndCellsMatchIt()
        {
            SpellDialog dialog = Open();
            PictureBox board = Find<PictureBox>(dialog, "spellPictureBox");
            Click(dialog, "startButton");
            // The width minus height difference must stay the same across resizes.
            int diff = board.Width - board.Height;

            Menu(dialog, "最大LToolStripMenuItem");
            Assert.Equal(dialog.MaximumSize.Width, dialog.Width);
            Assert.Equal(diff, board.Width - board.Height);
            // The rectangles are rebuilt for the new size and match the board image.
            Assert.Equal(Manager(dialog).data.RectArr[8].Right, board.Image.Width);
            Assert.Equal(board.Width / 3, Find<PictureBox>(dialog, "lastImagePictureBox").Width);

            // After shrinking, a click on cell 5 still counts as a move, so hit testing follows
            // the rebuilt rectangles.
            dialog.Width -= 100;
            Assert.Equal(diff, board.Width - board.Height);
            ClickCell(dialog, 5);
            Assert.Equal("1", Find<Label>(dialog, "moveTimeLabel").Text);
        }
    }
}
