using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// The load and its feeder are grouped together.
    /// This group contains all information, that belongs directly to a single load.
    /// The infeed is outside of the group, because it is shared by multiple loads.
    /// </summary>
    public interface IFeederGroup
    {
        /// <summary>
        /// Name of the group that holds the load and its feeder.
        /// </summary>
        string GroupName { get; }

        /// <summary>
        /// The group in the graph; it is settable so the model can be rebound to another group.
        /// </summary>
        IReadOnlyGroup Group { get; set; }
    }
}
