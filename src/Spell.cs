/*
 * Supplies the image and ordering logic of a sliding picture puzzle. ResizImage crops a picture to
 * a centred square. CreateRectangle lays out a grade×grade grid of equal tiles in row-major order
 * by chaining MoveNext, and division cuts the picture along those rectangles through GetASonImage.
 * RadomRange yields a shuffled tile order that keeps the last slot fixed and has an even inversion
 * count. Clicks are mapped to tiles by GetRectangle and tested against the neighbours from
 * GetCanMove through CheckCanMove, and Check reports completion. The remaining methods rank stored
 * UserData records and turn them into ListView rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using SpellPictureGame.Properties;
using System.Windows.Forms;


namespace SpellPictureGame
{
    /// <summary>
    /// 游戏的核心算法，包括分割图片，打乱图片顺序，填充空白图片等功能
    /// </summary>
    public static class Spell
    {
        #region 调整图片为正方形

        /// <summary>
        /// 调整输入的图片为正方形返回
        /// </summary>
        /// <param name="image">需要裁剪的图片</param>
        /// <returns>裁剪后的图片</returns>
        public static Image ResizImage(Image image, int size)
        {

            // The result is always a size×size bitmap whatever the input proportions, and the
            // cropped square is scaled to fill it.
            Bitmap img = new Bitmap(size, size);

            int small = image.Width > image.Height ? image.Height : image.Width;
            int max = image.Width < image.Height ? image.Height : image.Width;

            int xOld, yOld;
            // Centres the crop along the longer side. For an 800×600 image, small is 600 and max
            // is 800, so xOld is 100 and the source square is (100, 0, 600, 600). A square input
            // gives an offset of 0.
            if (image.Width > image.Height)
            {
                xOld = (max - small) / 2;
                yOld = 0;
            }
            else
            {
                yOld = (max - small) / 2;
                xOld = 0;
            }



            Graphics g = Graphics.FromImage(img);
            g.Clear(Color.White);
            g.DrawImage(image, new Rectangle(0, 0, size, size), new Rectangle(xOld, yOld, small, small), GraphicsUnit.Pixel);
            g.Dispose();


            return img;
        }

        #endregion

        #region 将一张图片分割为多张正方形的图片

        /// <summary>
        /// n宫格
        /// </summary>
        /// <param name="image">需要分割的图片</param>
        /// <param name="row">分割为n宫格</param>
        /// <returns>分割后的图片数组</returns>
        public static Image[] division(Image image, int row, Rectangle[] rectArr)
        {
            // Produces row*row tiles, cutting tile i from rectArr[i]. rectArr therefore needs at
            // least row*row entries in row-major order, as CreateRectangle builds them, and a
            // shorter array throws IndexOutOfRangeException.
            Image[] img = new Image[row * row];

            for (int i = 0; i < img.Length; i++)
            {
                img[i] = GetASonImage(image, rectArr[i], false);
            }
            return img;
        }


        public static Image GetASonImage(Image image, Rectangle rect, bool isLast)
        {

            Bitmap img = new Bitmap(rect.Width, rect.Height);
            Pen pen = new Pen(Color.Black, 0.3F);

            Graphics g = Graphics.FromImage(img);

            // Copies the rect region of image at 1:1 scale into a bitmap of the rect's size, then
            // outlines it with a thin black border that gives each tile a visible edge.
            g.DrawImage(image, new Rectangle(0, 0, img.Width, img.Height), rect, GraphicsUnit.Pixel);
            g.DrawRectangle(pen, 0, 0, img.Width - 0.3F, img.Height - 0.3F);

            g.Dispose();
            pen.Dispose();

            img.Save(@"c:aa.jpg");



            return img;
        }

        #endregion

        #region 由一个矩形框，得到下一个矩形框

        /// <summary>
        /// 由一个矩形框，得到下一个矩形框
        /// </summary>
        /// <param name="rect">前一个矩形框</param>
        /// <param name="row">行数</param>
        /// <param name="num">得到下一个矩形块的标号</param>
        /// <returns>移动后的矩形</returns>
        public static Rectangle MoveNext(Rectangle rect, int row, int num)
        {
            int j = num % row; //下一个矩形所处的列标

            Rectangle rectRes;
            // num is the index of the rectangle being produced, not of rect. Only a num greater
            // than row*row throws, and CreateRectangle never passes more than row*row-1.
            if (num > row * row)
            {
                throw new Exception("已经到了最后一个!");
            }
            // A non-zero column steps one width to the right, while column 0 wraps back to the
            // left edge of the next row. With row 3 and 100-pixel tiles, num 3 turns (200, 0) into
            // (200-200, 0+100), which is (0, 100).
            if (j != 0)
            {
                rectRes = new Rectangle(rect.X + rect.Width, rect.Y, rect.Width, rect.Height);
            }
            else
            {
                rectRes = new Rectangle(rect.X - rect.Width * (row - 1), rect.Y + rect.Height, rect.Width, rect.Height);
            }

            return rectRes;
        }

        #endregion

        #region 2.0 功能


        #region 生成随机打乱顺序的数组
        #region 核心算法，生成可移动的乱序数组
        /// <summary>
        /// [核心算法]依据一个整形数组生成一个随机打乱顺序的数组(保证一定可以完成)
        /// </summary>
        /// <param name="arr">一个升序数组，如{0,1,2,3,4....}</param>
        /// <returns>一个打乱顺序的数组，如{6,3,1,7,0,2,4.....}（保证一定是可以完成排序的）</returns>
        public static int[] RadomRange(int[] arr)
        {
            // Only the length of arr is used. The result always starts from the identity order
            // 0..Length-1, whatever values arr holds.
            int[] nArr = new int[arr.Length];
            for (int i = 0; i < nArr.Length; i++)
            {
                nArr[i] = i;
            }
            Random rand = new Random();
            // rand.Next(0, n) excludes its upper bound, so a and b stay within 0..Length-2, and
            // the last index, holding Length-1, is never swapped. An empty arr makes n equal to
            // -1, and Next then throws ArgumentOutOfRangeException. With two elements both draws
            // are 0, so the identity is returned.
            int n = nArr.Length - 1;
            do
            {
                for (int i = 0; i < 50; i++)
                {
                    int a = rand.Next(0, n);
                    int b = rand.Next(0, n);
                    // Each swap of two different slots flips the inversion parity. The do-while
                    // therefore repeats whole batches of 50 rounds on the same array until
                    // IsUnsolvable finds an even count. In a sliding puzzle whose empty cell is in
                    // its home slot, only even permutations are reachable.
                    if (a != b)
                        Change(ref nArr[a], ref nArr[b]);
                }
            } while (IsUnsolvable(nArr));


            return nArr;
        }


        /// <summary>
        /// 判断具有空白的块的乱序组是否无法完成
        /// </summary>
        /// <param name="arr">具有空白的块的乱序组</param>
        /// <returns>是否无法完成</returns>
        private static bool IsUnsolvable(int[] arr)
        {
            // Counts inversions, meaning pairs i < j with arr[j] < arr[i], by checking every pair,
            // so the cost grows with the square of the length. {1, 0, 2, 3} has one inversion and
            // is reported unsolvable, while {1, 2, 0, 3} has two and passes.
            int allNum = 0;

            for (int i = 0; i < arr.Length; i++)
            {
                //用于搜索逆序对
                for (int j = arr.Length - 1; j > i; j--)
                {
                    if (arr[j] < arr[i])
                        allNum++;
                }
            }

            return allNum % 2 != 0;
        }
        #endregion
        /// <summary>
        /// 交换两个数字即两个数组元素
        /// </summary>
        /// <param name="num1"></param>
        /// <param name="num2"></param>
        private static void Change(ref int num1, ref int num2)
        {
            int temp = num1;
            num1 = num2;
            num2 = temp;
        }
        #endregion 生成随机打乱顺序的数组

        #region 判断玩家是否完成拼图
        /// <summary>
        /// 判断玩家是否完成拼图
        /// </summary>
        /// <param name="arrSource">玩家现在打乱的顺序</param>
        /// <returns>是否完成拼图</returns>
        public static bool Check(int[] arrSource)
        {
            // The puzzle counts as solved when every slot holds its own index, which is the order
            // RadomRange starts from. The first mismatch returns false, and an empty array counts
            // as solved.
            for (int i = 0; i < arrSource.Length; i++)
            {
                if (arrSource[i] != i)
                    return false;

            }
            return true;
        }
        #endregion

        #region 返回当前空白图片块能移动到的地方
        /// <summary>
        /// 返回当前空白图片块能移动到的地方
        /// </summary>
        /// <param name="current">空白处所在点击块的编号</param>
        /// <param name="row">宫格类型</param>
        /// <returns>可以移动的地方</returns>
        public static int[] GetCanMove(int current, int row)
        {
            List<int> list = new List<int>();

            int numAll = row * row;
            // Indices are row-major, so a left neighbour exists unless current is in column 0,
            // that is, current % row == 0.
            if (current - 1 >= 0 && current - 1 < numAll && current % row != 0)
            {
                list.Add(current - 1);
            }
            // (current + 2) % row != 1 is the same test as (current + 1) % row != 0, which
            // excludes the right-hand column. With row 3, current 2 gives 4 % 3 = 1 and is
            // skipped, while current 4 gives 0 and adds 5.
            if (current + 1 >= 0 && current + 1 < numAll && (current + 2) % row != 1)
            {
                list.Add(current + 1);
            }
            // Vertical neighbours need only the range checks, because stepping by row never
            // changes the column. The result order is left, right, up, down: with row 3, current 4
            // gives {3, 5, 1, 7} and current 0 gives {1, 3}.
            if (current - row >= 0 && current - row < numAll)
            {
                list.Add(current - row);
            }
            if (current + row >= 0 && current + row < numAll)
            {
                list.Add(current + row);
            }

            return list.ToArray();
        }
        #endregion

        #region 检测用户点击图片是否可以移动
        /// <summary>
        ///  检测用户点击图片是否可以移动
        /// </summary>
        /// <param name="index">用户点击图片块的标号</param>
        /// <param name="arr">允许的图片块</param>
        /// <returns>是否可以移动</returns>
        public static bool CheckCanMove(int index, int[] arr)
        {
            // A linear membership test. GetCanMove returns only indices of 0 or more, so the -1
            // that GetRectangle returns for a click outside every tile is never accepted.
            for (int i = 0; i < arr.Length; i++)
            {
                if (index == arr[i])
                    return true;
            }
            return false;
        }
        #endregion

        #region 检测点击的地方是哪一个图片矩形块
        /// <summary>
        ///  检测点击的地方是哪一个图片矩形块
        /// </summary>
        /// <param name="point">点击的点</param>
        /// <param name="arrRect">可移动的矩形块</param>
        /// <returns>返回点击的地方是哪一个图片矩形块</returns>
        public static int GetRectangle(Point point, Rectangle[] arrRect)
        {
            for (int i = 0; i < arrRect.Length; i++)
            {

                // Rectangle.Contains includes the left and top edges but not the right and bottom
                // ones. A point on a shared border therefore belongs to the tile to its right or
                // below, and the first match wins.
                if (arrRect[i].Contains(point))
                {
                    return i;
                }


            }

            return -1;
        }

        #endregion

        #region 将两张图片合成,选用第二张图片的大小
        /// <summary>
        /// 将两张图片合成
        /// </summary>
        /// <param name="img">需要合成的图片</param>
        /// <param name="imgB">合成其他图片的底部大小</param>
        /// <returns>合成之后的图片</returns>
        public static Image CoalitionImage(Image img, Image imgB)
        {
            // Works on a clone, so imgB is left unchanged. img is stretched over the clone's full
            // area, and the result takes imgB's size.
            Image img2 = imgB.Clone() as Image;
            Graphics g = Graphics.FromImage(img2);

            g.DrawImage(img, new Rectangle(0, 0, img2.Width, img2.Height));

            g.Dispose();

            return img2;
        }
        #endregion

        #region 在图片上方绘制提示图片
            /// <summary>
        /// 在图片上方绘制提示图片
        /// </summary>
        /// <param name="img">需要绘制的源图片</param>
        /// <param name="rect">提示图片的范围，也就是图片的范围</param>
        /// <returns>绘制过提示图片的图像</returns>
        public static Image DrawPromptImage(Image img, Rectangle rect)
        {
            // Draws the prompt resource straight onto img and returns that same instance, so the
            // caller's image is changed as well.
            Graphics g = Graphics.FromImage(img);
            g.DrawImage(Resources.promptImage, rect);
            g.Dispose();
            return img;
        }
        #endregion


        #region 仿制空白图片
        /// <summary>
        /// 仿制空白图片
        /// </summary>
        /// <param name="img">参照大小的图片</param>
        /// <returns>仿制空白图片</returns>
        public static Image GetEmptyImage(Image img)
        {
            // Crops the top-left img.Width×img.Height region of the empty-tile resource at 1:1
            // scale rather than scaling it. GetASonImage then adds the same border that the real
            // tiles get.
            Rectangle rect = new Rectangle(0, 0, img.Width, img.Height);
            return GetASonImage(Resources.emptyImage, rect, false);
        }
        #endregion
        #endregion

        #region 获得分割线数组

        /// <summary>
        /// 获得分割线数组
        /// </summary>
        /// <param name="size">需要分割的大小</param>
        /// <param name="grade">等级，3*3型等</param>
        /// <returns>返回分割线数组</returns>
        public static Rectangle[] CreateRectangle(int size, int grade)
        {
            int num = grade * grade;
            Rectangle[] rectArr = new Rectangle[num];            
            // Tile side is size / grade using integer division. Size 300 with grade 3 gives
            // 100-pixel tiles, while size 301 leaves a one-pixel strip uncovered along the right
            // and bottom.
            rectArr[0] = new Rectangle(0, 0, size / grade, size / grade);
            // Element i lies at column i % grade and row i / grade. Each rectangle is derived from
            // its predecessor through MoveNext.
            for (int i = 1; i < num; i++)
            {
                rectArr[i] = MoveNext(rectArr[i - 1], grade, i);
            }

            return rectArr;
        }

        #endregion


        #region 获得该用户的排名
        /// <summary>
        /// 获得该用户的排名
        /// </summary>
        /// <param name="useTime">用户使用的时间</param>
        /// <param name="fileName">文件名</param>
        /// <returns>获得该文件名对应文件的用户排名</returns>
        public static int GetOrder(DateTime useTime, string fileName)
        {
            List<UserData> dataList = AccessFile.ReadUserData();

            //存储的是单位为秒的总时间
            List<int> timeInt = new List<int>();
            int all;
            //重新计算时间并加入到timeInt里面
            for (int i = 0; i < dataList.Count; i++)
            {
                // Durations are reduced to whole seconds using only the hour, minute and second
                // fields, so days and milliseconds are dropped. For example, 0:01:30 becomes 90.
                all = dataList[i].UseTime.Second + dataList[i].UseTime.Minute * 60 + dataList[i].UseTime.Hour * 3600;
                timeInt.Add(all);
            }
            //排序
            timeInt.Sort();

            // The player's own time is converted the same way but is not added to timeInt, so the
            // rank is counted against the stored times only. With no stored records the loop is
            // skipped and the rank is 1.
            all = useTime.Second + useTime.Minute * 60 + useTime.Hour * 3600;

            for (int i = 0; i < timeInt.Count; i++)
            {
                // Gives 1 plus the index of the first stored time larger than this one, so every
                // faster or equal time ranks ahead. With stored times 30, 50 and 90 and a time of
                // 60, it returns 3. When no stored time is larger, it returns Count+1.
                if (all < timeInt[i])
                    return i + 1;
            }

            return timeInt.Count + 1;

        }
        #endregion

        #region 3.0 以上特性



        #region 实现排序

        /// <summary>
        /// 按照集体排序
        /// </summary>
        /// <param name="data1">数据1</param>
        /// <param name="data2">数据2</param>
        /// <returns>1表示前一个大于后一个，0表示两个相等，-1表示前一个小于后一个</returns>
        public static int ComparerOfCol(UserData data1, UserData data2)
        {
            // Ascending order by Collectivity, using that value's own CompareTo.
            // ComparerOfMoveTime and ComparerOfUseTime follow the same ascending pattern.
            return data1.Collectivity.CompareTo(data2.Collectivity);
        }

        /// <summary>
        /// 按照移动次数
        /// </summary>
        /// <param name="data1">数据1</param>
        /// <param name="data2">数据2</param>
        /// <returns>1表示前一个大于后一个，0表示两个相等，-1表示前一个小于后一个</returns>
        public static int ComparerOfMoveTime(UserData data1, UserData data2)
        {
            return data1.MoveTime.CompareTo(data2.MoveTime);
        }

        /// <summary>
        /// 按照完成时间排序
        /// </summary>
        /// <param name="data1">数据1</param>
        /// <param name="data2">数据2</param>
        /// <returns>1表示前一个大于后一个，0表示两个相等，-1表示前一个小于后一个</returns>
        public static int ComparerOfPlayTime(UserData data1, UserData data2)
        {
            // The arguments are reversed here, so the latest PlayDateTime sorts first.
            return data2.PlayDateTime.CompareTo(data1.PlayDateTime);
        }

        /// <summary>
        /// 按照用户所花时间排序
        /// </summary>
        /// <param name="data1">数据1</param>
        /// <param name="data2">数据2</param>
        /// <returns>1表示前一个大于后一个，0表示两个相等，-1表示前一个小于后一个</returns>
        public static int ComparerOfUseTime(UserData data1, UserData data2)
        {
            return data1.UseTime.CompareTo(data2.UseTime);
        }
        #endregion

        #region 以集体作为标准进行排序
        /// <summary>
        /// 以集体作为标准进行排序
        /// </summary>
        /// <param name="dataArr">要排序的数组</param>
        /// <returns>返回排序好的ListViewItem数组</returns>
        public static ListViewItem[] OrderByCollectivity(UserData[] dataArr)
        {
            #region 排序
            Comparison<UserData> comparer = new Comparison<UserData>(ComparerOfCol);
            // Array.Sort reorders the caller's array in place. It is not a stable sort, so records
            // with equal Collectivity may come out in any order.
            Array.Sort(dataArr, comparer);
            #endregion

            #region 将按集体排序好的数据显示在ListView里面
            ListViewItem[] itemArr = new ListViewItem[dataArr.Length];

            for (int i = 0; i < dataArr.Length; i++)
            {
                // Each row's first column is its 1-based position after sorting, followed by Name,
                // then the sort key, then the remaining fields. The other OrderBy methods keep
                // this layout with their own key in the third column.
                itemArr[i] = new ListViewItem((i + 1).ToString());
                #region 显示数据
                itemArr[i].SubItems.Add(dataArr[i].Name);
                itemArr[i].SubItems.Add(dataArr[i].Collectivity.ToString());
                itemArr[i].SubItems.Add(dataArr[i].MoveTime.ToString());
                itemArr[i].SubItems.Add(dataArr[i].UseTime.ToLongTimeString());
                itemArr[i].SubItems.Add(dataArr[i].PlayDateTime.ToString());
                #endregion
            }
            #endregion

            return itemArr;
        }
        #endregion

        #region 以移动次数作为标准进行排序
        /// <summary>
        /// 以移动次数作为标准进行排序
        /// </summary>
        /// <param name="dataArr">要排序的数组</param>
        /// <returns>返回排序好的ListViewItem数组</returns>
        public static ListViewItem[] OrderByMoveTime(UserData[] dataArr)
        {
            #region 排序
            Comparison<UserData> comparer = new Comparison<UserData>(ComparerOfMoveTime);
            // Sorts in place with the fewest moves first, and MoveTime is shown right after Name.
            Array.Sort(dataArr, comparer);
            #endregion
            #region 将按移动次数排序好的数据显示在ListView里面
            ListViewItem[] itemArr = new ListViewItem[dataArr.Length];

            for (int i = 0; i < dataArr.Length; i++)
            {
                itemArr[i] = new ListViewItem((i + 1).ToString());
                #region 显示数据
                itemArr[i].SubItems.Add(dataArr[i].Name);
                itemArr[i].SubItems.Add(dataArr[i].MoveTime.ToString());
                itemArr[i].SubItems.Add(dataArr[i].Collectivity.ToString());
                itemArr[i].SubItems.Add(dataArr[i].UseTime.ToLongTimeString());
                itemArr[i].SubItems.Add(dataArr[i].PlayDateTime.ToString());
                #endregion
            }
            #endregion

            return itemArr;
        }
        #endregion

        #region 以用户花费时间作为标准进行排序
        /// <summary>
        /// 以用户花费时间作为标准进行排序
        /// </summary>
        /// <param name="dataArr">要排序的数组</param>
        /// <returns>返回排序好的ListViewItem数组</returns>
        public static ListViewItem[] OrderByUseTime(UserData[] dataArr)
        {
            #region 排序
            Comparison<UserData> comparer = new Comparison<UserData>(ComparerOfUseTime);
            // Sorts in place with the shortest time first. ComparerOfUseTime compares the full
            // DateTime values, not only the time-of-day fields that GetOrder uses.
            Array.Sort(dataArr, comparer);
            #endregion

            #region 将按花费时间排序好的数据显示在ListView里面
            ListViewItem[] itemArr = new ListViewItem[dataArr.Length];

            for (int i = 0; i < dataArr.Length; i++)
            {
                itemArr[i] = new ListViewItem((i + 1).ToString());
                #region 显示数据
                itemArr[i].SubItems.Add(dataArr[i].Name);
                itemArr[i].SubItems.Add(dataArr[i].UseTime.ToLongTimeString());
                itemArr[i].SubItems.Add(dataArr[i].Collectivity.ToString());
                itemArr[i].SubItems.Add(dataArr[i].MoveTime.ToString());
                itemArr[i].SubItems.Add(dataArr[i].PlayDateTime.ToString());
                #endregion
            }
            #endregion

            return itemArr;
        }
        #endregion

        #region 以玩完的时间作为标准进行排序
        /// <summary>
        /// 以玩完的时间作为标准进行排序
        /// </summary>
        /// <param name="dataArr">要排序的数组</param>
        /// <returns>返回排序好的ListViewItem数组</returns>
        public static ListViewItem[] OrderByPlayTime(UserData[] dataArr)
        {
            #region 排序
            Comparison<UserData> comparer = new Comparison<UserData>(ComparerOfPlayTime);
            // Sorts in place with the newest game first, because ComparerOfPlayTime swaps its
            // arguments. Position 1 is therefore the most recently finished game.
            Array.Sort(dataArr, comparer);
            #endregion

            #region 将按玩完时间排序好的数据显示在ListView里面
            ListViewItem[] itemArr = new ListViewItem[dataArr.Length];

            for (int i = 0; i < dataArr.Length; i++)
            {
                itemArr[i] = new ListViewItem((i + 1).ToString());
                #region 显示数据
                itemArr[i].SubItems.Add(dataArr[i].Name);
                itemArr[i].SubItems.Add(dataArr[i].PlayDateTime.ToString());
                itemArr[i].SubItems.Add(dataArr[i].UseTime.ToLongTimeString());
                itemArr[i].SubItems.Add(dataArr[i].Collectivity.ToString());
                itemArr[i].SubItems.Add(dataArr[i].MoveTime.ToString());


                #endregion
            }
            #endregion

            return itemArr;
        }

        #endregion
        #endregion
    }
}
