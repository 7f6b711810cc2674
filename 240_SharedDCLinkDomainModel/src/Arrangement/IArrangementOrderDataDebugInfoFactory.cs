
/*
 * Contract for building a debug text from an arrangement item id.
 */
namespace Shared.DCLink.DomainModel.Arrangement
{
    public interface IArrangementOrderDataDebugInfoFactory
    {
        string Create(string itemId);
    }
}
