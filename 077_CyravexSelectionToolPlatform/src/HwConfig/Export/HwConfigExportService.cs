/*
 * Builds hardware-configuration export files for a selected network or device and returns each
 * file's name and text. Export writes one header, then either exports a lone device or splits the
 * devices of each network into files. Master devices and slaves without a CPU share the current
 * file. Each slave that has a CPU, and each master after the first, starts a new file whose name
 * gets a "_slaveN" suffix. _filename and the shared StringBuilder carry the current file's name
 * and text across these calls, so the order of appending, renaming and clearing decides which
 * entries land in which file.
 */
using System.IO;
using System.Linq;
using System.Text;
using Cyravex.Base.Prism.SelectionTool.Models;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.HwConfig.Export.ET200Helper;
using Cyravex.SelectionTool.Platform.HwConfig.Export.S7Helper;
using Device = Cyravex.Business.SelectionTool.Model.Device;
using Network = Cyravex.Business.SelectionTool.Model.Network.Network;

namespace Cyravex.SelectionTool.Platform.HwConfig.Export;

public class HwConfigExportService : IHwConfigExportService
{
	private readonly ISolutionGraph _solutionGraph;
	private readonly IProductService _productService;
	/// <summary>
	/// Name of the file currently being filled; it is reset by Export and then suffixed each time a
	/// new file starts.
	/// </summary>
	private string _filename = "";

	public HwConfigExportService(ISolutionGraph solutionGraph, IProductService productService)
	{
		_solutionGraph = solutionGraph;
		_productService = productService;
	}

	/// <summary>
	/// Only the first file starts with the header written here, because each later file begins from
	/// a cleared builder.
	/// </summary>
	public List<HwConfigExportedFile> Export(string hwConfigFileName, Identifiable selectedIdentifiable, string hwConfigIntegrationEngineeringSystemResult)
	{
		_filename = hwConfigFileName;
		StringBuilder stringBuilder = new StringBuilder();
		HwConfigWriter.WriteHeader(stringBuilder);
		switch (selectedIdentifiable)
		{
			case Network network:
				return ExportIdentifiableWithNetwork(GetHwConfigNetworks(_solutionGraph, network as Network), stringBuilder, hwConfigIntegrationEngineeringSystemResult);
			case Device device:
				// A device on at least one network is exported through its networks, so its
				// connected devices are included as well.
				if (device.GetNetworks(_solutionGraph).Any())
				{
					return ExportIdentifiableWithNetwork(GetHwConfigNetworks(_solutionGraph, device), stringBuilder, hwConfigIntegrationEngineeringSystemResult);
				}
				return ExportDevice(device, stringBuilder, hwConfigIntegrationEngineeringSystemResult);
			default:
				// Any selection that is neither a Network nor a Device produces no files.
				return new List<HwConfigExportedFile>();
		}
	}

	/// <summary>
	/// Produces exactly one file holding the device's own entry, with I/O address 1 and no network
	/// context.
	/// </summary>
	private List<HwConfigExportedFile> ExportDevice(Device device, StringBuilder stringBuilder, string hwConfigIntegrationEngineeringSystemResult)
	{
		var fileList = new List<HwConfigExportedFile>();
		ExportDeviceByDeviceType(stringBuilder, device, null, null, 1, hwConfigIntegrationEngineeringSystemResult);
		AddExportedFiles(stringBuilder, fileList);
		return fileList;
	}

	private void AddExportedFiles(StringBuilder stringBuilder, List<HwConfigExportedFile> fileList)
	{
		string result = stringBuilder.ToString();
		fileList.Add(new HwConfigExportedFile(_filename, result));
	}

	private List<HwConfigExportedFile> ExportIdentifiableWithNetwork(IEnumerable<HwConfigNetwork> networks, StringBuilder stringBuilder, string hwConfigIntegrationEngineeringSystemResult)
	{
		Device? previousMasterDevice = null;
		int slaveCount = 1;
		var fileList = new List<HwConfigExportedFile>();

		foreach (HwConfigNetwork hwConfigNetwork in networks)
		{
			// A slave counts as having a CPU when any module in its racks belongs to the "Cpu"
			// article group.
			IEnumerable<Device> slavesWithCpu = hwConfigNetwork.Slaves.Where(dev => dev.GetArticlesPluggedInRacks<Module>(_solutionGraph).Any(mod => _productService.IsMemberOfArticleGroup(mod.Mlfb, "Cpu")));
			// Masters come first and Union removes duplicates, so each master is handled before
			// the CPU-less slaves of its file.
			IEnumerable<Device> slavesWithoutCpu = hwConfigNetwork.Masters.Union(hwConfigNetwork.Slaves.Where(sl => !slavesWithCpu.Contains(sl)));
			// The I/O address restarts at 1 for each network and rises by one per device written
			// on an Ethernet network.
			int ioAddress = 1;

			foreach (Device device in slavesWithoutCpu)
			{
				// A new master closes the current file and starts the next one before its own entry
				// is written, so that entry lands in the new file.
				if (hwConfigNetwork.Masters.Contains(device) && null != previousMasterDevice && previousMasterDevice != device)
				{
					AddExportedFiles(stringBuilder, fileList);
					_filename = CreateNewFileName(_filename, "slave" + slaveCount);
					stringBuilder.Clear();
				}

				// previousMasterDevice survives across networks, so a master shared by several
				// networks is written only the first time it appears.
				if (device != previousMasterDevice)
				{
					ExportDeviceByDeviceType(stringBuilder, device, hwConfigNetwork, networks, ioAddress, hwConfigIntegrationEngineeringSystemResult);
					if (hwConfigNetwork.Network.NetworkType == "Ethernet")
					{
						ioAddress++;
					}
				}

				if (!hwConfigNetwork.Masters.Contains(device))
				{
					continue;
				}

				// The file for a new master was already started above, before its entry was written.
				if (null != previousMasterDevice && previousMasterDevice != device)
				{
					// On Ethernet, a new master moves the address forward once more, on top of the
					// increase after its own entry.
					if (hwConfigNetwork.Network.NetworkType == "Ethernet")
					{
						ioAddress++;
					}

					slaveCount++;
				}
				previousMasterDevice = device;
			}

			// Each CPU slave closes the current file and gets a file of its own. slaveCount is not
			// increased here, so consecutive CPU slaves reuse the same suffix number.
			foreach (Device slave in slavesWithCpu)
			{
				AddExportedFiles(stringBuilder, fileList);
				_filename = CreateNewFileName(_filename, "slave" + slaveCount);
				stringBuilder.Clear();
				ExportDeviceByDeviceType(stringBuilder, slave, hwConfigNetwork, networks, ioAddress, hwConfigIntegrationEngineeringSystemResult);
			}

			if (hwConfigNetwork.Network.NetworkType == "Profibus")
			{
				ioAddress++;
			}
		}

		// The last open file is always added, even when the loops above produced no entries.
		AddExportedFiles(stringBuilder, fileList);
		return fileList;
	}

	/// <summary>
	/// Each device starts on a new line with a "#Name (type)" comment. A device type not listed
	/// below gets only that comment line.
	/// </summary>
	private void ExportDeviceByDeviceType(StringBuilder stringBuilder, Device device, HwConfigNetwork? hwConfigNetwork, IEnumerable<HwConfigNetwork>? networks, int ioAdress, string hwConfigIntegrationEngineeringSystemResult)
	{
		HwConfigWriter.WriteLineBreak(stringBuilder);
		stringBuilder.Append("#" + device.Name + " (" + device.DeviceTypeId + ")");
		switch (device.DeviceTypeId)
		{
			case "S7_300":
				ExportHelperS7300.ExportDevice(stringBuilder, device, hwConfigNetwork, networks, ioAdress, _solutionGraph, _productService);
				break;
			case "S7_400":
				ExportHelperS7400.ExportDevice(stringBuilder, device, hwConfigNetwork, networks, ioAdress, _solutionGraph, _productService);
				break;
			case "ET200_AL":
				// Several device families receive no network context and only the I/O address.
				ExportHelperEt200Al.ExportDevice(stringBuilder, device, ioAdress, _solutionGraph, _productService);
				break;
			case "ET200_S":
				ExportHelperET200S.ExportDevice(stringBuilder, device, hwConfigNetwork, networks, ioAdress, _solutionGraph, _productService);
				break;
			case "ET200_SP":
				ExportHelperEt200Sp.ExportDevice(stringBuilder, device, ioAdress, _solutionGraph, _productService, hwConfigIntegrationEngineeringSystemResult);
				break;
			case "ET200_ISP":
				ExportHelperET200ISP.ExportDevice(stringBuilder, device, hwConfigNetwork, networks, ioAdress, _solutionGraph, _productService);
				break;
			case "ET200_PRO":
				ExportHelperET200PRO.ExportDevice(stringBuilder, device, hwConfigNetwork, networks, ioAdress, _solutionGraph, _productService);
				break;
			case "ET200_ECOPN":
				ExportHelperET200ECOPN.ExportDevice(stringBuilder, device, hwConfigNetwork, networks, ioAdress, _solutionGraph, _productService);
				break;
			case "ET200_MP":
				ExportHelperET200Mp.ExportDevice(stringBuilder, device, ioAdress, _solutionGraph, _productService);
				break;
			case "ET200_M":
				ExportHelperET200M.ExportDevice(stringBuilder, device, hwConfigNetwork, networks, ioAdress, _solutionGraph, _productService);
				break;
		}
	}

	/// <summary>
	/// Builds one group per network the device is on. Masters are chosen with the device as
	/// context, and every other connected device becomes a slave by Id.
	/// </summary>
	private IEnumerable<HwConfigNetwork> GetHwConfigNetworks(ISolutionGraph solutionGraph, Device device)
	{
		List<HwConfigNetwork> result = new List<HwConfigNetwork>();
		foreach (Network network in device.GetNetworks(solutionGraph))
		{
			List<Device> masters = NetworkHelper.GetMasterDevices(solutionGraph, _productService, network, device).ToList();
			IEnumerable<Device> devices = NetworkHelper.GetConnectedDevices(solutionGraph, network).Where(dev => !masters.Exists(mast => mast.Id == dev.Id));
			result.Add(new HwConfigNetwork(masters, devices, network));
		}
		return result;
	}

	/// <summary>
	/// Builds a single group for the network, with masters chosen without a device context.
	/// </summary>
	private IEnumerable<HwConfigNetwork> GetHwConfigNetworks(ISolutionGraph solutionGraph, Network network)
	{
		var hwConfigNetworks = new List<HwConfigNetwork>();
		List<Device> masters = NetworkHelper.GetMasterDevices(solutionGraph, _productService, network).ToList();
		IEnumerable<Device> devices = NetworkHelper.GetConnectedDevices(solutionGraph, network).Where(dev => !masters.Exists(mast => mast.Id == dev.Id));
		hwConfigNetworks.Add(new HwConfigNetwork(masters, devices, network));
		return hwConfigNetworks;
	}

	/// <summary>
	/// Adds the suffix before the extension. For example, "out/plant.cfg" with "slave1" gives
	/// "out/plant_slave1.cfg". Because _filename is fed back in each time, a second call with
	/// "slave2" gives "out/plant_slave1_slave2.cfg".
	/// </summary>
	private static string CreateNewFileName(string path, string addition)
	{
		string directory = Path.GetDirectoryName(path)!;
		string filename = Path.GetFileNameWithoutExtension(path);
		string extension = Path.GetExtension(path);
		return Path.Combine(directory, filename + "_" + addition + extension);
	}
}
