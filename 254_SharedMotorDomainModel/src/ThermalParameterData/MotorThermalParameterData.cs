using System;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Motor.DomainModel.Enums;
using Double = Siemens.Sizer.Significance.Compare.Double;
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainModel.ThermalParameterData;

/// <summary>
/// Motor data used to determine the thermal behavior 
/// </summary>
public class MotorThermalParameterData : EqualityComparerBase<MotorThermalParameterData>
{

    /// <summary>
    /// Maximum winding temperature curve for MaxWindingTemperature, in reference to the actual load
    /// </summary>
    public CurveData2D MaxWindingTemperatureCurve { get; }

    /// <summary>
    /// Coil Inductance at IMax (K5)
    /// </summary>
    public SZDouble InductanceAtIMax { get; }
    /// <summary>
    /// Coil Inductance 
    /// </summary>
    public SZDouble Inductance { get; }
    /// <summary>
    /// Coil Inductance at Ik
    /// </summary>
    public SZDouble InductanceAtIk { get; }
    /// <summary>
    /// Ratio of longitudinal and cross inductance (K7)
    /// </summary>
    public SZDouble RatioLdLq { get; }

    /// <summary>
    /// Constant value of the power losses equation (K1)
    /// </summary>
    public SZDouble PowerLossOffsetConstant { get; }

    /// <summary>
    /// Coefficient of the linear part of the speed part of the power losses equation (K2)
    /// </summary>
    public SZDouble PowerLossCoefficientSpeedLinear { get; }

    /// <summary>
    /// Coefficient of the square part of the speed part of the power losses equation (K3)
    /// </summary>
    public SZDouble PowerLossCoefficientSpeedQuadratic { get; }

    /// <summary>
    /// Coefficient of the linear part of the load part of the power losses equation (K4)
    /// </summary>
    public SZDouble PowerLossCoefficientLoadLinear { get; }

    /// <summary>
    /// Coefficient of the square part of the load part of the power losses equation (K5)
    /// </summary>
    public SZDouble PowerLossCoefficientLoadQuadratic { get; }

    /// <summary>
    /// Heat Capacity of the stator, induction of the stator windings (value for three windings)
    /// </summary>
    public SZDouble HeatCapacityStator { get; }

    /// <summary>
    /// Heat capacity of the copper 
    /// </summary>
    public SZDouble HeatCapacityCopper { get; }

    /// <summary>
    /// Heat Capacity of the rotor, copper of the rotor windings
    /// </summary>
    public SZDouble HeatCapacityRotor { get; }

    /// <summary>
    ///  Heat conductivity 
    /// </summary>
    public SZDouble ThermalConductanceFe0 { get; }

    /// <summary>
    /// Heat conductivity 
    /// </summary>
    public SZDouble ThermalConductanceCuFe { get; }

    /// <summary>
    /// Heat conductivity 
    /// </summary>
    public SZDouble ThermalConductanceRFe { get; }

    /// <summary>
    /// Parameter for temperature dependent thermal conductivity at speed (linear component)
    /// </summary>
    public SZDouble ThermalConductanceCoefficientSpeedLinear { get; }

    /// <summary>
    /// Parameter for temperature dependent thermal conductivity at speed (quadratic component)
    /// </summary>
    public SZDouble ThermalConductanceCoefficientSpeedQuadratic { get; }

    /// <summary>
    /// .Heat conductance between shaft height and motor flange
    /// </summary>
    public SZDouble ThermalConductanceHousingFlange { get; }

    /// <summary>
    /// Heat conductance between flange and adjacent construction parts
    /// </summary>
    public SZDouble ThermalConductanceFlangeGegeAngle { get; }

    /// <summary>
    /// Motor surface
    /// </summary>
    public SZDouble Surface { get; }

    /// <summary>
    /// Emission coefficient
    /// </summary>
    public SZDouble EmissionCoefficient { get; }

    /// <summary>
    /// Boundary condition for cold/warm rotor temperatures when calculating target temperatures
    /// </summary>
    public MotorTemperatureColdWarm RotorTemperatureColdWarm { get; }

    /// <summary>
    ///  Boundary condition for cold/warm winding temperatures when calculating target temperatures
    /// </summary>
    public MotorTemperatureColdWarm WindingTemperatureColdWarm { get; }

    /// <summary>
    /// Correction factor for the coefficient of thermal expansion of the winding material
    /// </summary>
    public SZDouble CorrectionAlphaK { get; }

    /// <summary>
    /// Initialize the data required for ThermalDataHelper
    /// </summary>
    /// <param name="maxWindingTemperatureCurve">Maximum winding temperature curve for MaxWindingTemperature</param>
    /// <param name="inductanceAtIMax">Inductance at IMax</param>
    /// <param name="inductance">Inductance</param>
    /// <param name="inductanceAtIk">Inductance at Ik</param>
    /// <param name="powerLossOffsetConstant">Power Loss coefficient 1</param>
    /// <param name="powerLossCoefficientSpeedLinear">Power Loss coefficient 2</param>
    /// <param name="powerLossCoefficientSpeedQuadratic">Power Loss coefficient 3</param>
    /// <param name="powerLossCoefficientLoadLinear">> Power Loss coefficient 4</param>
    /// <param name="powerLossCoefficientLoadQuadratic">Power Loss coefficient 5</param>
    /// <param name="heatCapacityStator">Heat Capacity of the stator</param>
    /// <param name="heatCapacityCopper">Heat Capacity of the copper</param>
    /// <param name="heatCapacityRotor">Heat Capacity of the rotor </param>
    /// <param name="thermalConductanceFe0">Heat conductivity 0 </param>
    /// <param name="thermalConductanceCuFe">Heat conductivity CuFe</param>
    /// <param name="thermalConductanceRFe">Heat conductivity RFe</param>
    /// <param name="thermalConductanceCoefficientSpeedLinear">Parameter for temperature dependent thermal conductivity at speed, linear component</param>
    /// <param name="thermalConductanceCoefficientSpeedQuadratic">Parameter for temperature dependent thermal conductivity at speed, quadratic component</param>
    /// <param name="thermalConductanceHousingFlange">Heat conductance between shaft height and motor flange</param>
    /// <param name="thermalConductanceFlangeGegeAngle">Heat conductance between flange and adjacent construction parts</param>
    /// <param name="surface">Motor surface</param>
    /// <param name="emissionCoefficient">Emission coefficient</param>
    /// <param name="rotorTemperatureColdWarm">Boundary condition for cold/warm rotor temperatures when calculating target temperatures</param>
    /// <param name="windingTemperatureColdWarm">Boundary condition for cold/warm winding temperatures when calculating target temperatures</param>
    /// <param name="correctionAlphaK">Correction factor for the coefficient of thermal expansion of the winding material</param>
    public MotorThermalParameterData(CurveData2D maxWindingTemperatureCurve, SZDouble inductanceAtIMax, 
        SZDouble inductance, SZDouble inductanceAtIk, SZDouble powerLossOffsetConstant, SZDouble powerLossCoefficientSpeedLinear, SZDouble powerLossCoefficientSpeedQuadratic, SZDouble powerLossCoefficientLoadLinear,
        SZDouble powerLossCoefficientLoadQuadratic, SZDouble heatCapacityStator, SZDouble heatCapacityCopper, SZDouble heatCapacityRotor, 
        SZDouble thermalConductanceFe0, SZDouble thermalConductanceCuFe, SZDouble thermalConductanceRFe,
        SZDouble thermalConductanceCoefficientSpeedLinear, SZDouble thermalConductanceCoefficientSpeedQuadratic, SZDouble thermalConductanceHousingFlange,
        SZDouble thermalConductanceFlangeGegeAngle, SZDouble surface, SZDouble emissionCoefficient,
       MotorTemperatureColdWarm rotorTemperatureColdWarm, MotorTemperatureColdWarm windingTemperatureColdWarm, SZDouble correctionAlphaK)
    {
        // The assignments are not in parameter order; Inductance and InductanceAtIk are set near
        // the end. When adding a parameter, check that it is assigned, because nothing else here
        // detects a missing assignment.
        MaxWindingTemperatureCurve = maxWindingTemperatureCurve;
        InductanceAtIMax = inductanceAtIMax;
        PowerLossOffsetConstant = powerLossOffsetConstant;
        PowerLossCoefficientSpeedLinear = powerLossCoefficientSpeedLinear;
        PowerLossCoefficientSpeedQuadratic = powerLossCoefficientSpeedQuadratic;
        PowerLossCoefficientLoadLinear = powerLossCoefficientLoadLinear;
        PowerLossCoefficientLoadQuadratic = powerLossCoefficientLoadQuadratic;
        HeatCapacityStator = heatCapacityStator;
        HeatCapacityCopper = heatCapacityCopper;
        HeatCapacityRotor = heatCapacityRotor;
        ThermalConductanceFe0 = thermalConductanceFe0;
        ThermalConductanceCuFe = thermalConductanceCuFe;
        ThermalConductanceRFe = thermalConductanceRFe;
        ThermalConductanceCoefficientSpeedLinear = thermalConductanceCoefficientSpeedLinear;
        ThermalConductanceCoefficientSpeedQuadratic = thermalConductanceCoefficientSpeedQuadratic;
        ThermalConductanceHousingFlange = thermalConductanceHousingFlange;
        ThermalConductanceFlangeGegeAngle = thermalConductanceFlangeGegeAngle;
        Surface = surface ;
        EmissionCoefficient = emissionCoefficient ;
        Inductance = inductance;
        InductanceAtIk = inductanceAtIk;
        RotorTemperatureColdWarm = rotorTemperatureColdWarm;
        WindingTemperatureColdWarm = windingTemperatureColdWarm;
        CorrectionAlphaK = correctionAlphaK;

    }

    /// <inheritdoc />
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not MotorThermalParameterData other)
        {
            return false;
        }

        // The curve is compared with the default comparer of its CurveData base type, and every
        // double goes through Double.IsEqual. The two enum values must match exactly.
        return EqualityComparer<CurveData<CurvePoint2D, CurveData2D>>.Default.Equals(MaxWindingTemperatureCurve, other.MaxWindingTemperatureCurve) &&
            Double.IsEqual(InductanceAtIMax, other.InductanceAtIMax) &&
            Double.IsEqual(Inductance, other.Inductance) &&
            Double.IsEqual(InductanceAtIk, other.InductanceAtIk) &&
            Double.IsEqual(PowerLossOffsetConstant, other.PowerLossOffsetConstant) &&
            Double.IsEqual(PowerLossCoefficientSpeedLinear, other.PowerLossCoefficientSpeedLinear) &&
            Double.IsEqual(PowerLossCoefficientSpeedQuadratic, other.PowerLossCoefficientSpeedQuadratic) &&
            Double.IsEqual(PowerLossCoefficientLoadLinear, other.PowerLossCoefficientLoadLinear) &&
            Double.IsEqual(PowerLossCoefficientLoadQuadratic, other.PowerLossCoefficientLoadQuadratic) &&
            Double.IsEqual(HeatCapacityStator, other.HeatCapacityStator) &&
            Double.IsEqual(HeatCapacityCopper, other.HeatCapacityCopper) &&
            Double.IsEqual(HeatCapacityRotor, other.HeatCapacityRotor) &&
            Double.IsEqual(ThermalConductanceFe0, other.ThermalConductanceFe0) &&
            Double.IsEqual(ThermalConductanceCuFe, other.ThermalConductanceCuFe) &&
            Double.IsEqual(ThermalConductanceRFe, other.ThermalConductanceRFe) &&
            Double.IsEqual(ThermalConductanceCoefficientSpeedLinear, other.ThermalConductanceCoefficientSpeedLinear) &&
            Double.IsEqual(ThermalConductanceCoefficientSpeedQuadratic, other.ThermalConductanceCoefficientSpeedQuadratic) &&
            Double.IsEqual(ThermalConductanceHousingFlange, other.ThermalConductanceHousingFlange) &&
            Double.IsEqual(ThermalConductanceFlangeGegeAngle, other.ThermalConductanceFlangeGegeAngle) &&
            Double.IsEqual(Surface, other.Surface) &&
            Double.IsEqual(EmissionCoefficient, other.EmissionCoefficient) &&
            RotorTemperatureColdWarm == other.RotorTemperatureColdWarm &&
            WindingTemperatureColdWarm == other.WindingTemperatureColdWarm &&
            Double.IsEqual(CorrectionAlphaK, other.CorrectionAlphaK);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // The 397 multiply-and-xor chain relies on unchecked overflow: the products wrap around
        // instead of throwing.
        unchecked
        {
            // Here the curve's comparer is for CurveData2D, while Equals uses the CurveData base
            // type. The two must agree on equal curves, or equal instances get different hashes.
            var hashCode = EqualityComparer<CurveData2D>.Default.GetHashCode(MaxWindingTemperatureCurve);
            hashCode = (hashCode * 397) ^ InductanceAtIMax.GetHashCode();
            hashCode = (hashCode * 397) ^ Inductance.GetHashCode();
            hashCode = (hashCode * 397) ^ InductanceAtIk.GetHashCode();
            hashCode = (hashCode * 397) ^ PowerLossOffsetConstant.GetHashCode();
            hashCode = (hashCode * 397) ^ PowerLossCoefficientSpeedLinear.GetHashCode();
            hashCode = (hashCode * 397) ^ PowerLossCoefficientSpeedQuadratic.GetHashCode();
            hashCode = (hashCode * 397) ^ PowerLossCoefficientLoadLinear.GetHashCode();
            hashCode = (hashCode * 397) ^ PowerLossCoefficientLoadQuadratic.GetHashCode();
            hashCode = (hashCode * 397) ^ HeatCapacityStator.GetHashCode();
            hashCode = (hashCode * 397) ^ HeatCapacityCopper.GetHashCode();
            hashCode = (hashCode * 397) ^ HeatCapacityRotor.GetHashCode();
            hashCode = (hashCode * 397) ^ ThermalConductanceFe0.GetHashCode();
            hashCode = (hashCode * 397) ^ ThermalConductanceCuFe.GetHashCode();
            hashCode = (hashCode * 397) ^ ThermalConductanceRFe.GetHashCode();
            hashCode = (hashCode * 397) ^ ThermalConductanceCoefficientSpeedLinear.GetHashCode();
            hashCode = (hashCode * 397) ^ ThermalConductanceCoefficientSpeedQuadratic.GetHashCode();
            hashCode = (hashCode * 397) ^ ThermalConductanceHousingFlange.GetHashCode();
            hashCode = (hashCode * 397) ^ ThermalConductanceFlangeGegeAngle.GetHashCode();
            hashCode = (hashCode * 397) ^ Surface.GetHashCode();
            hashCode = (hashCode * 397) ^ EmissionCoefficient.GetHashCode();
            // The enums are folded in as their integer values, which matches the == comparison in
            // Equals.
            hashCode = (hashCode * 397) ^ (int)RotorTemperatureColdWarm;
            hashCode = (hashCode * 397) ^ (int)WindingTemperatureColdWarm;
            hashCode = (hashCode * 397) ^ CorrectionAlphaK.GetHashCode();
            return hashCode;
        }
    }
}
