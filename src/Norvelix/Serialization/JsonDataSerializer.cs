/*
 * Reads and writes whole objects as JSON text with Unity's JsonUtility; a missing file loads as
 * null, and a save overwrites any file at the path.
 */
using System.IO;
using UnityEngine;

namespace Norvelix.Serialization
{
    /// <summary>
    /// Keeps each object as a JSON file.
    /// </summary>
    public class JsonDataSerializer : IDataSerializer
    {
        public T Load<T>(string path) where T : class
        {
            if (!File.Exists(path))
            {
                return null;
            }
            return JsonUtility.FromJson<T>(File.ReadAllText(path));
        }

        public void Save<T>(T data, string path)
        {
            File.WriteAllText(path, JsonUtility.ToJson(data));
        }
    }
}
