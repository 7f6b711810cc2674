// Narrows the values of the Dalrilin control supply voltage filters by the chosen voltage type (missing from the first commit).
using System.Collections.Generic;
using System.Linq;
using Cyravex.Product.Dalrilin.Configurator;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Core
{
    internal static class DalrilinConfiguratorHelper
    {
        private const string Prefix = "MainArticleSelection.ControlSupplyVoltage";
        private const string TypeFilter = Prefix + "Type";

        /// <summary>
        /// A voltage filter of one control supply voltage type (AC50Hz/AC60Hz: "AC", DC: "DC", ACDC_*: "AC/DC", as the
        /// show-filter rules pair them; a family suffix such as "_(3RA21/3RA22)" pairs with the type filter of the same
        /// suffix) offers its values only while that type, or no type, is chosen. Every other filter keeps its values.
        /// </summary>
        public static IEnumerable<FilterValue> GetControlSupplyVoltageTypeFilters(FilterDefinition definition, IReadOnlyManager manager,
                                                                                  IEnumerable<FilterValue> values)
        {
            var id = definition.Id;
            if (!id.StartsWith(Prefix) || id.StartsWith(TypeFilter))
            {
                return values;
            }

            var rest = id.Substring(Prefix.Length);
            var familySuffix = rest.Contains("_(") ? rest.Substring(rest.IndexOf("_(")) : string.Empty;
            var type = rest.StartsWith("ACDC") ? "AC/DC" : rest.StartsWith("AC") ? "AC" : rest.StartsWith("DC") ? "DC" : null;
            var typeDefinition = manager.GetMainModuleFilters().FirstOrDefault(d => d.Id == TypeFilter + familySuffix);
            if (type == null || typeDefinition == null)
            {
                return values;
            }

            var selectedType = manager.GetSelectedFilterValue(typeDefinition);
            return selectedType == null || selectedType.Id == type ? values : Enumerable.Empty<FilterValue>();
        }
    }
}
