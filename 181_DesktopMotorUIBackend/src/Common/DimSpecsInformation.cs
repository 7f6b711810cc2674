/*
 * Holds one set of motor selection settings that cannot change after construction: fifteen
 * dimension specs, plus brake flags, gearbox type, mounting position and output side. The
 * constructor fixes every value, and the properties only have getters. Equals compares all
 * twenty-one properties through five grouped helpers and stops at the first group that differs.
 * GetHashCode folds the same twenty-one values, so two instances that compare equal also hash
 * equal. An instance can therefore serve as a hash key, and two snapshots can be compared field by
 * field.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;

namespace Desktop.Motor.UI.Backend.Common;

/// <summary>
/// The overrides below define what equal means here. A new property must be added to the
/// constructor, to one of the Block helpers and to GetHashCode. Otherwise two instances that differ
/// only in that property will compare equal.
/// </summary>
public class DimSpecsInformation : EqualityComparerBase<DimSpecsInformation>
{
    /// <summary>
    /// Arguments are positional, and most spec types differ, so swapping two specs fails to
    /// compile. isBrakeRequired and dynamicBrakeCheckSelected are both bool?, though, and can be
    /// swapped without any error. Nothing is checked for null here: a null spec is stored as is and
    /// compares equal only to another null.
    /// </summary>
    public DimSpecsInformation(SingleSelectDimSpec<PoleSpeedFrequencySelection> poleSpeedFrequencyDimSpec,
        SingleSelectDimSpec<WindingsSelection> voltageConnectionDimSpec,
        Desktop.Common.UI.Backend.DimensionSpecification.SingleSelectWithPersistenceDimSpec<OptimizedFor> optimizedForDimSpec,
        Desktop.Common.UI.Backend.DimensionSpecification.SingleSelectWithPersistenceDimSpec<TemperatureClass> temperatureClassDimSpec,
        Desktop.Common.UI.Backend.DimensionSpecification.SingleSelectWithPersistenceDimSpec<SpeedRange> speedRangeDimSpec,
        Desktop.Common.UI.Backend.DimensionSpecification.SingleSelectWithPersistenceDimSpec<InverterMounting> inverterMountingDimSpec,
        SingleSelectDimSpec<DaisyChain> daisyChainDimSpec,
        Desktop.Common.UI.Backend.DimensionSpecification.SingleSelectWithPersistenceDimSpec<PulseFrequency> pulseFrequencyDimSpec,
        Desktop.Common.UI.Backend.DimensionSpecification.MultiSelectWithPersistenceDimSpec<InertiaClass> inertiaClassDimSpec,
        Desktop.Common.UI.Backend.DimensionSpecification.MultiSelectWithPersistenceDimSpec<RatedSpeed> ratedSpeedDimSpec,
        Desktop.Common.UI.Backend.DimensionSpecification.MultiSelectWithPersistenceDimSpec<CoolingMethod> coolingMethodDimSpec,
        SingleSelectDimSpec<EfficiencyClass> efficiencyClassDimSpec,
        Desktop.Common.UI.Backend.DimensionSpecification.SingleSelectWithPersistenceDimSpec<ControlMode> controlModeDimSpec,
        SingleSelectDimSpec<GearLubricant> gearLubricantDimSpec,
        Desktop.Common.UI.Backend.DimensionSpecification.SingleSelectWithPersistenceDimSpec<GearBoxRating> gearBoxRatingDimSpec,
        bool? isBrakeRequired, bool isBrakeEnabled,
        bool? dynamicBrakeCheckSelected, GearboxType? gearboxType, MountingPositions mountingPositions, OutputSide outPutSide)
    {
        VoltageConnectionDimSpec = voltageConnectionDimSpec;
        PoleSpeedFrequencyDimSpec = poleSpeedFrequencyDimSpec;

        OptimizedForDimSpec = optimizedForDimSpec;
        TemperatureClassDimSpec = temperatureClassDimSpec;
        SpeedRangeDimSpec = speedRangeDimSpec;
        InverterMountingDimSpec = inverterMountingDimSpec;
        DaisyChainDimSpec = daisyChainDimSpec;
        PulseFrequencyDimSpec = pulseFrequencyDimSpec;
        InertiaClassDimSpec = inertiaClassDimSpec;
        RatedSpeedDimSpec = ratedSpeedDimSpec;
        CoolingMethodDimSpec = coolingMethodDimSpec;
        EfficiencyClassDimSpec = efficiencyClassDimSpec;
        ControlModeDimSpec = controlModeDimSpec;
        GearLubricantDimSpec = gearLubricantDimSpec;
        GearBoxRatingDimSpec = gearBoxRatingDimSpec;
        // The nullable brake values keep null as a third state, distinct from false, and
        // BlockBrakeEquals compares them that way.
        IsBrakeRequired = isBrakeRequired;
        IsBrakeEnabled = isBrakeEnabled;
        DynamicBrakeCheckSelected = dynamicBrakeCheckSelected;
        GearboxType = gearboxType;
        RequiredMountingPosition = mountingPositions;
        RequiredOutputSide = outPutSide;
    }

    /// <summary>
    /// Property order here differs from constructor order and from the Equals grouping. Only the
    /// sequence of Add calls in GetHashCode affects the hash value; this list does not.
    /// </summary>
    public SingleSelectDimSpec<PoleSpeedFrequencySelection> PoleSpeedFrequencyDimSpec { get; }
    public SingleSelectDimSpec<WindingsSelection> VoltageConnectionDimSpec { get; }
    public Desktop.Common.UI.Backend.DimensionSpecification.MultiSelectWithPersistenceDimSpec<InertiaClass> InertiaClassDimSpec { get; }
    public Desktop.Common.UI.Backend.DimensionSpecification.MultiSelectWithPersistenceDimSpec<RatedSpeed> RatedSpeedDimSpec { get; }

    public Desktop.Common.UI.Backend.DimensionSpecification.SingleSelectWithPersistenceDimSpec<OptimizedFor> OptimizedForDimSpec { get; }
    public Desktop.Common.UI.Backend.DimensionSpecification.SingleSelectWithPersistenceDimSpec<TemperatureClass> TemperatureClassDimSpec { get; }
    public Desktop.Common.UI.Backend.DimensionSpecification.SingleSelectWithPersistenceDimSpec<SpeedRange> SpeedRangeDimSpec { get; }
    public Desktop.Common.UI.Backend.DimensionSpecification.SingleSelectWithPersistenceDimSpec<InverterMounting> InverterMountingDimSpec { get; }
    public SingleSelectDimSpec<DaisyChain> DaisyChainDimSpec { get; }
    public Desktop.Common.UI.Backend.DimensionSpecification.SingleSelectWithPersistenceDimSpec<PulseFrequency> PulseFrequencyDimSpec { get; }
    public Desktop.Common.UI.Backend.DimensionSpecification.MultiSelectWithPersistenceDimSpec<CoolingMethod> CoolingMethodDimSpec { get; }
    public SingleSelectDimSpec<EfficiencyClass> EfficiencyClassDimSpec { get; }
    public Desktop.Common.UI.Backend.DimensionSpecification.SingleSelectWithPersistenceDimSpec<ControlMode> ControlModeDimSpec { get; }
    public SingleSelectDimSpec<GearLubricant> GearLubricantDimSpec { get; }
    public Desktop.Common.UI.Backend.DimensionSpecification.SingleSelectWithPersistenceDimSpec<GearBoxRating> GearBoxRatingDimSpec { get; }
    public bool? IsBrakeRequired { get; }
    public bool IsBrakeEnabled { get; }
    public bool? DynamicBrakeCheckSelected { get; }
    public GearboxType? GearboxType { get; }
    public MountingPositions RequiredMountingPosition { get; }
    public OutputSide RequiredOutputSide { get; }

    /// <summary>
    /// The pattern match returns false for null or any other type. The groups then run in the order
    /// Block1, Block2, Block3, gearbox, brake. Every group must pass, so the order only changes how
    /// soon a mismatch is found, not the result.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if(obj is not DimSpecsInformation toCompare) return false;

        if(!Block1Equals(toCompare)) return false;
        if (!Block2Equals(toCompare)) return false;
        if (!Block3Equals(toCompare)) return false;

        if (!BlockGearBoxEquals(toCompare)) return false;
        if (!BlockBrakeEquals(toCompare)) return false;

        return true;
    }

    /// <summary>
    /// Compares the speed range, inverter mounting, daisy chain and pulse frequency specs. Each
    /// uses the default comparer for its type, which calls the spec's own Equals and treats two
    /// nulls as equal.
    /// </summary>
    private bool Block3Equals(DimSpecsInformation toCompare)
    {
        if (!EqualityComparer<Desktop.Common.UI.Backend.DimensionSpecification.SingleSelectWithPersistenceDimSpec<SpeedRange>>.Default.Equals(SpeedRangeDimSpec, toCompare.SpeedRangeDimSpec)) return false;
        if (!EqualityComparer<Desktop.Common.UI.Backend.DimensionSpecification.SingleSelectWithPersistenceDimSpec<InverterMounting>>.Default.Equals(InverterMountingDimSpec, toCompare.InverterMountingDimSpec)) return false;
        if (!EqualityComparer<SingleSelectDimSpec<DaisyChain>>.Default.Equals(DaisyChainDimSpec, toCompare.DaisyChainDimSpec)) return false;
        if (!EqualityComparer<Desktop.Common.UI.Backend.DimensionSpecification.SingleSelectWithPersistenceDimSpec<PulseFrequency>>.Default.Equals(PulseFrequencyDimSpec, toCompare.PulseFrequencyDimSpec)) return false;

        return true;
    }

    /// <summary>
    /// Compares the efficiency class, cooling method, optimized-for, control mode and temperature
    /// class specs. The multi-select cooling spec counts as equal by whatever equality its own type
    /// defines.
    /// </summary>
    private bool Block2Equals(DimSpecsInformation toCompare)
    {
        if (!EqualityComparer<SingleSelectDimSpec<EfficiencyClass>>.Default.Equals(EfficiencyClassDimSpec, toCompare.EfficiencyClassDimSpec)) return false;
        if (!EqualityComparer<Desktop.Common.UI.Backend.DimensionSpecification.MultiSelectWithPersistenceDimSpec<CoolingMethod>>.Default.Equals(CoolingMethodDimSpec, toCompare.CoolingMethodDimSpec)) return false;
        if (!EqualityComparer<Desktop.Common.UI.Backend.DimensionSpecification.SingleSelectWithPersistenceDimSpec<OptimizedFor>>.Default.Equals(OptimizedForDimSpec, toCompare.OptimizedForDimSpec)) return false;
        if (!EqualityComparer<Desktop.Common.UI.Backend.DimensionSpecification.SingleSelectWithPersistenceDimSpec<ControlMode>>.Default.Equals(ControlModeDimSpec, toCompare.ControlModeDimSpec)) return false;
        if (!EqualityComparer<Desktop.Common.UI.Backend.DimensionSpecification.SingleSelectWithPersistenceDimSpec<TemperatureClass>>.Default.Equals(TemperatureClassDimSpec, toCompare.TemperatureClassDimSpec)) return false;

        return true;
    }

    /// <summary>
    /// Compares the pole/speed/frequency, voltage connection, inertia class and rated speed specs,
    /// each with its type's default comparer.
    /// </summary>
    private bool Block1Equals(DimSpecsInformation toCompare)
    {
        if (!EqualityComparer<SingleSelectDimSpec<PoleSpeedFrequencySelection>>.Default.Equals(PoleSpeedFrequencyDimSpec, toCompare.PoleSpeedFrequencyDimSpec)) return false;
        if (!EqualityComparer<SingleSelectDimSpec<WindingsSelection>>.Default.Equals(VoltageConnectionDimSpec, toCompare.VoltageConnectionDimSpec)) return false;
        if (!EqualityComparer<Desktop.Common.UI.Backend.DimensionSpecification.MultiSelectWithPersistenceDimSpec<InertiaClass>>.Default.Equals(InertiaClassDimSpec, toCompare.InertiaClassDimSpec)) return false;
        if (!EqualityComparer<Desktop.Common.UI.Backend.DimensionSpecification.MultiSelectWithPersistenceDimSpec<RatedSpeed>>.Default.Equals(RatedSpeedDimSpec, toCompare.RatedSpeedDimSpec)) return false;

        return true;
    }

    /// <summary>
    /// Compares the gear lubricant and gearbox rating specs first. It then checks the nullable
    /// GearboxType and the two enum values with ==, so a null GearboxType equals only another null.
    /// </summary>
    private bool BlockGearBoxEquals(DimSpecsInformation toCompare)
    {
        if (!EqualityComparer<SingleSelectDimSpec<GearLubricant>>.Default.Equals(GearLubricantDimSpec, toCompare.GearLubricantDimSpec)) return false;
        if (!EqualityComparer<Desktop.Common.UI.Backend.DimensionSpecification.SingleSelectWithPersistenceDimSpec<GearBoxRating>>.Default.Equals(GearBoxRatingDimSpec, toCompare.GearBoxRatingDimSpec)) return false;
        if (GearboxType != toCompare.GearboxType) return false;
        if (RequiredMountingPosition != toCompare.RequiredMountingPosition) return false;
        if (RequiredOutputSide != toCompare.RequiredOutputSide) return false;

        return true;
    }

    /// <summary>
    /// Uses lifted comparison on the nullable flags: null against null is equal, but null against
    /// false is not. Example: IsBrakeRequired null on one side and false on the other makes this
    /// return false.
    /// </summary>
    private bool BlockBrakeEquals(DimSpecsInformation toCompare)
    {
        if (IsBrakeRequired != toCompare.IsBrakeRequired) return false;
        if (IsBrakeEnabled != toCompare.IsBrakeEnabled) return false;
        if (DynamicBrakeCheckSelected != toCompare.DynamicBrakeCheckSelected) return false;

        return true;
    }

    /// <summary>
    /// Adds the same twenty-one values that Equals compares, so equal instances give equal hashes,
    /// as long as each spec's GetHashCode agrees with its Equals. HashCode mixes the values in this
    /// order, so reordering the Add calls changes the number but not its agreement with Equals. The
    /// hash stays valid over time because every property is get-only.
    /// </summary>
    public override int GetHashCode()
    {
        var hashCode = new HashCode();
        hashCode.Add(PoleSpeedFrequencyDimSpec);
        hashCode.Add(VoltageConnectionDimSpec);
        hashCode.Add(InertiaClassDimSpec);
        hashCode.Add(RatedSpeedDimSpec);
        hashCode.Add(EfficiencyClassDimSpec);
        hashCode.Add(CoolingMethodDimSpec);
        hashCode.Add(OptimizedForDimSpec);
        hashCode.Add(ControlModeDimSpec);
        hashCode.Add(TemperatureClassDimSpec);
        hashCode.Add(SpeedRangeDimSpec);
        hashCode.Add(InverterMountingDimSpec);
        hashCode.Add(DaisyChainDimSpec);
        hashCode.Add(PulseFrequencyDimSpec);
        hashCode.Add(GearLubricantDimSpec);
        hashCode.Add(GearBoxRatingDimSpec);
        hashCode.Add(IsBrakeRequired);
        hashCode.Add(IsBrakeEnabled);
        hashCode.Add(DynamicBrakeCheckSelected);
        hashCode.Add(GearboxType);
        hashCode.Add(RequiredMountingPosition);
        hashCode.Add(RequiredOutputSide);

        return hashCode.ToHashCode();
    }
}
