/*
 * Runs one game on a SpellData: it fills the arrangement in order, shuffles it, draws the board
 * from the pieces, moves a clicked piece into the blank, and persists finished records through
 * AccessFile. ResetGrade and CreateRectangle rebuild the grid and cell rectangles when the grade
 * or board width changes. A click is expected to pass IsRightClick before ChangeMiniPicture, which
 * updates the arrangement, redraws two cells on the caller's image and raises MiniPictureMove.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SpellPictureGame.Properties;

namespace SpellPictureGame
{
    /// <summary>
    /// 管理一局拼图：生成、打乱、移动图片块和保存成绩
    /// </summary>
    public class SpellManager
    {
        /// <summary>
        /// 拼图数据
        /// </summary>
        public SpellData data = new SpellData();

        /// <summary>
        /// Pictures目录中的图片名字
        /// </summary>
        public string[] pictureNames;

        /// <summary>
        /// 当前图片在pictureNames中的位置
        /// </summary>
        public int currentIndexOfImageArr = 0;

        /// <summary>
        /// 移动一个图片块之后的事件
        /// </summary>
        public event EventHandler MiniPictureMove;

        /// <summary>
        /// 构造函数，加载第一张图片
        /// </summary>
        /// <param name="grade">等级</param>
        /// <param name="width">拼图框的宽度</param>
        public SpellManager(int grade, int width)
        {
            // The constructor loads pictureNames[0], so the list needs at least one name.
            this.pictureNames = AccessFile.GetPicturesNames();
            // Grade is set before the rectangles and arrangement are built and before Image is
            // assigned, because the Image setter cuts pieces by Grade.
            this.data.Grade = grade;
            this.CreateRectangle(width);
            this.ResetArrCurrent();
            this.data.LastImage = Spell.GetEmptyImage(Resources.emptyImage);
            this.data.Image = Spell.ResizImage(AccessFile.GetSpellImageFromName(this.pictureNames[0]), width);
        }

        /// <summary>
        /// 重新设置等级
        /// </summary>
        /// <param name="grade">等级</param>
        /// <param name="width">拼图框的宽度</param>
        public void ResetGrade(int grade, int width)
        {
            // Follows the constructor's order. The arrangement returns to solved and the picture
            // is recut for the new grade, so any shuffle in progress is lost.
            this.data.Grade = grade;
            this.CreateRectangle(width);
            this.ResetArrCurrent();
            this.data.CutImage();
        }

        /// <summary>
        /// 按拼图框的新宽度生成矩形块
        /// </summary>
        /// <param name="width">拼图框的宽度</param>
        public void CreateRectangle(int width)
        {
            this.data.RectArr = Spell.CreateRectangle(width, this.data.Grade);
        }

        /// <summary>
        /// 图片块按顺序排列，空白块在最后
        /// </summary>
        private void ResetArrCurrent()
        {
            int[] arr = new int[this.data.Grade * this.data.Grade];
            for (int i = 0; i < arr.Length; i++)
            {
                arr[i] = i;
            }
            this.data.ArrCurrent = arr;
            // Grade 3 gives [0, 1, …, 8] with the blank, 8, in the last cell.
            this.data.CurrentEmpty = arr.Length - 1;
            // CanMove is recomputed for the blank's new cell.
            this.data.CanMove = Spell.GetCanMove(this.data.CurrentEmpty, this.data.Grade);
        }

        /// <summary>
        /// 按当前顺序绘制拼图
        /// </summary>
        /// <returns>拼图图片</returns>
        public Image BuildImage()
        {
            // The last rectangle's Right and Bottom set the bitmap size; the grade test checks
            // this width against the board image.
            Rectangle last = this.data.RectArr[this.data.RectArr.Length - 1];
            Bitmap img = new Bitmap(last.Right, last.Bottom);
            Graphics g = Graphics.FromImage(img);
            for (int i = 0; i < this.data.ArrCurrent.Length; i++)
            {
                // Position i shows the piece numbered ArrCurrent[i], scaled into that cell's
                // rectangle.
                g.DrawImage(this.data.SonImage[this.data.ArrCurrent[i]], this.data.RectArr[i]);
            }
            // The Graphics is disposed here, and the bitmap is handed to the caller.
            g.Dispose();
            return img;
        }

        /// <summary>
        /// 打乱图片块的顺序并绘制拼图
        /// </summary>
        /// <returns>打乱后的拼图图片</returns>
        public Image BuildRadomImage()
        {
            this.data.ArrCurrent = Spell.RadomRange(this.data.ArrCurrent);
            // CurrentEmpty is set to the last position without searching, so the shuffle must
            // leave the blank number there; the start test checks arr[8] == 8 on 3×3.
            this.data.CurrentEmpty = this.data.ArrCurrent.Length - 1;
            this.data.CanMove = Spell.GetCanMove(this.data.CurrentEmpty, this.data.Grade);
            return this.BuildImage();
        }

        /// <summary>
        /// 获得完整图片的副本
        /// </summary>
        /// <returns>完整图片</returns>
        public Image GetStartImage()
        {
            // Returns a copy, so the caller can show or dispose it without touching data.Image.
            return new Bitmap(this.data.Image);
        }

        /// <summary>
        /// 获得暂停时显示的图片
        /// </summary>
        /// <returns>暂停图片</returns>
        public Image GetPauseImage()
        {
            return Spell.CoalitionImage(Resources.emptyImage, this.BuildImage());
        }

        /// <summary>
        /// 获得拼好之后的图片
        /// </summary>
        /// <returns>拼好的图片</returns>
        public Image GetFinishedImage()
        {
            return this.BuildImage();
        }

        /// <summary>
        /// 点击的地方是否可以移动
        /// </summary>
        /// <param name="point">点击的点</param>
        /// <returns>是否可以移动</returns>
        public bool IsRightClick(Point point)
        {
            // Call this before ChangeMiniPicture, which does not check the clicked cell itself.
            return Spell.CheckCanMove(Spell.GetRectangle(point, this.data.RectArr), this.data.CanMove);
        }

        /// <summary>
        /// 将点击的图片块移到空白处，直接在图片上重绘这两块
        /// </summary>
        /// <param name="image">拼图图片</param>
        /// <param name="point">点击的点</param>
        public void ChangeMiniPicture(Image image, Point point)
        {
            // On 3×3, with the blank at 8 and a click at 5, ArrCurrent[8] takes the piece from 5,
            // ArrCurrent[5] becomes 8, and CurrentEmpty becomes 5.
            int index = Spell.GetRectangle(point, this.data.RectArr);
            int empty = this.data.CurrentEmpty;
            // The array is changed in place, so every holder of the ArrCurrent reference sees the
            // move.
            this.data.ArrCurrent[empty] = this.data.ArrCurrent[index];
            this.data.ArrCurrent[index] = this.data.ArrCurrent.Length - 1;
            // Only the two changed cells are redrawn, on the image passed in, instead of
            // rebuilding the whole board.
            Graphics g = Graphics.FromImage(image);
            g.DrawImage(this.data.SonImage[this.data.ArrCurrent[empty]], this.data.RectArr[empty]);
            g.DrawImage(this.data.SonImage[this.data.ArrCurrent[index]], this.data.RectArr[index]);
            g.Dispose();
            this.data.CurrentEmpty = index;
            // CanMove is updated before the event fires, so handlers see the new state.
            this.data.CanMove = Spell.GetCanMove(index, this.data.Grade);
            if (this.MiniPictureMove != null)
            {
                this.MiniPictureMove(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 询问是否放弃正在进行的游戏
        /// </summary>
        /// <returns>是否放弃</returns>
        public bool ShowDropGame()
        {
            // Returns true only when the user picks Yes.
            return MessageBox.Show("游戏正在进行中，确定要放弃本局游戏吗？", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes;
        }

        /// <summary>
        /// 获得按移动次数在同等级中的排名
        /// </summary>
        /// <param name="moveTime">移动次数</param>
        /// <returns>排名</returns>
        public int GetOrderOfMoveTime(int moveTime)
        {
            return AccessFile.GetOrder(moveTime, this.data.Grade);
        }

        /// <summary>
        /// 追加一条用户数据到数据文件
        /// </summary>
        /// <param name="userData">用户数据</param>
        public void AppendUserData(UserData userData)
        {
            // Reads all records, appends one, and rewrites the whole file.
            List<UserData> userDatas = AccessFile.ReadUserData();
            userDatas.Add(userData);
            AccessFile.WriteUserData(userDatas.ToArray());
        }
    }
}
