/*
 * Named list type for the repeated Significances elements, exposing List's empty, capacity and
 * copy constructors.
 */
namespace Shared.Load.DomainModel.LoadCycle.DomainObjects.LoadCycleImport;

[Serializable]
public class SignificanceList : List<LoadCycleImportSignificances>
{
    public SignificanceList(int capacity) : base(capacity)
    {
    }

    public SignificanceList() : base() { }

    public SignificanceList(IEnumerable<LoadCycleImportSignificances> collection) : base(collection) { }
}
