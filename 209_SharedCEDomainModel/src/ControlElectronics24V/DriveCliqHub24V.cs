/*
 * A DRIVE-CLiQ hub as a 24 V consumer, linked to its control unit by ControlUnitId, with its own
 * load and the SMEs behind it. It acts as a sub-consumer holder, so a group counts its
 * OwnConsumption plus the SME total. The copy constructor clones the SMEs, and Clone reaches that
 * constructor through `with`.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;

namespace Shared.CE.DomainModel.ControlElectronics24V;

public sealed record DriveCliqHub24V : ICloneable<DriveCliqHub24V>, IConsumer24V, ISub24VConsumerHolder
{
    public string ControlUnitId { get; init; } = string.Empty;

    public string Id { get; init; } = string.Empty;

    public string OrderNumber { get; init; } = string.Empty;

    public string Name { get; init; } = string.Empty;

    public double OwnConsumption { get; init; }

    public DriveCliqHubType DriveCliqHubType { get; init; }

    public IReadOnlyList<Smx24V> Smes { get; init; } = Array.Empty<Smx24V>();

    public DriveCliqHub24V()
    {
    }

    /// <summary>
    /// A null source gives empty strings, a consumption of 0.0 and hub type DMC20, so the result
    /// always has a defined hub type.
    /// </summary>
    public DriveCliqHub24V(DriveCliqHub24V other)
    {
        ControlUnitId = other?.ControlUnitId ?? string.Empty;
        Id = other?.Id ?? string.Empty;
        OrderNumber = other?.OrderNumber ?? string.Empty;
        Name = other?.Name ?? string.Empty;
        OwnConsumption = other?.OwnConsumption ?? 0.0;
        DriveCliqHubType = other?.DriveCliqHubType ?? DriveCliqHubType.DMC20;
        Smx24V[] array;
        if (other == null)
        {
            array = null;
        }
        else
        {
            IEnumerable<Smx24V> enumerable = other.Smes?.CloneEnumerable();
            array = enumerable?.ToArray();
        }
        // Falls back to an empty array when the source is null or has no SME list, so summing
        // never meets a null list.
        Smes = array ?? Array.Empty<Smx24V>();
    }

    DriveCliqHub24V ICloneable<DriveCliqHub24V>.Clone()
    {
        return this with { };
    }

    /// <summary>
    /// Compares every stored field, and OwnConsumption only through Compare.Double.IsEqual.
    /// </summary>
    public bool Equals(DriveCliqHub24V? other)
    {
        return other is not null
            && ControlUnitId == other.ControlUnitId
            && Id == other.Id
            && OrderNumber == other.OrderNumber
            && Name == other.Name
            && Compare.Double.IsEqual(OwnConsumption, other.OwnConsumption)
            && DriveCliqHubType == other.DriveCliqHubType
            && ObjectExtensions.SequenceEqualSafe(Smes, other.Smes);
    }

    public override int GetHashCode()
    {
        // Hashes the same seven values that Equals compares, with the SME list reduced to a single
        // value by GetEnumerableHashCode.
        HashCode hash = default(HashCode);
        hash.Add(ControlUnitId);
        hash.Add(Id);
        hash.Add(OrderNumber);
        hash.Add(Name);
        hash.Add(OwnConsumption);
        hash.Add(DriveCliqHubType);
        hash.Add(ObjectExtensions.GetEnumerableHashCode(Smes));
        return hash.ToHashCode();
    }
}
