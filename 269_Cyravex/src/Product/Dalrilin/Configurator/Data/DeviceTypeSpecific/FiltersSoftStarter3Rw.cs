/*
 * Chooses the filter implementation for soft starter device types, from a filter definition alone
 * or, for the mains voltage filter, from the selected value as well. SpecificFilters creates this
 * factory with the device type string for all five 3RW types it lists. That string is kept so the
 * voltage mapping applies to 3RW30 and 3RW40 only. Definitions it does not recognise get a
 * NullFilter, so callers receive a filter object in every case.
 */
using Cyravex.Business.SelectionTool.Constants;
using Cyravex.Product.Dalrilin.Configurator.Data.DeviceTypeSpecific;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;
using Cyravex.Shared.Units;

namespace Cyravex.Product.Dalrilin.Configurator.Data.DeviceTypeSpecific
{
    internal class FiltersSoftStarter3Rw : ISpecificFilterFactory
    {
        /// <summary>
        /// Device type as passed in by SpecificFilters; only Voltage reads it.
        /// </summary>
        private readonly string _deviceType;

        public FiltersSoftStarter3Rw(string deviceType) => _deviceType = deviceType;

        /// <summary>
        /// Without a value, only the hardcoded control supply voltage definition gets a real
        /// filter, which compares each product against the filter value's Id.
        /// </summary>
        public FilterImplementation GetImplementation(FilterDefinition definition)
        {
            if (definition.Id == "MainArticleSelection.Hardcoded_ControlSupplyVoltage")
            {
                return new ControlSupplyVoltageFilter(definition);
            }

            return new NullFilter(definition);
        }

        /// <summary>
        /// With a value, only the mains voltage definition is mapped, and the value picks which
        /// fixed identifier the resulting HasValueFilter checks.
        /// </summary>
        public FilterImplementation GetImplementation(FilterDefinition definition, ValueWithUnit value)
        {
            if (definition.Id == "MainArticleSelection.Netzspannung")
            {
                return Voltage(definition, value);
            }

            return new NullFilter(definition);
        }

        private FilterImplementation Voltage(FilterDefinition definition, ValueWithUnit value)
        {
            // 3RW50, 3RW52 and 3RW55 also reach this factory, but they leave here with a
            // NullFilter whatever the voltage is.
            if (_deviceType != "3RW30" && _deviceType != "3RW40") return new NullFilter(definition);

            const string voltageId = "MainArticleSelection.Netzspannung";
            
            // Each option is compared as a string-unit value built from the suffix of its full
            // selection id. The checks run in order and the first equal one wins: a value equal to
            // the 230V option returns a HasValueFilter on the identifier in the second branch.
            if (value == MainArticleSelectionIds.GetSuffix($"{voltageId}.115V")
                .As(Unit.String))
            {
                return new HasValueFilter(definition, "PMD_AAJ040_001_000");
            }
            
            if (value == MainArticleSelectionIds.GetSuffix($"{voltageId}.230V")
                    .As(Unit.String))
            {
                return new HasValueFilter(definition, "PMD_AAJ023_001_000");
            }
            
            if (value == MainArticleSelectionIds.GetSuffix($"{voltageId}.400V")
                    .As(Unit.String))
            {
                return new HasValueFilter(definition, "PMD_AAJ108_001_000");
            }
            
            if (value == MainArticleSelectionIds.GetSuffix($"{voltageId}.500V")
                    .As(Unit.String))
            {
                return new HasValueFilter(definition, "PMD_AAJ043_001_000");
            }

            if (value == MainArticleSelectionIds.GetSuffix($"{voltageId}.110_120V")
                    .As(Unit.String))
            {
                return new HasValueFilter(definition, "PMD_AAJ127_001_000");
            }

            if (value == MainArticleSelectionIds.GetSuffix($"{voltageId}.200_208V")
                    .As(Unit.String))
            {
                return new HasValueFilter(definition, "PMD_AAJ125_001_000");
            }

            if (value == MainArticleSelectionIds.GetSuffix($"{voltageId}.220_230V")
                    .As(Unit.String))
            {
                return new HasValueFilter(definition, "PMD_AAJ018_001_000");
            }

            if (value == MainArticleSelectionIds.GetSuffix($"{voltageId}.460_480V")
                    .As(Unit.String))
            {
                return new HasValueFilter(definition, "PMD_AAJ081_001_000");
            }

            if (value == MainArticleSelectionIds.GetSuffix($"{voltageId}.575_600V")
                    .As(Unit.String))
            {
                return new HasValueFilter(definition, "PMD_AAJ105_001_000");
            }

            // A voltage matching none of the nine options gets a NullFilter rather than an error.
            return new NullFilter(definition);
        }

        private sealed class ControlSupplyVoltageFilter : FilterImplementation
        {
            public ControlSupplyVoltageFilter(FilterDefinition definition) : base(definition)
            {
            }

            public override bool CanHaveNoData => false;

            public override FilterValue GetFilterValue(IProductData data,string mlfb)
            {
                return null;
            }

            public override bool MatchesFilter(IProductData data,string mlfb, FilterValue value)
            {
                // A product matches only when its control supply voltage data, read for this mlfb,
                // is valid and its string form equals the selected filter value's Id.
                var product = new ControlSupplyVoltageData(data,mlfb);
                return product.IsValid && product.ToString() == value.Id;
            }
        }
    }
}
