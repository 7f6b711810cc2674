/*
 * Graph change naming one axis by string id, its new axis type, the control unit id and the
 * identifiable object that caused the change.
 */
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Plugin.Mediator;

namespace Shared.Plugin.GraphChanges;

public sealed record AxisTypeChanged(IGraph Graph, IReadOnlyIdentifiable ChangeSource, string AxisId, AxisType NewAxisType, string ControlUnitId) : GraphChangeBase(Graph);
