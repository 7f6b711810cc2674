/*
 * Wraps an ILoadDefaultsUl settings object for UL load defaults. Cable length, outside temperature
 * and load count are read from the wrapped object on every access. The minimum outside
 * cross-section and the maximum terminal temperature are mapped once in the constructor to
 * UlCrossSection and UlTerminalTemperature and then cached. So an unmapped setting throws
 * ArgumentException when the helper is built, and a helper keeps the two values it read at that
 * time.
 */
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Shared.Units;

using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CableDimensioning.Helpers;

namespace Siemens.Dalrilin.CPD.Common.Helpers
{
    public class LoadDefaultsUlHelper
    {
        private readonly ILoadDefaultsUl m_LoadDefaultsUl;
        private readonly UlCrossSection m_MinimumCableCrossSectionOutside;
        private readonly UlTerminalTemperature m_MaximumTerminalTemperature;

        public LoadDefaultsUlHelper(ILoadDefaultsUl loadDefaultsUl)
        {
            ArgumentValidator.AssertNotNull(() => loadDefaultsUl);
            m_LoadDefaultsUl = loadDefaultsUl;
            // Both mappings run only after m_LoadDefaultsUl is assigned, because each reads from
            // it.
            m_MinimumCableCrossSectionOutside = GetMinimumCableCrossSectionOutside();
            m_MaximumTerminalTemperature = GetMaximumTerminalTemperature();
        }

        public ValueWithUnit CableLength => m_LoadDefaultsUl.CableLength;

        public UlCrossSection MinimumCableCrossSectionOutside => m_MinimumCableCrossSectionOutside;

        public ValueWithUnit TemperatureOutside => m_LoadDefaultsUl.TemperatureOutside;

        public int NoOfLoadsInDuct => m_LoadDefaultsUl.NoOfLoadsInDuct.GetInt(Cyravex.Shared.Units.Unit.Number);

        public UlTerminalTemperature MaximumTerminalTemperature => m_MaximumTerminalTemperature;

        private UlCrossSection GetMinimumCableCrossSectionOutside()
        {
            // Only sizes 10, 8, 7, 6 and 5 are mapped, each to the AWG member with the same
            // number; any other value throws.
            return m_LoadDefaultsUl.MinimumCableCrossSectionOutside switch
            {
                CrossSectionUl._10 => UlCrossSection.AWG_10,
                CrossSectionUl._8 => UlCrossSection.AWG_8,
                CrossSectionUl._7 => UlCrossSection.AWG_7,
                CrossSectionUl._6 => UlCrossSection.AWG_6,
                CrossSectionUl._5 => UlCrossSection.AWG_5,
                _ => throw new ArgumentException("type not defined in switch case")
            };
        }

        private UlTerminalTemperature GetMaximumTerminalTemperature()
        {
            // The setting is read in degrees Celsius and matched with IsEqual. For example, 75
            // gives Celsius75, while 60 and 65 both give Celsius60.
            double temperature = m_LoadDefaultsUl.MaximumTerminalTemperature.GetDouble(Cyravex.Shared.Units.Unit.DegreeCentiGrade);

            if (temperature.IsEqual(60))
            {
                return UlTerminalTemperature.Celsius60;
            }

            if (temperature.IsEqual(65))
            {
                return UlTerminalTemperature.Celsius60;
            }

            if (temperature.IsEqual(75))
            {
                return UlTerminalTemperature.Celsius75;
            }

            if (temperature.IsEqual(90))
            {
                return UlTerminalTemperature.Celsius90;
            }

            // Any other reading, such as 70, ends here, so the helper cannot be constructed.
            throw new ArgumentException("MaximumTerminalTemperature not defined in enum");
        }
    }
}
