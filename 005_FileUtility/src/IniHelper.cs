using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Text;

namespace FileUtility
{
    /// <summary>
    /// Reads and writes an ini file ([Section] then Key=Value lines) through a dictionary of
    /// sections, and converts an object's public properties to and from a section.
    /// </summary>
    public class IniHelper
    {
        private readonly string m_Path;

        public IniHelper(string path)
        {
            m_Path = path;
        }

        /// <summary>
        /// Fills the keys already in each section of dic with the values the file holds; keys the
        /// file lacks keep their value.
        /// </summary>
        public void IniReadDictionary(Dictionary<string, Dictionary<string, string>> dic)
        {
            if (!File.Exists(m_Path)) return;
            Dictionary<string, string> section = null;
            foreach (string raw in File.ReadAllLines(m_Path, Encoding.UTF8))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    dic.TryGetValue(line.Substring(1, line.Length - 2), out section);
                    continue;
                }
                int index = line.IndexOf('=');
                if (section == null || index <= 0) continue;
                string key = line.Substring(0, index).Trim();
                if (section.ContainsKey(key))
                    section[key] = line.Substring(index + 1);
            }
        }

        /// <summary>
        /// Writes the sections of dic to the file, keeping the sections of the file that dic does
        /// not hold.
        /// </summary>
        public void IniWriteDictionary(Dictionary<string, Dictionary<string, string>> dic)
        {
            StringBuilder text = new StringBuilder();
            if (File.Exists(m_Path))
            {
                bool keep = true;
                foreach (string raw in File.ReadAllLines(m_Path, Encoding.UTF8))
                {
                    string line = raw.Trim();
                    if (line.StartsWith("[") && line.EndsWith("]"))
                        keep = !dic.ContainsKey(line.Substring(1, line.Length - 2));
                    if (keep && line.Length > 0) text.AppendLine(raw);
                }
            }
            foreach (KeyValuePair<string, Dictionary<string, string>> section in dic)
            {
                text.AppendLine("[" + section.Key + "]");
                foreach (KeyValuePair<string, string> item in section.Value)
                    text.AppendLine(item.Key + "=" + item.Value);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(m_Path)));
            File.WriteAllText(m_Path, text.ToString(), Encoding.UTF8);
        }

        /// <summary>
        /// The public properties of obj as name and text; with includeReadOnly false only those
        /// that DicToObject can set again.
        /// </summary>
        public Dictionary<string, string> objConverDic(object obj, bool includeReadOnly = true)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            foreach (PropertyInfo property in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || property.GetIndexParameters().Length > 0) continue;
                if (!includeReadOnly && !property.CanWrite) continue;
                object value = property.GetValue(obj, null);
                dic[property.Name] = value == null ? "" : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            }
            return dic;
        }

        public T DicToObject<T>(Dictionary<string, string> dic) where T : new()
        {
            T obj = new T();
            foreach (KeyValuePair<string, string> item in dic)
            {
                PropertyInfo property = typeof(T).GetProperty(item.Key, BindingFlags.Public | BindingFlags.Instance);
                if (property == null || !property.CanWrite) continue;
                TypeConverter converter = TypeDescriptor.GetConverter(property.PropertyType);
                if (item.Value == "" && property.PropertyType != typeof(string)) continue;
                property.SetValue(obj, converter.ConvertFromInvariantString(item.Value), null);
            }
            return obj;
        }
    }
}
