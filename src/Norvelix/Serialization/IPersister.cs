namespace Norvelix.Serialization
{
    /// <summary>
    /// A component under GamePersisters that loads and saves one kind of data.
    /// </summary>
    public interface IPersister
    {
        void Init(IDataSerializer serializer);
        void Reset(IDataSerializer serializer);
        void Save(IDataSerializer serializer);
        void StartPersister(GamePersisters persisters);
    }

    public interface IPersister<T> : IPersister
    {
    }
}
