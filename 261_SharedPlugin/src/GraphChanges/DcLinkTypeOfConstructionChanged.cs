using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Plugin;
using Shared.Plugin.Mediator;

namespace Shared.Plugin.GraphChanges;

/// <summary>
/// Mediator notification that is raised whenever the type of construction of a <see cref="IExtensibleGroup"/>
/// is changed. This change must happen using <see cref="IExtensibleGroupWriteOperations.SetTypeOfConstruction"/>.
/// </summary>
/// <param name="Graph"><inheritdoc cref="GraphChangeBase.Graph"/></param>
/// <param name="DcLink">DC link for which the value is changed</param>
/// <param name="NewTypeOfConstruction">The new value of <see cref="TypeOfConstruction"/></param>
public sealed record DcLinkTypeOfConstructionChanged(IGraph Graph,
                                              IExtensibleGroup DcLink,
                                              TypeOfConstruction NewTypeOfConstruction) : GraphChangeBase(Graph);
