/*
 * Turns the lines of a hardware-configuration text export into a list of devices, each holding
 * modules, networks and key/value properties. GetHwConfigImportDevices walks the lines once.
 * Header lines that mention RACK, IOSUBSYSTEM with IOADDRESS, or DPSUBSYSTEM with DPADDRESS either
 * start a new device or add a module to the current one. Subsystem lines without an address become
 * networks. AddDevice, AddModule and AddNetwork read forward to the next line containing END and
 * hand back that line's index, so the outer loop's increment steps past the block. PROFIBUS subnet
 * lines wait in a pending list until the next device is created, which takes them over.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace Cyravex.SelectionTool.Platform.HwConfig.Import;

public static class HwConfigParse
{
	/// <summary>
	/// Builds a device from its header line: the quoted text of the second-to-last comma field with
	/// LATEST removed, and the last field with quotes stripped as the name. A field with no quote
	/// pair gives an empty string, and the line must have at least two comma fields.
	/// </summary>
	private static HwConfigImportDevice AddDevice(int lineIndex, IList<string> fileLines, out int currentLineIndex,
		IProductService productService, ref List<HwConfigImportNetwork> networks, bool isMaster = false)
	{
		var splittedLineAll = fileLines[lineIndex].Split(',');
		// For a field "ABC LATEST", splitting on quotes gives ["", "ABC LATEST", ""], so index 1
		// is the text inside the quotes.
		var splittedLine = splittedLineAll[^2].Split("\"");

		var deviceName = splittedLineAll[^1];
		var hwImportDeviceItem = new HwConfigImportDevice(splittedLine.Length >= 2 ? splittedLine[1].Replace("LATEST", "").Replace("\"", "") : string.Empty,
			deviceName.Replace("\"", ""))
			{ IsMaster = isMaster };

		// The header line itself is parsed as the device's first module, so the MLFB and slot read
		// from it sit on that module, not on the device.
		hwImportDeviceItem.AddModule(AddModule(hwImportDeviceItem, lineIndex, fileLines, out lineIndex,
			productService));
		// AddModule stops on the END line, like a module block; the caller's loop steps past it.

		currentLineIndex = lineIndex;

		// Pending subnets attach to this new device. Assigning a fresh list through ref empties
		// the caller's list, so the next device starts without them.
		if (networks.Any())
		{
			hwImportDeviceItem.MasterNetworks.AddRange(networks);
			networks = new List<HwConfigImportNetwork>();
		}

		return hwImportDeviceItem;
	}

	/// <summary>
	/// Parses one module block: the header line through SplitImportedProperties, then each
	/// following line up to the next line containing END, with currentLineIndex left on that END
	/// line.
	/// </summary>
	private static HwConfigImportModule AddModule(HwConfigImportDevice currentDeviceItem, int lineIndex,
		IList<string> fileLines, out int currentLineIndex, IProductService productService)
	{
		HwConfigImportModule hwImportModuleItem = new();
		SplitImportedProperties(hwImportModuleItem.Properties, fileLines[lineIndex], productService);
		lineIndex++;
		// A module with a DPADDRESS gives the device its address if the device has none yet. It
		// also registers its slot on the device as a key with an empty value, e.g. key SLOT with
		// value 3 adds "SLOT 3".
		if (hwImportModuleItem.Properties.ContainsKey("DPADDRESS"))
		{
			if (!currentDeviceItem.Properties.ContainsKey("DPADDRESS"))
			{
				currentDeviceItem.Properties["DPADDRESS"] = hwImportModuleItem.Properties["DPADDRESS"] as string;
			}

			var key = hwImportModuleItem.Properties.Keys.FirstOrDefault(key => key.Contains("SLOT"));
			if (key != null)
			{
				currentDeviceItem.Properties.Add(key + " " + hwImportModuleItem.Properties[key], "");
			}
		}

		// Any line containing END stops the loop, so a nested block's END also ends this module.
		while (!fileLines[lineIndex].Contains("END"))
		{
			var line = fileLines[lineIndex];
			var isConfigControlProperty = false;

			if (line.Contains("IPADDRESS"))
			{
				currentDeviceItem.MasterNetworks.Add(AddNetwork(currentDeviceItem, lineIndex, fileLines, out lineIndex, hwImportModuleItem));
				// AddNetwork stops on the next END line. Stepping back one here and the increment
				// at the bottom of the loop land on that same END, so the while condition then
				// ends this module. line still holds the IPADDRESS line, so it is also stored
				// below as a module property.
				lineIndex -= 1;
			}

			if (line.Contains("PARAMETER"))
			{
				// AddParameters returns the line before the parameter block's END, so after the
				// increment below the loop sees that END and stops.
				lineIndex = AddParameters(fileLines, lineIndex, hwImportModuleItem, currentDeviceItem);
			}
			else if (line.Contains("LOCAL_IN_ADDRESSES"))
			{
				isConfigControlProperty = true;
			}

			// Lines flagged as LOCAL_IN_ADDRESSES are not stored as module properties.
			if (isConfigControlProperty)
			{
				isConfigControlProperty = true;
			}
			else if (!line.Contains("BEGIN") && !line.Contains("AUTOCREATED"))
			{
				// BEGIN and AUTOCREATED lines are skipped; for other lines only the first value
				// per key is kept.
				var parsedKeyValuePair = ParsePropertiesBlankSplitted(line);
				if (!hwImportModuleItem.Properties.ContainsKey(parsedKeyValuePair.Key))
				{
					hwImportModuleItem.Properties.Add(parsedKeyValuePair);
				}
			}

			lineIndex++;
		}

		currentLineIndex = lineIndex;

		return hwImportModuleItem;
	}

	/// <summary>
	/// Collects a network block up to the next END line. IPADDRESS and SUBNETMASK take the last
	/// space-separated token and go to both the network and the device; DPADDRESS goes only to the
	/// device. With a module given, its slot is written onto the device, overwriting a same key,
	/// and PARAMETER blocks are parsed into the module.
	/// </summary>
	private static HwConfigImportNetwork AddNetwork(HwConfigImportDevice device, int lineIndex,
		IList<string> configFileLines, out int currentLineIndex, HwConfigImportModule hwConfigModule = null)
	{
		HwConfigImportNetwork hwConfigSubnetwork = new();
		if (hwConfigModule != null)
		{
			var key = hwConfigModule.Properties.Keys.FirstOrDefault(key => key.Contains("SLOT"));
			if (key != null)
			{
				device.Properties[key + " " + hwConfigModule.Properties[key]] = "";
			}
		}

		while (!configFileLines[lineIndex].Contains("END"))
		{
			if (configFileLines[lineIndex].Contains("IPADDRESS"))
			{
				var splittedLine = configFileLines[lineIndex].Split(' ');
				hwConfigSubnetwork.Properties["IPADDRESS"] = splittedLine.LastOrDefault();
				device.Properties["IPADDRESS"] = splittedLine.LastOrDefault();
			}
			else if (configFileLines[lineIndex].Contains("SUBNETMASK"))
			{
				var splittedLine = configFileLines[lineIndex].Split(' ');
				hwConfigSubnetwork.Properties["SUBNETMASK"] = splittedLine.LastOrDefault();
				device.Properties["SUBNETMASK"] = splittedLine.LastOrDefault();
			}
			else if (configFileLines[lineIndex].Contains("DPADDRESS"))
			{
				var splittedLine = configFileLines[lineIndex].Split(' ');
				device.Properties["DPADDRESS"] = splittedLine.LastOrDefault();
			}

			if (configFileLines[lineIndex].Contains("PARAMETER") && hwConfigModule != null)
			{
				lineIndex = AddParameters(configFileLines, lineIndex, hwConfigModule, device);
			}
			else
			{
				// Every other line, the address lines included, is also split at commas and each
				// piece becomes a network key with an empty value, e.g. "A,B" adds keys "A" and
				// "B".
				foreach (var item in configFileLines[lineIndex].Split(','))
				{
					if (!hwConfigSubnetwork.Properties.ContainsKey(item)) hwConfigSubnetwork.Properties.Add(item, "");
				}
			}

			lineIndex++;
		}

		currentLineIndex = lineIndex;

		return hwConfigSubnetwork;
	}

	/// <summary>
	/// Reads the lines after a PARAMETER line up to the next END as comma-split pairs into the
	/// module, the first value per key winning. Keys that, once trimmed, appear in the
	/// configuration-control list are copied onto the device as well. Returns the index just before
	/// END so the caller's own increment lands on it.
	/// </summary>
	private static int AddParameters(IList<string> fileLines, int lineIndex,
		HwConfigImportModule hwConfigImportModule, HwConfigImportDevice hwConfigImportDevice)
	{
		lineIndex++;
		while (!fileLines[lineIndex].Contains("END"))
		{
			var keyValuePair = ParsePropertiesCommaSplitted(fileLines[lineIndex]);
			if (!hwConfigImportModule.Properties.ContainsKey(keyValuePair.Key))
			{
				hwConfigImportModule.Properties.Add(keyValuePair);
				if (HwConfigConstants.GetAllConfiguaritionControlStrings.Contains(keyValuePair.Key.Trim()))
				{
					hwConfigImportDevice.Properties.Add(keyValuePair);
				}
			}

			lineIndex++;
		}

		lineIndex--;

		return lineIndex;
	}

	private static bool ContainsGsd(string value) => value.Contains("GSDML-");

	/// <summary>
	/// Returns false for empty text, text containing an ignored word, or a bare integer such as
	/// "42". Text with an exceptional word returns true without a lookup. Otherwise the result is
	/// true when the product service finds an MLFB for the text or for it with QI removed.
	/// changedMlfb is always the input unchanged.
	/// </summary>
	private static bool ContainsProfibusGsd(string importMlfb, IProductService productService, out string changedMlfb)
	{
		var ignoredWords = new List<string>
			{ "DPSUBSYSTEM", "DPADDRESS", "SLOT", "IOADDRESS", "IOSUBSYSTEM", "RACK", "CPU", ".GS", "Controller-" };
		var exceptionalWords = new List<string> { "Leistungsstatus", "IM-Kopfmodul", "Servermodule" };

		changedMlfb = importMlfb;
		if (string.IsNullOrEmpty(importMlfb) || ignoredWords.Any(importMlfb.Contains)
			|| int.TryParse(importMlfb, out _))
		{
			return false;
		}

		if (exceptionalWords.Any(importMlfb.Contains))
		{
			return true;
		}

		return !string.IsNullOrEmpty(productService.GetMlfbByGsdIdBlanked(null, importMlfb)) ||
			   !string.IsNullOrEmpty(
				   productService.GetMlfbByGsdIdBlanked(null, importMlfb.Replace("QI", "").Trim()));
	}

	/// <summary>
	/// Returns the devices in the order their header lines appear.
	/// </summary>
	public static IEnumerable<HwConfigImportDevice> Parse(IList<string> configFileLines,
		IProductService productService) =>
		GetHwConfigImportDevices(productService, configFileLines);
	private static IEnumerable<HwConfigImportDevice> GetHwConfigImportDevices(IProductService productService,
	IList<string> configFileLines)
	{
		// Module, network and property lines attach to this device; those that need it but come
		// before the first device header are dropped.
		HwConfigImportDevice? currentDeviceItem = null;
		var hwConfigDeviceList = new List<HwConfigImportDevice>();
		// PROFIBUS subnets seen while a device is current wait here for the next AddDevice call.
		var masterNetworks = new List<HwConfigImportNetwork>();
		for (var lineIndex = 0; lineIndex < configFileLines.Count; lineIndex++)
		{
			// Only this RACK test ignores case; every test inside it matches case exactly.
			if (configFileLines[lineIndex].ToUpper().Contains("RACK"))
			{
				// SUBSLOT lines fall through all three branches, and their block is only scanned
				// by the loop below. With no current device, a RACK 0 line that has a SLOT skips
				// this branch and starts the first master device.
				if (configFileLines[lineIndex].Contains("SLOT") &&
					!configFileLines[lineIndex].Contains("SUBSLOT") && currentDeviceItem != null)
				{
					// Is Module
					currentDeviceItem.AddModule(AddModule(currentDeviceItem, lineIndex, configFileLines,
						out lineIndex, productService));
				}
				else if (!configFileLines[lineIndex].Contains("SUBSLOT") &&
						 configFileLines[lineIndex].Contains("RACK 0"))
				{
					// Is Master
					if (currentDeviceItem != null)
					{
						hwConfigDeviceList.Add(currentDeviceItem);
					}

					currentDeviceItem = AddDevice(lineIndex, configFileLines, out lineIndex, productService,
						ref masterNetworks, isMaster: true);
				}
				else if (!configFileLines[lineIndex].Contains("SUBSLOT") && configFileLines[lineIndex].Contains("RACK") &&
						 !configFileLines[lineIndex].Contains("RACK 0"))
				{
					// Is remote Module
					if (currentDeviceItem != null)
					{
						currentDeviceItem.AddModule(AddModule(currentDeviceItem, lineIndex, configFileLines,
							out lineIndex, productService));
					}
				}

				// After a branch the index already sits on END, so this loop only runs for lines
				// no branch consumed, such as SUBSLOT lines or a remote module with no device. It
				// collects RACK, address and DPSUBSYSTEM lines of the block onto the current
				// device.
				while (!configFileLines[lineIndex].Contains("END"))
				{
					// Blank lines and lines matched by HwConfigConstants.IgnoredWords once commas
					// are removed are skipped.
					if (!string.IsNullOrEmpty(configFileLines[lineIndex]) &&
						!HwConfigConstants.IgnoredWords.Contains(
							configFileLines[lineIndex].Replace(",", "")))
					{
						if (configFileLines[lineIndex].Contains("RACK"))
						{
							// Remote device
							if (currentDeviceItem != null)
							{
								currentDeviceItem.Properties.Add(
									ParsePropertiesCommaSplitted(configFileLines[lineIndex]));
							}
						}
						else if (configFileLines[lineIndex].Contains("IPADDRESS") ||
								 configFileLines[lineIndex].Contains("SUBNETMASK"))
						{
							var keyValuePair = ParsePropertiesBlankSplitted(configFileLines[lineIndex]);
							if (currentDeviceItem != null && !currentDeviceItem.Properties.ContainsKey(keyValuePair.Key))
							{
								currentDeviceItem.Properties.Add(keyValuePair);
							}
						}
						else if (configFileLines[lineIndex].Contains("DPSUBSYSTEM"))
						{
							var keyValuePair = ParsePropertiesBlankSplitted(configFileLines[lineIndex]);
							if (currentDeviceItem != null && !currentDeviceItem.Properties.ContainsKey(keyValuePair.Key))
							{
								currentDeviceItem.Properties.Add(keyValuePair);
							}
						}
					}

					lineIndex++;
				}
			}
			else if (configFileLines[lineIndex].Contains("IOSUBSYSTEM") &&
					 configFileLines[lineIndex].Contains("IOADDRESS") &&
					 !configFileLines[lineIndex].Contains("SUBSLOT"))
			{
				if (configFileLines[lineIndex].Contains("SLOT"))
				{
					// Is Module
					currentDeviceItem?.AddModule(AddModule(currentDeviceItem, lineIndex, configFileLines,
						out lineIndex, productService));
				}
				else if (!configFileLines[lineIndex].Contains("SUBSLOT"))
				{
					// Is Master
					if (currentDeviceItem != null)
					{
						hwConfigDeviceList.Add(currentDeviceItem);
					}

					// Same dispatch for the IO subsystem header, except these devices are not
					// flagged as master.
					currentDeviceItem = AddDevice(lineIndex, configFileLines, out lineIndex, productService,
						ref masterNetworks);
				}

				while (!configFileLines[lineIndex].Contains("END"))
				{
					if (!string.IsNullOrEmpty(configFileLines[lineIndex]) &&
						!HwConfigConstants.IgnoredWords.Contains(
							configFileLines[lineIndex].Replace(",", "")))
					{
						if (configFileLines[lineIndex].Contains("RACK"))
						{
							// Remote device
							if (currentDeviceItem != null)
							{
								currentDeviceItem.Properties.Add(
									ParsePropertiesCommaSplitted(configFileLines[lineIndex]));
							}
						}
						else if (configFileLines[lineIndex].Contains("IPADDRESS") ||
								 configFileLines[lineIndex].Contains("SUBNETMASK"))
						{
							if (currentDeviceItem != null)
							{
								currentDeviceItem.Properties.Add(
									ParsePropertiesBlankSplitted(configFileLines[lineIndex]));
							}
						}
					}

					lineIndex++;
				}
			}
			else if (configFileLines[lineIndex].Contains("DPSUBSYSTEM") &&
					 configFileLines[lineIndex].Contains("DPADDRESS") &&
					 !configFileLines[lineIndex].Contains("SUBSLOT"))
			{
				// No scanning loop follows here, because AddModule and AddDevice already leave the
				// index on END.
				if (configFileLines[lineIndex].Contains("SLOT"))
				{
					// Is Module
					currentDeviceItem?.AddModule(AddModule(currentDeviceItem, lineIndex,
						configFileLines,
						out lineIndex, productService));
				}
				else
				{
					// Is Master
					if (currentDeviceItem != null)
					{
						hwConfigDeviceList.Add(currentDeviceItem);
					}

					currentDeviceItem = AddDevice(lineIndex, configFileLines, out lineIndex, productService,
						ref masterNetworks);
				}
			}
			else if (configFileLines[lineIndex].Contains("IOSUBSYSTEM") &&
					 !configFileLines[lineIndex].Contains("IOADDRESS"))
			{
				// A subsystem line without an address describes a network of the current device.
				currentDeviceItem?.MasterNetworks.Add(AddNetwork(currentDeviceItem, lineIndex, configFileLines,
					out lineIndex));
			}
			else if (configFileLines[lineIndex].Contains("DPSUBSYSTEM") &&
					 !configFileLines[lineIndex].Contains("DPADDRESS"))
			{
				currentDeviceItem?.MasterNetworks.Add(AddNetwork(currentDeviceItem, lineIndex, configFileLines,
					out lineIndex));
			}
			else if (configFileLines[lineIndex].Contains("SUBNET") &&
					 configFileLines[lineIndex].Contains("PROFIBUS"))
			{
				if (currentDeviceItem != null)
				{
					// These subnets go to the pending list, not to the current device; the next
					// device created takes them.
					masterNetworks.Add(AddNetwork(currentDeviceItem, lineIndex, configFileLines, out lineIndex));
				}
			}
		}

		// The last device has no later header to push it into the list, so it is added here.
		if (currentDeviceItem != null)
		{
			hwConfigDeviceList.Add(currentDeviceItem);
		}

		return hwConfigDeviceList;
	}

	/// <summary>
	/// Splits on word runs or a quoted span, keeping those matches because Regex.Split returns
	/// captured groups, and drops blank pieces. The first piece is the key and the second, with
	/// quotes removed, is the value. For example, NAME "Unit A" gives NAME → Unit A, and a single
	/// piece gives a null value.
	/// </summary>
	private static KeyValuePair<string, object> ParsePropertiesBlankSplitted(string line)
	{
		if (string.IsNullOrEmpty(line))
		{
			return new KeyValuePair<string, object>("", null);
		}

		var array = Regex.Split(line, @"(?<Key>\w+)|(?<TextLineEnd>\"".+\"")").Where(s => !string.IsNullOrEmpty(s.Trim())).ToArray();
		var splittedLine = array.ToList();


		return new KeyValuePair<string, object>(array[0].Trim(),
			splittedLine.Count > 1 ? array[1].Trim().Replace("\"", "") : null);
	}

	/// <summary>
	/// Keeps a quoted field with its comma and a final quoted field, so "Key", "Value" splits into
	/// "Key", and "Value". The result is key Key and value Value once quotes and commas are
	/// removed.
	/// </summary>
	private static KeyValuePair<string, object> ParsePropertiesCommaSplitted(string line)
	{
		if (string.IsNullOrEmpty(line))
		{
			return new KeyValuePair<string, object>("", null);
		}

		var array = Regex.Split(line, @"(?<Key>\"".+\""\,)|(?<TextLineEnd>\"".+\"")").Where(s => !string.IsNullOrEmpty(s.Trim())).ToArray();
		var splittedLine = array.ToList();

		return new KeyValuePair<string, object>(array[0].Trim().Replace("\"", "").Replace(",", ""),
			splittedLine.Count > 1 ? array[1].Trim().Replace("\"", "") : null);
	}

	/// <summary>
	/// Breaks a header line into pieces: a capital word, a number and a comma such as RACK 0,, a
	/// quoted field with a comma, or a final quoted field. Pieces are read in order. The first
	/// piece that resolves to an MLFB stores it and stops, so later pieces are never read. Other
	/// pieces become key/value entries, and TryAdd keeps the first value per key.
	/// </summary>
	private static void SplitImportedProperties(Dictionary<string, object> propertyItem, string line,
		IProductService productService)
	{
		var regex = new Regex(@"<(.+)>");
		var array = Regex
			.Split(line, @"(?<TextNumber>[A-Z]+\s[0-9]+\,)|(?<Text>\"".+\""\,)|(?<TextLineEnd>\"".+\"")")
			.Where(s => !string.IsNullOrEmpty(s) && s != " ").ToArray();

		foreach (var originalString in array)
		{
			var value = originalString.Replace("LATEST", "");
			if (Mlfbs.Check(value.Replace("\"", ""), true) || Mlfbs.Check(value.Replace("\"", ""))
			)
			{
				// Takes the text inside the first quote pair and splits it at the space, e.g. "ABC
				// V2" stores MLFB "ABC V2". Text with no space leaves a trailing space after the
				// MLFB.
				var splitted = value.Split('"')[1].Split(' ');
				var mlfb = splitted[0].Replace("\"", "");
				var version = string.Empty;
				if (splitted.Length > 1)
				{
					version = splitted[1].Replace("\"", "");
				}

				propertyItem.TryAdd("MLFB", mlfb + " " + version);
				return;
			}

			var keyValue = value.Replace("\"", "").Replace(" ", "").Replace(",", "").Trim();

			if (HwConfigImportHelper.IsHwConfigMlfb(keyValue, productService))
			{
				AddGsdMlfb(keyValue, propertyItem, productService);
				return;
			}

			if (ContainsGsd(originalString))
			{
				var gsdFile = value.Split('"')[1];
				// Text containing <ABC> stores ABC; otherwise the whole quoted text is stored.
				if (regex.IsMatch(gsdFile))
				{
					var key = regex.Match(gsdFile).Groups.OfType<Group>().Skip(1).First().Value;
					propertyItem.TryAdd("MLFB", key);
				}
				else
				{
					propertyItem.TryAdd("MLFB", gsdFile);
				}

				return;
			}

			if (HwConfigImportHelper.ContainsMlfbWithColonBefore(value.Replace("\"", "").Replace(",", "").Trim(), out var gsdMlfb))
			{
				if (gsdMlfb.Contains(" "))
				{
					var splitted = gsdMlfb.Split(' ');
					var mlfb = splitted[0].Replace("\"", "");
					var version = string.Empty;
					if (splitted.Length > 1)
					{
						version = splitted[1].Replace("\"", "");
					}

					propertyItem.TryAdd("MLFB", mlfb + " " + version);
				}
				else
				{
					propertyItem.TryAdd("MLFB", gsdMlfb);
				}

				return;
			}

			if (ContainsProfibusGsd(originalString.Replace("\"", "").Replace(",", "").Trim(), productService,
				out var changedMlfb))
			{
				if (!propertyItem.ContainsKey("MLFB"))
				{
					propertyItem.TryAdd("MLFB", changedMlfb);
					return;
				}
			}

			// Fallback split into a quoted span, an uppercase run or a digit run, e.g. RACK 0,
			// gives RACK → "0". A single piece found in the line's last field becomes Name with
			// its quotes kept; any other single piece becomes a key with an empty value. The loop
			// body finishes on its first pass in every case.
			var itemArray = Regex
				.Split(value, @"(?<TextLineEnd>\"".+\"")|(?<Key>[A-Z]+)|(?<Value>[0-9]+)")
				.Where(s => !string.IsNullOrEmpty(s) && s != " " && s != ",").ToArray();
			foreach (var item in itemArray)
			{
				var itemList = itemArray.ToList();
				if (itemList.Count == 1)
				{
					if (array[^1].Contains(itemList[0]))
					{
						propertyItem.TryAdd("Name", item);
					}
					else
					{
						propertyItem.TryAdd(itemArray[0], "");
					}
				}
				else
				{
					propertyItem.TryAdd(itemArray[0], itemArray[1]);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Stores as MLFB, in spaced form, the preferred product id whose HwConfigMlfb property equals
	/// the compact text. With no match nothing is stored, yet the caller still returns, so no later
	/// piece sets MLFB.
	/// </summary>
	private static void AddGsdMlfb(string gsdFile, Dictionary<string, object> propertyItem,
		IProductService productService)
	{
		var gsdItems = productService.GetIdByPropertyKeyPropertyValue("HwConfigMlfb", gsdFile).ToList();

		// Add mlfb with no SIPLUS Article group in priority
		var item = gsdItems.FirstOrDefault(x => !productService.GetArticleGroupNames(x).Contains("Siplus")) ??
				   gsdItems.FirstOrDefault();

		if (item != null)
		{
			propertyItem.TryAdd("MLFB", MlfbHelper.ConvertMlfbToMlfbWithSpace(item));
		}
	}
}
