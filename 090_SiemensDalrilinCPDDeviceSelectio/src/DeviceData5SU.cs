/*
 * Describes power socket devices of product group Pmd5SU. It chooses which rated-current property
 * to read for a given ambient temperature and holds a fixed list of socket catalogue entries.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    /// <summary>
    /// Power socket devices
    /// </summary>
    public class DeviceData5SU : BaseDeviceData
    {
        #region Constructor

        public DeviceData5SU() : base(PmdProductGroup.Pmd5SU)
        {
        }
        #endregion

        #region Standard methods
        /// <summary>
        /// Temperatures up to 20 use the plain rated current, 21 to 30 use the 30 °C value and 31
        /// to 40 use the 40 °C value, so 25 gives RatedCurrentAt30C. Above 40 the base class
        /// decides, and with the flag off the temperature is ignored.
        /// </summary>
        public override PmdName GetPmdNameForRatedCurrent(int temperature, bool useTemperatureDependendCurrent)
        {
            PmdName pmdName;
            if (useTemperatureDependendCurrent)
            {
                if (temperature <= 20)
                {
                    pmdName = PmdName.RatedCurrent;
                }
                else if (temperature <= 30)
                {
                    pmdName = PmdName.RatedCurrentAt30C;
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

        /// <summary>
        /// Holds seven entries, all 16 A and four-pole. The last entry sets only current, voltage
        /// and pole and has no Mlfb. The list is built once and shared by all instances.
        /// </summary>
        public static readonly IEnumerable<PowerSocketProperties> PowerSockets = new List<PowerSocketProperties>
        {
        new() { Mlfb = "5TE6800", RatedCurrent = 16.0, Voltage = 230.0, Pole = Poles.Four, Color = "grey", Protection = "SUHUKO", PowerSocketStandard = PowerSocketStandard.TJ11 },
        new() { Mlfb = "5TE6801", RatedCurrent = 16.0, Voltage = 230.0, Pole = Poles.Four, Color = "grey", Protection = "SUHUKO" , PowerSocketStandard = PowerSocketStandard.TJ11, Cover = "hinged lid"},
        new() { Mlfb = "5TE6810", RatedCurrent = 16.0, Voltage = 230.0, Pole = Poles.Four, Color = "yellow", Protection = "SUHUKO", PowerSocketStandard = PowerSocketStandard.TJ11 },
        new() { Mlfb = "5TE6802", RatedCurrent = 16.0, Voltage = 230.0, Pole = Poles.Four, Version = "Italy" },
        new() { Mlfb = "5TE6803", RatedCurrent = 16.0, Voltage = 230.0, Pole = Poles.Four, PowerSocketStandard = PowerSocketStandard.T12 },
        new() { Mlfb = "5TE68062CC", RatedCurrent = 16.0, Voltage = 250.0, Pole = Poles.Four, PowerSocketStandard = PowerSocketStandard.Cee },
        new() { RatedCurrent = 16.0, Voltage = 230.0, Pole = Poles.Four },
        };
    }
}
