using System.IO;
using UnityEngine;

namespace Norvelix.Serialization
{
    /// <summary>
    /// A persister that keeps its data in one file of the data folder, with new data when there is
    /// no file yet.
    /// </summary>
    public abstract class FilePersister<T> : MonoBehaviour, IPersister<T> where T : class, new()
    {
        protected T m_data;

        protected abstract string FileName { get; }

        public void Init(IDataSerializer serializer)
        {
            m_data = serializer.Load<T>(GetPath()) ?? new T();
        }

        public void Reset(IDataSerializer serializer)
        {
            m_data = new T();
        }

        public void Save(IDataSerializer serializer)
        {
            serializer.Save(m_data, GetPath());
        }

        public void StartPersister(GamePersisters persisters)
        {
        }

        private string GetPath()
        {
            return Path.Combine(Application.persistentDataPath, FileName);
        }
    }
}
