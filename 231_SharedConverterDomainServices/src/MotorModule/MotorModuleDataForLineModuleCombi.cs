using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel.LineModule;
using Shared.Converter.DomainServices.Interfaces.Internal;

namespace Shared.Converter.DomainServices.MotorModule;

/// <summary>
/// A motor module's data in combination with another VPM-406 (within a line module).
/// </summary>
public class MotorModuleDataForLineModuleCombi : EqualityComparerBase<MotorModuleDataForLineModuleCombi>, IMotorModuleDataForLineModuleCombi
{
    /// <summary>
    /// Creates a new instance of the <see cref="MotorModuleDataForLineModuleCombi"/> class.
    /// </summary>
    /// <param name="motorModuleData">the universal data of the motor module.</param>
    /// <param name="combiSlotData">data of the motor module as required to connect it to a LineModule.</param>
    /// <param name="expansionMotorModuleDataInput">comprises the data which were stored</param>
    public MotorModuleDataForLineModuleCombi(ExpansionMotorModuleDataInput expansionMotorModuleDataInput,
                                             IReadOnlyList<ICombiSlotData> combiSlotData,
                                             IMotorModuleData motorModuleData)
    {
        ExpansionMotorModuleDataInput = expansionMotorModuleDataInput;
        CombiSlotData = combiSlotData;
        MotorModuleData = motorModuleData;
    }

    /// <inheritdoc />
    public ExpansionMotorModuleDataInput ExpansionMotorModuleDataInput { get; }

    /// <inheritdoc />
    public IReadOnlyList<ICombiSlotData> CombiSlotData { get; }

    /// <inheritdoc />
    public IMotorModuleData MotorModuleData { get; }

    /// <inheritdoc />
    public IMotorModuleDataForLineModuleCombi Clone()
    {
        // Copies the slot list into a new list so the clone does not share the list instance with
        // this object.
        return new MotorModuleDataForLineModuleCombi(ExpansionMotorModuleDataInput.CloneSafe(),
                                                          CombiSlotData.CloneEnumerable()?.ToList(),
                                                          MotorModuleData.CloneSafe());
    }

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        // A null argument is never equal; the type test below rejects other types.
        if (obj == null)
        {
            return false;
        }

        if (obj is not MotorModuleDataForLineModuleCombi other)
        {
            return false;
        }

        // Slot data is compared element by element in order, so the same slots in a different
        // order are not equal.
        return ExpansionMotorModuleDataInput.ObjectsEqual(other.ExpansionMotorModuleDataInput)
               && CombiSlotData.SequenceEqualSafe(other.CombiSlotData)
               && MotorModuleData.ObjectsEqual(other.MotorModuleData);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Hashes the slot list by content so it agrees with the sequence comparison in Equals.
        var hashCode = new HashCode();
        hashCode.Add(ExpansionMotorModuleDataInput);
        hashCode.Add(CombiSlotData.GetEnumerableHashCode());
        hashCode.Add(MotorModuleData);
        return hashCode.ToHashCode();
    }
}
