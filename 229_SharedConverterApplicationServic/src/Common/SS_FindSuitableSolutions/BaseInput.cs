/*
 * Abstract base for solution-search inputs that holds axis data, motor data and dimensioning
 * specifications, all set once by the protected constructor. Equality and hashing use only these
 * three values. A derived type that adds its own values is compared on these three unless it
 * overrides both Equals and GetHashCode.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainServices.Interfaces.Common;

namespace Shared.Converter.ApplicationServices.Common.SS_FindSuitableSolutions;

public abstract class BaseInput : EqualityComparerBase<BaseInput>
{
    protected BaseInput(IAxisDataForConverters axisData4Converters, IMotorData4ConverterDimensioning motorData4ConverterDimensioning, DimensioningSpecifications dimensioningSpecifications)
    {
        MotorData4ConverterDimensioning = motorData4ConverterDimensioning;
        AxisDataForConverters = axisData4Converters;
        DimensioningSpecifications = dimensioningSpecifications;
    }

    public IAxisDataForConverters AxisDataForConverters { get; }

    public IMotorData4ConverterDimensioning MotorData4ConverterDimensioning { get; }

    public DimensioningSpecifications DimensioningSpecifications { get; }

    /// <inheritdoc/>
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // The type test is against BaseInput, so instances of two different derived types with
        // equal values compare as equal.
        return obj is BaseInput input &&
               AxisDataForConverters.ObjectsEqual(input.AxisDataForConverters) &&
               MotorData4ConverterDimensioning.ObjectsEqual(input.MotorData4ConverterDimensioning) &&
               DimensioningSpecifications.ObjectsEqual(input.DimensioningSpecifications);
    }

    /// <inheritdoc/>
    public override int GetHashCode()
    {
        return HashCode.Combine(AxisDataForConverters, MotorData4ConverterDimensioning, DimensioningSpecifications);
    }
}
