/*
 * Holds one gearbox configuration: type, stage, size, the ratio as a numerator and denominator
 * pair, adapter and bearing options, ventilation, mounting, oil, output shaft details, output
 * side, rated power and shaft height. All twenty-one properties are get-only and are set once in
 * the constructor. Equals compares every one of those properties, using IsEqual for the SZDouble
 * values and plain equality for the rest. GetHashCode folds the same twenty-one properties into
 * one int. Instances can therefore be compared element by element, as in the gear box list held by
 * HydraInput4LoadCharacteristics.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;

// ReSharper disable once CheckNamespace
namespace Shared.Motor.DomainModel.GearedMotor.Hydra;

public class HydraGearBoxData : EqualityComparerBase<HydraGearBoxData>
{
    public GearboxType GearboxType { get; }
    public int GearboxStage { get; }
    public int GearboxSize { get; }
    public string GearboxAdapterType { get; }
    public int? GearboxReinforcedBearing { get; }
    public bool AdapterReinforcedBearing { get; }
    public MotorSolution MotorSolution { get; }
    /// <summary>
    /// The ratio is kept as two separate numbers and is never reduced here, so a 30 over 2 pair and
    /// a 15 over 1 pair compare unequal in Equals even though their quotients match.
    /// </summary>
    public SZDouble RatioNumerator { get; }
    public SZDouble RatioDenominator { get; }
    public HydraMotorVentilation MotorVentilation { get; }
    public MountingPositions MountingPosition { get; }
    public int? GearboxOil { get; }
    public string GearboxId { get; }
    public SZDouble? GearboxOutputShaftDiameter { get; }
    public SZDouble? GearboxOutputShaftLength { get; }
    public int? GearboxOutputShaftSealing { get; }
    public string GearboxOutputShaftType { get; }
    public string MountingType { get; }
    public OutputSide GearboxOutputSide { get; }
    public SZDouble? RatedPower { get; }
    public SZDouble? ShaftHeight { get; }


    /// <summary>
    /// Parameters come in a different order from the property declarations: ratio and ventilation
    /// come before oil and adapter, and outputSides lands in GearboxOutputSide. Callers passing
    /// positional arguments must follow this signature. Nothing is validated or null-checked, so
    /// strings and nullable values are stored exactly as given.
    /// </summary>
    public HydraGearBoxData(GearboxType gearboxType, int gearboxStage, int gearboxSize,
        SZDouble ratioNumerator, SZDouble ratioDenominator, HydraMotorVentilation motorVentilation, MountingPositions mountingPosition,
        int? gearboxOil, string gearboxAdapterType, bool adapterReinforcedBearing, int? gearboxReinforcedBearing,
        MotorSolution motorSolution, string gearboxId, SZDouble? gearboxOutputShaftDiameter,
        SZDouble? gearboxOutputShaftLength, int? gearboxOutputShaftSealing, string gearboxOutputShaftType,
        string mountingType, OutputSide outputSides, SZDouble? ratedPower, SZDouble? shaftHeight)
    {
        GearboxType = gearboxType;
        GearboxStage = gearboxStage;
        GearboxSize = gearboxSize;
        RatioNumerator = ratioNumerator;
        RatioDenominator = ratioDenominator;
        MotorVentilation = motorVentilation;
        MountingPosition = mountingPosition;
        GearboxOil = gearboxOil;
        GearboxAdapterType = gearboxAdapterType;
        GearboxId = gearboxId;
        GearboxOutputShaftDiameter = gearboxOutputShaftDiameter;
        GearboxOutputShaftLength = gearboxOutputShaftLength;
        GearboxOutputShaftType = gearboxOutputShaftType;
        GearboxOutputSide = outputSides;
        GearboxReinforcedBearing = gearboxReinforcedBearing;
        AdapterReinforcedBearing = adapterReinforcedBearing;
        MotorSolution = motorSolution;
        MountingType = mountingType;
        GearboxOutputShaftSealing = gearboxOutputShaftSealing;
        RatedPower = ratedPower;
        ShaftHeight = shaftHeight;
    }


    /// <summary>
    /// Returns true for the same reference and false for null or any other type. Otherwise it
    /// returns true only when all twenty-one properties match, and the &amp;&amp; chain stops at
    /// the first difference, starting with GearboxId.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not HydraGearBoxData other)
        {
            return false;
        }

        // SZDouble values, including the nullable ones, go through the imported IsEqual rather
        // than ==. Ints, nullable ints, enums, bools and strings use ordinary value equality, so
        // two null strings or two null nullable ints count as equal.
        return GearboxId == other.GearboxId
               && GearboxType == other.GearboxType
               && GearboxStage == other.GearboxStage
               && GearboxSize == other.GearboxSize
               && GearboxReinforcedBearing == other.GearboxReinforcedBearing
               && MotorSolution == other.MotorSolution
               && RatioNumerator.IsEqual(other.RatioNumerator)
               && RatioDenominator.IsEqual(other.RatioDenominator)
               && MotorVentilation == other.MotorVentilation
               && MountingPosition == other.MountingPosition
               && GearboxOil == other.GearboxOil
               && string.Equals(GearboxAdapterType, other.GearboxAdapterType)
               && AdapterReinforcedBearing == other.AdapterReinforcedBearing
               && GearboxOutputShaftDiameter.IsEqual(other.GearboxOutputShaftDiameter)
               && GearboxOutputShaftLength.IsEqual(other.GearboxOutputShaftLength)
               && (GearboxOutputShaftType == other.GearboxOutputShaftType)
               && (MountingType == other.MountingType)
               && GearboxOutputSide.Equals(other.GearboxOutputSide)
               && GearboxOutputShaftSealing.Equals(other.GearboxOutputShaftSealing)
               && RatedPower.IsEqual(other.RatedPower)
               && ShaftHeight.IsEqual(other.ShaftHeight);
    }

    /// <summary>
    /// Folds the same twenty-one properties that Equals compares into one int, using a fixed seed
    /// and a fixed multiplier. The order here differs slightly from Equals, but only the set of
    /// properties must match Equals.
    /// </summary>
    public override int GetHashCode()
    {
        var hashCode = -208227686;

        // Each step multiplies the running value by the constant and then adds the next property's
        // hash. Reordering lines therefore changes the resulting value for most inputs, while
        // equal objects still hash alike.
        hashCode = hashCode * -1521134295 + GearboxType.GetHashCode();
        hashCode = hashCode * -1521134295 + GearboxStage.GetHashCode();
        hashCode = hashCode * -1521134295 + GearboxSize.GetHashCode();
        // GetHashCode on an int? with no value returns 0 rather than throwing, so a missing
        // reinforced bearing still contributes a defined value.
        hashCode = hashCode * -1521134295 + GearboxReinforcedBearing.GetHashCode();
        hashCode = hashCode * -1521134295 + MotorSolution.GetHashCode();
        hashCode = hashCode * -1521134295 + RatioNumerator.GetHashCode();
        hashCode = hashCode * -1521134295 + RatioDenominator.GetHashCode();
        hashCode = hashCode * -1521134295 + MotorVentilation.GetHashCode();
        hashCode = hashCode * -1521134295 + MountingPosition.GetHashCode();
        hashCode = hashCode * -1521134295 + GearboxOil.GetHashCode();
        // EqualityComparer<string>.Default returns 0 for a null string, where calling GetHashCode
        // directly on a null string would throw.
        hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(GearboxAdapterType);
        hashCode = hashCode * -1521134295 + AdapterReinforcedBearing.GetHashCode();
        hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(GearboxId);
        hashCode = hashCode * -1521134295 + GearboxOutputShaftDiameter.GetHashCode();
        hashCode = hashCode * -1521134295 + GearboxOutputShaftLength.GetHashCode();
        hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(GearboxOutputShaftType);
        hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(MountingType);
        hashCode = hashCode * -1521134295 + GearboxOutputSide.GetHashCode();
        hashCode = hashCode * -1521134295 + GearboxOutputShaftSealing.GetHashCode();
        hashCode = hashCode * -1521134295 + ShaftHeight.GetHashCode();
        hashCode = hashCode * -1521134295 + RatedPower.GetHashCode();

        return hashCode;
    }
}
