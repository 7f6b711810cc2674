using System;
using Shared.Common.DomainModel.Commons;
using Double = Siemens.Sizer.Significance.Compare.Double;
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainModel.ThermalParameterData;

/// <summary>
/// Gear data used to determine the thermal behavior 
/// </summary>
public class GearboxThermalParameterData : EqualityComparerBase<GearboxThermalParameterData>
{
    /// <summary>
    /// Maximum temperature that can occur at the gear defined by the Gear
    /// </summary>
    public SZDouble MaxGearTemperature { get; }

    /// <summary>
    /// Maximum speed that can be reached in the region of the gear seal
    /// </summary>
    public SZDouble? MaxSealSpeed { get; }

    /// <summary>
    /// Coefficient A of the power loss of the gear equation (K21)
    /// </summary>
    public SZDouble LossCoefficientA { get; }

    /// <summary>
    /// Coefficient B of the power loss of the gear equation (K22)
    /// </summary>
    public SZDouble LossCoefficientB { get; }

    /// <summary>
    /// Coefficient C of the power loss of the gear equation (K23)
    /// </summary>
    public SZDouble LossCoefficientC { get; }

    /// <summary>
    /// Coefficient D of the power loss of the gear equation (K51)
    /// </summary>
    public SZDouble LossCoefficientD { get; }

    /// <summary>
    /// Coefficient F of the power loss of the gear equation (K24)
    /// </summary>
    public SZDouble? LossCoefficientF { get; }

    /// <summary>
    /// Coefficient G of the power loss of the gear equation (K25)
    /// </summary>
    public SZDouble? LossCoefficientG { get; }

    /// <summary>
    /// Heat capacity of the gear
    /// </summary>
    public SZDouble HeatCapacity { get; }

    /// <summary>
    /// Thermal conductance from gear to flange at the driven side (K71)
    /// </summary>
    public SZDouble ThermalConductanceToothingOutputFlange { get; }
 
    /// <summary>
    /// Thermal conductance from gear to flange at the motor side (K72)
    /// </summary>
    public SZDouble ThermalConductanceToothingInputFlange { get; }
  
    /// <summary>
    /// Thermal conductance from flanges to environment (defined for both flanges) (K81)
    /// </summary>
    public SZDouble ThermalConductanceOutputFlange { get; }

    /// <summary>
    /// The gearbox surface
    /// </summary>
    /// <remarks>
    /// This value gets spread over the motor flanges and the gearbox, where the spread depends on the clamping situation of the drive.
    /// The value can be directly taken from the CDS.
    /// </remarks>
    public SZDouble Surface { get; }

    /// <summary>
    /// Emission coefficient (degree of blackness) of the surface of the gear
    /// </summary>
    public SZDouble EmissionCoefficient { get; }
    /// <summary>
    /// Initialize the data required for ThermalDataHelper
    /// </summary>
    /// <param name="maxGearTemperature"></param>
    /// <param name="maxSealSpeed"></param>
    /// <param name="lossCoefficientA"></param>
    /// <param name="lossCoefficientB"></param>
    /// <param name="lossCoefficientC"></param>
    /// <param name="lossCoefficientD"></param>
    /// <param name="lossCoefficientF"></param>
    /// <param name="lossCoefficientG"></param>
    /// <param name="heatCapacity"></param>
    /// <param name="thermalConductanceToothingOutputFlange"></param>
    /// <param name="thermalConductanceToothingInputFlange"></param>
    /// <param name="thermalConductanceOutputFlange"></param>
    /// <param name="surface"></param>
    /// <param name="emissionCoefficient"></param>
    public GearboxThermalParameterData(SZDouble maxGearTemperature, SZDouble? maxSealSpeed, SZDouble lossCoefficientA, SZDouble lossCoefficientB, SZDouble lossCoefficientC,
        SZDouble lossCoefficientD,SZDouble? lossCoefficientF, SZDouble? lossCoefficientG, SZDouble heatCapacity,
            SZDouble thermalConductanceToothingOutputFlange, SZDouble thermalConductanceToothingInputFlange, SZDouble thermalConductanceOutputFlange, 
            SZDouble surface, SZDouble emissionCoefficient)
    {
        // Values are stored as given. MaxSealSpeed, LossCoefficientF and LossCoefficientG may be
        // null; the other parameters are not nullable.
        MaxGearTemperature = maxGearTemperature;
        MaxSealSpeed = maxSealSpeed;
        LossCoefficientA = lossCoefficientA;
        LossCoefficientB = lossCoefficientB;
        LossCoefficientC = lossCoefficientC;
        LossCoefficientD = lossCoefficientD;
        LossCoefficientF = lossCoefficientF;
        LossCoefficientG = lossCoefficientG;
        HeatCapacity = heatCapacity;
        ThermalConductanceToothingOutputFlange = thermalConductanceToothingOutputFlange;
        ThermalConductanceToothingInputFlange = thermalConductanceToothingInputFlange;
        ThermalConductanceOutputFlange = thermalConductanceOutputFlange;
        Surface = surface;
        EmissionCoefficient = emissionCoefficient;
    }

    /// <inheritdoc />
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not GearboxThermalParameterData other)
        {
            return false;
        }

        // Each value is compared with Double.IsEqual from the significance library rather than
        // with ==, so two sets of values can count as equal without being bit-identical. The
        // nullable values go through the same call.
        return Double.IsEqual(MaxGearTemperature, other.MaxGearTemperature) &&
            Double.IsEqual(MaxSealSpeed, other.MaxSealSpeed) &&
            Double.IsEqual(LossCoefficientA, other.LossCoefficientA) &&
            Double.IsEqual(LossCoefficientB, other.LossCoefficientB) &&
            Double.IsEqual(LossCoefficientC, other.LossCoefficientC) &&
            Double.IsEqual(LossCoefficientD, other.LossCoefficientD) &&
            Double.IsEqual(LossCoefficientF, other.LossCoefficientF) &&
            Double.IsEqual(LossCoefficientG, other.LossCoefficientG) &&
            Double.IsEqual(HeatCapacity, other.HeatCapacity) &&
            Double.IsEqual(ThermalConductanceToothingOutputFlange, other.ThermalConductanceToothingOutputFlange) &&
            Double.IsEqual(ThermalConductanceToothingInputFlange, other.ThermalConductanceToothingInputFlange) &&
            Double.IsEqual(ThermalConductanceOutputFlange, other.ThermalConductanceOutputFlange) &&
            Double.IsEqual(Surface, other.Surface) &&
            Double.IsEqual(EmissionCoefficient, other.EmissionCoefficient);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // The hash includes every compared value in the same order. It is built from the raw
        // values, while Equals uses Double.IsEqual, so the two must stay consistent for hashed
        // collections to work; a value added to one must be added to the other.
        var hashCode = new HashCode();
        hashCode.Add(MaxGearTemperature);
        hashCode.Add(MaxSealSpeed);
        hashCode.Add(LossCoefficientA);
        hashCode.Add(LossCoefficientB);
        hashCode.Add(LossCoefficientC);
        hashCode.Add(LossCoefficientD);
        hashCode.Add(LossCoefficientF);
        hashCode.Add(LossCoefficientG);
        hashCode.Add(HeatCapacity);
        hashCode.Add(ThermalConductanceToothingOutputFlange);
        hashCode.Add(ThermalConductanceToothingInputFlange);
        hashCode.Add(ThermalConductanceOutputFlange);
        hashCode.Add(Surface);
        hashCode.Add(EmissionCoefficient);
        return hashCode.ToHashCode();
    }
}
