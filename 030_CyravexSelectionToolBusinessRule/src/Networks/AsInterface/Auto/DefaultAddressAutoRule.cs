/*
 * Assigns default AS-Interface addresses to ports that have none, one network per firing. When
 * collects AsInterface ports with an empty address, maps them to their networks through the
 * solution graph, and stores the first network and that network's unaddressed ports as
 * constraints. Then collects the addresses already used on that network and builds queues of free
 * A and B addresses from 1 to 31. It hands these out in port order, using B addresses only where
 * the port's article supports 62 slaves or B addresses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Networks.AsInterface.Auto
{
    public class DefaultAddressAutoRule : BaseRule
    {
        public DefaultAddressAutoRule()
        {
            RuleType = "Auto";
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            List<NetworkInterface> networkPorts = FactLocator.Resolve<NetworkInterface>(this).ToList();

            networkPorts = networkPorts.Where(np => ("AsInterface" == np.NetworkType
                                                    && String.IsNullOrEmpty(np.Address))).ToList();

            // With no unaddressed AS-Interface ports left, the completed fact is still inserted,
            // but the rule does not fire.
            if (!networkPorts.Any())
            {
                FactLocator.Insert(new RuleConditionCompletedFact<DefaultAddressAutoRule>(), this);
                return false;
            }

            ISolutionGraph solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            if (null == solutionGraph)
            {
                throw new RuleException(this, "missing solution graph");
            }

            // Distinct keeps each network once even when several of its ports lack addresses, and
            // ports whose network cannot be found are dropped.
            List<Network> networks = (from networkInterface in networkPorts
                                      let network = NetworkHelper.GetNetwork(solutionGraph, networkInterface)
                                      where null != network
                                      select network).Distinct().ToList();

            // If none of the ports belongs to a network, no completed fact is inserted and the
            // rule does not fire.
            if (!networks.Any())
            {
                return false;
            }

            FactLocator.Insert(new RuleConditionCompletedFact<DefaultAddressAutoRule>(), this);

            // Only the first network is handled. The second constraint holds just that network's
            // ports, found by looking up each port's network again, so ports on other networks are
            // not touched in this pass.
            WhenResults.Add(new RuleConstraint(networks.First(), this));
            WhenResults.Add(new RuleConstraint(networkPorts.Where(np => networks.First().Equals(NetworkHelper.GetNetwork(solutionGraph, np))).ToList(), this));

            return true;
        }

        public override void Then()
        {
            base.Then();

            ISolutionGraph solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            if (null == solutionGraph)
            {
                throw new RuleException(this, "missing solution graph");
            }

            List<NetworkInterface> networkPorts = GetWhenResultObjects<IEnumerable<NetworkInterface>>().First().ToList();

            Network network = GetWhenResultObjects<Network>().First();

            List<NetworkInterface> knownAddresses = NetworkHelper.GetConnectedNetworkInterfaces(solutionGraph, network)
                    .Where(np => !String.IsNullOrEmpty(np.Address)).ToList();

            Stack<string> addresses = new Stack<string>();

            // Used addresses come from every connected interface on the network that already has
            // one, not only from the ports being assigned.
            foreach (NetworkInterface np in knownAddresses)
            {
                if (!String.IsNullOrEmpty(np.Address))
                {
                    addresses.Push(np.Address);
                }
            }

            Queue<string> knownSlaveAdresses = new Queue<string>();
            Queue<string> knownSlaveAdresses2 = new Queue<string>();

            // Builds the free A addresses from 1A to 31A in ascending order. For example, if 1A
            // and 3A are taken, the queue starts 2A, 4A, 5A and holds 29 entries.
            for (int i = 1; i <= 31; i++)
            {
                string slaveAddress = i + "A";
                if (!addresses.Contains(slaveAddress))
                {
                    knownSlaveAdresses.Enqueue(slaveAddress);
                }
            }

            // The B addresses 1B to 31B are built the same way, but they are drawn only after the
            // A queue has run dry.
            for (int i = 1; i <= 31; i++)
            {
                string slaveAddress = i + "B";
                if (!addresses.Contains(slaveAddress))
                {
                    knownSlaveAdresses2.Enqueue(slaveAddress);
                }
            }

            foreach (NetworkInterface np in networkPorts)
            {
                string address = null;

                if (knownSlaveAdresses.Any())
                {
                    address = knownSlaveAdresses.Dequeue();
                }

                Article article = NetworkHelper.GetArticleForNetworkInterface(solutionGraph, np);

                bool supports62Slaves = false;
                bool supportsAdressB = false;

                // The article is consulted only when no A address was left, and a port without an
                // article gets no address.
                if (null != article && String.IsNullOrEmpty(address))
                {
                    // The slave count is read only when the article's product data lists an
                    // interface with this port's name. Only a Slaves value of exactly 62 counts as
                    // support, and the B-address property is checked in any case.
                    if (ProductService.GetNetworkInterfacesWithNetworkPorts(article.Mlfb).Any(art => art.Key.Name == np.Name))
                    {
                        var masterModuleProperties =
                            ProductService.GetNetworkInterfaceProperties(article.Mlfb, np, "AsInterface");

                        if (null != masterModuleProperties.Slaves)
                        {
                            supports62Slaves = masterModuleProperties.Slaves == 62;
                        }
                    }

                    supportsAdressB = ProductService.GetPropertyValueById(article.Mlfb, "CanAsInterfaceBAdress")
                        .AsBool();

                    // For example, with all 31 A addresses taken and an article that supports B
                    // addresses, the port gets the next free B address, starting at 1B if none is
                    // used.
                    if ((supports62Slaves || supportsAdressB) && knownSlaveAdresses2.Any())
                    {
                        address = knownSlaveAdresses2.Dequeue();
                    }
                }

                // A port left without an address is reported against the network, its address is
                // still set to null, and the loop goes on with the remaining ports.
                if (String.IsNullOrEmpty(address))
                {
                    ConstraintViolations.Add(
                        new RuleConstraintViolation(network, this));
                }

                np.Address = address;
            }

            // The passed fact is inserted even when some ports received no address.
            FactLocator.Insert(new RulePassedFact<DefaultAddressAutoRule>(), this);
        }
    }
}
