/*
 * Holds device calculators and supply calculators in two in-memory lists, filled through the
 * overloaded Add and handed out in insertion order.
 */
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt.Supply;
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt
{
    public sealed class Dc24VoltCalculatorRepository : IDc24VoltCalculatorRepository
    {
        /// <summary>
        /// Null and duplicate entries are stored as given.
        /// </summary>
        private readonly List<IDc24VoltCalculator> _calculators = new List<IDc24VoltCalculator>();
        private readonly List<IDc24VoltSupplyCalculator> _supplyCalculators = new List<IDc24VoltSupplyCalculator>();

        public void Add(IDc24VoltCalculator calculator)
        {
            _calculators.Add(calculator);
        }

        public void Add(IDc24VoltSupplyCalculator calculator)
        {
            _supplyCalculators.Add(calculator);
        }


        public IEnumerable<IDc24VoltCalculator> GetCalculators()
        {
            // Returns the backing list itself, so calculators added later also show up in a
            // sequence obtained earlier.
            return _calculators;
        }

        public IEnumerable<IDc24VoltSupplyCalculator> GetSupplyCalculators()
        {
            return _supplyCalculators;
        }
    }
}
