namespace Cyravex.Graph
{
    /// <summary>
    /// Backed by uint so All can be every bit set; Composite is zero, so it cannot be tested as a
    /// bit flag.
    /// </summary>
    public enum AggregationType : uint
    {
        Composite = 0x00000000,
        Shared = 0x00000001,
        Undetermined = Composite,
        Composition = Composite,
        Component = Composite,
        None = Composite,
        All = 0xffffffff,

        // The names that 016 uses (another version of this enum), mapped onto the kinds above: an aggregating
        // (shared) edge, a part (composite) edge, every kind, and one kind that no edge has.
        AGGREGARE = Shared,
        Aggregation = Shared,
        association = Shared,
        Reference = Shared,
        PART = Composite,
        composite = Composite,
        Containment = Composite,
        PartOfDirect = Composite,
        Default = Composite,
        undefined = None,
        FullHierarchy = All,
        SuperAggregation = All,
        NoElement = 0x00000002,

        // A connection that runs against the ownership direction (an article container connected to a device, 016's
        // plug-in accessors): a kind of its own, so that only the lookups that ask for it see these edges.
        Inverse = 0x00000004
    }
}
