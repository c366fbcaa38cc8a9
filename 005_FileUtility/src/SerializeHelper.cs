using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace FileUtility
{
    /// <summary>
    /// Saves and loads a [Serializable] object graph as a binary file (project and .ahudata files).
    /// </summary>
    public static class SerializeHelper
    {
        public static T DeserizlizeObj<T>(string path)
        {
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                return (T)new BinaryFormatter().Deserialize(fs);
            }
        }

        public static void SerializeObjectToFile(string path, object obj)
        {
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                new BinaryFormatter().Serialize(fs, obj);
            }
        }
    }
}
