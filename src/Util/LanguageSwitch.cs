/*
 * Describes the selectable UI languages. Each UserLanguageEnum member carries a display name and
 * region code through UserLanguageAttribute. GetLanguageList reads those attributes by reflection
 * into UserLanguageModel items sorted by member name. The CompareTo extension orders enum values
 * by their names rather than their numeric values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace VideoPlay.Util
{
    public static class UserLanguageExtend
    { 
        public static int CompareTo(this UserLanguageEnum baseEnum,UserLanguageEnum compareEnum)
        {
            // Compares the names as strings, so Chinese precedes English and Spanish precedes
            // Thai, whatever the declaration order.
            return baseEnum.ToString().CompareTo(compareEnum.ToString());
        }

        public static IEnumerable<UserLanguageModel> GetLanguageList<T>() where T : Enum
        {
            List<UserLanguageModel> list = new List<UserLanguageModel>();

            Type enumType = typeof(T);

            foreach(object val in Enum.GetValues(enumType))
            {
                object[] arr= enumType.GetField(val.ToString()).GetCustomAttributes(typeof(UserLanguageAttribute), false);

                // Members without the attribute are skipped and never appear in the returned list.
                if (arr == null || arr.Length <= 0)
                    continue;
                UserLanguageAttribute tempAttr = (UserLanguageAttribute)arr[0];
                // The cast (int)val unboxes the enum value, which requires T's underlying type to
                // be int; any other underlying type throws.
                list.Add(new UserLanguageModel() 
                { 
                    val=(int)val,
                    FieldName = val.ToString(),
                    DisplayName=tempAttr.DisplayName,
                    RegionCode=tempAttr.RegionCode
                }
                );
            }
            // Sort uses UserLanguageModel.CompareTo, so for UserLanguageEnum the list runs
            // Chinese, English, French, German and ends Spanish, Thai, Vietnamese.
            list.Sort();
            return list;
        }

    }

    public class UserLanguageModel : IComparable<UserLanguageModel>
    {
        public int val { get; set; } = -1;

        public string FieldName { get; set; } = string.Empty;

        public string DisplayName { get; set; } = string.Empty;

        public string RegionCode { get; set; } = string.Empty;

        /// <summary>
        /// Orders models by FieldName alone; val, DisplayName and RegionCode play no part.
        /// </summary>
        public int CompareTo(UserLanguageModel compareModel)
        {
            return this.FieldName.CompareTo(compareModel.FieldName);
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    class UserLanguageAttribute : Attribute
    {
        public string DisplayName { get; private set; }

        public string RegionCode { get; private set; }

        /// <summary>
        /// Omitted arguments default to 简体中文 and zh-CN; every member below passes both explicitly.
        /// </summary>
        public UserLanguageAttribute(string displayName="简体中文",string regionCode= "zh-CN"
            ,[CallerMemberName]string fieldName=null)
        {
            this.DisplayName = displayName;
            this.RegionCode = regionCode;
        }

    }

    /// <summary>
    /// UserLanguageEnum 设计为非扩展性Enum， 不建议动态增加改变
    /// </summary>
    public enum UserLanguageEnum
    {
        [UserLanguage(displayName:"简体中文",regionCode:"zh-CN")]
        Chinese,

        [UserLanguage(displayName:"English", regionCode:"en-US")]
        English,

        [UserLanguage(displayName: "日本語", regionCode: "ja-JP")]
        Japanese,

        [UserLanguage(displayName:"한국어", regionCode: "ko-KR")]
        Korean,

        [UserLanguage(displayName: "Русский", regionCode: "ru-RU")]
        Russian,

        [UserLanguage(displayName: "Français", regionCode: "fr-FR")]
        French,

        [UserLanguage(displayName: "Deutsche", regionCode: "de-DE")]
        German,

        [UserLanguage(displayName: "ไทย", regionCode: "th-TH")]
        Thai,

        [UserLanguage(displayName: "Tiếng Việt", regionCode: "vi-VN")]
        Vietnamese,

        [UserLanguage(displayName: "Español", regionCode: "es-ES")]
        Spanish,

        [UserLanguage(displayName: "Português", regionCode: "pt-PT")]
        Portuguese
    }
}
