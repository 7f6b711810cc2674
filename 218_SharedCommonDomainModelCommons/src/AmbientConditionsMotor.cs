/*
 * Pairs a shared AmbientConditions set with the motor's coolant temperature source selection. The
 * constructor runs a null guard on the conditions before storing them, and Equals defers to
 * AmbientConditions.Equals for that part.
 */
using System;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using System.Diagnostics.CodeAnalysis;

namespace Shared.Common.DomainModel.Commons;

public class AmbientConditionsMotor : EqualityComparerBase<AmbientConditionsMotor>, ICloneable<AmbientConditionsMotor>
{
    public AmbientConditions CommonConditions { get; }
    public CoolantTemperatureSelection CoolantTempSource { get; }

    public AmbientConditionsMotor(AmbientConditions commonConditions, CoolantTemperatureSelection coolantTempSource)
    {
        Precondition.IsNotNull(commonConditions, nameof(commonConditions));
        
        CommonConditions = commonConditions;
        CoolantTempSource = coolantTempSource;
    }

    /// <summary>
    /// The copy shares the same CommonConditions instance rather than cloning it.
    /// </summary>
    public AmbientConditionsMotor Clone()
    {
        return new AmbientConditionsMotor(CommonConditions, CoolantTempSource);
    }

    /// <summary>
    /// The static object.Equals call handles a null CommonConditions on either side before calling
    /// AmbientConditions.Equals.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj == null)
            return false;

        if (this == obj)
            return true;

        if (obj is not AmbientConditionsMotor conditions)
            return false;

        return Equals(CommonConditions, conditions.CommonConditions) &&
               CoolantTempSource == conditions.CoolantTempSource;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(CommonConditions, CoolantTempSource);
    }
}
