/*
 * Checks the language list offered on the settings page, and checks that each listed language's
 * dictionary file has non-blank text for every key the source code or views request. Keys are
 * collected by regex from the source tree, which is found by walking up to the solution file.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using VideoPlay.Util;
using Xunit;

namespace VideoPlay.Tests
{
    public class LanguageTests
    {
        /// <summary>
        /// Climbs from the test binary's folder until one contains VideoPlay.sln, then returns that
        /// folder's src subfolder.
        /// </summary>
        private static string SourceFolder()
        {
            var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(folder.FullName, "VideoPlay.sln")))
            {
                folder = folder.Parent;
            }
            return Path.Combine(folder.FullName, "src");
        }

        [Fact]
        public void SettingsPageOffersElevenLanguagesInFieldNameOrder()
        {
            var languages = UserLanguageExtend.GetLanguageList<UserLanguageEnum>().ToList();
            Assert.Equal(new[] { "Chinese", "English", "French", "German", "Japanese", "Korean", "Portuguese", "Russian", "Spanish", "Thai", "Vietnamese" },
                languages.Select(l => l.FieldName));
            Assert.Equal("zh-CN", languages[0].RegionCode);
            Assert.Equal("简体中文", languages[0].DisplayName);
            Assert.Equal((int)UserLanguageEnum.French, languages[2].val);
            // The dictionary lookup below uses the part before the hyphen as the file name, so
            // each code must keep this shape.
            Assert.All(languages, l => Assert.Matches("^[a-z]{2}-[A-Z]{2}$", l.RegionCode));
        }

        [Fact]
        public void EveryOfferedLanguageHasEveryKeyTheCodeAndViewsAskFor()
        {
            string src = SourceFolder();
            // Leaves out build output under obj, paths containing ".2.", and any path containing
            // "Resource", so the dictionaries themselves are not scanned for keys.
            var built = Directory.GetFiles(src, "*", SearchOption.AllDirectories).Where(f => !f.Contains(".2.") && !f.Contains("/obj/") && !f.Contains("\\obj\\") && !f.Contains("Resource"));
            // Group 1 is the quoted argument of LanguageHelper.GetValue in C# files, or the name
            // after DynamicResource in XAML; keys passed as variables are not found this way.
            var keys = built.Where(f => f.EndsWith(".cs")).SelectMany(f => Regex.Matches(File.ReadAllText(f), "LanguageHelper\\.GetValue\\(\"([^\"]+)\"\\)").Cast<Match>())
                .Concat(built.Where(f => f.EndsWith(".xaml")).SelectMany(f => Regex.Matches(File.ReadAllText(f), "DynamicResource ([A-Za-z_]+)").Cast<Match>()))
                .Select(m => m.Groups[1].Value).Distinct().ToList();
            // Guards against a scan that finds nothing, which would let the loop below pass with
            // no checks.
            Assert.Contains("ScreenshotSuccess", keys);
            Assert.Contains("PlayHistory", keys);

            XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
            foreach (var language in UserLanguageExtend.GetLanguageList<UserLanguageEnum>())
            {
                // For example, zh-CN is looked up as Resource/Language/zh.xaml.
                string file = Path.Combine(src, "Resource", "Language", language.RegionCode.Split('-')[0] + ".xaml");
                Assert.True(File.Exists(file), file);
                // ToDictionary throws on a repeated x:Key or on an element without one, so either
                // fails the test before any key is checked.
                var texts = XElement.Load(file).Elements().ToDictionary(e => (string)e.Attribute(x + "Key"), e => e.Value);
                Assert.All(keys, key => Assert.False(string.IsNullOrWhiteSpace(texts.TryGetValue(key, out string text) ? text : null), language.RegionCode + " lacks " + key));
            }
        }
    }
}
