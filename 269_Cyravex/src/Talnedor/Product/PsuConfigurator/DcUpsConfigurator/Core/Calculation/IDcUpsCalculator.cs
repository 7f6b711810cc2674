/*
 * Finds the best DcUpsConfigurationItem matches for DcUpsRequirements, looks up a battery
 * configuration and computes a recharge current.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation.Requirements;
namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation
{
    internal interface IDcUpsCalculator
    {
        IEnumerable<DcUpsConfigurationItem> BestMatchesFor(DcUpsRequirements requirements);

        /// <summary>
        /// Selects by battery module string, main module string and integer battery count.
        /// </summary>
        IBatteryConfiguration BatteryConfiguration(
            string forBatteryModule,
            string withMainModule,
            int batteryCount);

        ValueWithUnit RechargeCurrent(Article mainModule, ValueWithUnit totalBatteryCapacity);
    }
}
