/*
 * Presents plugin electrical-data providers as a read-only repository of Dc24Volt calculators.
 * Calculators are built lazily, anew on each enumeration, from the injected providers. Supply
 * calculators pair every device type reported by the device-type providers with each provider that
 * claims that type. Adding calculators is rejected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt.Supply;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    public sealed class Dc24VoltCalculatorRepositoryWeb : IDc24VoltCalculatorRepository
    {
        private readonly IEnumerable<IElectricalDataProvider> _providers;

        private readonly IEnumerable<IPluginDeviceTypeProvider> _pluginDeviceTypes;

        public Dc24VoltCalculatorRepositoryWeb(
            IEnumerable<IElectricalDataProvider> providers,
            IEnumerable<IPluginDeviceTypeProvider> pluginDeviceTypes)
        {
            _providers = providers;
            _pluginDeviceTypes = pluginDeviceTypes;
        }

        public void Add(IDc24VoltCalculator calculator)
        {
            // The calculator set is fixed by the injected providers, so both Add overloads throw
            // for any argument.
            throw new InvalidOperationException();
        }

        public void Add(IDc24VoltSupplyCalculator calculator)
        {
            throw new InvalidOperationException();
        }

        public IEnumerable<IDc24VoltCalculator> GetCalculators()
        {
            foreach (var item in _providers)
                yield return new WebPluginDc24VoltCalculator(item);
        }

        public IEnumerable<IDc24VoltSupplyCalculator> GetSupplyCalculators()
        {
            // Example: device types A and B with providers P1 (handles A) and P2 (handles A and B)
            // yield P1/A, P2/A and P2/B. A provider matching no type contributes nothing.
            var deviceTypes = _pluginDeviceTypes.SelectMany(x => x.GetDeviceTypes());

            foreach (var deviceType in deviceTypes)
            {
                var supplyCalculators = _providers.Where(x => x.IsForDeviceType(deviceType.DeviceTypeId));

                foreach (var supplyCalculator in supplyCalculators)
                    yield return new WebPluginDc24VoltSupplyCalculator(supplyCalculator, deviceType.DeviceTypeId);
            }
        }
    }
}
