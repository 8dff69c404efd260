/*
 * Enables visual styles before any window is created, then runs SpellDialog as the main form on an
 * STA thread.
 */
using System;
using System.Windows.Forms;

namespace SpellPictureGame
{
    /// <summary>
    /// 应用程序入口
    /// </summary>
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new SpellDialog());
        }
    }
}
