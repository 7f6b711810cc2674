/*
 * Holds a user-defined feeder's protection settings. They default to a 3RV20 motor starter
 * protector, tripping class B, an empty MLFB, and IsRatedCurrentDeterminedByLoad switched on.
 */
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;

namespace Siemens.Dalrilin.CPD.Common.Models
{
    public class CpdFeederUserDefinedConfigModel : ICpdFeederUserDefinedConfig
    {
        public ShortCircuitProtectionDeviceType ShortCircuitProtectionDeviceType { get; set; } = ShortCircuitProtectionDeviceType.MotorStarterProtector_3RV20;

        /// <summary>
        /// Neither current value has an initializer, so both start at 0.
        /// </summary>
        public double MaxRatedCurrentOfShortCircuitProtectionDevice { get; set; }

        public double RatedCurrentOfSelectedProtectionDevice { get; set; }

        public string ShortCircuitProtectionDeviceMlfb { get; set; } = string.Empty;

        public bool IsRatedCurrentDeterminedByLoad { get; set; } = true;

        public TrippingCharacteristicClass TrippingClass { get; set; } = TrippingCharacteristicClass.B;
    }
}
