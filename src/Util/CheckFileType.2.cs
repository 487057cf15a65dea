/*
 * Identifies files by their leading bytes or by their extension. CheckTrueFileName opens a path
 * and returns the decimal values of its first two bytes, joined. GetFileHeader reads eight bytes
 * from a stream, turns them into lowercase hex, and maps two signatures to short labels; any other
 * header comes back as the hex text itself. ValidationVideoFile looks only at the extension and
 * reads no bytes. The methods share no state except the fixed extension list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace VideoPlay.Util
{
    public static class CheckFileType
    {
        public static string CheckTrueFileName(this string path)
        {
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            BinaryReader reader = new BinaryReader(fs);
            string fileclass = " ";
            try
            {
                // Each byte is written in decimal with no separator, so 0x42 then 0x4D gives "66"
                // + "77" = "6677", the string RefreshScreenShot compares against.
                fileclass = reader.ReadByte().ToString();
                byte b = reader.ReadByte();
                fileclass += b.ToString();
            }
            catch (Exception ex)
            {
                // A file shorter than two bytes makes ReadByte throw. The result is then whatever
                // was built before the throw: " " for an empty file, or the first byte's number
                // alone.
                Console.WriteLine(ex.Message);
            }
            reader.Close();
            fs.Close();
            return fileclass;
        }

        /// <summary>
        /// 获取文件头
        /// </summary>
        /// <param name="fileStream"></param>
        /// <returns></returns>
        public static string GetFileHeader(this Stream fileStream)
        {
            string fileCode;
            byte[] buffer = new byte[8];
            try
            {
                // Read may fill fewer than eight bytes. Unfilled slots keep their zero value, so
                // the hex string is still 16 characters long.
                fileStream.Read(buffer, 0, 8);
                fileCode = ByteToHexStr(buffer).ToLower().Replace(" ", "");
                if (string.IsNullOrWhiteSpace(fileCode))
                {
                    return fileCode;
                }
            }
            catch (Exception)
            {
                return "unknow";
            }
            // The first eight hex characters are the first four bytes. Example: 50 4B 03 04 14 00
            // 06 00 becomes "504b030414000600", whose prefix is "504b0304" and whose characters
            // 12–13 are "06", so the result is "doc".
            var fileHeader = fileCode.Substring(0, 8);
            if (fileHeader.Equals("504b0304"))
            {
                //说明是docx，xlsx，pptx，zip，jar，apk文件

                //xlsx:   50 4B 03 04 14 00 06 00
                //docx:   50 4B 03 04 14 00 06 00
                var mark = fileCode.Substring(12, 2);
                if (mark.Equals("06"))
                {
                    return "doc";
                }
                else if (mark.Equals("00"))
                {
                    return "zip";
                }
            }
            else if (fileHeader.Equals("d0cf11e0"))
            {
                //说明是doc用office 2003写的文件
                return "doc";
            }
            // A zip-style header whose seventh byte is neither 06 nor 00 also reaches this line
            // and returns the full hex string. A read failure returns "unknow" instead.
            return fileCode;
        }

        /// <summary> 
        /// byte数组转化为16进制字符串 
        /// </summary> 
        /// <param name="bytes"></param> 
        /// <returns></returns> 
        private static string ByteToHexStr(byte[] bytes)
        {
            string returnStr = string.Empty;
            if (bytes == null || bytes.Length == 0)
            {
                return returnStr;
            }
            foreach (var t in bytes)
            {
                // X2 gives two uppercase digits per byte, for example 10 becomes "0A".
                // GetFileHeader lowercases the result afterwards.
                returnStr += t.ToString("X2");
            }
            return returnStr;
        }

        /// <summary>
        /// 校验视频类型
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private static List<string> videoCategory = new List<string>() { ".mp4", ".avi", ".webm", ".vob", ".flv", ".mkv", ".mov", ".wmv" };
        /// <summary>
        /// Path.GetExtension keeps the leading dot and the text is lowercased first, so "clip.MP4"
        /// matches ".mp4". A path with no extension yields an empty string and the result is false.
        /// </summary>
        public static bool ValidationVideoFile(this string path)
        {
            var extension = Path.GetExtension(path);
            return videoCategory.Contains(extension.ToLower());
        }

    }
}
