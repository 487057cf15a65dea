/*
 * Resolves the UI language and loads the matching resource dictionary from /Resource/Language/.
 * The code is read lazily from the stored MainLanguage setting, or the thread culture when that is
 * blank, and cached. Each loader cuts it to the part before the first hyphen, loads that XAML file
 * and raises App.LanguageChange; all loaders except GetValue then merge the dictionary.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows;

namespace VideoPlay.Util
{
    public class LanguageHelper
    {
        private static string getLanguage;
        private static int id;
        public static string Getlanguage
        {
            get
            {
                // The value is cached after the first non-empty read; only a blank cache,
                // including one stored through the private setter, triggers another lookup.
                if (string.IsNullOrWhiteSpace(getLanguage))
                {
                    string lang = FactoryService.Util.ValueBase.GetSetting(FactoryService.Util.SettingEnum.MainLanguage);
                    if (string.IsNullOrWhiteSpace(lang))
                    {
                        getLanguage = Thread.CurrentThread.CurrentCulture.Name;
                    }
                    else
                    {
                        getLanguage = lang;
                    }
                }
                return getLanguage;
            }
            private set
            {
                getLanguage = value;
            }
        }

        /// <summary>
        /// 加载本地语言
        /// </summary>
        public static void LoadLanguage()
        {
            ResourceDictionary culture = null;
            try
            {
                string language = LanguageHelper.Getlanguage;
                if (string.IsNullOrWhiteSpace(language))
                {
                    // Reached only when both the setting and the thread culture name are blank;
                    // the file is then chosen by CurrentCulture's name, not by the UI culture just
                    // set.
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-us");
                    var info = Thread.CurrentThread.CurrentCulture;
                    culture = Application.LoadComponent(new Uri(@"/Resource/Language/" + info.Name + ".xaml", UriKind.Relative)) as ResourceDictionary;
                    LanguageHelper.Getlanguage = info.Name;
                    App.LanguageChange();
                }
                else
                {
                    // Keeps only the language part of a culture name, e.g. "zh-CN" becomes "zh"
                    // and loads zh.xaml; any failure falls back to en.xaml.
                    language = LanguageHelper.GetLanguage(language);
                    culture = Application.LoadComponent(new Uri(@"/Resource/Language/" + language + ".xaml", UriKind.Relative)) as ResourceDictionary;
                    App.LanguageChange();
                }
            }
            catch
            {
                culture = Application.LoadComponent(new Uri(@"/Resource/Language/" + "en" + ".xaml", UriKind.Relative)) as ResourceDictionary;
                App.LanguageChange();
            }

            if (culture != null)
            {
                // Each call adds another dictionary rather than replacing one; WPF resolves
                // duplicate keys from the last merged dictionary, so the newest language takes
                // effect.
                Application.Current.Resources.MergedDictionaries.Add(culture);
            }
        }


        /// <summary>
        /// 设置语言
        /// </summary>
        /// <param name="language"></param>
        public static void LanguageSetting(string language = null)
        {
            ResourceDictionary culture = null;
            try
            {
                // Passing null clears the cache so the next Getlanguage read goes back to the
                // setting, and GetLanguage(null) returns "en".
                LanguageHelper.Getlanguage = language;
                language = LanguageHelper.GetLanguage(language);
                culture = Application.LoadComponent(new Uri(@"/Resource/Language/" + language + ".xaml", UriKind.Relative)) as ResourceDictionary;
                App.LanguageChange();                
            }
            catch
            {

            }

            if (culture != null)
            {
                Application.Current.Resources.MergedDictionaries.Add(culture);
            }            
        }

        /// <summary>
        /// 通过key 返回value
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetValue(string key)
        {
            string value = string.Empty;
            string language = LanguageHelper.Getlanguage;
            
            ResourceDictionary culture = null;
            try
            {
                // The dictionary is reloaded on every call, and App.LanguageChange fires each time
                // even though nothing is merged.
                language = LanguageHelper.GetLanguage(language);
                culture = Application.LoadComponent(new Uri(@"/Resource/Language/" + language + ".xaml", UriKind.Relative)) as ResourceDictionary;
                App.LanguageChange();
               
               // Keys are compared by their string form; if none matches, or loading fails, the
               // method returns an empty string.
               foreach (object o in culture.Keys)
               {
                   if (o.ToString() == key)
                   {
                       value = culture[key].ToString();
                   }
               }
            }           
            catch
            {

            }
            return value;
        }

        private static string GetLanguage(string lang)
        {
            try
            {
                // For a null code Split throws and the catch returns "en"; a code without a
                // hyphen, such as "ja", comes back unchanged.
                return (lang.Split('-'))[0];
            }
            catch (Exception)
            {
                return "en";
            }
        }
    }
}
