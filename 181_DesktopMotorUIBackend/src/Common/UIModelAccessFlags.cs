/*
 * Carries a set of independent, settable boolean flags for the motor UI model. Every flag starts
 * false, and the type enforces no link between any two of them, so callers must set each flag they
 * need.
 */
namespace Desktop.Motor.UI.Backend.Common
{
    public class UIModelAccessFlags
    {
        /// <summary>
        /// These three flags carry no Available suffix and, like all others, are plain
        /// auto-properties with no side effects when set.
        /// </summary>
        public bool HasGear { get; set; }

        public bool IsFrequencyConverterSelected { get; set; }

        public bool IsDriveSystem { get; set; }

        /// <summary>
        /// A new instance reports every Available flag as false until a caller sets it, whatever
        /// the context flags above hold.
        /// </summary>
        public bool OrderNumberAvailable { get; set; }

        public bool SeriesAvailable { get; set; }

        public bool DeviceVersionAvailable { get; set; }

        public bool EfficiencyClassAvailable { get; set; }

        public bool CoolingMethodAvailable { get; set; }

        public bool MotorConnectionAvailable { get; set; }

        public bool MotorFrequencyAvailable { get; set; }

        public bool ShaftHeightAvailable { get; set; }

        public bool RatedTorqueAvailable { get; set; }

        public bool MaxTorqueAvailable { get; set; }

        public bool StallTorqueAvailable { get; set; }

        public bool RatedCurrentAvailable { get; set; }

        public bool MaxCurrentAvailable { get; set; }

        public bool StallCurrentAvailable { get; set; }

        public bool RatedSpeedAvailable { get; set; }

        public bool MaxSpeedAvailable { get; set; }

        public bool NumberOfPolesAvailable { get; set; }

        public bool InertiaAvailable { get; set; }

        public bool InertiaRatioAvailable { get; set; }

        public bool RatedPowerCatalogAvailable { get; set; }

        public bool DisplayRatedPowerAvailable { get; set; }

        public bool DimensioningStateIconAvailable { get; set; }

        public bool ServiceFactorAvailable { get; set; }

        /// <summary>
        /// The gearbox flags are independent of HasGear here; setting HasGear to false does not
        /// clear any of them.
        /// </summary>
        public bool GearBoxShortTypeAvailable { get; set; }

        public bool GearboxStagesAvailable { get; set; }

        public bool GearBoxEmergencyStopOutputTorqueAvailable { get; set; }

        public bool GearBoxDynamicMaxOutputTorqueAvailable { get; set; }

        public bool GearBoxStallOutputTorqueAvailable { get; set; }

        public bool MaxRequiredSpeedAvailable { get; set; }

        public bool GearBoxRatioAvailable { get; set; }

        public bool RatedGearBoxOutputTorqueAvailable { get; set; }

        public bool MaxGearBoxOutputTorqueAvailable { get; set; }

        public bool GearBoxOutputSpeedAvailable { get; set; }

        public bool MaxGearBoxOutputSpeedAvailable { get; set; }

        public bool GearBoxOutputTorqueAvailable { get; set; }

        public bool InternalMotorTypeAvailable { get; set; }

        public bool InverterMountingAvailable { get; set; }

        public bool SpeedRangeAvailable { get; set; }
    }
}
