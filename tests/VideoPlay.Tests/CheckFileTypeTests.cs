/*
 * Checks the file-type helpers in VideoPlay.Util: an extension test used when listing folders, a
 * two-byte signature read from a file on disk, and an eight-byte header check on a stream that
 * returns a short label or falls back to hex.
 */
using System.IO;
using VideoPlay.Util;
using Xunit;

namespace VideoPlay.Tests
{
    public class CheckFileTypeTests
    {
        [Fact]
        public void ValidationVideoFileAsTheFolderListingUsesIt()
        {
            // An upper-case extension passes, and so does an audio extension; a name with no
            // extension fails.
            Assert.True(CheckFileType.ValidationVideoFile("/films/Holiday.MKV"));
            Assert.True(CheckFileType.ValidationVideoFile("/music/song.flac"));
            Assert.False(CheckFileType.ValidationVideoFile("/films/README"));
            Assert.False(CheckFileType.ValidationVideoFile("/films/notes.txt"));
        }

        [Fact]
        public void CheckTrueFileNameTellsBmpFromOtherFiles()
        {
            string bmp = Path.GetTempFileName();
            string png = Path.GetTempFileName();
            File.WriteAllBytes(bmp, new byte[] { 0x42, 0x4D, 0, 0 });
            File.WriteAllBytes(png, new byte[] { 0x89, 0x50, 0x4E, 0x47 });
            // The expected values are the first two bytes in decimal, joined: 0x42 and 0x4D give
            // 66 and 77, so "6677".
            Assert.Equal("6677", CheckFileType.CheckTrueFileName(bmp));
            Assert.Equal("13780", CheckFileType.CheckTrueFileName(png));
            File.Delete(bmp);
            File.Delete(png);
        }

        /// <summary>
        /// The zip, doc and fallback rows with the 50 4B prefix differ only at byte index 6, and a
        /// header that matches no label comes back as lowercase hex of all eight bytes.
        /// </summary>
        [Theory]
        [InlineData(new byte[] { 0x50, 0x4B, 0x03, 0x04, 0x14, 0x00, 0x00, 0x00 }, "zip")]
        [InlineData(new byte[] { 0x50, 0x4B, 0x03, 0x04, 0x14, 0x00, 0x06, 0x00 }, "doc")]
        [InlineData(new byte[] { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 }, "doc")]
        [InlineData(new byte[] { 0x50, 0x4B, 0x03, 0x04, 0x14, 0x00, 0x08, 0x00 }, "504b030414000800")]
        [InlineData(new byte[] { 0x42, 0x4D, 0x36, 0x00, 0x00, 0x00, 0x00, 0x00 }, "424d360000000000")]
        public void GetFileHeaderBranches(byte[] header, string expected)
        {
            Assert.Equal(expected, CheckFileType.GetFileHeader(new MemoryStream(header)));
        }
    }
}
