/*
 * Builds a fixed network setup for a device that has no network interfaces. The setup is a module
 * with three Profinet interfaces and seven ports, plus five antennas wired to the ports.
 * OnDeviceSelected queues a pair of device graph and device for each device without interfaces.
 * Then resolves the global solution graph and builds the setup for each queued pair, then replaces
 * the device subgraph. It inserts a passed fact at the end. When returns false without checking
 * anything.
 */
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules;
using Cyravex.SelectionTool.Business.Rules.IndustrialCommunication.Auto;
using Cyravex.SelectionTool.Business.Rules.IdentificationSystems;
using Cyravex.SelectionTool.Business.Rules.IdentificationSystems.Auto;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;
using Cyravex.SelectionTool.Business.Rules.IndustrialCommunication;
using Cyravex.Business.SelectionTool.Specific.IndustrialCommunication;
using Cyravex.Business.SelectionTool.Specific.IoLink;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.IndustrialCommunication.Auto
{
    /// <summary>
    /// Set and calculated defined a default networks selection for the selected industrial components
    /// </summary>
    public class DefinedNetworkComponentsAutoRule : BaseDeviceAutoRule
    {
        /// <summary>
        /// Adds five antennas to the device and pairs each with the interface it belongs to: three
        /// with the first interface in the order GetNetworkInterfaces returns, and two with the
        /// second.
        /// </summary>
        private IEnumerable<Tuple<Antenna, NetworkInterface>> GetAntennas(ISolutionGraph solutionGraph, Device device)
        {
            ArgumentNullException.ThrowIfNull(solutionGraph, nameof(solutionGraph));
            ArgumentNullException.ThrowIfNull(device, nameof(device));

            List<NetworkInterface> networkInterfaces = device.GetNetworkInterfaces(solutionGraph).ToList();

            // Throws a RuleException when the device has no interface, so no antennas are added
            // without an interface to pair them with.
            if (!networkInterfaces.Any())
            {
                throw new RuleException(this, "no network interface found.");
            }

            List<Tuple<Antenna, NetworkInterface>> result = new List<Tuple<Antenna, NetworkInterface>>();

            // These three antennas share one article number and all map to the first interface.
            for (var i = 0; i < 3; i++)
            {
                Antenna antenna = new Antenna("6GK5795-6DC00-0AA0");
                device.Add(antenna, solutionGraph);
                result.Add(new Tuple<Antenna, NetworkInterface>(antenna, networkInterfaces[0]));
            }

            // These two antennas share a different article number and map to the second interface.
            for (var i = 0; i < 2; i++)
            {
                Antenna antenna = new Antenna("6GK5793-8DJ00-0AA0");
                device.Add(antenna, solutionGraph);
                result.Add(new Tuple<Antenna, NetworkInterface>(antenna, networkInterfaces[1]));
            }

            return result;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);

            IEnumerable<NetworkInterface>? networkInterfaces = device.GetNetworkInterfaces(deviceGraph);

            // A null interface list and an empty one are treated the same; a device with at least
            // one interface is not queued.
            if (networkInterfaces == null || !networkInterfaces.Any()){
            // The graph and the device go in as a two-element array, which is the shape Then
            // checks for.
            WhenResults.Add(
                    new RuleConstraint(new object[] { deviceGraph, device }, this)
                    );
            }
        }

        /// <summary>
        /// Adds a module with three Profinet interfaces numbered 0 to 2, then creates ports on
        /// them: three antenna ports on the first, three on the second, and one RJ45 port on the
        /// third.
        /// </summary>
        private void TestCreateInterfaceAndPorts(ISolutionGraph solutionGraph, Device device)
        {
            ArgumentNullException.ThrowIfNull(solutionGraph, nameof(solutionGraph));
            ArgumentNullException.ThrowIfNull(device, nameof(device));

            Module module = SolutionFactory.CreateModule("6GK5788-2GD00-0AB0");
            device.Add(module, solutionGraph);

            NetworkInterface network1 = SolutionFactory.CreateNetworkInterface("Interface1", "Profinet", 0);
            NetworkInterface network2 = SolutionFactory.CreateNetworkInterface("Interface2", "Profinet", 1);
            NetworkInterface network3 = SolutionFactory.CreateNetworkInterface("Interface3", "Profinet", 2);

            solutionGraph.AddNode(network1);
            solutionGraph.AddNode(network2);
            solutionGraph.AddNode(network3);

            solutionGraph.AddEdge(SolutionFactory.CreateIdentifiableAssociation(module, network1));
            solutionGraph.AddEdge(SolutionFactory.CreateIdentifiableAssociation(module, network2));
            solutionGraph.AddEdge(SolutionFactory.CreateIdentifiableAssociation(module, network3));

            // One counter runs across all three interfaces, so the seven ports get sequence
            // numbers 0 to 6 (Port_1 is 0, Port_7 is 6).
            int portSeq = 0;
            for (var i = 1; i <= 3; i++)
            {
                solutionGraph.AddEdge(SolutionFactory.CreatePort("Port_" + i, network1, "PlugType_Anntenna", portSeq));
                portSeq++;
            }
            for (var i = 4; i <= 6; i++){

            solutionGraph.AddEdge(SolutionFactory.CreatePort("Port_" + i, network2, "PlugType_Anntenna", portSeq));
                portSeq++;
            }
            solutionGraph.AddEdge(SolutionFactory.CreatePort("Port_7", network3, "PlugType_IE_RJ45", portSeq));


        }

        public override void Then()
        {
            base.Then();

            // The global graph is used for every change, and the per-device graph from the when
            // result is used only for the replacement at the end.
            ISolutionGraph? solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            if (solutionGraph == null)
            {
                throw new NullReferenceException("solutionGraph");
            }

            foreach (object[] whenResult in GetWhenResultObjects<object[]>())
            {
                // Entries that are not a two-element graph and device pair are skipped without
                // error.
                if (whenResult.Length == 2)
                {
                    if (whenResult[0] is ISolutionGraph deviceGraph && null != (whenResult[1] as Device))
                    {
    
                        Device device = (Device)whenResult[1];
                        // Interfaces and ports must exist before GetAntennas runs, because it
                        // reads the device's interfaces to pair the antennas.
                        TestCreateInterfaceAndPorts(solutionGraph, device);
                        List<Tuple<Antenna, NetworkInterface>> antennas = GetAntennas(solutionGraph, device).ToList();
                        foreach(NetworkInterface networkInterface in device.GetNetworkInterfaces(solutionGraph).ToList())
                        {
                          // Antennas are matched to an interface by reference, through the pairs
                          // GetAntennas built.
                          List<Antenna> networkInterfaceAntennas = (antennas.Where(item => (item.Item2 == networkInterface)).Select(item => item.Item1)).ToList();
                          if(networkInterfaceAntennas.Any()){
                            foreach(Port port in NetworkHelper.GetPorts(solutionGraph, networkInterface))
                            {
                                // Antennas are connected to ports in port order, one each, until
                                // they run out; for example three antennas on an interface with
                                // three ports fill every port, and two antennas on three ports
                                // leave the last port free.
                                if(!networkInterfaceAntennas.Any()){ break; }
                                var antenna = networkInterfaceAntennas.First();
                                NetworkHelper.Connect(solutionGraph, port, antenna);
                                networkInterfaceAntennas.Remove(antenna);

                            }


                          }
          
                        }
                        RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device,
                            this,
                            solutionGraph,
                           FactLocator
                           
                            
                            );


                  
                    }
                }
            }
            // Inserted even when no when result was processed.
            FactLocator.Insert(new RulePassedFact<DefinedNetworkComponentsAutoRule>(), this);
        }

        public override bool When()
        {
            // Returns false regardless of the state of the graph.
            return false;
        }
    }
}
