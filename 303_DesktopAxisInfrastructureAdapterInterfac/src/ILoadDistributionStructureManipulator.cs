// Builds and removes the graph structure of a load-distribution group (gantry, main/sub); 100's LoadDistributionStructureManipulator implements it.
using Cyravex.Plugin;

namespace Desktop.Axis.Infrastructure.Adapter.Interfaces;

public interface ILoadDistributionStructureManipulator
{
    /// <summary>Moves the primary axis into the group and adds its copy as the secondary axis.</summary>
    void CreateGroupStructure(IGraph graph, IExtensibleGroup loadDistributionGroup, IExtensibleGroup primaryAxis);

    /// <summary>Moves the primary axis out of the group and removes the group with its other axes.</summary>
    void RemoveGroupStructure(IGraph graph, IExtensibleGroup loadDistributionGroup, IExtensibleGroup primaryAxis);
}
