/*
 * Helper for the Psu assistant. It holds selection state such as product line, input voltage type,
 * concurrency factor and load current reserve. It also answers graph queries: which devices and
 * network interfaces are on Dc24V, which consumers a power supply feeds, and how much current a
 * device, article or network interface draws.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.Dc24Volt;
namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core
{
    public interface IPsuAssistantHelper
    {
        ObservableCollection<string> AvailablePsusBySelectedProductLine { get; }

        int ConcurrencyFactor { get; set; }

        double LoadCurrentReserve { get; set; }

        List<PowerSupplyData> PowerSupplyData { get; }

        string SelectedInputVoltageType { get; set; }

        string SelectedPsuProductLine { get; set; }

        IEnumerable<Article> GetArticlesInDevice(Device device);

        IEnumerable<Device> GetConnectedConsumers(Device powerSupply);

        /// <summary>
        /// The three overloads differ only in what is measured, a Device, an Article or a
        /// NetworkInterface, each within the given ISolutionGraph.
        /// </summary>
        CurrentConsumptionInfo GetCurrentConsumption(ISolutionGraph solutionGraph, Device device);

        CurrentConsumptionInfo GetCurrentConsumption(ISolutionGraph solutionGraph, Article article);

        CurrentConsumptionInfo GetCurrentConsumption(ISolutionGraph solutionGraph, NetworkInterface networkInterface);

        IEnumerable<Device> GetDc24VDevices(ISolutionGraph solutionGraph);

        IEnumerable<NetworkInterface> GetDc24VNetworkInterfaces(ISolutionGraph solutionGraph, Article article);

        IEnumerable<Device> GetDevices(IEnumerable<NetworkInterface> networkInterfaces);

        /// <summary>
        /// Takes the IProductService from the caller, as GetDevicesFromSolution does.
        /// </summary>
        bool IsPsu8600(string articleNumber, IProductService productService);

        void UpdateOptions();

        IEnumerable<KeyValuePair<int, string>> GetModulesInDevice(Device device);
        IEnumerable<Device> GetDevicesFromSolution(ISolutionGraph solutionGraph, IProductService productService);
    }
}
