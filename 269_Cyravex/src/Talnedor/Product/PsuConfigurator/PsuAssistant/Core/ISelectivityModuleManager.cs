/*
 * Finds selectivity modules from a power supply string and a set of current consumptions.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects;
namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core
{
    public interface ISelectivityModuleManager
    {
        /// <summary>
        /// The necessary and possible lookups share their parameters, while
        /// HasPossibleSelectivityModules needs only the power supply.
        /// </summary>
        IEnumerable<ISelectivityModule> GetNecessarySelectivityModules(
            string powerSupply,
            IEnumerable<ValueWithUnit> currentConsumptions);

        IEnumerable<ISelectivityModule> GetPossibleSelectivityModules(
            string powerSupply,
            IEnumerable<ValueWithUnit> currentConsumptions);

        bool HasPossibleSelectivityModules(string powerSupply);
    }
}
