/*
 * Chooses the I2 factor for a feeder: the general IEC 60947 value, or, for a feeder with a fuse
 * and no overload device, the MaxI2t figure read from the 3NA device data for that fuse's order
 * number.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.PmdDataLib.Common;
using Siemens.Dalrilin.CableDimensioning.Common;


namespace Siemens.Dalrilin.CPD.Product
{
    public static class GetCurrentI2Factor
    {
        public static double Get(ICpdFeeder feeder)
        {
            ArgumentValidator.AssertNotNull(() => feeder);

            var timeFactor = CableDataIec.StandardCurrentI2FactorIec60947;

            if (feeder.OverloadProtectionDevice == null && feeder.FuseDevice != null)
            {
                timeFactor = BaseDeviceData.GetNamedDoubleFromPmd(PmdProductGroup.Pmd3NA, feeder.FuseDevice.OrderNumber, PmdName.MaxI2t);
                // A stored value of exactly zero is taken as no usable entry, so the IEC fuse
                // factor is used instead.
                if (timeFactor.Equals(0.0))
                {
                    timeFactor = CableDataIec.FuseCurrentI2FactorIec60947;
                }
            }
            return timeFactor;
        }
    }
}
