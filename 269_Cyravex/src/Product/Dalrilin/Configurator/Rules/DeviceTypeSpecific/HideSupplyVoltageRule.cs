/*
 * Hides the AC or DC supply voltage filter value of each available article when the rule runs
 * inside a feeder and that voltage lies below the device's minimum. GetEval pairs every
 * ShowFilterFact with every AvailableArticleFact. Select packs each pair, plus the device
 * minimums, into a SupplyVoltageData, and ShouldHideVoltageFilter tests it. CreateFact then turns
 * each passing record into a HideFilterValueFact carrying the article's voltage.
 */
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.Dalrilin.Configurator.Data;
using Cyravex.Product.Dalrilin.Configurator.Facts;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;
using Cyravex.Shared.Units;

using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Product.Dalrilin.Configurator.Rules.DeviceTypeSpecific
{
    internal class HideSupplyVoltageRule : Rule<IProductData>
    {
        private readonly Device _device;
        private readonly bool _isInFeeder;

        /// <summary>
        /// Snapshot for one filter/article pair. Both the AC and DC article properties are read
        /// whatever the filter. At most one of IsAcVoltage and IsDcVoltage is true, because they
        /// test one FilterId against two different ids.
        /// </summary>
        internal class SupplyVoltageData
        {
            public bool IsAcVoltage { get; set; }

            public bool IsDcVoltage { get; set; }

            public ValueWithUnit AcVoltage { get; set; }

            public ValueWithUnit DcVoltage { get; set; }

            public string FilterId { get; set; }

            public FilterImplementation FilterImplementation { get; set; }

            public string MinimumSupplyVoltageAc { get; set; }

            public string MinimumSupplyVoltageDc { get; set; }
        }

        /// <summary>
        /// The device may be null. GetSupplyVoltageData reads it with ?., which leaves both
        /// minimums null, and then ShouldHideVoltageFilter returns false.
        /// </summary>
        public HideSupplyVoltageRule(Device device, bool isInFeeder)
        {
            _device = device;
            _isInFeeder = isInFeeder;
        }

        /// <inheritdoc/>
        protected override Evaluator GetEval() =>
            For<ShowFilterFact>()
            .AndFor<AvailableArticleFact>()
            .Select(GetSupplyVoltageData)
            .Where(ShouldHideVoltageFilter)
            .Assert<HideFilterValueFact>(CreateFact);

        private SupplyVoltageData GetSupplyVoltageData(ShowFilterFact showFilterFact, AvailableArticleFact articleFact) =>
            new()
            {
                IsAcVoltage = showFilterFact.FilterId == "MainArticleSelection.SupplyVoltageAc",
                IsDcVoltage = showFilterFact.FilterId == "MainArticleSelection.SupplyVoltageDc",
                AcVoltage = Data.GetProperty(articleFact.Mlfb, "PMD_AAF590_001_000"),
                DcVoltage = Data.GetProperty(articleFact.Mlfb, "PMD_AAC011_001_000"),
                FilterId = showFilterFact.FilterId,
                FilterImplementation = showFilterFact.Implementation,
                MinimumSupplyVoltageAc = _device?.GetProperty("MinimumSupplyVoltageAc")?.ToString(),
                MinimumSupplyVoltageDc = _device?.GetProperty("MinimumSupplyVoltageDc")?.ToString(),
            };

        /// <summary>
        /// Example: in a feeder whose AC minimum reads as 24 V via As(Unit.Volt), an article whose
        /// AC property is 12 V has that value hidden in the AC filter, while a 24 V article is not
        /// hidden.
        /// </summary>
        private bool ShouldHideVoltageFilter(SupplyVoltageData supplyVoltageData)
        {
            // Outside a feeder, or when the device gives neither minimum, nothing is hidden.
            if (!_isInFeeder || (supplyVoltageData.MinimumSupplyVoltageAc is null && supplyVoltageData.MinimumSupplyVoltageDc is null))
            {
                return false;
            }

            if (supplyVoltageData.IsAcVoltage && supplyVoltageData.AcVoltage < supplyVoltageData.MinimumSupplyVoltageAc.As(Unit.Volt))
            {
                return true;
            }

            if (supplyVoltageData.IsDcVoltage && supplyVoltageData.DcVoltage < supplyVoltageData.MinimumSupplyVoltageDc.As(Unit.Volt))
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Called only for records that passed ShouldHideVoltageFilter, which returns true only
        /// with IsAcVoltage or IsDcVoltage set, so one of the two branches always assigns Value.
        /// </summary>
        private static void CreateFact(HideFilterValueFact hideFilterValueFact, SupplyVoltageData supplyVoltageData)
        {
            if (supplyVoltageData.IsAcVoltage)
            {
                hideFilterValueFact.Value = new SingleFilterValue(supplyVoltageData.FilterImplementation, supplyVoltageData.AcVoltage);
            }
            else if (supplyVoltageData.IsDcVoltage)
            {
                hideFilterValueFact.Value = new SingleFilterValue(supplyVoltageData.FilterImplementation, supplyVoltageData.DcVoltage);
            }

            hideFilterValueFact.FilterId = supplyVoltageData.FilterId;
        }
    }
}
