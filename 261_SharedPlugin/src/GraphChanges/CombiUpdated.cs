using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Plugin.Mediator;

namespace Shared.Plugin.GraphChanges;

/// <summary>
/// Change ans a combi was updated. The updated combi is found in the PortfolioSelectionData.
/// </summary>
/// <param name="Graph">the graph the Combi was updated on.</param>
/// <param name="AxisId">the ID of the Axis the Combi was updated on.</param>
/// <param name="PortfolioData">the data the combi is based on.</param>
public sealed record CombiUpdated(IGraph Graph, string AxisId, PortfolioSelectionData PortfolioData) : GraphChangeBase(Graph);
