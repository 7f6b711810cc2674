/*
 * Holds the shared limits, text keys and image names of the SITOP accessory configurator, plus the
 * monitoring option keys for its Selectivity page. The full monitoring list offers three choices,
 * and the Siplus list offers only single channel.
 */
using Cyravex.Shared;
using Cyravex.Shared.Units;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Core;

// ReSharper disable InconsistentNaming
public static class Constants
{
    /// <summary>
    /// CurrentDistributionCount starts at this minimum, and the ModuleCount of each selectivity
    /// module ranges from MinModulesCount to MaxModulesCount, that is 0 to 999.
    /// </summary>
    public const int MinCurrentDistributionCount = 0;
    public const int MaxModulesCount = 999;
    public const int MinModulesCount = 0;

    public const string ConfiguratorPrefix = "SitopAccessoryConfigurator";
    public const string AntennaPopupName = "SitopAccessoryConfigurator.AntennaPopupName";
    public const string AdviceText = "SitopAccessoryConfigurator.Selectivity.Advice";
    public static readonly ValueWithUnit MinPowerSupplyOutputCurrent = ValueWithUnit.Create(5, Unit.Ampere);
    public const string SelectivityImage = "SitopSelectivityModules";
    public const string SelectivityImageEn = "SitopSelectivityModules_En";
    public const string RedundancyImage = "SitopRedundanceModules";
    public const string RedundancyImageEn = "SitopRedundanceModules_En";
    public const string ConnectedConsumersInfo = "SitopAccessoryConfigurator.Selectivity.ConnectedConsumersInfo";

    public static IEnumerable<string> MonitoringValues { get; } = new List<string> { Monitoring.SingleChannel, Monitoring.SumChannel, Monitoring.MixChannel };
    public static IEnumerable<string> MonitoringValuesSiplus { get; } = new List<string> { Monitoring.SingleChannel };

    public struct Monitoring
    {
        /// <summary>
        /// Prefix is "SitopAccessoryConfigurator.Selectivity.", so SingleChannel becomes
        /// "SitopAccessoryConfigurator.Selectivity.SingleChannel"; the repairer compares against
        /// these exact strings.
        /// </summary>
        const string Prefix = ConfiguratorPrefix + ".Selectivity.";
        public const string SingleChannel = Prefix + nameof(SingleChannel);
        public const string SumChannel = Prefix + nameof(SumChannel);
        public const string MixChannel = Prefix + nameof(MixChannel);
    }
}
