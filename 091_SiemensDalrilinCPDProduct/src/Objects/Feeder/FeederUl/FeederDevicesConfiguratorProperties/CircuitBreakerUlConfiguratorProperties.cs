/*
 * Builds the configurator property list for a UL circuit breaker from technical data looked up by
 * the article string mlfb. The list starts with a UL standard marker. Base-class helpers and the
 * voltage-specific helpers in this class then append entries in a fixed order, each flagged
 * writeOnly. At the end every entry is wrapped in a ConfiguratorProperty. Which voltage, power and
 * current entries appear depends on the infeed's nominal voltage and on which values the provider
 * returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Plugin.DeviceCreation;
using Cyravex.Plugin.DeviceCreation.Dalrilin;
using Cyravex.Plugin.DeviceCreation.Dalrilin.MotorStarterProtector;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.FeederDevicesConfiguratorProperties;
using StandardPropertyInfo = Cyravex.Plugin.DeviceCreation.Dalrilin.StandardPropertyInfo;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederUl.FeederDevicesConfiguratorProperties
{
    /// <summary>
    /// Relies on m_TechnicalDataProvider from the base class for every lookup by mlfb.
    /// </summary>
    public class CircuitBreakerUlConfiguratorProperties : CircuitBreakerConfiguratorPropertiesBase
    {
        public CircuitBreakerUlConfiguratorProperties(ITechnicalDataProvider technicalDataProvider) : base(technicalDataProvider)
        {
        }

        public override IEnumerable<ConfiguratorProperty> GetProperties(ICpdFeeder feeder, ICpdInfeed infeed,
            string mlfb)
        {
            ArgumentValidator.AssertNotNull(() => feeder);
            ArgumentValidator.AssertNotNull(() => infeed);
            ArgumentValidator.AssertNotNull(() => mlfb);

            // Both the feeder and the infeed must be UL types, or an ArgumentException is thrown.
            // The pattern match also captures ulInfeed, which the voltage lookup needs.
            if (feeder is not IFeederUl || infeed is not IInfeedUl ulInfeed)
            {
                throw new ArgumentException("feeder and infeed must be IEC specific.");
            }

            // The net can be null. In that case the voltage switch matches nothing and no voltage
            // or power entries are added.
            var electricalNet = ulInfeed.ElectricalNet;

            // Each tuple pairs a property with its writeOnly flag. The UL marker is always the
            // first entry.
            var properties = new List<(PropertyInfo property, bool writeOnly)>()
            {
                (new StandardPropertyInfo(StandardPropertyInfo.Ul), true)
            };

            // The order of these calls sets the order of the returned properties.
            AddTypeOfSwitchProperty(mlfb, properties);

            AddNominalVoltageAndPowerProperties(electricalNet, mlfb, properties);

            AddCurrentProperty(mlfb, properties);

            AddOverloadProtectionProperties(mlfb, feeder.OverloadProtection, properties);

            AddConnectionTypeProperties(feeder.ConnectionType, properties);

            AddDeviceSizeProperties(mlfb, properties);

            AddNumberOfContactsProperties(mlfb, properties);

            // Select is lazy, so new ConfiguratorProperty objects are created each time the result
            // is enumerated.
            return properties.Select(p => new ConfiguratorProperty(p.property, p.writeOnly));
        }

        private void AddNominalVoltageAndPowerProperties(IUlElectricalNetProperties? electricalNet, string mlfb,
            ICollection<(PropertyInfo property, bool writeOnly)> properties)
        {
            // 480Y/277 shares the 480 V helper and 600Y/347 shares the 600 V helper. A null
            // voltage or any other value adds nothing.
            switch (electricalNet?.NominalVoltage)
            {
                case UlMainCircuitVoltage.AC240:
                    AddNominalVoltageAndPowerPropertieAC240(mlfb, properties);
                    break;
                case UlMainCircuitVoltage.AC480:
                case UlMainCircuitVoltage.AC480Y_277:
                    AddNominalVoltageAndPowerPropertieAC480(mlfb, properties);
                    break;
                case UlMainCircuitVoltage.AC600:
                case UlMainCircuitVoltage.AC600Y_347:
                    AddNominalVoltageAndPowerPropertieAC600(mlfb, properties);
                    break;
            }
        }

        private void AddNominalVoltageAndPowerPropertieAC600(string mlfb,
            ICollection<(PropertyInfo property, bool writeOnly)> properties)
        {
            // The utilization category entry is always added. Power and current are added only
            // when the provider returns a value. The inner braces only scope the local variables.
            properties.Add((new UtilizationCategoryAndOperatingVoltageUlPropertyInfo(UtilizationCategoryAndOperatingVoltageUlPropertyInfo.At600V), true));
            {
                var power = m_TechnicalDataProvider.GetValue(mlfb, "PMD_ABU525_001_000");
                if (power != null)
                {
                    properties.Add((new PowerUlAt600VPropertyInfo(power), true));
                }
            }
            {
                var current = m_TechnicalDataProvider.GetValue(mlfb, "PMD_ABU585_001_000");
                if (current != null)
                {
                    properties.Add((new CurrentUlAt600VPropertyInfo(current), true));
                }
            }
        }

        private void AddNominalVoltageAndPowerPropertieAC480(string mlfb,
            ICollection<(PropertyInfo property, bool writeOnly)> properties)
        {
            // Same pattern as the 600 V helper, using the 480 V property types and keys.
            properties.Add((new UtilizationCategoryAndOperatingVoltageUlPropertyInfo(UtilizationCategoryAndOperatingVoltageUlPropertyInfo.At480V), true));
            {
                var power = m_TechnicalDataProvider.GetValue(mlfb, "PMD_ABU524_001_000");
                if (power != null)
                {
                    properties.Add((new PowerUlAt480VPropertyInfo(power), true));
                }
            }
            {
                var current = m_TechnicalDataProvider.GetValue(mlfb, "PMD_ABU584_001_000");
                if (current != null)
                {
                    properties.Add((new CurrentUlAt480VPropertyInfo(current), true));
                }
            }
        }

        /// <summary>
        /// Unlike the 480 V and 600 V helpers, this one adds only a power entry and no current
        /// entry.
        /// </summary>
        private void AddNominalVoltageAndPowerPropertieAC240(string mlfb, ICollection<(PropertyInfo property, bool writeOnly)> properties)
        {
            properties.Add((new UtilizationCategoryAndOperatingVoltageUlPropertyInfo(UtilizationCategoryAndOperatingVoltageUlPropertyInfo.At240V), true));
            {
                var power = m_TechnicalDataProvider.GetValue(mlfb, "PMD_ABU523_001_000");
                if (power != null)
                {
                    properties.Add((new PowerUlAt240VPropertyInfo(power), true));
                }
            }
        }
    }
}
