/*
 * Writes hardware-configuration text for one device into a caller-owned StringBuilder and leaves
 * the formatting to HwConfigWriter. WriteDevice and WriteDeviceAsS7Master follow the same path:
 * find the device's interface module, find its first Profinet and Profibus interfaces and their
 * sub-slots on that module, write one entry for the device, then write one entry per module
 * plugged in its racks. WriteS7Master does the same lookup from a given interface list, writes the
 * master entry against the central rack and returns the module that owns the first interface.
 * GetHwConfigMlfb swaps an article number for its export-specific one when the catalogue has one.
 */
using System.Linq;
using System.Net;
using System.Text;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Net;
using Article = Cyravex.Business.SelectionTool.Model.Article;
using Device = Cyravex.Business.SelectionTool.Model.Device;
using Module = Cyravex.Business.SelectionTool.Model.Module;

namespace Cyravex.SelectionTool.Platform.HwConfig.Export;

public static class HwConfigExportHelper
{
	/// <summary>
	/// Writes the device entry and then its rack modules, passing ioAdress through to every written
	/// entry.
	/// </summary>
	public static void WriteDevice(StringBuilder stringBuilder, Device device, int ioAdress, ISolutionGraph solutionGraph, IProductService productService)
	{
		// A device without an interface module is skipped entirely, so nothing is appended to
		// stringBuilder.
		Module? cpu = device.GetPluggedModulesInRacksByArticleGroup("Interfacemodule", solutionGraph, productService).FirstOrDefault();
		if (cpu == null)
		{
			return;
		}
		NetworkInterface? profinetNwInterface = device.GetNetworkInterfaces(solutionGraph, "Profinet").FirstOrDefault();
		NetworkInterface? profibusNwInterface = device.GetNetworkInterfaces(solutionGraph, "Profibus").FirstOrDefault();
		bool hasProfinet = null != profinetNwInterface;
		bool hasProfibus = null != profibusNwInterface;
		IPAddress ipAddressProfinet = IPAddress.Parse(null == profinetNwInterface ? "0.0.0.0" : profinetNwInterface.Address);
		// A missing interface keeps sub-slot "1", so the Convert.ToInt32 calls below always
		// receive a number.
		string slotOfProfinetOnCpu = "1";
		string slotOfProfibusOnCpu = "1";
		if (hasProfinet)
		{
			slotOfProfinetOnCpu = productService.GetNetworkInterfaceProperties(NetworkHelper.GetArticleForNetworkInterface(solutionGraph, profinetNwInterface).Mlfb, profinetNwInterface, device.DeviceTypeId).HwConfigSubSlot.ToString();
		}
		// Round-tripping through a string leaves confSoftDp equal to ioAdress; it is replaced
		// below only when there is a Profibus interface.
		int confSoftDp = int.Parse(ioAdress.ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
		if (hasProfibus)
		{
			slotOfProfibusOnCpu = productService.GetNetworkInterfaceProperties(NetworkHelper.GetArticleForNetworkInterface(solutionGraph, profibusNwInterface).Mlfb, profibusNwInterface, device.DeviceTypeId).HwConfigSubSlot.ToString();
			// The Profibus interface address must be an integer string here, because int.Parse
			// throws on anything else.
			confSoftDp = int.Parse(profibusNwInterface.Address, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
		}
		HwConfigWriter.WriteSlave(stringBuilder, device, cpu, "\"\"", 100, ioAdress, confSoftDp,
			System.Convert.ToInt32(slotOfProfibusOnCpu), hasProfinet, hasProfibus, ipAddressProfinet.ToString("{0:x2}"
			).ToUpper(), System.Convert.ToInt32(slotOfProfinetOnCpu), productService);
		// Null entries, interface modules and power supplies are skipped, because the entry
		// written above already covers the interface module.
		foreach (Module? article in device.GetArticlesPluggedInRacks<Module>(solutionGraph))
		{
			if (null == article || productService.IsMemberOfArticleGroup(article.Mlfb, "Interfacemodule") || productService.IsMemberOfArticleGroup(article.Mlfb, "PowerSupply"))
			{
				continue;
			}
			string slot = article.GetSlotIncoming(solutionGraph).Name;
			// Profinet wins when both interfaces exist, so a device with both has every module
			// written in the Profinet form.
			if (null != profinetNwInterface)
			{
				HwConfigWriter.WriteEt200ArticleInRackProfinet(stringBuilder, article, ioAdress, slot, device, null, false);
				continue;
			}
			int profinetSocket = 0;
			if (profibusNwInterface != null)
			{
				// TryParse leaves profinetSocket at 0 when the Profibus address is missing or not
				// numeric, and that 0 is what gets written.
				_ = int.TryParse(profibusNwInterface.Address, out profinetSocket);
			}
			HwConfigWriter.WriteEt200ArticleInRackProfibus(stringBuilder, article, ioAdress, profinetSocket, slot, device, productService);
		}
	}

	/// <summary>
	/// Unlike WriteDevice, this method takes hasProfinet, hasProfibus and the hex address from the
	/// caller, so a flag set without a matching interface would reach the properties lookup with a
	/// null interface.
	/// </summary>
	public static void WriteDeviceAsS7Master(StringBuilder stringBuilder, Device device, int ioAdress, bool hasProfinet, bool hasProfibus, ISolutionGraph solutionGraph, IProductService productService, string hexIp, string rackMlfb)
	{
		Module? cpu = device.GetPluggedModulesInRacksByArticleGroup("Interfacemodule", solutionGraph, productService).FirstOrDefault();
		if (cpu == null)
		{
			return;
		}
		NetworkInterface? profinetNwInterface = device.GetNetworkInterfaces(solutionGraph, "Profinet").FirstOrDefault();
		NetworkInterface? profibusNwInterface = device.GetNetworkInterfaces(solutionGraph, "Profibus").FirstOrDefault();
		string slotOfProfinetOnCpu = "1";
		string slotOfProfibusOnCpu = "1";
		if (hasProfinet)
		{
			slotOfProfinetOnCpu = productService.GetNetworkInterfaceProperties(NetworkHelper.GetArticleForNetworkInterface(solutionGraph, profinetNwInterface).Mlfb, profinetNwInterface, device.DeviceTypeId).HwConfigSubSlot.ToString();
		}
		if (hasProfibus)
		{
			slotOfProfibusOnCpu = productService.GetNetworkInterfaceProperties(NetworkHelper.GetArticleForNetworkInterface(solutionGraph, profibusNwInterface).Mlfb, profibusNwInterface, device.DeviceTypeId).HwConfigSubSlot.ToString();
		}
		// The interface module's slot name has to be numeric, because Convert.ToInt32 below throws
		// FormatException otherwise.
		string rackSlot = cpu.GetSlotIncoming(solutionGraph).Name;
		HwConfigWriter.WriteEt200MasterAsS7300WithRack(stringBuilder, device, hasProfinet, hasProfibus, hexIp,
			100, ioAdress, cpu, System.Convert.ToInt32(slotOfProfibusOnCpu), System.Convert.ToInt32(slotOfProfinetOnCpu), System.Convert.ToInt32(rackSlot));
		foreach (Module? article in device.GetArticlesPluggedInRacks<Module>(solutionGraph))
		{
			if (null == article || productService.IsMemberOfArticleGroup(article.Mlfb, "Interfacemodule") || productService.IsMemberOfArticleGroup(article.Mlfb, "PowerSupply"))
			{
				continue;
			}
			string slot = article.GetSlotIncoming(solutionGraph).Name;
			// Every module is written in the same rack form with a fixed last argument of 0,
			// whatever the network type.
			HwConfigWriter.WriteArticleInRack(stringBuilder, article, slot, device, productService, 0);
		}
	}

	/// <summary>
	/// Returns the catalogue's "HwConfigMlfb" value when the property is set and reports that
	/// through isHwConfigMlfb. Otherwise it returns mlfb unchanged with the flag false.
	/// </summary>
	public static string GetHwConfigMlfb(string mlfb, IProductService productService, out bool isHwConfigMlfb)
	{
		Cyravex.Shared.Units.ValueWithUnit hwConfigMlfb = productService.GetArticlePropertyValue(mlfb, "HwConfigMlfb");
		isHwConfigMlfb = !hwConfigMlfb.IsNull;
		if (!isHwConfigMlfb)
		{
			return mlfb;
		}
		return hwConfigMlfb.AsString();
	}
	
	public static Module WriteS7Master(StringBuilder stringBuilder,
		Device device,
		IEnumerable<NetworkInterface> networkInterfaces,
		IEnumerable<HwConfigNetwork> networks,
		ISolutionGraph graph,
		IProductService productService)
	{
		// Address and mask come from the first Profinet interface, each taken independently.
		string? networkAddress = networkInterfaces.Where(p => p.NetworkType == "Profinet").Select(i => i.Address).FirstOrDefault();
		string? networkSubMask = networkInterfaces.Where(p => p.NetworkType == "Profinet").Select(i => i.SubnetMask).FirstOrDefault();

		IPAddress? address = null;
		IPAddress? mask = null;
		// Both values must be present to be parsed; if either is missing, null is passed for both.
		if (!string.IsNullOrEmpty(networkAddress) && !string.IsNullOrEmpty(networkSubMask))
		{
			address = IPAddress.Parse(networkAddress);
			mask = IPAddress.Parse(networkSubMask);
		}

		// The first interface of any type decides which module counts as the CPU, so its order in
		// networkInterfaces matters.
		NetworkInterface? ni = networkInterfaces.FirstOrDefault();
		if (ni != null)
		{
			NetworkInterface? fNwInterface = networkInterfaces.FirstOrDefault(p => p.NetworkType == "Profinet");
			NetworkInterface? bNwInterface = networkInterfaces.FirstOrDefault(p => p.NetworkType == "Profibus");

			string slotOfProfinetOnCpu = "1";
			string slotOfProfibusOnCpu = "1";

			if (null != fNwInterface)
			{
				slotOfProfinetOnCpu = productService.GetNetworkInterfaceProperties(NetworkHelper.GetArticleForNetworkInterface(graph, fNwInterface).Mlfb, fNwInterface, device.DeviceTypeId).HwConfigSubSlot.ToString();
			}

			if (null != bNwInterface)
			{
				slotOfProfibusOnCpu = productService.GetNetworkInterfaceProperties(NetworkHelper.GetArticleForNetworkInterface(graph, bNwInterface).Mlfb, bNwInterface, device.DeviceTypeId).HwConfigSubSlot.ToString();
			}

			Module? cpu = NetworkHelper.GetArticleForNetworkInterface(graph, ni) as Module;
			Slot? cpuRackSlot = cpu.GetSlotIncoming(graph);
			// When the CPU has no incoming slot, rack slot 2 is used as the default.
			int cpuRackSlotNumber = (null == cpuRackSlot ? 2 : System.Convert.ToInt32(cpuRackSlot.Name));
			// Only an unplugged rack of type "Central" is used; Debug.Assert flags a missing one
			// in debug builds only, and the check below then skips writing.
			Rack? rack = device.GetArticlesUnplugged<Rack>(graph).FirstOrDefault(r => r.RackType == "Central");
			System.Diagnostics.Debug.Assert(rack != null); 
			
			if (rack != null)
			{
				HwConfigWriter.WriteS7Master(stringBuilder, device, networkInterfaces.Any(p => p.NetworkType == "Profinet"), networkInterfaces.Any(p => p.NetworkType == "Profibus"),
					address, mask, rack.Mlfb, 100,
					networkInterfaces.Where(p=> p.NetworkType == "Profibus").Select(i =>i.Address).FirstOrDefault(), cpu, graph,
					System.Convert.ToInt32(slotOfProfibusOnCpu), System.Convert.ToInt32(slotOfProfinetOnCpu), cpuRackSlotNumber);
			}

			// cpu is returned even when no rack was found and nothing was written.
			return cpu;
		}

		// With no interfaces, a Module with an empty article number is returned and nothing is
		// written.
		return new Module("");
	}
}
