using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Converter.DomainModel.LineModule.Combi;
using Shared.Plugin.Mediator;

namespace Shared.Plugin.GraphChanges;

/// <summary>
/// used to indicate the a combi with a changed base type was updated.
/// </summary>
/// <param name="Graph">the graph the combi changed on</param>
/// <param name="DcLink">the dc link the combi is associated with</param>
/// <param name="NewCombi">the updated combi base type</param>
/// <param name="CurrentCombi">the combi base type before the update</param>
/// <param name="ConnectedAxes">the axes the combi is attached to</param>
public sealed record CombiBaseTypeChanged(IGraph Graph, IReadOnlyExtensibleGroup DcLink, CombiBaseTypeData NewCombi, CombiBaseTypeData CurrentCombi, CombiAxisType[] ConnectedAxes) : GraphChangeBase(Graph);
