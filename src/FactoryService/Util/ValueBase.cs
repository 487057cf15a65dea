using System;
using System.IO;

namespace FactoryService.Util
{
    /// <summary>
    /// The program's settings, kept in the CustomXmlHelper store.
    /// </summary>
    public static class ValueBase
    {
        public static string GetSetting(SettingEnum setting) => CustomXmlHelper.GetSetting(setting.ToString());

        private static void SetSetting(SettingEnum setting, string value) => CustomXmlHelper.SetSetting(setting.ToString(), value);

        public static void SetLanguage(string language) => SetSetting(SettingEnum.MainLanguage, language);

        public static void SetFolder(string folder) => SetSetting(SettingEnum.ProjectFileFolder, folder);

        /// <summary>
        /// True: closing the main window ends the program; false: it only hides the window.
        /// </summary>
        public static bool IsExit
        {
            get => GetSetting(SettingEnum.IsExit) == bool.TrueString;
            set => SetSetting(SettingEnum.IsExit, value.ToString());
        }

        /// <summary>
        /// True: a balloon tells of each saved screenshot.
        /// </summary>
        public static bool IsSend
        {
            get => GetSetting(SettingEnum.IsSend) == bool.TrueString;
            set => SetSetting(SettingEnum.IsSend, value.ToString());
        }

        /// <summary>
        /// The folder the settings page shows; by default a VideoPlay folder in the user's Videos.
        /// </summary>
        public static string ProjectFileFolder
        {
            get
            {
                string folder = GetSetting(SettingEnum.ProjectFileFolder);
                return string.IsNullOrWhiteSpace(folder) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyVideos), "VideoPlay") : folder;
            }
        }

        /// <summary>
        /// The built-in folder of the folder page, created when missing.
        /// </summary>
        public static string FileFolder => Directory.CreateDirectory(Path.Combine(ProjectFileFolder, "FileFolder")).FullName;

        /// <summary>
        /// Where screenshots are saved, created when missing.
        /// </summary>
        public static string ScreenShotFolder => Directory.CreateDirectory(Path.Combine(ProjectFileFolder, "ScreenShot")).FullName;
    }
}
