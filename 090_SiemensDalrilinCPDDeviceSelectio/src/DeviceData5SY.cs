/*
 * Describes distribution board devices of product group Pmd5SY and picks which rated-current
 * property to read for a given ambient temperature.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    /// <summary>
    /// Distribution board devices
    /// </summary>
    public class DeviceData5SY : BaseDeviceData
    {
        #region Constructor
        public DeviceData5SY() : base(PmdProductGroup.Pmd5SY)
        {
        }

        public static readonly int MaximumVoltageMultiPhase = 400;

        #endregion

        #region Standard methods
        /// <summary>
        /// Temperatures up to 30 use the plain rated current, 31 to 35 use the 35 °C value and 36
        /// to 40 use the 40 °C value, so 33 gives RatedCurrentAt35C. Above 40 the base class
        /// decides.
        /// </summary>
        public override PmdName GetPmdNameForRatedCurrent(int temperature, bool useTemperatureDependendCurrent)
        {
            PmdName pmdName;
            if (useTemperatureDependendCurrent)
            {
                if (temperature <= 30)
                {
                    pmdName = PmdName.RatedCurrent;
                }
                else if (temperature <= 35)
                {
                    pmdName = PmdName.RatedCurrentAt35C;
                }
                else if (temperature <= 40)
                {
                    pmdName = PmdName.RatedCurrentAt40C;
                }
                else
                {
                    pmdName = base.GetPmdNameForRatedCurrent(temperature, useTemperatureDependendCurrent);
                }
            }
            else
            {
                pmdName = PmdName.RatedCurrent;
            }

            return pmdName;
        }
        #endregion
    }
}
