/*
 * Plain, serializable snapshot of IEC infeed settings. It is filled either from a live IInfeedIec,
 * converting unit values to hertz, volts, amperes and metres, or from global infeed defaults,
 * optionally with feeder defaults deciding the installation altitude.
 */
using System.Text.Json.Serialization;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;

namespace Siemens.Dalrilin.CPD.Common.Models
{
    public class SerializableInfeedIecSettings
    {
        /// <summary>
        /// Defaults to true, so an instance built by the parameterless constructor counts as AC.
        /// </summary>
        public bool IsAc { get; set; } = true;

        public int Frequency { get; set; }

        public int NominalVoltage { get; set; }

        public SystemConfiguration SystemConfiguration { get; set; }
        public double Ikmax { get; set; }
        public ElectricalStandard ElectricalStandard { get; set; }
        public int MaximumInstallationAltitude { get; set; }
        

        public SerializableInfeedIecSettings()
        {
        }

        public SerializableInfeedIecSettings(IInfeedIec infeedSettings)
        {
            ArgumentValidator.AssertNotNull(() => infeedSettings);
            Frequency = infeedSettings.ElectricalNet.Frequency.GetInt(Unit.Hertz);
            // Only the minimum of the nominal voltage range is kept, as whole volts.
            NominalVoltage = infeedSettings.ElectricalNet.NominalVoltage.Minimum.GetInt(Unit.Volt);
            Ikmax = infeedSettings.IkMax.GetDouble(Unit.Ampere);
            SystemConfiguration = infeedSettings.ElectricalNet.SystemConfiguration;
            ElectricalStandard = infeedSettings.Standard;
            // Any voltage type other than Ac makes IsAc false.
            IsAc = infeedSettings.ElectricalNet.NominalVoltage.VoltageType == VoltageType.Ac;
            MaximumInstallationAltitude = infeedSettings.MaximumInstallationAltitude.GetInt(Unit.Meter);
        }

        public static SerializableInfeedIecSettings CreateFromGlobalDefaults(IInfeedDefaultsIec iecInfeedDefaults)
        {
            ArgumentValidator.AssertNotNull(()=> iecInfeedDefaults);
            var infeedDefaults = new InfeedDefaultsIecHelper(iecInfeedDefaults);
            // Frequency, voltage, short-circuit current and system configuration come from the
            // helper wrapping the defaults, but the standard comes from a static helper value, not
            // from the argument; MaximumInstallationAltitude stays 0 in this overload.
            var serializedInfeedIecSettings = new SerializableInfeedIecSettings
            {
                Frequency = infeedDefaults.Frequency,
                NominalVoltage = infeedDefaults.NominalVoltage,
                Ikmax = infeedDefaults.MaximumShortCircuitCurrentRating,
                SystemConfiguration = infeedDefaults.SystemConfiguration,
                ElectricalStandard = InfeedDefaultsIecHelper.ElectricalStandard,
                IsAc = true
            };
            return serializedInfeedIecSettings;
        }

        public static SerializableInfeedIecSettings CreateFromGlobalDefaults(IInfeedDefaultsIec iecInfeedDefaults, IFeederDefaultsIec iecFeederDefaults)
        {
            var serializedInfeedIecSettings = CreateFromGlobalDefaults(iecInfeedDefaults);
            serializedInfeedIecSettings.MaximumInstallationAltitude= SetFromFeederDefaultsIec(iecFeederDefaults);
            return  serializedInfeedIecSettings;
        }

        private static int SetFromFeederDefaultsIec(IFeederDefaultsIec iecFeederDefaults)
        {
            // Only GreaterThan1000M selects IecConstants.MaximumInstallationAltitudeStandard; any
            // other altitude, or null feeder defaults, gives 1000, because the null-conditional
            // comparison is then false.
            var maximumInstallationAltitude = iecFeederDefaults?.InstallationAltitude == InstallationAltitudeIec.GreaterThan1000M ? IecConstants.MaximumInstallationAltitudeStandard : 1000;
            return maximumInstallationAltitude;
        }

        
    }
}
