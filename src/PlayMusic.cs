/*
 * Plays the game's sound effects without blocking the caller. Each public Play…Music method starts
 * a new thread, and that thread passes one resource stream to PlaySound. PlaySound takes
 * playerLock and reuses the current SoundPlayer when it already wraps an equal stream. Otherwise
 * it builds a new player and disposes the old one, then starts playback. Requests may arrive from
 * several threads at once, and the lock makes each check, swap and play step run as one unit.
 */
using System;
using System.IO;
using System.Media;
using System.Threading;
using SpellPictureGame.Properties;

namespace SpellPictureGame
{
    /// <summary>
    /// 用于播放应用程序中的各种音效
    /// </summary>
    public class PlayMusic
    {
        /// <summary>
        /// Holds the player most recently built by PlaySound. It is null until the first sound is
        /// played and is replaced whenever a stream that does not match is requested.
        /// </summary>
        public SoundPlayer player = null;

        /// <summary>
        /// 各个播放线程更换和播放player时共用的锁
        /// </summary>
        private readonly object playerLock = new object();

        /// <summary>
        /// 播放打开游戏窗体的音乐，有新线程来完成
        /// </summary>
        public void PlayOpenMusic()
        {
            // A fresh thread is created for every call and started at once, so this method returns
            // before the sound is loaded or played.
            Thread th = new Thread(new ThreadStart(this.PlayOpenMusicOfNewThread));
            th.Start();
        }
        /// <summary>
        /// 在新线程中播放打开窗体音效
        /// </summary>
        private void PlayOpenMusicOfNewThread()
        {
            PlaySound(Resources.openSound);
        }



        public void PlayCloseMusic()
        {
            Thread th = new Thread(new ThreadStart(this.PlayCloseMusicOfNewThread));
            th.Start();
        }
        /// <summary>
        /// 在新线程中播放关闭窗体音效
        /// </summary>
        private void PlayCloseMusicOfNewThread()
        {
            PlaySound(Resources.CloseSound);
            // New threads are foreground threads by default, so this pause keeps the process alive
            // for about a second after the close sound is started.
            Thread.Sleep(1000);
        }


        /// <summary>
        /// 播放移动图像块音效，由新线程完成
        /// </summary>
        public void PlayMoveMusic()
        {
            Thread th = new Thread(new ThreadStart(this.PlayMoveMusicOfNewThread));
            th.Start();
        }
        /// <summary>
        /// 由新线程播放移动音效
        /// </summary>
        private void PlayMoveMusicOfNewThread()
        {
            PlaySound(Resources.MoveSound);
        }


        /// <summary>
        ///  播放完成拼图之后的音效，由新线程完成
        /// </summary>
        public void PlayFinishedMusic()
        {
            Thread th = new Thread(new ThreadStart(this.PlayFinishedMusicOfNewThread));
            th.Start();
        }
        /// <summary>
        /// 由新线程播放拼图成功音效
        /// </summary>
        private void PlayFinishedMusicOfNewThread()
        {
            PlaySound(Resources.FinishedSound);
        }


        /// <summary>
        ///  播放开始拼图时的音效，由新线程完成
        /// </summary>
        public void PlayStartMusic()
        {
            Thread th = new Thread(new ThreadStart(PlayStartMusicOfNewThread));
            th.Start();
        }
        /// <summary>
        /// 由新线程播放开始音效
        /// </summary>
        private void PlayStartMusicOfNewThread()
        {
            PlaySound(Resources.StartSound);
        }

        /// <summary>
        /// 在锁内换成指定音效的player并播放，各个播放线程共用
        /// </summary>
        /// <param name="sound">音效的流</param>
        private void PlaySound(Stream sound)
        {
            lock (playerLock)
            {
                // The player is reused only when its Stream equals the requested one. A first
                // call, or a call with a stream that does not match, builds a new player.
                if (player == null || !player.Stream.Equals(sound))
                {
                    SoundPlayer old = player;
                    player = new SoundPlayer(sound);
                    if (old != null)
                    {
                        // Releases the replaced player once player already refers to its
                        // replacement.
                        old.Dispose();
                    }
                }
                // Playback starts while the lock is still held, so a concurrent request cannot
                // swap or dispose the player between the check above and this call.
                player.Play();
            }
        }

    }
}
