namespace Cyravex.Runtime.Serialization
{
    /// <summary>
    /// An object that writes itself into an <see cref="ISerializationContext" />.
    /// </summary>
    public interface IBinarySerializable
    {
        void Serialize(ISerializationContext context);
    }
}
