/*
 * Generates DRIVE-CLiQ device, group and component names for the export, and checks topology
 * names. An instance keeps per-run state: names already handed out per endpoint, per-type and
 * per-endpoint counters, and separate counters for combi groups and CU links. Repeated calls for
 * the same endpoint therefore return the same name, while new endpoints get the next number.
 * Axis-related names take their suffix from the (axis id, topology name) pairs passed to the
 * constructor. The static helpers validate and derive topology names of at most 23 letters, digits
 * or underscores.
 */
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Desktop.DQ.UI.Backend.CreateMyConfig;

public partial class CmcNameHelper
{
	private class CmcDeviceName
	{
		public EndpointDevice Type { get; }

		public DriveCliqEndpoint Device { get; }

		public string Name { get; }

		public CmcDeviceName(EndpointDevice type, DriveCliqEndpoint device, string name)
		{
			Type = type;
			Device = device;
			Name = name;
		}
	}

	private const int MaxTopologyNameLength = 23;

	private const int MinTopologyNameLength = 1;

	private List<CmcDeviceName> UsedDeviceNames { get; }

	/// <summary>
	/// Next index to hand out per device type, shared by device names and group names; DME20 is
	/// counted under DMC20.
	/// </summary>
	private Dictionary<EndpointDevice, int> TypeIndexes { get; }

	/// <summary>
	/// Remembers the index given to each endpoint so it keeps its number on later calls.
	/// </summary>
	private Dictionary<DriveCliqEndpoint, int> TypeIndexes4Endpoints { get; }

	private int TypeIndexCombi { get; set; }

	private int TypeIndexCuLink { get; set; }

	private List<(string, string)> TopoNames { get; }

	public CmcNameHelper()
	{
		UsedDeviceNames = new List<CmcDeviceName>();
		TypeIndexes = new Dictionary<EndpointDevice, int>();
		TypeIndexes4Endpoints = new Dictionary<DriveCliqEndpoint, int>();
		TypeIndexCombi = 1;
		TypeIndexCuLink = 1;
		TopoNames = new List<(string, string)>();
	}

	public CmcNameHelper(List<(string, string)> topoNames)
	{
		UsedDeviceNames = new List<CmcDeviceName>();
		TypeIndexes = new Dictionary<EndpointDevice, int>();
		TypeIndexes4Endpoints = new Dictionary<DriveCliqEndpoint, int>();
		TypeIndexCombi = 1;
		TypeIndexCuLink = 1;
		TopoNames = topoNames;
	}

	public string GetDeviceName(DriveCliqEndpoint device)
	{
		if (device.EndpointDevice == EndpointDevice.DMM)
		{
			return string.Empty;
		}
		// An endpoint that already has a name gets the same string again, without using up a
		// counter.
		CmcDeviceName cmcDeviceName = UsedDeviceNames.FirstOrDefault((CmcDeviceName x) => x.Device == device);
		if (cmcDeviceName != null)
		{
			return cmcDeviceName.Name;
		}
		string typePrefix = GetTypePrefix(device.EndpointDevice);
		string endpointName = device.EndpointDevice switch
		{
			EndpointDevice.DMC20 or EndpointDevice.DME20 => string.Empty, 
			EndpointDevice.VSM10 => string.Empty, 
			_ => device.EndpointName, 
		};
		// Motors, SMM devices and TM120 in an axis group are named after the topology name of
		// their group id instead of a counter. For example, a motor whose group's topology name is
		// X gives "MOT_X". The first SMC30 with endpoint name E1 gives "SM_E1_1", and a DMC20 hub
		// gives "HUB_1".
		bool useIndex = UseIndex4Name(device);
		if (!useIndex)
		{
			endpointName = string.Empty;
		}
		string suffix = (useIndex ? GetTypeIndexForDevice(device).ToString() : GetTopoNameForAxis(device.GroupingInfo?.GroupId));
		string deviceName = ((!string.IsNullOrEmpty(endpointName)) ? $"{typePrefix}_{endpointName}_{suffix}" : (typePrefix + "_" + suffix));
		UsedDeviceNames.Add(new CmcDeviceName(device.EndpointDevice, device, deviceName));
		return deviceName;
	}

	public string GetGroupName(EndpointDevice deviceType)
	{
		string groupPrefix = GetGroupPrefix(deviceType);
		// Line modules draw from the combi counter and other types from the shared per-type
		// counter. For example, the first ALM call gives "S120Combi_01" and the first DMM call
		// gives "DMM_01". Types without a group prefix yield a name starting with an underscore.
		int groupIndex = (deviceType.IsLineModule() ? GetNextIndexForCombi() : GetNextIndexForType(deviceType));
		return $"{groupPrefix}_{groupIndex:D2}";
	}

	public string GetMmNameFromAxisName(string axisId)
	{
		if (string.IsNullOrEmpty(axisId))
		{
			return string.Empty;
		}
		return "MM_" + GetTopoNameForAxis(axisId);
	}

	public string GetEncoderName(int smNo, string axisId)
	{
		return $"ENC_{smNo:D2}_{GetTopoNameForAxis(axisId)}";
	}

	public string GetSensorModuleName(int smNo, string axisId)
	{
		return $"SM_{smNo:D2}_{GetTopoNameForAxis(axisId)}";
	}

	public string GetIntegratedSmName(bool isSmUsed, int smNo, string lmName, string axisId)
	{
		if (!isSmUsed)
		{
			return "SM_" + lmName;
		}
		return GetSensorModuleName(smNo, axisId);
	}

	public string GetMotorName(string axisId)
	{
		return "MOT_" + GetTopoNameForAxis(axisId);
	}

	public static string GetCuLinkName(string nxName)
	{
		return "CULINK_" + nxName;
	}

	/// <summary>
	/// DME20 hubs share the counter of DMC20 hubs. Numbering starts at 1; the stored
	/// value is always the next index to hand out.
	/// </summary>
	internal int GetNextIndexForType(EndpointDevice type)
	{
		if (type == EndpointDevice.DME20)
		{
			type = EndpointDevice.DMC20;
		}
		if (TypeIndexes.ContainsKey(type))
		{
			// Post-increment returns the stored index and then advances it, e.g. returns 2 and
			// stores 3.
			return TypeIndexes[type]++;
		}
		TypeIndexes.Add(type, 2);
		return 1;
	}

	public int GetTypeIndexForDevice(DriveCliqEndpoint device)
	{
		if (device == null)
		{
			return 0;
		}
		// An absent key yields a default pair whose Key is null, which is how a miss is detected.
		KeyValuePair<DriveCliqEndpoint, int> keyValuePair = TypeIndexes4Endpoints.FirstOrDefault((KeyValuePair<DriveCliqEndpoint, int> x) => x.Key == device);
		if (keyValuePair.Key != null)
		{
			return keyValuePair.Value;
		}
		int nextIndexForType = GetNextIndexForType(device.EndpointDevice);
		TypeIndexes4Endpoints[device] = nextIndexForType;
		return nextIndexForType;
	}

	internal int GetNextIndexForCombi()
	{
		return TypeIndexCombi++;
	}

	internal int GetNextIndexForCuLink()
	{
		return TypeIndexCuLink++;
	}

	public static bool UseIndex4Name(DriveCliqEndpoint endpoint)
	{
		if (endpoint == null)
		{
			return true;
		}
		// Matches the naming rule in GetDeviceName: false means the name comes from the axis
		// topology name, true from a type counter; a null endpoint counts as indexed.
		if (endpoint.EndpointDevice is EndpointDevice.Motor or EndpointDevice.SMM || (endpoint.EndpointDevice == EndpointDevice.TM120 && endpoint.GroupingInfo?.GroupType == EndpointGroupType.Axis))
		{
			return false;
		}
		return true;
	}

	internal static string GetTypePrefix(EndpointDevice type)
	{
		return type switch
		{
			EndpointDevice.ALM or EndpointDevice.BLM or EndpointDevice.SLM => "LM", 
			EndpointDevice.VSM10 => "VSM", 
			EndpointDevice.SMM => "MM", 
			EndpointDevice.DMM => "DMM", 
			EndpointDevice.TM15 or EndpointDevice.TM15_DIDO => "TM15", 
			EndpointDevice.TM150 => "TM150", 
			EndpointDevice.TM31 => "TM31", 
			EndpointDevice.TM41 or EndpointDevice.TM41_3 => "TM41", 
			EndpointDevice.TM54F => "TM54F", 
			EndpointDevice.TM120 => "TM120", 
			EndpointDevice.SMC10 or EndpointDevice.SMC20 or EndpointDevice.SMC30 or EndpointDevice.SMC40
				or EndpointDevice.SME20 or EndpointDevice.SME25 or EndpointDevice.SME120 or EndpointDevice.SME125 => "SM", 
			EndpointDevice.Motor => "MOT", 
			EndpointDevice.ExternalEncoder => "ENC", 
			EndpointDevice.NX => "NX", 
			EndpointDevice.S120_CU320_2 or EndpointDevice.S120_CU320_2_CM or EndpointDevice.S120_CU310_2 => "CU", 
			EndpointDevice.DMC20 or EndpointDevice.DME20 => "HUB", 
			_ => string.Empty, 
		};
	}

	internal static string GetGroupPrefix(EndpointDevice type)
	{
		return type switch
		{
			EndpointDevice.ALM or EndpointDevice.BLM or EndpointDevice.SLM => "S120Combi", 
			EndpointDevice.DMM => "DMM", 
			_ => string.Empty, 
		};
	}

	public static string GetDefaultTopoNameFromAxisName(string axisName)
	{
		if (string.IsNullOrEmpty(axisName))
		{
			return string.Empty;
		}
		Regex regex = AllowedTopoNamePattern();
		StringBuilder stringBuilder = new StringBuilder();
		string text = axisName;
		// Keeps only letters, digits and underscores, then cuts the result to 23 characters; e.g.
		// "Axis X-1" becomes "AxisX1".
		foreach (char c in text)
		{
			if (regex.IsMatch(c.ToString()))
			{
				stringBuilder.Append(c);
			}
		}
		return stringBuilder.ToString().Substring(0, Math.Min(stringBuilder.Length, 23));
	}

	public string GetTopoNameForAxis(string axisId)
	{
		if (string.IsNullOrEmpty(axisId))
		{
			return string.Empty;
		}
		// A missing axis id gives the default tuple, whose null name falls back to empty, so
		// callers get names such as "MOT_" rather than an exception.
		return TopoNames.FirstOrDefault(((string AxisId, string TopologyName) x) => x.AxisId == axisId).Item2 ?? string.Empty;
	}

	[GeneratedRegex("[^0-9a-zA-Z_]")]
	private static partial Regex RegExInvalidTopoNameCharacters();

	[GeneratedRegex("^[0-9A-Za-z_]+$")]
	private static partial Regex AllowedTopoNamePattern();

	public static bool IsTopoNameValid(string topologyName)
	{
		if (string.IsNullOrWhiteSpace(topologyName))
		{
			return false;
		}
		int length = topologyName.Length;
		// Names longer than 23 characters are rejected, the same limit that
		// GetDefaultTopoNameFromAxisName truncates to.
		if (1 > length || length > 23)
		{
			return false;
		}
		// Any character outside ASCII letters, digits and underscore fails the name, e.g. "X 1" or
		// "Ä".
		if (RegExInvalidTopoNameCharacters().Matches(topologyName).Count > 0)
		{
			return false;
		}
		return true;
	}
}
