/*
 * Holds the state of one puzzle: the picture, its pieces cut for the current grade, the board
 * rectangles, the arrangement, the blank's position and the clickable positions. Assigning Image
 * recuts the pieces, builds a 30-pixel thumbnail and raises CurrentImageChanged with that
 * thumbnail as sender, so Grade must be set before Image.
 */
using System;
using System.Drawing;

namespace SpellPictureGame
{
    /// <summary>
    /// 一局拼图的数据：图片、图片块、矩形块和当前的顺序
    /// </summary>
    public class SpellData
    {
        private Image image;

        /// <summary>
        /// 当前图片改变事件，sender为新图片的缩略图
        /// </summary>
        public event EventHandler CurrentImageChanged;

        /// <summary>
        /// 等级，3*3型等
        /// </summary>
        public int Grade { get; set; }

        /// <summary>
        /// 每个位置上的图片块编号，最后一个编号为空白块
        /// </summary>
        public int[] ArrCurrent { get; set; }

        /// <summary>
        /// 拼图框中的矩形块
        /// </summary>
        public Rectangle[] RectArr { get; set; }

        /// <summary>
        /// 空白块所在的位置
        /// </summary>
        public int CurrentEmpty { get; set; }

        /// <summary>
        /// 可以点击移动的位置
        /// </summary>
        public int[] CanMove { get; set; }

        /// <summary>
        /// 按编号排列的图片块
        /// </summary>
        public Image[] SonImage { get; set; }

        /// <summary>
        /// 拼图框旁边的最后一个图片块
        /// </summary>
        public Image LastImage { get; set; }

        /// <summary>
        /// 当前图片的缩略图
        /// </summary>
        public Image CurrentChoiceImage { get; set; }

        /// <summary>
        /// 拼图的图片，设置时重新分割图片块
        /// </summary>
        public Image Image
        {
            get
            {
                return image;
            }
            set
            {
                // The field is stored first because CutImage reads it.
                image = value;
                CutImage();
                CurrentChoiceImage = Spell.ResizImage(image, 30);
                // The thumbnail, not this object, is passed as the sender.
                if (CurrentImageChanged != null)
                {
                    CurrentImageChanged(CurrentChoiceImage, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// 按当前等级分割图片为图片块
        /// </summary>
        public void CutImage()
        {
            // The cutting rectangles come from the image's own width rather than from RectArr, so
            // the pieces are sized to the picture and get scaled when drawn into board cells.
            SonImage = Spell.division(image, Grade, Spell.CreateRectangle(image.Width, Grade));
        }
    }
}
