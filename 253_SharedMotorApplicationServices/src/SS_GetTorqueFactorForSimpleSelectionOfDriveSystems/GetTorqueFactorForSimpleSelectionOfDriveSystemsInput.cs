/*
 * Holds the request for a drive-system torque factor: motor data ID, portfolio settings, geared
 * dimensioning specifications, speed factor, permanently divergent supply voltage and axis data.
 * All properties are get-only and set once in the constructor. Instances are cloned member by
 * member and compare by value. The two doubles are compared with the aliased Double.IsEqual
 * instead of exact equality.
 */
using Double = Siemens.Sizer.Significance.Compare.Double;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces;
using Siemens.Sizer.Significance.Compare;
using System.Collections.Generic;

namespace Shared.Motor.ApplicationServices.SS_GetTorqueFactorForSimpleSelectionOfDriveSystems;
public class GetTorqueFactorForSimpleSelectionOfDriveSystemsInput : EqualityComparerBase<GetTorqueFactorForSimpleSelectionOfDriveSystemsInput>, ICloneable<GetTorqueFactorForSimpleSelectionOfDriveSystemsInput>
{
    /// <summary>
    /// The constructor takes the speed factor and supply voltage before the dimensioning
    /// specifications, unlike the property order, so check argument positions when calling it.
    /// </summary>
    public GetTorqueFactorForSimpleSelectionOfDriveSystemsInput(
        MotorProductDataId dataId,
        MotorPortfolioSelectionSettings motorPortfolioSettings,
        double speedFactor,
        double permanentlyDivergentSupplyVoltage,
        GearedDimensioningSpecifications motorDimensioningSpecifications,
        IAxisDataForMotors axisDataForMotors)
    {
        DataId = dataId;
        MotorPortfolioSettings = motorPortfolioSettings;
        MotorDimensioningSpecifications = motorDimensioningSpecifications;
        SpeedFactor = speedFactor;
        PermanentlyDivergentSupplyVoltage = permanentlyDivergentSupplyVoltage;
        AxisDataForMotors = axisDataForMotors;
    }

    public MotorProductDataId DataId { get; }

    public MotorPortfolioSelectionSettings MotorPortfolioSettings { get; }

    public GearedDimensioningSpecifications MotorDimensioningSpecifications { get; }

    /// <summary>
    /// The SpeedFactor that should be used for the calculation
    /// </summary>
    public double SpeedFactor { get; }

    public double PermanentlyDivergentSupplyVoltage { get; }

    public IAxisDataForMotors AxisDataForMotors { get; }

    #region ICloneable<> members

    /// <summary>
    /// Each reference member is copied only when present, so nulls stay null. The data ID is
    /// rebuilt from its base type ID, connection, and gearbox and adapter order numbers, while the
    /// doubles are copied as values.
    /// </summary>
    public GetTorqueFactorForSimpleSelectionOfDriveSystemsInput Clone()
    {
        MotorProductDataId dataIdCloned = null;
        if (DataId != null)
        {
            dataIdCloned = new MotorProductDataId(DataId.MotorBaseTypeId, DataId.MotorConnection, DataId.GearboxFullOrderNo, DataId.AdapterFullOrderNo);
        }
        MotorPortfolioSelectionSettings motorPortfolioSettingsCloned = null;
        if (MotorPortfolioSettings != null)
        {
            motorPortfolioSettingsCloned = MotorPortfolioSettings.Clone();
        }
        GearedDimensioningSpecifications gearedDimensioningSpecificationsCloned = null;
        if (MotorDimensioningSpecifications != null)
        {
            gearedDimensioningSpecificationsCloned = MotorDimensioningSpecifications.Clone();
        }
        // AxisDataForMotors is cast to ICloneable<IAxisDataForMotors>. Null passes through as
        // null, but a non-null instance that does not implement that interface makes the explicit
        // cast throw InvalidCastException.
        return new GetTorqueFactorForSimpleSelectionOfDriveSystemsInput(dataIdCloned, motorPortfolioSettingsCloned,
            SpeedFactor, PermanentlyDivergentSupplyVoltage, gearedDimensioningSpecificationsCloned, ((ICloneable<IAxisDataForMotors>)AxisDataForMotors)?.Clone());
    }

    #endregion

    #region IEquatable<> members

    /// <summary>
    /// Reference members are compared with EqualityComparer&lt;T&gt;.Default, which treats two
    /// nulls as equal and otherwise uses each type's own equality.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (!(obj is GetTorqueFactorForSimpleSelectionOfDriveSystemsInput other))
        {
            return false;
        }

        if (!EqualityComparer<GearedDimensioningSpecifications>.Default.Equals(MotorDimensioningSpecifications, other.MotorDimensioningSpecifications))
        {
            return false;
        }

        if (!EqualityComparer<MotorProductDataId>.Default.Equals(DataId, other.DataId))
        {
            return false;
        }

        if (!EqualityComparer<MotorPortfolioSelectionSettings>.Default.Equals(MotorPortfolioSettings, other.MotorPortfolioSettings))
        {
            return false;
        }

        // Both doubles go through Double.IsEqual from the aliased comparer rather than the ==
        // operator.
        if (!Double.IsEqual(SpeedFactor, other.SpeedFactor))
        {
            return false;
        }

        if (!Double.IsEqual(PermanentlyDivergentSupplyVoltage, other.PermanentlyDivergentSupplyVoltage))
        {
            return false;
        }

        if (!EqualityComparer<IAxisDataForMotors>.Default.Equals(AxisDataForMotors, other.AxisDataForMotors))
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        // The hash combines all six members, including both doubles.
        return System.HashCode.Combine(DataId, MotorPortfolioSettings, MotorDimensioningSpecifications, SpeedFactor, PermanentlyDivergentSupplyVoltage, AxisDataForMotors);
    }

    #endregion
}
