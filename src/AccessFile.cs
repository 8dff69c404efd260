/*
 * Stores game records and settings as small XML files, and manages the JPEG pictures in a
 * "Pictures" folder under the working directory. Records go through WriteUserData and come back
 * through ReadUserData, which hands each finished record's element values to ProcessData. GetOrder
 * ranks a new result against the saved records. Settings take the same XML round trip through
 * WriteSetData and GetSetData. All members are static and share the folder paths, which are fixed
 * when the type is first used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;

namespace SpellPictureGame
{
    public class AccessFile
    {
        /// <summary>
        /// 获取当前目录
        /// </summary>
        public static string CurrentPath
        {
            get
            {
                return Directory.GetCurrentDirectory();
            }
        }

        /// <summary>
        /// Static initializers run once, in textual order, so this path and the file paths built
        /// from it keep the working directory as it was at first use, even though CurrentPath
        /// itself is read again on each call.
        /// </summary>
        public static string PictureFile = Path.Combine(CurrentPath, "Pictures");

        public static string dataFileName = Path.Combine(PictureFile, "userDataFile.spell");

        /// <summary>
        /// 读取用户数据
        /// </summary>
        public static List<UserData> ReadUserData()
        {
            List<UserData> userDatas = new List<UserData>();

            if (!File.Exists(dataFileName))
            {
                return userDatas;
            }

            XmlTextReader reader = new XmlTextReader(dataFileName);
            // With no resolver, the reader does not fetch external resources that the file refers
            // to.
            reader.XmlResolver = null;
            reader.WhitespaceHandling = WhitespaceHandling.None;
            // Text nodes are keyed by the name of the most recent start element, so the flat
            // Record children become name/value pairs; the Version text before the first Record
            // also lands here and is ignored by ProcessData.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            string currentEle = "name";

            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        currentEle = reader.Name;
                        break;
                    case XmlNodeType.Text:
                        dic[currentEle] = reader.Value;
                        break;
                    case XmlNodeType.EndElement:
                        if (reader.Name == "Record")
                        {
                            // A closing Record turns the gathered pairs into one UserData and
                            // clears them, so each record starts from an empty dictionary.
                            userDatas.Add(ProcessData(dic));
                            dic.Clear();
                        }
                        break;
                    default:
                        break;
                }
            }

            reader.Close();
            
            return userDatas;
        }

        /// <summary>
        /// 将字典数据转换为结构
        /// </summary>
        private static UserData ProcessData(Dictionary<string, string> dic)
        {
            UserData userData = new UserData();
            // On a failed TryParse, time is set to default(DateTime), so an unreadable date
            // becomes DateTime.MinValue instead of throwing; int.Parse below does throw on bad
            // numbers.
            DateTime time;

            if (dic.ContainsKey("UserName"))
            {
                userData.Name = dic["UserName"];
            }
            if (dic.ContainsKey("PlayDateTime"))
            {
                DateTime.TryParse(dic["PlayDateTime"], out time);
                userData.PlayDateTime = time;
            }
            if (dic.ContainsKey("PlayGrade"))
            {
                userData.Grade = int.Parse(dic["PlayGrade"]);
            }
            if (dic.ContainsKey("MoveTime"))
            {
                userData.MoveTime = int.Parse(dic["MoveTime"]);
            }
            if (dic.ContainsKey("UseTime"))
            {
                // UseTime is saved with ToLongTimeString, which has no date, so parsing it back
                // gives that clock time on the current day.
                DateTime.TryParse(dic["UseTime"], out time);
                userData.UseTime = time;
            }

            return userData;
        }

        /// <summary>
        /// 写到用户数据文件
        /// </summary>
        /// <param name="userDataArr">用户数据结构</param>
        public static void WriteUserData(UserData[] userDataArr)
        {
            // Creating the writer on the path replaces any existing file, so the array must hold
            // every record to keep, not only new ones.
            XmlTextWriter writer = new XmlTextWriter(dataFileName, Encoding.UTF8);
            writer.Formatting = Formatting.Indented;
            writer.WriteStartDocument();
            writer.WriteStartElement("SpellData");
            writer.WriteElementString("Version", "1.0");
            for (int i = 0; i < userDataArr.Length; i++)
            {
                writer.WriteStartElement("Record");
                writer.WriteElementString("UserName", userDataArr[i].Name);
                // These element names must match the keys ProcessData looks for; dates are written
                // in the current culture and parsed back in the current culture.
                writer.WriteElementString("PlayDateTime", userDataArr[i].PlayDateTime.ToString());
                writer.WriteElementString("PlayGrade", userDataArr[i].Grade.ToString());
                writer.WriteElementString("MoveTime", userDataArr[i].MoveTime.ToString());
                writer.WriteElementString("UseTime", userDataArr[i].UseTime.ToLongTimeString());
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Close();
        }

        /// <summary>
        /// 删除用户数据文件
        /// </summary>
        public static void DelectUserData()
        {
            if (File.Exists(dataFileName))
            {
                // The previous backup is overwritten before the data file is removed; if there is
                // no data file, nothing happens.
                File.Copy(dataFileName, Path.Combine(PictureFile, "userDataBackUp.spell"), true);
                File.Delete(dataFileName);
            }
        }

        public static int GetOrder(int moveTime, int grade)
        {
            List<UserData> userDatas = ReadUserData();
            int i;

            // Records of other grades are dropped, and the i-- keeps the next item, which shifts
            // into slot i, from being skipped.
            for (i = 0; i < userDatas.Count; i++)
            {
                if (userDatas[i].Grade != grade)
                {
                    userDatas.RemoveAt(i);
                    i--;
                }
            }

            List<int> userTimes = new List<int>();
            for (i = 0; i < userDatas.Count; i++)
            {
                 userTimes.Add(userDatas[i].MoveTime);
            }

            // The rank is one more than the count of sorted move counts before the first one
            // strictly greater than moveTime, so ties rank after existing entries; with stored 5,
            // 8, 8, 12 and moveTime 8, the first larger value is 12 at index 3, giving rank 4.
            userTimes.Sort();
            for (i = 0; i < userTimes.Count; i++)
            {
                if (moveTime < userTimes[i])
                    return i + 1;
            }
            // Without a larger stored value, the result is placed last; with no records of this
            // grade it is 1.
            return userTimes.Count + 1;
        }

        /// <summary>
        /// 获得图片文件名字
        /// </summary>
        /// <returns>图片文件名字</returns>
        public static string[] GetPicturesNames()
        {
            List<string> fileNames = new List<string>();
            fileNames.AddRange(Directory.GetFiles(PictureFile));
            string extensionName;
            for (int i = 0; i < fileNames.Count; i++)
            {
                extensionName = Path.GetExtension(fileNames[i]);
                // The comparison is case-sensitive, so only files ending exactly in ".jpg" are
                // kept.
                if (extensionName != ".jpg")
                {
                    fileNames.RemoveAt(i);
                    i--;
                }
            }
            for (int i = 0; i < fileNames.Count; i++)
            {
                // Names are returned without folder or extension; GetSpellImageFromName adds both
                // back.
                fileNames[i] = Path.GetFileNameWithoutExtension(fileNames[i]);
            }
            return fileNames.ToArray();
        }

        /// <summary>
        /// 根据图片文件名字从当前目录中获得相应的文件image
        /// </summary>
        /// <param name="name">指定的文件名字</param>
        /// <returns>图片image</returns>
        public static System.Drawing.Image GetSpellImageFromName(string name)
        {
            // Image.FromFile keeps the file open until the returned image is disposed.
            return System.Drawing.Image.FromFile(Path.Combine(PictureFile, name + ".jpg"));
        }

        /// <summary>
        /// 根据图片文件名字获得相应图片的缩略图
        /// </summary>
        /// <param name="name">指定的文件名字</param>
        /// <returns>图片image</returns>
        public static System.Drawing.Image GetBreviaryImageFromName(string name)
        {
            System.Drawing.Image img = GetSpellImageFromName(name);
            // The full image is disposed once Spell.ResizImage has returned with a value of 30,
            // which releases the picture file.
            System.Drawing.Image breviary = Spell.ResizImage(img, 30);
            img.Dispose();
            return breviary;
        }

        public static void SaveImages(string[] fileNames)
        {
            string fileName, fileAddName;
            System.Drawing.Image img = null;
            for (int i = 0; i < fileNames.Length; i++)
            {
                // The suffix counter restarts for each source file: if "cat.jpg" exists, the next
                // tries are "cat1.jpg", then "cat2.jpg", until a free name is found.
                int j = 1;
                fileName = Path.GetFileNameWithoutExtension(fileNames[i]);
                fileAddName = Path.Combine(PictureFile, fileName + ".jpg");
                while (File.Exists(fileAddName))
                {
                    fileAddName = Path.Combine(PictureFile, fileName + (j++).ToString() + ".jpg");
                }
                // The source may have any extension; it is passed through Spell.ResizImage with a
                // value of 600 and always saved with the JPEG encoder under a ".jpg" name.
                img = System.Drawing.Image.FromFile(fileNames[i]);
                System.Drawing.Image tempimg = img;
                img = Spell.ResizImage(tempimg, 600);
                if (tempimg != null)
                {
                    // Disposing the loaded source releases the lock that Image.FromFile holds on
                    // the original file.
                    tempimg.Dispose();
                }
                using (FileStream fs = new FileStream(fileAddName, FileMode.Create))
                {
                    img.Save(fs, System.Drawing.Imaging.ImageFormat.Jpeg);
                }
                img.Dispose();
                img = null;
            }
        }

        /// <summary>
        /// 获得当前设置
        /// </summary>
        public static SetData GetSetData()
        {
            SetData setData = new SetData();

            // Without a settings file, the SetData defaults are returned unchanged.
            if (!File.Exists(UserSetFileName))
            {
                return setData;
            }

            XmlTextReader reader = new XmlTextReader(UserSetFileName);
            reader.XmlResolver = null;
            reader.WhitespaceHandling = WhitespaceHandling.None;
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // Unlike ReadUserData, only the latest text is kept, and it is applied when the
            // element closes, matched by the closing element's name.
            string currentEle = "name";
            string currentValue = "";

            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        currentEle = reader.Name;
                        break;
                    case XmlNodeType.Text:
                        currentValue = reader.Value;
                        break;
                    case XmlNodeType.EndElement:
                        // Line breaks become spaces and the ends are trimmed, so indented or
                        // wrapped text still parses as a bool or int.
                        currentValue = currentValue.Replace("\r\n", " ");
                        currentValue = currentValue.Trim();
                        switch (reader.Name)
                        {
                            case "Name":
                                setData.Name = currentValue;
                                break;
                            case "Sound":
                                // bool.Parse accepts "True" or "False" in any letter case, which
                                // matches what bool.ToString writes in WriteSetData.
                                setData.Sound = bool.Parse(currentValue);
                                break;
                            case "PictureName":
                                setData.PictureName = currentValue;
                                break;
                            case "Grade":
                                setData.Grade = int.Parse(currentValue);
                                break;
                            case "CountDown":
                                setData.CountDown = bool.Parse(currentValue);
                                break;
                            // The closing Root and Version elements reach this branch and are
                            // ignored.
                            default:
                                break;
                        }
                        break;
                    default:
                        break;
                }
            }

            reader.Close();

            return setData;
        }

        /// <summary>
        /// 写入当前设置
        /// </summary>
        public static void WriteSetData(SetData data)
        {
            // The element names written here must match the cases in GetSetData, or that setting
            // silently keeps its default when read back.
            XmlTextWriter writer = new XmlTextWriter(UserSetFileName, Encoding.UTF8);
            writer.Formatting = Formatting.Indented;
            writer.WriteStartDocument();
            writer.WriteStartElement("Root");
            writer.WriteElementString("Version", "1.0");
            writer.WriteElementString("Name", data.Name);
            writer.WriteElementString("Sound", data.Sound.ToString());
            writer.WriteElementString("PictureName", data.PictureName);
            writer.WriteElementString("Grade", data.Grade.ToString());
            writer.WriteElementString("CountDown", data.CountDown.ToString());
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Close();
        }

        /// <summary>
        /// Although it is declared last, this initializer still runs after PictureFile is set,
        /// because static initializers run in textual order.
        /// </summary>
        public static string UserSetFileName = Path.Combine(PictureFile, "UserSet.ini");
    }
}
