/*
 * Stores two kinds of calculator, IDc24VoltCalculator and IDc24VoltSupplyCalculator. Each kind is
 * added through its own Add overload and read back through its matching getter.
 */
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt.Supply;
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt
{
    /// <summary>
    /// Repository for <see cref="IDc24VoltCalculator"/>.
    /// </summary>
    public interface IDc24VoltCalculatorRepository
    {
        /// <summary>
        /// Adds a general calculator, which GetCalculators returns later.
        /// </summary>
        void Add(IDc24VoltCalculator calculator);

        /// <summary>
        /// Adds a supply calculator, which GetSupplyCalculators returns later, separate from the
        /// general ones.
        /// </summary>
        void Add(IDc24VoltSupplyCalculator calculator);

        IEnumerable<IDc24VoltCalculator> GetCalculators();

        IEnumerable<IDc24VoltSupplyCalculator> GetSupplyCalculators();
    }
}
