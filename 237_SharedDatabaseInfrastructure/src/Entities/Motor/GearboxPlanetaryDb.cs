/*
 * Planetary gearbox data, made of bearing, backlash, stiffness and service life values for the
 * whole gearbox, followed by three numbered blocks of per-stage data. The stages are flat groups
 * of columns rather than a child collection, so each stage carries the same eleven properties with
 * a 1, 2 or 3 suffix. Every property in the class is nullable, so any value or a whole stage block
 * can stay null.
 */
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.Motor
{
    public class GearboxPlanetaryDb
    {
        public double? StandardBacklash { get; set; }
        public double? ReducedBacklash { get; set; }
        public double? TiltingTorque { get; set; }
        public double? TorsionalStiffness { get; set; }
        public double? MaxBendingMoment { get; set; }
        public double? ServiceLifeGearbox { get; set; }
        public double? ServiceLifeOutputBearing { get; set; }
        public double? BearingCoefficientP { get; set; }
        public double? InnerShaftLength { get; set; }
        public double? TiltingCoefficientK1 { get; set; }
        public double? MaxRadialForce { get; set; }
        public GearboxBearingTypeDb? SecondOutputBearingType { get; set; }
        /// <summary>
        /// Curve data built from 2D points; it is null when no curve is stored for the second
        /// output bearing.
        /// </summary>
        public CurveDataDb<CurvePoint2DDb>? SecondOutputBearingMaxForce { get; set; }
        public double? OutputBearingsDistance { get; set; }
        public bool? AllowsFatigueStrength { get; set; }
        public bool? AllowsOutputBearingLifetime { get; set; }
        /// <summary>
        /// Stages4Check is separate from the stage blocks below, and nothing in this class checks
        /// it against how many of those blocks are filled.
        /// </summary>
        public int? Stages4Check { get; set; }
        
        // Stage 1
        public GearboxStageTypeDb? TypeStage1 { get; set; }
        public double? RatioStage1 { get; set; }
        public double? EfficiencyStage1 { get; set; }
        public double? InertiaStage1 { get; set; }
        public double? WoehlerCoefficientAStage1 { get; set; }
        public double? WoehlerCoefficientBStage1 { get; set; }
        public double? ServiceLifeStage1 { get; set; }
        public double? MaxOutputTorqueStage1 { get; set; }
        public double? ReferenceOutputSpeedStage1 { get; set; }
        public GearboxBearingTypeDb? BearingTypeStage1 { get; set; }
        public double? K4FactorStage1 { get; set; }

        // Stage 2
        public GearboxStageTypeDb? TypeStage2 { get; set; }
        public double? RatioStage2 { get; set; }
        public double? EfficiencyStage2 { get; set; }
        public double? InertiaStage2 { get; set; }
        public double? WoehlerCoefficientAStage2 { get; set; }
        public double? WoehlerCoefficientBStage2 { get; set; }
        public double? ServiceLifeStage2 { get; set; }
        public double? MaxOutputTorqueStage2 { get; set; }
        public double? ReferenceOutputSpeedStage2 { get; set; }
        public GearboxBearingTypeDb? BearingTypeStage2 { get; set; }
        public double? K4FactorStage2 { get; set; }

        // Stage 3
        public GearboxStageTypeDb? TypeStage3 { get; set; }
        public double? RatioStage3 { get; set; }
        public double? EfficiencyStage3 { get; set; }
        public double? InertiaStage3 { get; set; }
        public double? WoehlerCoefficientAStage3 { get; set; }
        public double? WoehlerCoefficientBStage3 { get; set; }
        public double? ServiceLifeStage3 { get; set; }
        public double? MaxOutputTorqueStage3 { get; set; }
        public double? ReferenceOutputSpeedStage3 { get; set; }
        public GearboxBearingTypeDb? BearingTypeStage3 { get; set; }
        public double? K4FactorStage3 { get; set; }
    }
}
