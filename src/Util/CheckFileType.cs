/*
 * Extension methods that classify files. One uses the decimal values of a file's first two bytes.
 * One reads a stream's first eight bytes as hex and maps two known signatures to "doc" or "zip".
 * One matches a path's extension against a fixed list of media types.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace VideoPlay.Util
{
    public static class CheckFileType
    {
        /// <summary>
        ///通过文件头判断格式
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string CheckTrueFileName(this string path)
        {
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            BinaryReader reader = new BinaryReader(fs);
            // Starts as a single space, which is what an empty file returns because the first
            // ReadByte throws.
            string fileclass = " ";
            try
            {
                byte buffer;
                // The result is the two bytes' decimal values run together, e.g. bytes 255 and 216
                // give "255216"; a one-byte file returns only the first value.
                buffer = reader.ReadByte();
                fileclass = buffer.ToString();
                buffer = reader.ReadByte();
                fileclass += buffer.ToString();
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            reader.Close();
            fs.Close();
            return fileclass;
        }

        /// <summary>
        ///通过文件流判断格式
        /// </summary>
        /// <param name="fileStream"></param>
        /// <returns></returns>
        public static string GetFileHeader(this Stream fileStream)
        {
            string fileHeader;
            //读取文件的前面几个字节
            byte[] header = new byte[8];

            try
            {
                fileStream.Read(header, 0, 8);
                // Eight bytes always give sixteen hex characters, which the Substring calls below
                // rely on; unfilled positions stay zero and show as "00".
                fileHeader = ByteToHexStr(header).ToLower().Replace(" ", "");

                if (string.IsNullOrWhiteSpace(fileHeader))
                {
                    return fileHeader;
                }
            }
            catch (Exception)
            {
                return "unknow";
            }

            string fileCode = fileHeader.Substring(0, 8);
            if (fileCode.Equals("504b0304"))
            {
                // Hex characters 12 and 13 are the seventh byte. Its value picks between "doc" and
                // "zip", and any other value falls through to the next check.
                string fileType = fileHeader.Substring(12, 2);
                //doc 或者zip 压缩格式
                if (fileType.Equals("06"))
                {
                    return "doc";
                }
                if (fileType.Equals("00"))
                {
                    return "zip";
                }

            }

            if (fileCode.Equals("d0cf11e0"))
            {
                return "doc";
            }

            // Unrecognized headers come back as the 16-character hex string itself.
            return fileHeader;

        }
        /// <summary>
        /// 转为16进制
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

            foreach (byte b in bytes)
            {
                // X2 pads to two uppercase digits, e.g. byte 6 becomes "06"; the caller lowercases
                // the result.
                returnStr += b.ToString("X2");
            }
            return returnStr;
        }

        /// <summary>
        /// Lowercase extensions with leading dots, matching what Path.GetExtension returns; audio
        /// types such as .mp3 and .flac are included too.
        /// </summary>
        static List<string> videoCategory = new List<string>()
        {
            ".asf",".avi",".wm",".wmp",".wmv",".ram",".rm",".rmvb",".rp",".rpm",".rt",".smi",".smil",".m4b",".m4p",".m4v",".mp4",".mpeg4",".3g2",
            ".3gp",".3gp2",".3gpp",".mov",".qt",".f4v",".flv",".hlv",".swf",".ifo",".vob",".iso",
            ".mp3",".aac",".ac3",".amr",".ape",".cda",".dts",".flac",".mla",".m2a",".m4a",".mid",".mka",".mp2",".mpa",".ogg",".ra",".tak",".ttk",".wav",".wma",".wv",
            ".dff",
            ".amv",".bik",".divx",".evo",".ivm",".mkv",".mod",".mts",".ogm",".pmp",".scm",".tod",".vp6",".webm",".xlmv"
        };
        public static bool ValidationVideoFile(this string path)
        {
            string extension = Path.GetExtension(path);
            // Matching ignores case only because the extension is lowercased; a path without an
            // extension yields an empty string and returns false.
            return videoCategory.Contains(extension.ToLower());
        }
    }
}
