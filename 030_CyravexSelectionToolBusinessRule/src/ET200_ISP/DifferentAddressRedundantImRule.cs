using System.Collections.Generic;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ISP
{
	/// <summary>
	/// Flags the network when the redundant interface modules of ET200_ISP stations have addressed
	/// ports but no two of them share an address.
	/// </summary>
	public class DifferentAddressRedundantImRule : BaseRule
	{
		public DifferentAddressRedundantImRule()
		{
			RuleType = "Error";
		}

		public override bool When()
		{
			if (base.When() == false) return false;

			// The early returns below only skip the rule. Only when every precheck passes is a
			// constraint recorded for Then.
			var network = FactLocator.Resolve<Network>(this).FirstOrDefault();
			if (null == network) return false;

			var networkInterfaces = FactLocator.Resolve<NetworkInterface>(this).ToList();
			if (!networkInterfaces.Any()) return false;

			// PreCheck: is there at least one IoSystem with a redundant interface module
			var devices = GetDevices(SolutionGraph, networkInterfaces).Distinct().ToList();
			if (!devices.Any()) return false;

			// PreCheck: are there at least two interface modules inside the IoDevices
			var interfaceModules = GetInterfaceModules(SolutionGraph, devices).ToList();
			// Redundancy needs at least two interface modules. These are counted across all
			// matching devices, not per device.
			if (1 >= interfaceModules.Count) return false;

			// IoSystem with redundant interface module has at least two network interfaces with assigned address
			var networkPorts = interfaceModules.SelectMany(im => im.GetNetworkInterfaces(SolutionGraph).Where(np => false == string.IsNullOrEmpty(np.Address))).ToList();
			// Ports with a null or empty address are left out of the count, so unaddressed ports
			// can never satisfy the redundancy.
			if (2 > networkPorts.Count) return false;

			// IoDevice with redundant interface module does not have at least two network interfaces with same assigned address
			var nonRedundantPortAddressDevice = networkPorts.GroupBy(port => port.Address)
				.Where(g => 1 < g.Count())
				.Select(g => g.Key).Any();

			if (nonRedundantPortAddressDevice)
				return false;

			WhenResults.Add(new RuleConstraint(network, this));
			return true;
		}

		public override void Then()
		{
			base.Then();

			// When has added exactly one network to WhenResults before Then runs.
			var network = GetWhenResultObjects<Network>().First();
			ConstraintViolations.Add(new RuleConstraintViolation(network, this));
			// Retracting the network keeps this rule from firing again on it.
			FactLocator.Retract(network);
		}

		private IEnumerable<Device> GetDevices(ISolutionGraph graph, IEnumerable<NetworkInterface> networkInterfaces)
		{
			// A device that owns several of these interfaces is yielded once per interface, so it
			// can appear more than once.
			foreach (var port in networkInterfaces)
			{
				var device = graph.GetParent<Device>(port);
				if (null == device)
					continue;
				if ("ET200_ISP" != device.DeviceTypeId)
					continue;
				// The flag is compared to the text "True" from bool.ToString, so the property must
				// hold that exact string and not a bool.
				if (true.ToString() != device["RedundantInterfacemodule"] as string)
					continue;

				yield return device;
			}
		}

		private IEnumerable<Module> GetInterfaceModules(ISolutionGraph graph, IEnumerable<Device> devices)
		{
			foreach (var device in devices)
			{
				var interfaceModules = device.GetArticlesAllWithOrderOnly<Module>(graph, false).ToList()
					.Where(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule"));

				foreach (var im in interfaceModules)
				{
					yield return im;
				}
			}
		}
	}
}
