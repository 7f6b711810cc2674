using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.LineModule.Combi;

namespace Shared.Converter.ApplicationServices.Common;

/// <summary>
///     Represents information about an axis that is to be assigned.
/// </summary>
public sealed class AxisAssignmentOrderInfo : EqualityComparerBase<AxisAssignmentOrderInfo>, ICloneable<AxisAssignmentOrderInfo>
{
    #region "Construction"
    /// <summary>
    ///     Initializes the <see cref="AxisAssignmentOrderInfo" /> instance with the specified parameters.
    /// </summary>
    /// <param name="motorData">
    ///     Data container of motor specific data for assignment to line module combinations.
    ///     Set this parameter to <c>null</c> if your converter specific types doesn't support line module combinations or if combinations can be used for component order or diagnostics.
    /// </param>
    /// <param name="motorModuleData">Data container of motor specific data, which is used as internal format.</param>
    /// <param name="converterDimensioningCalculator">
    ///     A converter specific helper to calculate converter dimensioning data.
    ///     Set this parameter to <c>null</c> if converter dimensioning is not required for your converter specific types.
    /// </param>
    /// <param name="combiSlotType">
    ///     An enum defining derived axis slot types for line module combinations.
    /// </param>
    public AxisAssignmentOrderInfo(IMotorDataForLineModuleCombi motorData, IMotorModuleData motorModuleData, IConverterDimensioningCalculator converterDimensioningCalculator, CombiSlotType combiSlotType)
    {
        // Parameters are stored exactly as passed. A null is accepted for any of them even though
        // the constructor signature declares them non-nullable.
        MotorData = motorData;
        MotorModuleData = motorModuleData;
        ConverterDimensioningCalculator = converterDimensioningCalculator;
        CombiSlotType = combiSlotType;
    }
    #endregion


    #region "Properties"
    /// <summary>
    ///     Data container of motor specific data for assignment to line module combinations.
    ///     May be <c>null</c> if your converter specific types doesn't support line module combinations
    ///     or if combinations can be used for component order or diagnostics.
    /// </summary>
    public IMotorDataForLineModuleCombi? MotorData { get; }

    /// <summary>
    ///     Data container of motor specific data, which is used as internal format.
    /// </summary>
    public IMotorModuleData MotorModuleData { get; }

    /// <summary>
    ///     Converter specific implementation of <see cref="IConverterDimensioningCalculator" />.
    /// </summary>
    /// <remarks>
    ///     May be <c>null</c> if converter dimensioning is not used.
    /// </remarks>
    public IConverterDimensioningCalculator? ConverterDimensioningCalculator { get; }

    /// <summary>
    ///     An enum defining derived axis slot types for line module combinations.
    /// </summary>
    public CombiSlotType CombiSlotType { get; }

    #endregion

    #region "Methods"
    /// <summary>
    ///     Returns a deep copy of this instance.
    /// </summary>
    public AxisAssignmentOrderInfo Clone()
    {
        // Each member goes through CloneSafe so that null members stay null in the copy. The slot
        // type is an enum and is copied by value.
        return new AxisAssignmentOrderInfo(MotorData.CloneSafe<IMotorDataForLineModuleCombi>(),
                                           MotorModuleData.CloneSafe(),
                                           ConverterDimensioningCalculator.CloneSafe(),
                                           CombiSlotType);
    }

    public override bool Equals(object? obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not AxisAssignmentOrderInfo other)
        {
            return false;
        }

        // ObjectsEqual is used so that two null members compare as equal. The slot type must also
        // match for two infos to be equal.
        return MotorData.ObjectsEqual(other.MotorData)
               && MotorModuleData.ObjectsEqual(other.MotorModuleData)
               && ConverterDimensioningCalculator.ObjectsEqual(other.ConverterDimensioningCalculator)
               && CombiSlotType == other.CombiSlotType;
    }

    public override int GetHashCode()
    {
        // The hash combines the member references' own hash codes. It stays consistent with Equals
        // only if those member types override GetHashCode to match their ObjectsEqual comparison.
        return HashCode.Combine(MotorData, MotorModuleData, ConverterDimensioningCalculator, CombiSlotType);
    }
    #endregion
}
