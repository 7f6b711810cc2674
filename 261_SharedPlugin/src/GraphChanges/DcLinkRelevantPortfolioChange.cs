using System.Collections.Generic;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Plugin;
using Shared.Plugin.Mediator;

namespace Shared.Plugin.GraphChanges;

/// <summary>
/// Mediator notification that is raised whenever the axis relevant portfolio data changed, e.g. <see cref="Data"/>.
/// </summary>
/// <param name="Graph">The graph in we are currently working</param>
/// <param name="DcLinkId">Id of the dc link</param>
/// <param name="Data">Dictionary of Axis ID and portfolio selection data</param>
public sealed record DcLinkRelevantPortfolioChange(IGraph Graph,
                                            string DcLinkId,
                                            IReadOnlyDictionary<string, PortfolioSelectionData> Data) : GraphChangeBase(Graph);
