using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using System;
using System.Collections.Generic;

namespace Shared.CE.DomainModel;

public sealed class ExtendedLineModulePropertyContainer : LineModulePropertyContainer,
    ICloneable<ExtendedLineModulePropertyContainer>, IEquatable<ExtendedLineModulePropertyContainer>
{
    public LineModule Type { get; init; }

    public bool IsDriveCliqCompatible { get; init; }

    /// <summary>
    /// Hides the base StandardSupplySystem, so reads through the base type see a different value.
    /// </summary>
    public new StandardSupplySystem StandardSupplySystem { get; init; }

    public Performance? Performance { get; init; }
    
    /// <summary>
    /// Rectifier FS-F,FS-G or FS-H
    /// </summary>
    public string? FrameSize { get; init; }

    /// <summary>
    /// If This variable is true, the current LineModule is not out the Control Unit group scope;
    /// Else the LineModule is on the Control Unit group scope.
    /// </summary>
    public bool IsOutOfControlUnitScope { get; init; }

    /// <summary>
    /// Required, so every object initializer, including Clone, must set it.
    /// </summary>
    public required int NumberOfParallelConnections { get; init; }

    public string? OrderNumber { get; init; }
    
    /// <summary>
    /// The ?. and ! let a null ItemId pass through as null instead of throwing.
    /// </summary>
    public ExtendedLineModulePropertyContainer Clone()
        => new()
        {
            // Under the assumption that when cloning a container,
            // most of other containers have been defined by the user,
            // so the ItemInContainer value can be regenerated as that
            // it is basically the same as copying the ID.
            ItemId = (string)ItemId?.Clone()!,
            SamplingTime = SamplingTime,
            IsFirstLineModuleOnCu = IsFirstLineModuleOnCu,
            Type = Type,
            IsDriveCliqCompatible = IsDriveCliqCompatible,
            TypeOfConstruction = TypeOfConstruction,
            StandardSupplySystem = StandardSupplySystem,
            // We need to perform a deep copy only for certain classes.
            Performance = Performance.CloneSafe(),
            FrameSize = FrameSize,
            IsOutOfControlUnitScope = IsOutOfControlUnitScope,
            NumberOfParallelConnections = NumberOfParallelConnections,
            OrderNumber = (string?)OrderNumber?.Clone()
        };

    public override bool Equals(object? obj)
    {
        if (obj == this)
            return true;

        return Equals(obj as ExtendedLineModulePropertyContainer);
    }

    /// <summary>
    /// Chains to the base Equals first, so sampling time, first-on-CU flag and construction type
    /// must also match.
    /// </summary>
    public bool Equals(ExtendedLineModulePropertyContainer? other)
        => other is not null
           && base.Equals(other)
           && Type == other.Type
           && IsDriveCliqCompatible == other.IsDriveCliqCompatible
           && StandardSupplySystem == other.StandardSupplySystem
           && EqualityComparer<Performance?>.Default.Equals(Performance, other.Performance)
           && FrameSize == other.FrameSize
           && IsOutOfControlUnitScope == other.IsOutOfControlUnitScope
           && NumberOfParallelConnections == other.NumberOfParallelConnections
           && OrderNumber == other.OrderNumber;

    public override int GetHashCode()
    {
        var hash = new HashCode();
        hash.Add(base.GetHashCode());
        hash.Add(Type);
        hash.Add(IsDriveCliqCompatible);
        hash.Add(StandardSupplySystem);
        hash.Add(Performance);
        hash.Add(FrameSize);
        hash.Add(IsOutOfControlUnitScope);
        hash.Add(NumberOfParallelConnections);
        hash.Add(OrderNumber);
        return hash.ToHashCode();
    }
}
