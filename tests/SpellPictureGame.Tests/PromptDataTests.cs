/*
 * Checks the hint solver in three ways. The first hinted cell must be clickable and highlighted.
 * Replaying MovePath must solve shuffled boards of every grade, with each click allowed from the
 * current blank. A solved board must hint only its last cell.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace SpellPictureGame.Tests
{
    public class PromptDataTests : TestBase
    {
        [Fact]
        public void HintMarksTheCellThatMovesNext()
        {
            SpellDialog dialog = Open();
            Click(dialog, "startButton");
            SpellManager manager = Manager(dialog);

            Menu(dialog, "promptToolStripMenuItem");
            int cell = Field<PromptData>(dialog, "prompt").MovePath[0];
            Assert.Contains(cell, manager.data.CanMove);
            // A red channel above 60 is taken as the hint highlight on that cell.
            Assert.True(CellPixel(dialog, cell).R > 60, CellPixel(dialog, cell).ToString());

            ClickCell(dialog, cell);
            Assert.Equal("1", Find<Label>(dialog, "moveTimeLabel").Text);
            Assert.Equal(cell, manager.data.CurrentEmpty);
            // The move event reached the PromptData, so MoveIndex advanced.
            Assert.Equal(1, Field<PromptData>(dialog, "prompt").MoveIndex);
        }

        [Theory]
        [InlineData(3)]
        [InlineData(4)]
        [InlineData(5)]
        [InlineData(6)]
        public void MovePathSolvesAnyShuffledBoard(int grade)
        {
            int[] arr = Spell.RadomRange(new int[grade * grade]);
            // On 3×3, last is 8, and the next two lines swap cells 8 and 5 so the blank starts at
            // 5.
            int last = arr.Length - 1;
            // 空白块先向上移一格，不在最后一格
            arr[last] = arr[last - grade];
            arr[last - grade] = last;

            foreach (int cell in new PromptData(arr).MovePath)
            {
                int empty = Array.IndexOf(arr, last);
                // Each hinted cell must be clickable from where the blank is at that step.
                Assert.Contains(cell, Spell.GetCanMove(empty, grade));
                arr[empty] = arr[cell];
                arr[cell] = last;
            }
            Assert.True(Spell.Check(arr));
        }

        [Fact]
        public void BoardInOrderHintsTheLastCell()
        {
            Assert.Equal(new[] { 8 }, new PromptData(new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 }).MovePath);
        }
    }
}
