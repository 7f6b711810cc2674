/*
 * Converts database entity rows into the domain objects used by the sizing code. It covers
 * planetary gearboxes and their stages, worm gear efficiency factors, gearbox adapter general and
 * mechanical data, and motor thermal parameters. Each conversion is an extension method that
 * returns null when its source entity is null. The planetary conversion builds its three stage
 * objects through ExtractStage1, ExtractStage2 and ExtractStage3, and delegates nested entities to
 * other ToSizerObject, ToSizerCurve and ToSizerEnum extensions. Optional database numbers are
 * carried over as nullable SZDouble, so a missing column stays null instead of becoming zero.
 */
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Entities.Motor;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.ThermalParameterData;
using Siemens.Sizer.Significance;

namespace Shared.Database.Infrastructure.Adapters.Common;

public static partial class ConverterExtensionMethods
{
    /// <summary>
    /// Builds the planetary catalog values from one gearbox row. Optional numeric columns stay null
    /// when empty. The two Allows flags fall back to false, and Stages4Check falls back to 1. All
    /// three stage arguments are non-null objects, because each ExtractStage method is called here
    /// with a non-null row, even when every column for that stage is empty.
    /// </summary>
    public static PlanetaryGearboxCatalogValues ToSizerObject(this GearboxPlanetaryDb planetaryDb)
    {
        // The method is an extension, so it can be invoked on a null reference; this check turns
        // that case into a null result instead of a NullReferenceException.
        if (planetaryDb != null)
        {
            // Each local starts as null, so a column with no value is handed to the constructor as
            // null rather than a default number.
            SZDouble? standardBacklash = null;
            SZDouble? reducedBacklash = null;
            SZDouble? tiltingTorque = null;
            SZDouble? torsionalStiffness = null;
            SZDouble? maxBendingMoment = null;
            SZDouble? servicelifeGearbox = null;
            SZDouble? servicelifeOutputbearing = null;
            SZDouble? bearingCoefficientP = null;
            SZDouble? innerShaftLength = null;
            SZDouble? tiltingCoefficientK1 = null;
            SZDouble? maxRadialForce = null;
            SZDouble? outputBearingsDistance = null;
            // Each column is cast to SZDouble only after its null check, so the cast is only ever
            // applied to a present value. For example, an empty StandardBacklash leaves
            // standardBacklash null.
            if (planetaryDb.StandardBacklash != null)
                standardBacklash = (SZDouble?)planetaryDb.StandardBacklash.Value;
            if (planetaryDb.ReducedBacklash != null)
                reducedBacklash = (SZDouble?)planetaryDb.ReducedBacklash.Value;
            if (planetaryDb.TiltingTorque != null)
                tiltingTorque = (SZDouble?)planetaryDb.TiltingTorque.Value;
            if (planetaryDb.TorsionalStiffness != null)
                torsionalStiffness = (SZDouble?)planetaryDb.TorsionalStiffness.Value;
            if (planetaryDb.MaxBendingMoment != null)
                maxBendingMoment = (SZDouble?)planetaryDb.MaxBendingMoment.Value;
            if (planetaryDb.ServiceLifeGearbox != null)
                servicelifeGearbox = (SZDouble?)planetaryDb.ServiceLifeGearbox.Value;
            if (planetaryDb.ServiceLifeOutputBearing != null)
                servicelifeOutputbearing = (SZDouble?)planetaryDb.ServiceLifeOutputBearing.Value;
            if (planetaryDb.BearingCoefficientP != null)
                bearingCoefficientP = (SZDouble?)planetaryDb.BearingCoefficientP.Value;
            if (planetaryDb.InnerShaftLength != null)
                innerShaftLength = (SZDouble?)planetaryDb.InnerShaftLength.Value;
            if (planetaryDb.TiltingCoefficientK1 != null)
                tiltingCoefficientK1 = (SZDouble?)planetaryDb.TiltingCoefficientK1.Value;
            if (planetaryDb.MaxRadialForce != null)
                maxRadialForce = (SZDouble?)planetaryDb.MaxRadialForce.Value;
            if (planetaryDb.OutputBearingsDistance != null)
                outputBearingsDistance = (SZDouble?)planetaryDb.OutputBearingsDistance.Value;

            // Arguments are positional and must match the constructor's parameter order exactly.
            // Swapping two SZDouble values of the same type would still compile but would silently
            // mix up catalog values. The second output bearing type and force curve use
            // null-conditional calls, so a missing entity yields a null argument.
            return new PlanetaryGearboxCatalogValues(
                standardBacklash,
                reducedBacklash,
                tiltingTorque,
                torsionalStiffness,
                maxBendingMoment,
                servicelifeGearbox,
                servicelifeOutputbearing,
                bearingCoefficientP,
                innerShaftLength,
                tiltingCoefficientK1,
                maxRadialForce,
                planetaryDb.SecondOutputBearingType?.ToSizerObject(),
                planetaryDb.SecondOutputBearingMaxForce?.ToSizerCurve(),
                outputBearingsDistance,
                planetaryDb.AllowsFatigueStrength ?? false,
                planetaryDb.AllowsOutputBearingLifetime ?? false,
                planetaryDb.Stages4Check ?? 1,
                planetaryDb.ExtractStage1(),
                planetaryDb.ExtractStage2(),
                planetaryDb.ExtractStage3()
            );
        }

        // Reached only when the row itself is null.
        return null;
    }

    /// <summary>
    /// Maps every column suffixed Stage1 into a stage object. The stage type and bearing type are
    /// converted through their own ToSizerObject only when present. The remaining values are passed
    /// on as read, without the null-to-SZDouble handling used for the catalog values.
    /// </summary>
    public static PlanetaryGearboxStage? ExtractStage1(this GearboxPlanetaryDb planetaryDb)
    {
        if (planetaryDb != null)
        {
            return new PlanetaryGearboxStage(
                planetaryDb.TypeStage1?.ToSizerObject(),
                planetaryDb.RatioStage1,
                planetaryDb.EfficiencyStage1,
                planetaryDb.InertiaStage1,
                planetaryDb.WoehlerCoefficientAStage1,
                planetaryDb.WoehlerCoefficientBStage1,
                planetaryDb.ServiceLifeStage1,
                planetaryDb.MaxOutputTorqueStage1,
                planetaryDb.ReferenceOutputSpeedStage1,
                planetaryDb.BearingTypeStage1?.ToSizerObject(),
                planetaryDb.K4FactorStage1
            );
        }

        return null;
    }

    /// <summary>
    /// Same mapping as ExtractStage1, reading the Stage2 columns. The three extractors differ only
    /// in the suffix, so a field added to one needs adding to the other two.
    /// </summary>
    public static PlanetaryGearboxStage? ExtractStage2(this GearboxPlanetaryDb planetaryDb)
    {
        if (planetaryDb != null)
        {
            return new PlanetaryGearboxStage(
                planetaryDb.TypeStage2?.ToSizerObject(),
                planetaryDb.RatioStage2,
                planetaryDb.EfficiencyStage2,
                planetaryDb.InertiaStage2,
                planetaryDb.WoehlerCoefficientAStage2,
                planetaryDb.WoehlerCoefficientBStage2,
                planetaryDb.ServiceLifeStage2,
                planetaryDb.MaxOutputTorqueStage2,
                planetaryDb.ReferenceOutputSpeedStage2,
                planetaryDb.BearingTypeStage2?.ToSizerObject(),
                planetaryDb.K4FactorStage2);
        }

        return null;
    }

    /// <summary>
    /// Same mapping as ExtractStage1, reading the Stage3 columns.
    /// </summary>
    public static PlanetaryGearboxStage? ExtractStage3(this GearboxPlanetaryDb planetaryDb)
    {
        if (planetaryDb != null)
        {
            return new PlanetaryGearboxStage(
                planetaryDb.TypeStage3?.ToSizerObject(),
                planetaryDb.RatioStage3,
                planetaryDb.EfficiencyStage3,
                planetaryDb.InertiaStage3,
                planetaryDb.WoehlerCoefficientAStage3,
                planetaryDb.WoehlerCoefficientBStage3,
                planetaryDb.ServiceLifeStage3,
                planetaryDb.MaxOutputTorqueStage3,
                planetaryDb.ReferenceOutputSpeedStage3,
                planetaryDb.BearingTypeStage3?.ToSizerObject(),
                planetaryDb.K4FactorStage3);
        }

        return null;
    }

    /// <summary>
    /// Builds worm gear efficiency data from a single row holding twenty optional numbers. These
    /// are the factor groups A1–C4, factor D, the ratios and efficiencies, and the torque and power
    /// limits. Each number follows the same null-preserving pattern as the planetary conversion.
    /// </summary>
    public static GearBoxWormEtaData ToSizerObject(this GearboxWormEfficiencyDb wormEtaDb)
    {
        if (wormEtaDb != null)
        {
            SZDouble? factorA1 = null;
            SZDouble? factorB1 = null;
            SZDouble? factorC1 = null;
            SZDouble? factorA2 = null;
            SZDouble? factorB2 = null;
            SZDouble? factorC2 = null;
            SZDouble? factorA3 = null;
            SZDouble? factorB3 = null;
            SZDouble? factorC3 = null;
            SZDouble? factorA4 = null;
            SZDouble? factorB4 = null;
            SZDouble? factorC4 = null;
            SZDouble? factorD = null;
            SZDouble? wormRatio = null;
            SZDouble? helicalEfficiency = null;
            SZDouble? t1LH10 = null;
            SZDouble? t1Stability = null;
            SZDouble? t2MaxA = null;
            SZDouble? pvLD = null;
            SZDouble? pvMax = null;
            // Any empty column leaves its local null; only present values pass through the
            // SZDouble cast.
            if (wormEtaDb.FactorA1 != null)
                factorA1 = (SZDouble?)wormEtaDb.FactorA1.Value;
            if (wormEtaDb.FactorB1 != null)
                factorB1 = (SZDouble?)wormEtaDb.FactorB1.Value;
            if (wormEtaDb.FactorC1 != null)
                factorC1 = (SZDouble?)wormEtaDb.FactorC1.Value;
            if (wormEtaDb.FactorA2 != null)
                factorA2 = (SZDouble?)wormEtaDb.FactorA2.Value;
            if (wormEtaDb.FactorB2 != null)
                factorB2 = (SZDouble?)wormEtaDb.FactorB2.Value;
            if (wormEtaDb.FactorC2 != null)
                factorC2 = (SZDouble?)wormEtaDb.FactorC2.Value;
            if (wormEtaDb.FactorA3 != null)
                factorA3 = (SZDouble?)wormEtaDb.FactorA3.Value;
            if (wormEtaDb.FactorB3 != null)
                factorB3 = (SZDouble?)wormEtaDb.FactorB3.Value;
            if (wormEtaDb.FactorC3 != null)
                factorC3 = (SZDouble?)wormEtaDb.FactorC3.Value;
            if (wormEtaDb.FactorA4 != null)
                factorA4 = (SZDouble?)wormEtaDb.FactorA4.Value;
            if (wormEtaDb.FactorB4 != null)
                factorB4 = (SZDouble?)wormEtaDb.FactorB4.Value;
            if (wormEtaDb.FactorC4 != null)
                factorC4 = (SZDouble?)wormEtaDb.FactorC4.Value;
            if (wormEtaDb.FactorD != null)
                factorD = (SZDouble?)wormEtaDb.FactorD.Value;
            if (wormEtaDb.WormRatio != null)
                wormRatio = (SZDouble?)wormEtaDb.WormRatio.Value;
            if (wormEtaDb.HelicalEfficiency != null)
                helicalEfficiency = (SZDouble?)wormEtaDb.HelicalEfficiency.Value;
            if (wormEtaDb.T1LH10 != null)
                t1LH10 = (SZDouble?)wormEtaDb.T1LH10.Value;
            if (wormEtaDb.T1Stability != null)
                t1Stability = (SZDouble?)wormEtaDb.T1Stability.Value;
            if (wormEtaDb.T2MaxA != null)
                t2MaxA = (SZDouble?)wormEtaDb.T2MaxA.Value;
            if (wormEtaDb.PvLD != null)
                pvLD = (SZDouble?)wormEtaDb.PvLD.Value;
            if (wormEtaDb.Pvmax != null)
                pvMax = (SZDouble?)wormEtaDb.Pvmax.Value;


            // The order here is A1, B1, C1 through A4, B4, C4, then D and the remaining values. It
            // has to follow the constructor's parameter list, because all twenty arguments share
            // one type and a misordering would not be caught at compile time.
            return new GearBoxWormEtaData(
                factorA1,
                factorB1,
                factorC1,
                factorA2,
                factorB2,
                factorC2,
                factorA3,
                factorB3,
                factorC3,
                factorA4,
                factorB4,
                factorC4,
                factorD,
                wormRatio,
                helicalEfficiency,
                t1LH10,
                t1Stability,
                t2MaxA,
                pvLD,
                pvMax);
        }

        return null;
    }

    /// <summary>
    /// Copies the adapter's identifying data. A null ShortOptions is replaced by an empty string,
    /// so the resulting object never carries a null there. The order number, adapter id and type
    /// are passed on unchanged.
    /// </summary>
    public static GearBoxAdapterGeneralData ToSizerObject(this GearboxAdapterGeneralDb generalDataDb)
    {
        if (generalDataDb != null)
        {
            return new GearBoxAdapterGeneralData(
                generalDataDb.OrderNumber,
                generalDataDb.ShortOptions ?? string.Empty,
                generalDataDb.AdapterId,
                generalDataDb.Type
            );
        }

        return null;
    }

    /// <summary>
    /// Converts adapter mechanical data. The torqueM1 value does not come from the row; the caller
    /// supplies it, and it is forwarded unchanged to the constructor.
    /// </summary>
    public static GearBoxAdapterMechanicalData ToSizerObject(this GearboxAdapterMechanicalDb mechanicalDb,
        double? torqueM1)
    {
        if (mechanicalDb != null)
        {
            // Max input speed and max emergency input torque are optional and stay null when their
            // columns are empty.
            SZDouble? maxInputSpeed = null;
            SZDouble? maxEmergencyInputTorque = null;
            if (mechanicalDb.MaxInputSpeed != null)
                maxInputSpeed = (SZDouble?)mechanicalDb.MaxInputSpeed.Value;
            if (mechanicalDb.MaxEmergencyInputTorque != null)
                maxEmergencyInputTorque = (SZDouble?)mechanicalDb.MaxEmergencyInputTorque.Value;

            // Inertia is read with GetValueOrDefault, so a missing inertia becomes 0 rather than
            // null. For example, Inertia null gives SZDouble 0. Efficiency is cast directly, so
            // the result always carries a value for both.
            return new GearBoxAdapterMechanicalData((SZDouble)mechanicalDb.Inertia.GetValueOrDefault(),
                (SZDouble)mechanicalDb.Efficiency,
                maxInputSpeed,
                maxEmergencyInputTorque,
                torqueM1
            );
        }

        // Reached only when the mechanical row is null.
        return null;
    }

    /// <summary>
    /// Builds the motor thermal model data. The maximum winding temperature comes from a curve
    /// converted with ToSizerCurve. The two cold/warm temperature selections are mapped with
    /// ToSizerEnum. Every other value is cast straight to SZDouble, with none of the
    /// null-preserving locals used by the gearbox conversions.
    /// </summary>
    public static MotorThermalParameterData ToSizerObject(this MotorThermalParameterDb motorThermalParameterDb)
    {
        if (motorThermalParameterDb != null)
        {
            // Arguments are positional: the curve comes first, then inductances, power loss
            // coefficients, heat capacities, thermal conductances, surface and emission values.
            // The two enums follow, and CorrectionAlphaK comes last. The order must match the
            // constructor.
            return new MotorThermalParameterData(motorThermalParameterDb.MaxWindingTemperatureCurve.ToSizerCurve(),
                (SZDouble)motorThermalParameterDb.InductanceAtIMax,
                (SZDouble)motorThermalParameterDb.Inductance,
                (SZDouble)motorThermalParameterDb.InductanceAtIk,
                (SZDouble)motorThermalParameterDb.PowerLossOffsetConstant,
                (SZDouble)motorThermalParameterDb.PowerLossCoefficientSpeedLinear,
                (SZDouble)motorThermalParameterDb.PowerLossCoefficientSpeedQuadratic,
                (SZDouble)motorThermalParameterDb.PowerLossCoefficientLoadLinear,
                (SZDouble)motorThermalParameterDb.PowerLossCoefficientLoadQuadratic,
                (SZDouble)motorThermalParameterDb.HeatCapacityStator,
                (SZDouble)motorThermalParameterDb.HeatCapacityCopper,
                (SZDouble)motorThermalParameterDb.HeatCapacityRotor,
                (SZDouble)motorThermalParameterDb.ThermalConductanceFe0,
                (SZDouble)motorThermalParameterDb.ThermalConductanceCuFe,
                (SZDouble)motorThermalParameterDb.ThermalConductanceRFe,
                (SZDouble)motorThermalParameterDb.ThermalConductanceCoefficientSpeedLinear,
                (SZDouble)motorThermalParameterDb.ThermalConductanceCoefficientSpeedQuadratic,
                (SZDouble)motorThermalParameterDb.ThermalConductanceHousingFlange,
                (SZDouble)motorThermalParameterDb.ThermalConductanceFlangeGegeAngle,
                (SZDouble)motorThermalParameterDb.Surface,
                (SZDouble)motorThermalParameterDb.EmissionCoefficient,
                motorThermalParameterDb.RotorTemperatureColdWarm.ToSizerEnum(),
                motorThermalParameterDb.WindingTemperatureColdWarm.ToSizerEnum(),
                (SZDouble)motorThermalParameterDb.CorrectionAlphaK);
        }

        // Reached only when the thermal parameter row is null.
        return null;
    }
}
