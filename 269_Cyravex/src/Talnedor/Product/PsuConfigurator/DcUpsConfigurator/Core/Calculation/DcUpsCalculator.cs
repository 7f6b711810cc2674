/*
 * Works out DC UPS proposals. Main modules come from the product catalog and are filtered by data
 * connector, output current and ambient temperature. Battery configurations come from a CSV file
 * under the data folder. For each configuration type, every matching main module is paired with
 * the first battery configuration that fulfils the derived requirements, and the best pair is
 * chosen. Buffer time, recharge time and capacity figures are then computed for it. The battery
 * list and the main-module list are each loaded once on first use and cached for the calculator's
 * lifetime.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation.Requirements;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Extensions;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation
{
    internal class DcUpsCalculator : IDcUpsCalculator
    {
        private const string PowerSuppliesFolder = "PowerSupplies";
        private const string Ups1600ConfigurationsCsvFileName = "UPS1600Configurations.csv";

        /// <summary>
        /// Scales the catalog charging current down to the usable share, e.g. a rated 2 A becomes
        /// 1.6 A.
        /// </summary>
        private const double FixedLossFactorForRecharging = 0.8;

        private readonly IProductService _productService;
        /// <summary>
        /// Filled lazily by BatteryConfigurations and never reloaded, so later changes to the CSV
        /// file are not seen by this instance.
        /// </summary>
        private IEnumerable<IBatteryConfiguration> _batteryConfigurations;
        private readonly IBatteryConfigurationLoader _upsCsvLoader;
        /// <summary>
        /// Lazily cached catalog members of the "SitopSystem" group; filled on the first
        /// AllMainModules call.
        /// </summary>
        private IList<string> _allMainModules;

        public DcUpsCalculator(IProductService productService, IBatteryConfigurationLoader dcUpsCsvLoader)
        {
            _productService = productService;
            _upsCsvLoader = dcUpsCsvLoader;
        }

        public static DcUpsCalculator CreateCalculator(IProductService productService, IConfiguration configuration)
        {
            return new DcUpsCalculator(productService, new DcUpsCsvLoader(GetDcUpsConfigurationFilePath(configuration)));
        }

        private static string GetDcUpsConfigurationFilePath(IConfiguration configuration)
        {
            // If DataFolderPath is rooted, Path.Combine drops the application base directory and
            // uses that path as given.
            return Path.Combine(
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, configuration.DataFolderPath),
                PowerSuppliesFolder,
                Ups1600ConfigurationsCsvFileName);
        }

        /// <summary>
        /// Sorting by battery count and then total capacity makes every FirstOrDefault over this
        /// list pick the fewest batteries, and then the smallest capacity, among the matches.
        /// </summary>
        private IEnumerable<IBatteryConfiguration> BatteryConfigurations =>
            _batteryConfigurations ?? (_batteryConfigurations = _upsCsvLoader.GetConfigurations().OrderBy(bc => bc.Count)
                .ThenBy(bc => bc.TotalCapacity).ToList());

        /// <summary>
        /// Because MainModules sorts ascending by output current, this returns the weakest module
        /// that still qualifies, or null when none does.
        /// </summary>
        internal Article MainModule(DataConnector connectionType, ValueWithUnit minOutputCurrent,
            ValueWithUnit ambientTemperature)
        {
            return MainModules(connectionType, minOutputCurrent, ambientTemperature).FirstOrDefault();
        }

        /// <summary>
        /// Each filter queries the product service per module, so the catalog is read again on
        /// every enumeration. Each result is a fresh Article flagged as ordered.
        /// </summary>
        private IEnumerable<Article> MainModules(DataConnector connectionType, ValueWithUnit minOutputCurrent,
            ValueWithUnit ambientTemperature)
        {
            return AllMainModules()
                .Where(mod => HasMatchingConnector(mod, connectionType))
                .Where(mod => HasOutputCurrentOfAtLeast(mod, minOutputCurrent))
                .Where(mod => HasTemperatureRangeIncluding(mod, ambientTemperature))
                .OrderBy(OutputCurrent).Select(mod => new Article(mod) { IsOrder = true });
        }

        internal IBatteryConfiguration Batteries(BatteryRequirements requirements)
        {
            // Falls back to EmptyBatteryConfiguration instead of null, so callers can use the
            // result's members without a null check.
            return BatteryConfigurations.FirstOrDefault(bc => bc.Fulfills(requirements))
                ?? new EmptyBatteryConfiguration();
        }

        public IBatteryConfiguration BatteryConfiguration(string forBatteryModule, string withMainModule, int batteryCount)
        {
            // For UPS500 modules the battery module name is ignored and only main module and count
            // are matched. Other modules also need a non-empty battery module name.
            var batteryConfiguration = IsUps500(withMainModule)
                ? FilteredBatteryConfigurationsForUps500(withMainModule, batteryCount)
                : FilteredBatteryConfigurations(forBatteryModule, withMainModule, batteryCount);

            return batteryConfiguration ??
                   new EmptyBatteryConfiguration();
        }

        private IBatteryConfiguration FilteredBatteryConfigurations(string forBatteryModule, string withMainModule, int batteryCount)
        {
            if (string.IsNullOrEmpty(forBatteryModule))
            {
                // A null result here is turned into EmptyBatteryConfiguration by
                // BatteryConfiguration.
                return null;
            }

            return BatteryConfigurations
                .Where(bat => bat.Mlfb == forBatteryModule)
                .Where(bat => bat.IsForMainModule(withMainModule))
                .FirstOrDefault(bat => bat.Count == batteryCount);
        }

        private IBatteryConfiguration FilteredBatteryConfigurationsForUps500(string withMainModule, int batteryCount)
        {
            return BatteryConfigurations
                .Where(bat => bat.IsForMainModule(withMainModule))
                .FirstOrDefault(bat => bat.Count == batteryCount);
        }

        private bool IsUps500(string moduleMlfb)
        {
            return _productService.IsMemberOfArticleGroup(moduleMlfb, "SitopUps500");
        }

        public IEnumerable<DcUpsConfigurationItem> BestMatchesFor(DcUpsRequirements requirements)
        {
            // Yields at most one item per ConfigurationType value. Items whose buffer time is null
            // are dropped, which removes the placeholders built in BestMatchFor.
            return AllConfigurationTypes().Select(
                configurationType =>
                    BestMatchFor(configurationType, requirements))
                .Where(config => !config.BufferTimeInSeconds.IsNull);
        }

        private IEnumerable<string> AllMainModules()
        {
            return _allMainModules ?? (_allMainModules = _productService.GetArticleGroupMembers("SitopSystem", Cyravex.Business.EditionsFilterMode.Use, "DcUpsCalculation").ToList());
        }

        private bool HasMatchingConnector(string mlfb, DataConnector connectionType)
        {
            switch (connectionType)
            {
                case DataConnector.None:
                    // "None" means the module has neither a PROFINET nor a USB connector.
                    return !HasProfinet(mlfb) && !HasUsb(mlfb);
                case DataConnector.Profinet:
                    return HasProfinet(mlfb);
                case DataConnector.Usb:
                    return HasUsb(mlfb);
                default:
                    // Unknown enum values match no module, so MainModules returns nothing.
                    return false;
            }
        }

        private bool HasUsb(string mlfb)
        {
            return _productService.GetArticlePropertyValue(mlfb, "DataConnectorType").AsString() == "USB";
        }

        private bool HasProfinet(string mlfb)
        {
            return _productService.GetArticlePropertyValue(mlfb, "DataConnectorType").AsString() == "Ethernet/PROFINET";
        }

        private static IEnumerable<ConfigurationType> AllConfigurationTypes()
        {
            return (ConfigurationType[])Enum.GetValues(typeof(ConfigurationType));
        }

        private DcUpsConfigurationItem BestMatchFor(ConfigurationType configurationType, DcUpsRequirements requirements)
        {
            // Pairs every qualifying main module with its first fulfilling battery configuration,
            // keeping pairs that have a buffer time. Pairs are ranked by highest battery priority,
            // then fewest batteries, then shortest buffer time. BufferTime is evaluated again for
            // the filter, the sort and the result.
            var result =
                MainModules(requirements.ConnectionType, requirements.Current, requirements.AmbientTemperature)
                    .Select(
                        mm => new Tuple<Article, IBatteryConfiguration>(
                            mm,
                            Batteries(BatteryRequirementsFrom(requirements, configurationType, mm.Mlfb)))).ToList()
                    .Where(t => !BufferTime(requirements, t.Item2).IsNull)
                    .OrderByDescending(t => t.Item2.Priority)
                    .ThenBy(t => t.Item2.Count)
                    .ThenBy(t => BufferTime(requirements, t.Item2)).FirstOrDefault();

            // With no usable pair, or no requested duration, a placeholder module item is returned
            // with null time and capacity values.
            if (result == null || requirements.Duration.IsNull)
            {
                return new DcUpsConfigurationItem(
                    new ArticleItem(new Article("NotARealModule"), Enumerable.Empty<IConfigurationItem>()),
                    configurationType,
                    null, null, null, null);
            }

            var batteries = ToArticleItem(result.Item2);

            var batteriesFromResult = new List<IConfigurationItem>();

            // Only a non-zero battery count produces a battery child under the main module.
            if (batteries.Article.ProposedOrderQuantity != 0)
            {
                batteriesFromResult = batteries.Yield<IConfigurationItem>().ToList();
            }

            var mainModule = new ArticleItem(result.Item1, batteriesFromResult);
            var batteryConfiguration = result.Item2;
            var bufferTimeInSeconds = BufferTime(requirements, batteryConfiguration);

            return new DcUpsConfigurationItem(mainModule, configurationType, bufferTimeInSeconds,
                RechargeTime(result.Item1, batteryConfiguration),
                BatteryCapacities(requirements, batteryConfiguration).ToList(),
                RequiredCapacities(batteryConfiguration, requirements.Duration, requirements.Current));
        }

        private IEnumerable<ParameterCapacityMapping> BatteryCapacities(DcUpsRequirements requirements,
            IBatteryConfiguration batteryConfiguration)
        {
            return batteryConfiguration.Capacities.BatteryCapacitiesFor(requirements.Current);
        }

        /// <summary>
        /// Gives the share of the battery capacity the load uses over the buffer time.
        /// TotalCapacity is read in mAh and converted to Ah. Example: 5 A for 0.5 h is 2.5 Ah; with
        /// 7000 mAh (7 Ah) the result is about 35.7 %.
        /// </summary>
        private static ValueWithUnit RequiredCapacities(IBatteryConfiguration batteryConfiguration,
            ValueWithUnit bufferTime, ValueWithUnit loadCurrent)
        {
            var durationInHours = bufferTime.AsUnit(Unit.Hour).AsDouble();
            var requiredCapacities = (loadCurrent.AsDouble()) * durationInHours * 100 /
                                     CapacityInAh(batteryConfiguration.TotalCapacity.AsDouble());
            return requiredCapacities.As(Unit.Percent);
        }

        private static double CapacityInAh(double batteryConfigurationCapacity)
        {
            return batteryConfigurationCapacity / 1000;
        }

        /// <summary>
        /// Recharge time is capacity divided by charging current, truncated to whole seconds.
        /// Example: 7 Ah at 1.6 A is 4.375 h, which gives 15750 s.
        /// </summary>
        private ValueWithUnit RechargeTime(Article mainModule, IBatteryConfiguration batteryConfiguration)
        {
            var current = RechargeCurrent(mainModule, batteryConfiguration.TotalCapacity);
            return (batteryConfiguration.TotalCapacity/current)
                .RoundDown(Unit.Second);
        }

        /// <summary>
        /// The limit is the catalog "CurrentCharging" value times 0.8. UPS500 modules always charge
        /// at that limit. Other modules use the smaller of the limit and 0.3 A per Ah of capacity.
        /// Example: a limit of 2 A × 0.8 gives 1.6 A, while 7 Ah requires 2.1 A, so 1.6 A is
        /// returned.
        /// </summary>
        public ValueWithUnit RechargeCurrent(Article mainModule, ValueWithUnit totalBatteryCapacity)
        {
            var maximumChargingCurrent = _productService.GetArticlePropertyValue(mainModule.Mlfb, "CurrentCharging")
                                        .AsUnit(Unit.Ampere) * FixedLossFactorForRecharging;

            if (_productService.IsMemberOfArticleGroup(mainModule.Mlfb, "SitopUps500"))
            {
                return maximumChargingCurrent;
            }

            var requiredChargingCurrent = CalculateRequiredRechargeCurrent(totalBatteryCapacity);

            return requiredChargingCurrent > maximumChargingCurrent ? maximumChargingCurrent : requiredChargingCurrent;
        }

        private static ValueWithUnit CalculateRequiredRechargeCurrent(ValueWithUnit totalBatteryCapacity)
        {
            // The ampere-hour unit cancels against the capacity, leaving a current: 0.3 A per Ah,
            // e.g. 10 Ah requires 3 A.
            return 0.3.As(Unit.Ampere) / 1.As(Unit.AmpereHour) * totalBatteryCapacity;
        }

        private static ValueWithUnit BufferTime(DcUpsRequirements requirements, IBatteryConfiguration batteries)
        {
            // A null result means the configuration cannot buffer this load under these
            // conditions; BestMatchFor and BestMatchesFor filter on that.
            return batteries.BufferTimeInSecondsFor(requirements.TargetLifeTime, requirements.Current,
                requirements.AmbientTemperature);
        }

        private static ArticleItem ToArticleItem(IBatteryConfiguration batteries)
        {
            // The order quantity is the number of batteries in the configuration, so a count of
            // zero yields an item that BestMatchFor leaves out.
            return new ArticleItem(new Article(batteries.Mlfb) { ProposedOrderQuantity = batteries.Count, IsOrder = true }, Enumerable.Empty<IConfigurationItem>());
        }

        private static BatteryRequirements BatteryRequirementsFrom(DcUpsRequirements requirements,
            ConfigurationType configurationType, string mainModuleMlfb)
        {
            // Category ties the battery choice to the configuration type, and
            // SuitableForMainModuleMlfb limits it to configurations usable with this main module.
            return new BatteryRequirements
            {
                AmbientTemperature = requirements.AmbientTemperature,
                Category = configurationType,
                Current = requirements.Current,
                Duration = requirements.Duration,
                MinimumBufferVoltage = requirements.MinimumBufferVoltage,
                TargetLifeTime = requirements.TargetLifeTime,
                SuitableForMainModuleMlfb = mainModuleMlfb
            };
        }

        private bool HasTemperatureRangeIncluding(string mlfb, ValueWithUnit ambientTemperature)
        {
            // Both bounds are inclusive and use the horizontal-installation temperature limits
            // only.
            return
                _productService.GetArticlePropertyValue(mlfb, "TemperatureMaxHorizontalInstallation") >=
                ambientTemperature &&
                _productService.GetArticlePropertyValue(mlfb, "TemperatureMinHorizontalInstallation") <=
                ambientTemperature;
        }

        private bool HasOutputCurrentOfAtLeast(string mlfb, ValueWithUnit minOutputCurrent)
        {
            return OutputCurrent(mlfb) >= minOutputCurrent;
        }

        private ValueWithUnit OutputCurrent(string mlfb)
        {
            // Serves both as the minimum-current filter and as the ascending sort key in
            // MainModules.
            return _productService.GetArticlePropertyValue(mlfb, "OutputCurrent");
        }
    }
}
