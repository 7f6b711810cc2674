/*
 * Holds a power socket feeder's protection settings. They default to an RCBO_5SU1_5SV1 device with
 * type A residual current, tripping class B, a rated current of 16 and an empty MLFB.
 */
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;

namespace Siemens.Dalrilin.CPD.Common.Models
{
    public class CpdFeederPowerSocketConfigModel : ICpdFeederPowerSocketConfig
    {
        /// <summary>
        /// This property has no initializer, so it starts at 0.
        /// </summary>
        public int BreakingCapacityOfSelectedRCBO { get; set; }

        public ShortCircuitProtectionDeviceType ShortCircuitProtectionDeviceType { get; set; } = ShortCircuitProtectionDeviceType.RCBO_5SU1_5SV1;

        public string ShortCircuitProtectionDeviceMlfb { get; set; } = "";

        public ResidualCurrentTypeRcbo ResidualCurrentType { get; set; } = ResidualCurrentTypeRcbo.A;

        public TrippingCharacteristicClass TrippingClass { get; set; } = TrippingCharacteristicClass.B;

        public double RatedCurrentRcbo { get; set; } = 16;
    }
}
