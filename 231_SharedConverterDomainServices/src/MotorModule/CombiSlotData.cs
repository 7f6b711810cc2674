using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Shared.Converter.DomainServices.Interfaces.LineModule.Combi;

namespace Shared.Converter.DomainServices.MotorModule;

/// <summary>
/// A motor module's data in combination with another VPM-406 within a line module.
/// </summary>
public class CombiSlotData : EqualityComparerBase<CombiSlotData>, ICombiSlotData
{
    /// <summary>
    /// Creates a new instance of the <see cref="CombiSlotData"/> class.
    /// </summary>
    /// <param name="motorDataForLineModuleCombi">The data of the motor module as required for its connection to a LineModule</param>
    /// <param name="motoModuleOrderNumber">The order number of the motor module associated with this data object.</param>
    /// <param name="combiSlotType">Which combi slot.</param>
    public CombiSlotData(IMotorDataForLineModuleCombi motorDataForLineModuleCombi, string motoModuleOrderNumber, CombiSlotType combiSlotType)
    {
        MotorDataForLineModuleCombi = motorDataForLineModuleCombi;
        MotoModuleOrderNumber = motoModuleOrderNumber;
        CombiSlotType = combiSlotType;
    }

    /// <inheritdoc />
    public IMotorDataForLineModuleCombi MotorDataForLineModuleCombi { get; }

    /// <inheritdoc />
    public string MotoModuleOrderNumber { get; }

    /// <inheritdoc />
    public CombiSlotType CombiSlotType { get; }

    /// <inheritdoc />
    public ICombiSlotData Clone()
    {
        // The nested motor data is cloned while the order number string and enum slot type are
        // shared, since both are immutable.
        return new CombiSlotData(MotorDataForLineModuleCombi.CloneSafe<IMotorDataForLineModuleCombi>(),
                                      MotoModuleOrderNumber,
                                      CombiSlotType);
    }

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        // A null argument is never equal, so the member comparisons below always have a non-null
        // other.
        if (obj == null)
        {
            return false;
        }

        if (obj is not CombiSlotData other)
        {
            return false;
        }

        // Equality is by value over all three members; any member added later must be added here
        // and to GetHashCode together.
        return MotorDataForLineModuleCombi.ObjectsEqual(other.MotorDataForLineModuleCombi)
               && MotoModuleOrderNumber == other.MotoModuleOrderNumber
               && CombiSlotType == other.CombiSlotType;
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Hashes the same three members that Equals compares, so equal instances land in the same
        // bucket.
        var hashCode = new HashCode();
        hashCode.Add(MotorDataForLineModuleCombi);
        hashCode.Add(MotoModuleOrderNumber);
        hashCode.Add(CombiSlotType);
        return hashCode.ToHashCode();
    }
}
