using System;

namespace SpellPictureGame
{
    /// <summary>
    /// 用户数据结构，一局拼图成功的记录
    /// </summary>
    public struct UserData
    {
        /// <summary>
        /// 昵称
        /// </summary>
        public string Name;

        /// <summary>
        /// 等级，3*3型等
        /// </summary>
        public int Grade;

        /// <summary>
        /// 移动次数
        /// </summary>
        public int MoveTime;

        /// <summary>
        /// 所用时间，只用到时间部分
        /// </summary>
        public DateTime UseTime;

        /// <summary>
        /// 完成时间
        /// </summary>
        public DateTime PlayDateTime;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name">昵称</param>
        /// <param name="grade">等级</param>
        /// <param name="moveTime">移动次数</param>
        /// <param name="useTime">所用时间</param>
        public UserData(string name, int grade, int moveTime, DateTime useTime)
        {
            this.Name = name;
            this.Grade = grade;
            this.MoveTime = moveTime;
            this.UseTime = useTime;
            this.PlayDateTime = DateTime.MinValue;
        }

        /// <summary>
        /// 综合成绩：移动次数加上所用的秒数，越小越好
        /// </summary>
        public int Collectivity
        {
            get
            {
                return MoveTime + UseTime.Second + UseTime.Minute * 60 + UseTime.Hour * 3600;
            }
        }
    }
}
