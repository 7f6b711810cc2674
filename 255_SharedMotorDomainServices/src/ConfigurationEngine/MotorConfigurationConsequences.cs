using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using Compare=Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.ConfigurationEngine;

/// <summary>
/// Defines a container to hold all necessary motor configuration consequences.
/// </summary>
public class MotorConfigurationConsequences : EqualityComparerBase<MotorConfigurationConsequences>,
    ICloneable<MotorConfigurationConsequences>
{
    /// <summary>
    /// Gets the max speed for the motor.
    /// </summary>
	public SZDouble? SpeedLimit { get; }

    /// <summary>
    /// Gets the additional inertia of the motor [kilogram - meter^2].
    /// </summary>
	public SZDouble? AdditionalInertia { get; }

    /// <summary>
    /// Gets the minimal pulse frequency.
    /// </summary>
	public SZDouble? MinPulseFrequency { get; }

    /// <summary>
    /// Gets the max pulse frequency.
    /// </summary>
    public SZDouble? MaxPulseFrequency { get; }

    /// <summary>
    /// Gets the control modes allowed for this frequency converter.
    /// </summary>
    public List<int>? AllowedControlModes { get; }

    /// <summary>
    /// Gets the ip protection level of the motor.
    /// </summary>
	public int? IpProtectionLevelMotor { get; }

    /// <summary>
    /// Gets the oil required.
    /// </summary>
	public int? GearboxOil { get; }

    /// <summary>
    /// Gets the brake id.
    /// </summary>
	public string? BrakeId { get; }

    /// <summary>
    /// Gets the selected gearbox adapter id.
    /// </summary>
	public string? SelectedGearboxAdapterID { get; }

    /// <summary>
    /// Gets the shaft diameter.
    /// </summary>
	public SZDouble? ShaftDiameter { get; }

    /// <summary>
    /// Gets the shaft length.
    /// </summary>
	public SZDouble? ShaftLength { get; }

    /// <summary>
    /// Gets the shaft type.
    /// </summary>
    public string? ShaftType { get; }

    /// <summary>
    /// Gets the shaft sealing.
    /// </summary>
	public int? ShaftSealing { get; }

    /// <summary>
    /// Gets the mounting type.
    /// </summary>
    public string? MountingType { get; }

    /// <summary>
    /// Gets the reinforced bearing of the gearbox.
    /// </summary>
	public int? GearboxReinforcedBearing { get; }

    /// <summary>
    /// Gets the short description from the gearbox.
    /// </summary>
    public string? GearboxShortDescription { get; }

    /// <summary>
    /// Gets the frequency converter's order number.
    /// </summary>
    public string? FrequencyConverterOrderNumber { get; }

    /// <summary>
    /// Gets whether this motor is to be used in a drive train.
    /// </summary>
    public bool? IsDriveTrain { get; }

    /// <summary>
    /// Gets the ATEX label.
    /// </summary>
    public string? AtexLabel { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="MotorConfigurationConsequences"/> class.
    /// </summary>
	/// <param name="speedLimit">The limited speed.</param>
	/// <param name="additionalInertia">Additional inertia for the motor.</param>
	/// <param name="minPulseFrequency">The allowed minimum pulse frequency.</param>
	/// <param name="maxPulseFrequency">The allowed maximum pulse frequency.</param>
	/// <param name="allowedControlModes">The list of allowed control modes.</param>
	/// <param name="ipProtectionLevelMotor">The ip protection level of the motor.</param>
	/// <param name="gearboxOil">If oil is required.</param>
	/// <param name="brakeId">Unique id of the brake.</param>
	/// <param name="selectedGearboxAdapterId">The gearbox adapter id selected.</param>
	/// <param name="shaftDiameter">Diameter of the shaft.</param>
	/// <param name="shaftLength">Length of the shaft.</param>
	/// <param name="shaftType">Type of the shaft.</param>
	/// <param name="shaftSealing">Sealing of the shaft.</param>
	/// <param name="mountingType">The mounting type.</param>
	/// <param name="gearboxReinforcedBearing">The reinforced bearing.</param>
	/// <param name="gearboxShortDescription">The gearbox short description.</param>
	/// <param name="frequencyConverterOrderNumber">The frequency converter order number.</param>
	/// <param name="isDriveTrain">if this motor is being used in a drive train.</param>
	/// <param name="atexLabel">The ATEX label.</param>
    public MotorConfigurationConsequences(
        SZDouble? speedLimit,
        SZDouble? additionalInertia,
        SZDouble? minPulseFrequency,
        SZDouble? maxPulseFrequency,
        List<int>? allowedControlModes,
        int? ipProtectionLevelMotor,
        int? gearboxOil,
        string? brakeId,
        string? selectedGearboxAdapterId,
        SZDouble? shaftDiameter,
        SZDouble? shaftLength,
        string? shaftType,
        int? shaftSealing,
        string? mountingType,
        int? gearboxReinforcedBearing,
        string? gearboxShortDescription,
        string? frequencyConverterOrderNumber,
		bool? isDriveTrain,
        string? atexLabel)
    {
        // Every value is optional; a null means the configurator gave no such consequence.
        SpeedLimit = speedLimit;
        AdditionalInertia = additionalInertia;
        MinPulseFrequency = minPulseFrequency;
        MaxPulseFrequency = maxPulseFrequency;
        // The list is stored by reference and is not copied.
        AllowedControlModes = allowedControlModes;
        IpProtectionLevelMotor = ipProtectionLevelMotor;
        GearboxOil = gearboxOil;
        BrakeId = brakeId;
        SelectedGearboxAdapterID = selectedGearboxAdapterId;
        ShaftDiameter = shaftDiameter;
        ShaftLength = shaftLength;
        ShaftType = shaftType;
        MountingType = mountingType;
        GearboxReinforcedBearing = gearboxReinforcedBearing;
        ShaftSealing = shaftSealing;
        GearboxShortDescription = gearboxShortDescription;
        FrequencyConverterOrderNumber = frequencyConverterOrderNumber;
        IsDriveTrain = isDriveTrain;
        AtexLabel = atexLabel;
    }

    /// <summary>
    /// Creates a clone of the <see cref="MotorConfigurationConsequences"/> object.
    /// </summary>
    /// <returns>The clone.</returns>
    public MotorConfigurationConsequences Clone()
    {
        // The clone shares the AllowedControlModes list with the source, so changing that list
        // affects both objects.
        return new MotorConfigurationConsequences(SpeedLimit, AdditionalInertia, MinPulseFrequency,
            MaxPulseFrequency, AllowedControlModes, IpProtectionLevelMotor, GearboxOil, BrakeId,
            SelectedGearboxAdapterID, ShaftDiameter, ShaftLength, ShaftType, ShaftSealing, MountingType,
            GearboxReinforcedBearing, GearboxShortDescription, FrequencyConverterOrderNumber,
			IsDriveTrain, AtexLabel);
    }

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not MotorConfigurationConsequences o)
        {
            return false;
        }

        // The SZDouble values are compared with the significance-aware nullable comparison, not
        // with exact equality.
        if (!Compare.Double.IsNullableEqual(SpeedLimit, o.SpeedLimit))
        {
            return false;
        }

        if (!Compare.Double.IsNullableEqual(AdditionalInertia, o.AdditionalInertia))
        {
            return false;
        }

        if (!Compare.Double.IsNullableEqual(MinPulseFrequency, o.MinPulseFrequency))
        {
            return false;
        }

        if (!Compare.Double.IsNullableEqual(MaxPulseFrequency, o.MaxPulseFrequency))
        {
            return false;
        }

        // Control modes count as equal regardless of order, so the hash code must not depend on
        // order either.
        if (!AllowedControlModes.SequenceEqualsSafeOrderNoMatters(o.AllowedControlModes))
        {
            return false;
        }

        // Nullable ints compare as equal only when both are null or both hold the same value.
        if (IpProtectionLevelMotor != o.IpProtectionLevelMotor)
        {
            return false;
        }

        if (GearboxOil != o.GearboxOil)
        {
            return false;
        }

        // Strings are compared ordinally and are case-sensitive.
        if (!string.Equals(BrakeId, o.BrakeId))
        {
            return false;
        }

        if (!string.Equals(SelectedGearboxAdapterID, o.SelectedGearboxAdapterID))
        {
            return false;
        }

        if (!Compare.Double.IsNullableEqual(ShaftDiameter, o.ShaftDiameter))
        {
            return false;
        }

        if (!Compare.Double.IsNullableEqual(ShaftLength, o.ShaftLength))
        {
            return false;
        }

        if (!string.Equals(ShaftType, o.ShaftType))
        {
            return false;
        }

        if (ShaftSealing != o.ShaftSealing)
        {
            return false;
        }

        if (!string.Equals(MountingType, o.MountingType))
        {
            return false;
        }

        if (GearboxReinforcedBearing != o.GearboxReinforcedBearing)
        {
            return false;
        }

        if (!string.Equals(GearboxShortDescription, o.GearboxShortDescription))
        {
            return false;
        }

        if (!string.Equals(FrequencyConverterOrderNumber, o.FrequencyConverterOrderNumber))
        {
            return false;
        }

        if (IsDriveTrain != o.IsDriveTrain)
        {
            return false;
        }

        if (!string.Equals(AtexLabel, o.AtexLabel))
        {
            return false;
        }

        return true;
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        var hashCode = new System.HashCode();

        // The hash adds the raw SZDouble values while Equals uses the significance-aware
        // comparison, so two values that are equal within tolerance may hash differently.
        hashCode.Add(SpeedLimit);
        hashCode.Add(AdditionalInertia);
        hashCode.Add(MinPulseFrequency);
        hashCode.Add(MaxPulseFrequency);
        // This uses the enumerable hash helper so the hash stays in line with the set-like list
        // equality used in Equals.
        hashCode.Add(AllowedControlModes.GetEnumerableHashCode());
        hashCode.Add(IpProtectionLevelMotor);
        hashCode.Add(GearboxOil);
        hashCode.Add(BrakeId);
        hashCode.Add(SelectedGearboxAdapterID);
        hashCode.Add(ShaftDiameter);
        // ShaftLength is not part of the hash. Objects that differ only in shaft length share a
        // hash but are still told apart by Equals.
        hashCode.Add(ShaftType);
        hashCode.Add(ShaftSealing);
        hashCode.Add(MountingType);
        hashCode.Add(GearboxReinforcedBearing);
        hashCode.Add(GearboxShortDescription);
        hashCode.Add(FrequencyConverterOrderNumber);
        hashCode.Add(IsDriveTrain);
        hashCode.Add(AtexLabel);

        return hashCode.ToHashCode();
    }
}
