namespace Norvelix.Serialization
{
    public interface IDataSerializer
    {
        /// <summary>
        /// Null when there is no file at the path.
        /// </summary>
        T Load<T>(string path) where T : class;

        void Save<T>(T data, string path);
    }
}
