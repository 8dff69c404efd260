/*
 * Gives each UI test a fresh temp folder, points AccessFile's static paths at it and seeds one
 * blue 600x600 JPEG there before any dialog is created. Tests call Open to show a SpellDialog,
 * then drive it through reflection: private fields, buttons, menu items and the picture box's
 * protected mouse handler. Dispose closes the form and deletes the folder. Because the AccessFile
 * settings are static and shared, tests in the assembly run one at a time.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SpellPictureGame.Tests
{
    /// <summary>
    /// 每个测试一个新的Pictures目录，并提供像玩家一样操作窗体的方法
    /// </summary>
    public abstract class TestBase : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so each test instance gets its own
        /// folder name.
        /// </summary>
        protected readonly string dir = Path.Combine(Path.GetTempPath(), "spell-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Only the most recently opened dialog is kept here, so Dispose closes just that one.
        /// </summary>
        private Form form;

        protected TestBase()
        {
            Directory.CreateDirectory(dir);
            // These static paths must be set before Open so the new dialog reads and writes inside
            // this test's folder.
            AccessFile.PictureFile = dir;
            AccessFile.dataFileName = Path.Combine(dir, "userDataFile.spell");
            AccessFile.UserSetFileName = Path.Combine(dir, "UserSet.ini");
            SavePicture(Path.Combine(dir, "first.jpg"), Color.Blue, 600, 600);
        }

        public void Dispose()
        {
            if (form != null)
            {
                form.Dispose();
            }
            // Recursive delete also removes any data or settings files the game wrote during the
            // test.
            Directory.Delete(dir, true);
        }

        protected static void SavePicture(string path, Color color, int width, int height)
        {
            using (Bitmap img = new Bitmap(width, height))
            using (Graphics g = Graphics.FromImage(img))
            {
                g.Clear(color);
                // The extension picks the format: a path ending in ".png" is saved as PNG,
                // anything else, such as "first.jpg", as JPEG.
                img.Save(path, path.EndsWith(".png") ? ImageFormat.Png : ImageFormat.Jpeg);
            }
        }

        /// <summary>
        /// 像Program一样创建主窗体并显示
        /// </summary>
        protected SpellDialog Open()
        {
            SpellDialog dialog = new SpellDialog();
            form = dialog;
            dialog.Show();
            return dialog;
        }

        protected static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches nested children too; taking [0] throws if no control has that name.
            return (T)parent.Controls.Find(name, true)[0];
        }

        protected static T Field<T>(object obj, string name)
        {
            // If no instance field has that name, GetField returns null and the GetValue call
            // throws.
            return (T)obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(obj);
        }

        protected static SpellManager Manager(SpellDialog dialog)
        {
            return Field<SpellManager>(dialog, "manager");
        }

        protected static void Click(Control parent, string name)
        {
            Find<Button>(parent, name).PerformClick();
        }

        protected static void Menu(SpellDialog dialog, string name)
        {
            Field<ToolStripMenuItem>(dialog, name).PerformClick();
        }

        protected static void Raise(Control control, string method, EventArgs e)
        {
            // Calls the protected OnXxx method so the control's handlers run as if the event came
            // from Windows.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        /// <summary>
        /// 鼠标点击拼图框中的一个位置
        /// </summary>
        protected static void ClickCell(SpellDialog dialog, int cell)
        {
            Rectangle rect = Manager(dialog).data.RectArr[cell];
            // Clicks the cell's center, e.g. a rect at (0,0) sized 200x200 is clicked at
            // (100,100).
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, rect.X + rect.Width / 2, rect.Y + rect.Height / 2, 0);
            Raise(Find<PictureBox>(dialog, "spellPictureBox"), "OnMouseClick", e);
        }

        protected static Color CellPixel(SpellDialog dialog, int cell)
        {
            Rectangle rect = Manager(dialog).data.RectArr[cell];
            // Samples the center pixel of the displayed image, which is cast to Bitmap.
            return ((Bitmap)Find<PictureBox>(dialog, "spellPictureBox").Image).GetPixel(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
        }

        protected static bool WaitFor(Func<bool> done)
        {
            // Polls for up to five seconds, pumping messages so UI-thread work can finish, and
            // returns the last check so callers can assert on it.
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }
    }
}
