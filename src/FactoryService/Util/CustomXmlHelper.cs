using FactoryModel.DbModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace FactoryService.Util
{
    /// <summary>
    /// The program's XML store: one file per list (play list, history, folders, settings) in a
    /// VideoPlay folder under the user's application-data folder. Each entry is an element whose
    /// attributes are the model's properties. Callers come from worker threads too, so every read
    /// and write of a file is taken under one lock.
    /// </summary>
    public static class CustomXmlHelper
    {
        private static readonly object syncLock = new object();

        private static string FilePath(string name)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "VideoPlay");
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, name + ".xml");
        }

        private static List<T> Read<T>(string name) where T : new()
        {
            lock (syncLock)
            {
                string path = FilePath(name);
                if (!File.Exists(path))
                {
                    return new List<T>();
                }
                return XElement.Load(path).Elements().Select(element =>
                {
                    T model = new T();
                    foreach (var property in typeof(T).GetProperties())
                    {
                        XAttribute attribute = element.Attribute(property.Name);
                        if (attribute != null)
                        {
                            property.SetValue(model, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(attribute.Value));
                        }
                    }
                    return model;
                }).ToList();
            }
        }

        /// <summary>
        /// Reads the list, lets change alter it, and writes it back, all under the lock.
        /// </summary>
        private static void Change<T>(string name, Action<List<T>> change) where T : new()
        {
            lock (syncLock)
            {
                List<T> list = Read<T>(name);
                change(list);
                new XElement(name, list.Select(model => new XElement(typeof(T).Name,
                    typeof(T).GetProperties().Select(p => new XAttribute(p.Name, TypeDescriptor.GetConverter(p.PropertyType).ConvertToInvariantString(p.GetValue(model)) ?? string.Empty)))))
                    .Save(FilePath(name));
            }
        }

        private static bool Same(PlayListModel a, PlayListModel b) => a.FileSource == b.FileSource && a.VideoTitle == b.VideoTitle;

        private static bool Same(PlayHistoryModel a, PlayHistoryModel b) => a.FileSource == b.FileSource && a.VideoTitle == b.VideoTitle;

        public static void AddFolderModel(FolderModel model) => Change<FolderModel>("Folders", list => list.Add(model));

        public static void DeleteFolderModel(FolderModel model) => Change<FolderModel>("Folders", list => list.RemoveAll(f => f.FolderFullName == model.FolderFullName));

        public static List<FolderModel> GetFolderModels() => Read<FolderModel>("Folders");

        public static void AddPlayListModel(PlayListModel model) => Change<PlayListModel>("PlayList", list => list.Add(model));

        /// <summary>
        /// Stores the resume position of every matching entry.
        /// </summary>
        public static void UpdatePlayListModel(PlayListModel model) => Change<PlayListModel>("PlayList", list => list.FindAll(p => Same(p, model)).ForEach(p => p.Duration = model.Duration));

        /// <summary>
        /// The same file may stand in the list more than once; one entry goes per delete.
        /// </summary>
        public static void DeletePlayListModel(PlayListModel model) => Change<PlayListModel>("PlayList", list =>
        {
            int index = list.FindIndex(p => Same(p, model));
            if (index >= 0)
            {
                list.RemoveAt(index);
            }
        });

        public static List<PlayListModel> GetPlayListModels() => Read<PlayListModel>("PlayList");

        /// <summary>
        /// Adds the entry when it is not stored yet, otherwise updates its LastPlayTime and Duration.
        /// </summary>
        public static void UpdatePlayHistoryModel(PlayHistoryModel model) => Change<PlayHistoryModel>("PlayHistory", list =>
        {
            PlayHistoryModel stored = list.Find(p => Same(p, model));
            if (stored == null)
            {
                list.Add(model);
            }
            else
            {
                stored.LastPlayTime = model.LastPlayTime;
                stored.Duration = model.Duration;
            }
        });

        public static void DeleteHistoryModel(PlayHistoryModel model) => Change<PlayHistoryModel>("PlayHistory", list => list.RemoveAll(p => Same(p, model)));

        public static List<PlayHistoryModel> GetPlayHistoryModels() => Read<PlayHistoryModel>("PlayHistory");

        internal class Setting
        {
            public string Name { get; set; }
            public string Value { get; set; }
        }

        internal static string GetSetting(string name) => Read<Setting>("Settings").Find(s => s.Name == name)?.Value;

        internal static void SetSetting(string name, string value) => Change<Setting>("Settings", list =>
        {
            list.RemoveAll(s => s.Name == name);
            list.Add(new Setting() { Name = name, Value = value });
        });
    }
}
