using System;

namespace SpellPictureGame
{
    /// <summary>
    /// 用户的游戏设置，保存在UserSet.ini中
    /// </summary>
    public class SetData
    {
        /// <summary>
        /// 昵称
        /// </summary>
        public string Name = "Ixmelix";

        /// <summary>
        /// 是否开启声音
        /// </summary>
        public bool Sound = true;

        /// <summary>
        /// 图片名字
        /// </summary>
        public string PictureName = "";

        /// <summary>
        /// 等级，3*3型等
        /// </summary>
        public int Grade = 3;

        /// <summary>
        /// 是否开启倒计时
        /// </summary>
        public bool CountDown = false;
    }
}
