/*
 * Answers 24 V DC supply questions for one DeviceTypeId. It says whether an article supports 24 V
 * DC and how many network interfaces of a given type it needs. It also says which interfaces
 * supply power, what current they deliver, and whether a supply interface may feed only one
 * consumer. For a power supply device it gives the persistent concurrency factor and the load
 * current reserve.
 */
using Cyravex.Annotations;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt.Supply
{
    public interface IDc24VoltSupplyCalculator
    {
        string DeviceTypeId { get; }

        /// <summary>
        /// The solution graph is optional and marked CanBeNull, so implementations must also answer
        /// when no graph is passed.
        /// </summary>
        int NumberOfNetworkInterfacesNeededForArticle(Article article, string interfaceType,
                                                      [CanBeNull]ISolutionGraph solutionGraph = null);

        bool SupportsDc24Volt(Article article);

        bool MayOnlyProvideOneConsumerPerSupplyInterface(ISolutionGraph solutionGraph, Article article);

        bool IsPowerSupplyingInterface(ISolutionGraph solutionGraph, NetworkInterface networkInterface);

        ValueWithUnit GetOutputCurrent(ISolutionGraph graph, NetworkInterface networkInterface);

        int GetPersistentConcurrencyFactor(Device powerSupply);

        ValueWithUnit GetPersistentLoadCurrentReserve(Device powerSupply);
    }
}
