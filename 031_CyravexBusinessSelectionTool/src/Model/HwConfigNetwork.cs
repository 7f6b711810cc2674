/*
 * Bundles one network with the master and slave devices attached to it; the constructor stores the
 * given sequences as they are, without enumerating them.
 */
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Model
{
	public class HwConfigNetwork
	{
		public HwConfigNetwork(IEnumerable<Device> masters, IEnumerable<Device> slaves,
			Network.Network network)
		{
			Masters = masters;
			Slaves = slaves;
			Network = network;
		}

		public IEnumerable<Device> Masters { get; set; }
		public IEnumerable<Device> Slaves { get; set; }
		public Network.Network Network { get; set; }
	}
}
