/*
 * Converts a context object to a string and back again.
 */
namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;

public interface IContextSerializer
{
    string Serialize(object contextReference);
    object Deserialize(string serializedContext);
}
