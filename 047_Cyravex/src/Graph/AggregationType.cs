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
    }
}
