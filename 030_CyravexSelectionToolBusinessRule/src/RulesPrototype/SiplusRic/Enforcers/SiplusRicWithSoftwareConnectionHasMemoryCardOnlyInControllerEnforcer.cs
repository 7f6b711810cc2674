/*
 * Acts on results for SIPLUS RIC devices that are connected to a controller while holding a memory
 * card of their own. For each result it looks up the software device and the controller device in
 * the graph by the ids carried on the result. It may add a new memory card accessory to the
 * controller's CPU module, and it then removes the memory card from the software device.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;
using Module = Cyravex.Business.SelectionTool.Model.Module;
using Accessory = Cyravex.Business.SelectionTool.Model.Accessory;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.SiplusRic.Enforcers;

public class SiplusRicWithSoftwareConnectionHasMemoryCardOnlyInControllerEnforcer : IEnforcer
{
	public string OldRuleId => null!;

	public PriorityGroup PriorityGroup => PriorityGroups.DeviceConnection;

	public void Execute(IReadOnlyResultList results, ISolutionGraph graph)
	{
		foreach (var softwareDeviceWithMemoryCard in results.Of<SiplusRicWithSoftwareConnectionHasMemoryCardOnlyInControllerResult>())
		{
			var softwareDevice = GetSoftwareDevice(graph, softwareDeviceWithMemoryCard.SoftwareDevice);
			var controllerDevice = GetControllerDevice(graph, softwareDeviceWithMemoryCard.SoftwareDevice);

			// The card is carried over only when the result asks for it; the removal below runs in
			// either case.
			if (softwareDeviceWithMemoryCard.UseSoftwareMemoryCard)
			{
				SetControllerMemoryCard(graph, controllerDevice, softwareDeviceWithMemoryCard.SoftwareDevice.CpuId, softwareDeviceWithMemoryCard.SoftwareDevice.SoftwareMemoryCard);
			}

			ClearSoftwareMemoryCard(graph, softwareDevice, softwareDeviceWithMemoryCard.SoftwareDevice.SoftwareMemoryCard);
		}
	}

	private static Device GetSoftwareDevice(ISolutionGraph graph, ISiplusRicDevice device)
	{
		return graph.GetDevices().FirstOrDefault(d => d.Id == device.SoftwareDeviceId);
	}

	private static Device GetControllerDevice(ISolutionGraph graph, ISiplusRicDevice device)
	{
		return graph.GetDevices().FirstOrDefault(d => d.Id == device.ControllerDeviceId);
	}

	private static void SetControllerMemoryCard(ISolutionGraph graph, Device controllerDevice, string cpuDeviceId, IAccessory memoryCard)
	{
		// A new accessory is built from the card's Mlfb alone; it is not the article taken from
		// the software device.
		var accessory = new Accessory(memoryCard.Mlfb);
		var cpuModule = GetCpuModule(graph, controllerDevice, cpuDeviceId);
		// If no module on the controller matches the CPU id, no card is added.
		if (cpuModule != null)
		{
			graph.AddAccessory(cpuModule, accessory);
		}
	}

	private static Module GetCpuModule(ISolutionGraph graph, Device controllerDevice, string cpuDeviceId)
	{
		// Searches all modules of the controller device and takes the first one whose Id equals
		// the CPU id from the result.
		return controllerDevice.GetArticlesAll<Module>(graph).FirstOrDefault(m => m.Id == cpuDeviceId);
	}

	private static void ClearSoftwareMemoryCard(ISolutionGraph graph, Device softwareDevice, IAccessory softwareMemoryCard)
	{
		// The card is matched by its Id among all accessories of the software device.
		var softwareAccessory = GetSoftwareMemoryCard(graph, softwareDevice, softwareMemoryCard);
		graph.Remove(softwareAccessory);
	}

	private static Accessory GetSoftwareMemoryCard(ISolutionGraph graph, Device softwareDevice, IAccessory softwareMemoryCard)
	{
		return softwareDevice.GetArticlesAll<Accessory>(graph).FirstOrDefault(c => c.Id == softwareMemoryCard.Id);
	}
}
