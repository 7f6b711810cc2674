/*
 * Connects a device's supplying interface with unconnected "Dc24Volt" interfaces of other devices,
 * as a WPF command. CanExecute requires a connection mode, a device whose power-supply article has
 * Dc24V interfaces, and at least one interface anywhere in the graph that CanBeConnected accepts.
 * Execute repeats that test. AddConsumersToConnectTo then fills a ConnectNetworkInterfacesCommand
 * with the supplying interface's network, the accepted interfaces of other devices and, last, the
 * supplying interface itself, and that command is executed. During a pass, a fresh list of
 * power-supply articles admits at most one power-supply interface per article.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Views.Commands
{
    public class AutoConnectCommand : ICommand
    {
        private readonly IProductService _productService;

        public AutoConnectCommand(IProductService productService)
        {
            _productService = productService;
        }

        public bool CanExecute(object parameter)
        {
            // Returns false for a parameter of another type, a null mode or a null device; the
            // graph itself is not checked.
            var param = parameter as AutoConnectCommandParameter;
            if (param?.ConnectionMode == null || param.DeviceToConnect == null)
            {
                return false;
            }

            var psuArticle = Dc24VoltNetworkHelper.GetPowerSupplyArticle(param.DeviceToConnect, param.SolutionGraph);

            if (psuArticle == null)
            {
                return false;
            }

            var psuOutputInterfaces = Dc24VoltNetworkHelper.GetDc24VNetworkInterface(param.SolutionGraph, psuArticle);
            if (!psuOutputInterfaces.Any())
            {
                return false;
            }

            // Each interface gets its own empty article list here, so the once-per-article rule of
            // ShouldBeConsideredFor does not narrow this test; the device's own interfaces are
            // included too, unlike in AddConsumersToConnectTo.
            return param.SolutionGraph.GetIdentifiables<NetworkInterface>().Any(
                ni => CanBeConnected(ni, param.SolutionGraph, param.ConnectionMode.Value, new List<Article>()));
        }

        public void Execute(object parameter)
        {
            var param = parameter as AutoConnectCommandParameter;
            if (param?.ConnectionMode == null)
            {
                return;
            }

            // Repeats the full check, so a direct Execute call that skips CanExecute does nothing
            // when no connection is possible.
            if (!CanExecute(parameter))
            {
                return;
            }

            var connectCommand = new ConnectNetworkInterfacesCommand();
            AddConsumersToConnectTo(connectCommand, param.DeviceToConnect, param.SolutionGraph, param.ConnectionMode.Value);
            connectCommand.Execute(null);
        }

        /// <summary>
        /// Ties re-evaluation to CommandManager.RequerySuggested, so WPF requeries on its own input
        /// events and after RaiseCanExecuteChanged.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public void RaiseCanExecuteChanged()
        {
            CommandManager.InvalidateRequerySuggested();
        }

        private void AddConsumersToConnectTo(ConnectNetworkInterfacesCommand command, Device device,
            ISolutionGraph solutionGraph, ConnectModes connectionMode)
        {
            // Null when the device is null or its power-supply article has no supplying interface,
            // in which case nothing is added to the command.
            var dc24VoltSupplyingInterface = GetDc24VoltSupplyingInterface(device, solutionGraph);

            if (null == dc24VoltSupplyingInterface)
            {
                return;
            }

            var network = NetworkHelper.GetNetwork(solutionGraph, dc24VoltSupplyingInterface);

            var psuList = new List<Article>();
            // Where is deferred, so this filter, and with it the filling of psuList, runs once
            // inside AddRange; enumerating it a second time would reject power-supply interfaces
            // already recorded in psuList.
            var networkInterfacesToConnect = solutionGraph
                .GetIdentifiables<NetworkInterface>().Where(ni => NetworkHelper.GetDeviceForNetworkInterface(solutionGraph, ni) != device
                                                                 && CanBeConnected(ni, solutionGraph, connectionMode, psuList));


            command.Network = network;
            command.NetworkInterfaces.AddRange(networkInterfacesToConnect);
            // The supplying interface goes in after all consumers; the filter above never yields
            // it, because ShouldBeConsideredFor rejects power-supplying interfaces.
            command.NetworkInterfaces.Add(dc24VoltSupplyingInterface);
        }

        /// <summary>
        /// Accepts only interfaces whose NetworkType is "Dc24Volt" and that belong to no network
        /// yet, then lets the mode decide.
        /// </summary>
        private bool CanBeConnected(NetworkInterface networkInterface, ISolutionGraph solutionGraph,
            ConnectModes mode, ICollection<Article> psuList)
        {
            if (networkInterface.NetworkType != "Dc24Volt")
            {
                return false;
            }

            if (IsAlreadyConnected(networkInterface, solutionGraph))
            {
                return false;
            }

            return ShouldBeConsideredFor(mode, networkInterface, solutionGraph, psuList);
        }

        /// <summary>
        /// Power-supplying interfaces are always rejected. In mode All, a "Dc24VoltPowerSupply"
        /// interface passes only if its article is not yet in psuList, so two such interfaces on
        /// one article give true and then false. "Dc24Volt1L" passes for All or Dc24Volt1L,
        /// "Dc24Volt2L" passes for All or Dc24Volt2L, and any other type fails.
        /// </summary>
        private bool ShouldBeConsideredFor(ConnectModes mode, NetworkInterface networkInterface,
            ISolutionGraph solutionGraph, ICollection<Article> psuList)
        {
            if (Dc24VoltNetworkInterfaceHelper.IsPowerSupplyingInterface(_productService, solutionGraph, networkInterface))
            {
                return false;
            }

            var interfaceType = networkInterface.GetProperty("Dc24VoltInterfaceType")?.ToString();
            if (interfaceType == "Dc24VoltPowerSupply"
                && mode == ConnectModes.All)
            {
                var article = Cyravex.Business.SelectionTool.Model.Network.NetworkHelper.GetArticleForNetworkInterface(solutionGraph, networkInterface);
                if (!psuList.Contains(article))
                {
                    psuList.Add(article);
                    return true;
                }
            }

            if (interfaceType == "Dc24Volt1L")
            {
                if (mode == ConnectModes.All || mode == ConnectModes.Dc24Volt1L)
                {
                    return true;
                }
            }

            if (interfaceType == "Dc24Volt2L")
            {
                if (mode == ConnectModes.All || mode == ConnectModes.Dc24Volt2L)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// An interface counts as connected whenever NetworkHelper.GetNetwork finds a network for
        /// it.
        /// </summary>
        private static bool IsAlreadyConnected(NetworkInterface networkInterface, ISolutionGraph solutionGraph)
        {
            return null != NetworkHelper.GetNetwork(solutionGraph, networkInterface);
        }

        /// <summary>
        /// Picks the first interface of the device's power-supply article that
        /// Dc24VoltNetworkInterfaceHelper reports as power-supplying, or null if there is none.
        /// </summary>
        private NetworkInterface GetDc24VoltSupplyingInterface(Device device, ISolutionGraph solutionGraph)
        {
            if (null == device)
            {
                return null;
            }
            var psuArticle = Dc24VoltNetworkHelper.GetPowerSupplyArticle(device, solutionGraph);

            return Dc24VoltNetworkHelper.GetDc24VNetworkInterface(solutionGraph, psuArticle)
                .FirstOrDefault(ni => Dc24VoltNetworkInterfaceHelper.IsPowerSupplyingInterface(_productService, solutionGraph, ni));
        }
    }

    /// <summary>
    /// Immutable input for both command methods; a null ConnectionMode makes CanExecute false and
    /// makes Execute return at once.
    /// </summary>
    public class AutoConnectCommandParameter
    {
        public AutoConnectCommandParameter(Device toConnect, ISolutionGraph solutionGraph,
            ConnectModes? connectionMode)
        {
            DeviceToConnect = toConnect;
            ConnectionMode = connectionMode;
            SolutionGraph = solutionGraph;
        }

        public Device DeviceToConnect { get; }
        public ISolutionGraph SolutionGraph { get; }
        public ConnectModes? ConnectionMode { get; }
    }
}
