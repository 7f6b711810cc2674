/*
 * Immutable records carry 24 V data for CE: two cable kinds linked to an axis through AxisId, and
 * an SME's connection to a typed target endpoint.
 */
using System;

namespace Shared.CE.Infrastructure.Interfaces
{
    public sealed record Cable24VSmxForCe(string Id, string Name, string OrderNumber, string AxisId)
    {
    };
    public sealed record Cable24VTerminalModuleForCe(string Id, string Name, string OrderNumber, Shared.Common.DomainModel.Commons.Enums.TerminalModule Type, string AxisId)
    {
    };
    public sealed record SmeConnectionInfoForCe24V(string SmeId, string TargetId, EndpointTypeForCe24V TargetType)
    {
    };
}
