/*
 * Lets an object save its state to a string and restore it.
 */
namespace Cyravex.Base.Services
{
    public interface IStateSerializable
    {
        void DeserializeState(string serializedData);

        string SerializeState();
    }
}
