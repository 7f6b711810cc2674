/*
 * Named list type for the repeated LoadSegment elements, exposing List's empty, capacity and copy
 * constructors.
 */
namespace Shared.Load.DomainModel.LoadCycle.DomainObjects.LoadCycleImport;

[Serializable]
public class LoadSegmentList : List<LoadCycleImportLoadSegment>
{
    public LoadSegmentList(int capacity) : base(capacity)
    {
    }

    public LoadSegmentList() : base() { }

    public LoadSegmentList(IEnumerable<LoadCycleImportLoadSegment> collection) : base(collection) { }
}
