#nullable enable
using System;
using Shared.Common.DomainModel;

namespace Shared.CE.ApplicationServices.SS_GetControlUnitInAndOutputs;

/// <summary>
/// Result-type from <see cref="VS_GetControlUnitInAndOutputs"/>.
/// </summary>
/// <paramref name="DISockets">The number of free digital input sockets of the given control unit.</paramref>
/// <paramref name="DOSockets">The number of free digital output sockets of the given control unit.</paramref>
/// <paramref name="DIOSockets">The number of free digital input output sockets of the given control unit.</paramref>
/// <paramref name="AISockets">The number of free analog input sockets of the given control unit.</paramref>
/// <paramref name="AOSockets">The number of free analog output sockets of the given control unit.</paramref>
/// <paramref name="FDISockets">The number of free fast digital input sockets of the given control unit.</paramref>
/// <paramref name="FDOSockets">The number of free fast digital output sockets of the given control unit.</paramref>
public sealed class GetControlUnitInAndOutputsResult : ICloneable<GetControlUnitInAndOutputsResult>, IEquatable<GetControlUnitInAndOutputsResult>
{
    /// <summary>
    /// Counts are settable, so an instance used as a hash-set or dictionary key must not be changed
    /// afterwards, because its hash code would change.
    /// </summary>
    public int DISockets { get; set; }

    public int DOSockets { get; set; }

    public int DIOSockets { get; set; }

    public int AISockets { get; set; }

    public int AOSockets { get; set; }

    public int FDISockets { get; set; }

    public int FDOSockets { get; set; }

    /// <summary>
    /// Leaves every count at zero.
    /// </summary>
    public GetControlUnitInAndOutputsResult()
    {
    }

    /// <summary>
    /// All parameters are ints, so swapping two arguments still compiles. Clone depends on this
    /// exact order.
    /// </summary>
    public GetControlUnitInAndOutputsResult(int diSockets, int doSockets, int dioSockets, int aiSockets, int aoSockets, int fdiSockets, int fdoSockets)
    {
        DISockets = diSockets;
        DOSockets = doSockets;
        DIOSockets = dioSockets;
        AISockets = aiSockets;
        AOSockets = aoSockets;
        FDISockets = fdiSockets;
        FDOSockets = fdoSockets;
    }

    /// <inheritdoc/>
    public GetControlUnitInAndOutputsResult Clone()
    {
        // Arguments follow the constructor's positional order: DI, DO, DIO, AI, AO, FDI, FDO.
        return new GetControlUnitInAndOutputsResult(DISockets, DOSockets, DIOSockets, AISockets, AOSockets, FDISockets, FDOSockets);
    }
    
    /// <inheritdoc/>
    public override bool Equals(object? obj)
    {
        return Equals(obj as GetControlUnitInAndOutputsResult);
    }
    
    /// <inheritdoc/>
    public bool Equals(GetControlUnitInAndOutputsResult? other)
    {
        // A new socket kind must be added here, in GetHashCode, in Clone and in the constructor
        // together, or equal results could compare or hash differently.
        return other is not null && DISockets == other.DISockets
                                 && DOSockets == other.DOSockets
                                 && DIOSockets == other.DIOSockets
                                 && AISockets == other.AISockets
                                 && AOSockets == other.AOSockets
                                 && FDISockets == other.FDISockets
                                 && FDOSockets == other.FDOSockets;
    }

    /// <inheritdoc/>
    public override int GetHashCode()
    {
        // HashCode.Combine takes at most eight values. Seven are used here, so only one more count
        // fits before switching to a HashCode instance.
        return HashCode.Combine(DISockets, DOSockets, DIOSockets, AISockets, AOSockets, FDISockets, FDOSockets);
    }
}
