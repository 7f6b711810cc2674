/*
 * Declares the 24 V DC supply calculations for articles, network interfaces, networks and devices
 * in a solution graph. Most queries take the graph first and return currents as plain doubles,
 * while output current and persistent load current reserve come as ValueWithUnit. Beyond currents
 * it covers creating and removing network interfaces, 1L and 2L supply relations, reading and
 * setting load currents, data validity checks and power supply detection.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Shared.Units;
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Services
{
    public interface IDc24VoltCalculationService
    {
        bool AreCurrentsDefinedByUser(Device device);

        NetworkInterface CreateAndGetNetworkInterface(ISolutionGraph solutionGraph, Article article, string interfaceType);

        /// <summary>
        /// Takes the maximum consumption as ValueWithUnit, while CreateAndGetNetworkInterface
        /// builds one interface for an article and an interface type string and returns it.
        /// </summary>
        void CreateNetworkInterfaces(ISolutionGraph graph, Device device, ValueWithUnit maxConsumption);

        IEnumerable<Article> GetArticlesWhichShouldHaveRedundantNetworkInterfaces(ISolutionGraph solutionGraph, Device device);

        IEnumerable<Article> GetArticlesWithMandatorySeparateInfeed(ISolutionGraph solutionGraph, Device device);

        IEnumerable<Article> GetArticlesWithOptionalSeparateInfeed(ISolutionGraph solutionGraph, Device device);

        /// <summary>
        /// Overloaded on Network, Device, NetworkInterface and Article; C# picks the overload from
        /// the argument's compile-time type, not its runtime type.
        /// </summary>
        double GetCurrentConsumption(ISolutionGraph solutionGraph, Network network);

        double GetCurrentConsumption(ISolutionGraph solutionGraph, Device device);

        double GetCurrentConsumption(ISolutionGraph solutionGraph, NetworkInterface networkInterface);

        /// <summary>
        /// 1L and 2L variants exist for network interfaces, but for articles only 1L has a
        /// GetCurrentConsumption variant, while GetCurrentConsumptionMax2L does take an article.
        /// </summary>
        double GetCurrentConsumption1L(ISolutionGraph solutionGraph, NetworkInterface networkInterface);

        double GetCurrentConsumption2L(ISolutionGraph solutionGraph, NetworkInterface networkInterface);

        double GetCurrentConsumption(ISolutionGraph solutionGraph, Article articleInSegment);

        double GetCurrentConsumption1L(ISolutionGraph solutionGraph, Article article);

        /// <summary>
        /// Mirrors the four GetCurrentConsumption overloads, so the maximum and the plain value can
        /// be asked for the same object kinds.
        /// </summary>
        double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, Article articleInSegment);

        double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, NetworkInterface networkInterface);

        double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, Network network);

        double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, Device device);

        double GetCurrentConsumptionMax1L(ISolutionGraph solutionGraph, Article article);

        /// <summary>
        /// Paired with SetLoadCurrent1L and SetLoadCurrent2L, which take a double per article.
        /// </summary>
        double GetLoadCurrent1L(ISolutionGraph solutionGraph, Article article);

        double GetLoadCurrent2L(ISolutionGraph solutionGraph, Article article);

        bool IsDataValid(Device device);

        bool IsDc24VPowerSupply(string articleMlfb);

        /// <summary>
        /// The maximum output current comes back through an out parameter, which C# requires to be
        /// assigned on every return path, also when the result is false.
        /// </summary>
        bool IsOutputCurrentExceeded(IEnumerable<double> currentConsumptions, string baseOnArticle, out ValueWithUnit maxOutputCurrent);

        bool IsSuppliedBy1L(ISolutionGraph solutionGraph, Article article);

        bool IsSuppliedBy2L(ISolutionGraph solutionGraph, Article article);

        bool IsSupplyFor1L(ISolutionGraph solutionGraph, Article article);

        bool IsSupplyFor2L(ISolutionGraph solutionGraph, Article article);

        bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article);

        bool NeedsNetworkInterface2L(ISolutionGraph solutionGraph, Article article);

        /// <summary>
        /// One overload counts needed interfaces from the article in the graph, the other from an
        /// mlfb string alone, both for a given interface type.
        /// </summary>
        int NumberOfNetworkInterfacesNeededForArticle(ISolutionGraph solutionGraph, Article article, string interfaceType);

        int NumberOfNetworkInterfacesNeededForArticle(string mlfb, string interfaceType);

        bool MayOnlyProvideOneConsumerPerSupplyInterface(ISolutionGraph solutionGraph, Article article);

        void RemoveNetworkInterfaces(ISolutionGraph solutionGraph, IEnumerable<NetworkInterface> networkInterfaces);

        void SetLoadCurrent1L(ISolutionGraph solutionGraph, Article article, double value);

        void SetLoadCurrent2L(ISolutionGraph solutionGraph, Article article, double value);

        bool SupportsDetailedCalculation(Device device);

        bool IsPowerSupplyingInterface(ISolutionGraph solutionGraph, NetworkInterface networkInterface);

        ValueWithUnit GetOutputCurrent(ISolutionGraph graph, Device device);

        double GetCurrentConsumptionMax2L(ISolutionGraph solutionGraph, Article article);

        /// <summary>
        /// The two Persistent getters take only the power supply Device, with no graph.
        /// </summary>
        int GetPersistentConcurrencyFactor(Device powerSupply);

        ValueWithUnit GetPersistentLoadCurrentReserve(Device powerSupply);

        /// <summary>
        /// The article's own consumption (without what it feeds on).
        /// </summary>
        double GetCurrentConsumptionOwn(ISolutionGraph solutionGraph, Article article);

        /// <summary>
        /// True when the article is supplied with a voltage other than 24 V DC.
        /// </summary>
        bool HasOtherSupplyVoltage(ISolutionGraph solutionGraph, Article article);

        /// <summary>
        /// Boolean check on the 2L side alone, next to GetLoadCurrent2L and SetLoadCurrent2L.
        /// </summary>
        bool CanHaveLoadCurrent2L(ISolutionGraph solutionGraph, Article article);

        /// <summary>
        /// True when one of the device's interfaces supplies power, or the device itself is a power supply.
        /// </summary>
        bool IsPowerSupply(ISolutionGraph graph, Device device);
    }
}
