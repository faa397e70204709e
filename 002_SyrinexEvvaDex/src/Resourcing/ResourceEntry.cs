namespace Syrinex.EvvaDex.Resourcing
{
    /// <summary>
    /// Something identified by a key.
    /// </summary>
    public interface IHasKey<T>
    {
        T Key { get; }
    }

    /// <summary>
    /// A value read from a resource pack; Found is false when the pack had no such key.
    /// </summary>
    public class ResourceEntry<T> : IHasKey<string>
    {
        public ResourceEntry(string key, T value, bool found)
        {
            Key = key;
            Value = value;
            Found = found;
        }

        public string Key { get; private set; }
        public T Value { get; private set; }
        public bool Found { get; private set; }
    }
}
