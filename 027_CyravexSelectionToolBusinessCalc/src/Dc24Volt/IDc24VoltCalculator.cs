/*
 * Declares the contract for device-specific 24 V DC calculators. It covers current consumption,
 * load current, supply relations between articles and separate infeed rules. Most queries come in
 * overall, 1L and 2L variants and are evaluated over a solution graph.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt
{
    public interface IDc24VoltCalculator
    {
        bool AreCurrentsDefinedByUser { get; }
        string DeviceType { get; }
        bool CanHaveInfeed2L(ISolutionGraph solutionGraph, Article article);
        /// <summary>
        /// Default interface member: implementations that do not override it report that no article
        /// can have a 2L load current.
        /// </summary>
        public bool CanHaveLoadCurrent2L(ISolutionGraph solutionGraph, Article article)
        {
            return false;
        }

        IEnumerable<Article> GetArticlesWhichShouldHaveRedundantNetworkInterfaces(ISolutionGraph solutionGraph, Device device);
        IEnumerable<Article> GetArticlesWithMandatorySeparateInfeed(ISolutionGraph solutionGraph, Device device);
        IEnumerable<Article> GetArticlesWithOptionalSeparateInfeed(ISolutionGraph solutionGraph, Device device);
        /// <summary>
        /// The overloads let consumption be queried per network interface or per article in a
        /// segment. The Own variants take only the article, without a graph.
        /// </summary>
        double GetCurrentConsumption(ISolutionGraph solutionGraph, NetworkInterface networkInterface);
        double GetCurrentConsumption(ISolutionGraph solutionGraph, Article articleInSegment);
        double GetCurrentConsumption1L(ISolutionGraph solutionGraph, NetworkInterface networkInterface);
        double GetCurrentConsumption1L(Article article);
        double GetCurrentConsumption2L(ISolutionGraph solutionGraph, NetworkInterface networkInterface);
        double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, NetworkInterface networkInterface);
        double GetCurrentConsumptionMax1L(Article article, ISolutionGraph solutionGraph);
        double GetCurrentConsumptionMax2L(Article article, ISolutionGraph solutionGraph);
        double GetCurrentConsumptionOwn(Article article);
        double GetCurrentConsumptionOwnMax(Article article);
        double GetLoadCurrent(ISolutionGraph graph, Article article);
        double GetLoadCurrent1L(ISolutionGraph graph, Article article);
        double GetLoadCurrent2L(ISolutionGraph graph, Article article);
        bool HasOtherSupplyVoltage(Article article);
        /// <summary>
        /// Takes a device like IsDataValid and SupportsDetailedCalculation, and tells whether this
        /// implementation handles that device.
        /// </summary>
        bool IsCalculatorFor(Device device);
        bool IsDataValid(Device device);
        bool IsSuppliedBy1L(ISolutionGraph solutionGraph, Article article);
        bool IsSuppliedBy2L(ISolutionGraph solutionGraph, Article article);
        bool IsSupplyFor1L(ISolutionGraph solutionGraph, Article article);
        bool IsSupplyFor2L(ISolutionGraph solutionGraph, Article article);
        bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article);
        /// <summary>
        /// Pairs with GetLoadCurrent; the 1L and 2L setters pair with their getters. All three take
        /// the value as a plain double with no unit.
        /// </summary>
        void SetLoadCurrent(Article article, double value);
        void SetLoadCurrent1L(Article article, double value);
        void SetLoadCurrent2L(Article article, double value);
        bool SupportsDetailedCalculation(Device device);
    }
}
