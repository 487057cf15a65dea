/*
 * Picks a culture name from the stored language setting, falling back to the UI thread's culture,
 * and loads /Resource/language/{name}.xaml as a resource dictionary. LoadLanguage and
 * LanguageSetting merge that dictionary into the application resources, while GetValue reads one
 * string from a freshly loaded copy without merging it. Load failures are swallowed, so nothing is
 * merged and GetValue returns an empty string.
 */
using System;
using System.Threading;
using System.Globalization;
using System.Windows;
using FactoryService.Util;

namespace VideoPlay.Util
{
    public class LanguageHelper
    {
        private static int id;
        public static String Getlanguage()
        {
            var culture = ValueBase.GetSetting(SettingEnum.LanguageSettingStateAttribute);
            if (string.IsNullOrWhiteSpace(culture))
            {
                return Thread.CurrentThread.CurrentUICulture.Name;
            }
            return culture;
        }


        public static void LoadLanguage()
        {
            ResourceDictionary culture = null;
            try
            {
                // Like Getlanguage and GetValue, a blank setting falls back on CurrentUICulture,
                // so all three name the same file.
                string culturestr = ValueBase.GetSetting(SettingEnum.LanguageSettingStateAttribute);
                if (string.IsNullOrWhiteSpace(culturestr))
                {
                    CultureInfo ci = Thread.CurrentThread.CurrentUICulture;
                    culture = Application.LoadComponent(new Uri($"/Resource/language/{ci.Name}.xaml", UriKind.Relative)) as ResourceDictionary;
                }
                else
                {
                    culture = Application.LoadComponent(new Uri($"/Resource/language/{culturestr}.xaml", UriKind.Relative)) as ResourceDictionary;
                }
            }
            catch
            {
            }
            if (null != culture)
            {
                // Each call adds another dictionary rather than replacing an earlier one; for
                // duplicate keys, WPF lookups use the dictionary merged last.
                Application.Current.Resources.MergedDictionaries.Add(culture);
            }
        }

        public static void LanguageSetting(string language = null)
        {
            ResourceDictionary culture = null;
            try
            {
                // Unlike LoadLanguage there is no fallback, so a null language builds the path
                // "/Resource/language/.xaml", and a failed load lands in the empty catch.
                culture = Application.LoadComponent(new Uri($"/Resource/language/{language}.xaml", UriKind.Relative)) as ResourceDictionary;
            }
            catch
            {
            }
            if (null != culture)
            {
                Application.Current.Resources.MergedDictionaries.Add(culture);
            }
        }

        public static string GetValue(string key)
        {
            string resources = String.Empty;
            var langcode = Getlanguage();
            ResourceDictionary culture = null;
            try
            {
                culture = Application.LoadComponent(new Uri($"/Resource/language/{langcode}.xaml", UriKind.Relative)) as ResourceDictionary;
                // The linear scan compares each key's string form; if the cast gave null, this
                // line throws, the catch swallows it and the empty result is returned.
                foreach (var acckey in culture.Keys)
                {
                    if (acckey.ToString() == key)
                    {
                        resources = culture[key].ToString();
                        break;
                    }
                }
            }
            catch
            {
            }
            return resources;
        }
    }
}
