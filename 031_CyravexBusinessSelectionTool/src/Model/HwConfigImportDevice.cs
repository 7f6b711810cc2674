/*
 * Holds the data collected for creating one device from a hardware configuration import. A device
 * carries its order or GSD identifier, its name, a master flag, the modules attached to it and the
 * networks it is master of. The device, each module and each network also have an open property
 * bag. The types hold no logic, so callers fill them through AddModule and the exposed
 * collections.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Business.SelectionTool.Model
{
	/// <summary>
	///     This class represents the entity storing all data needed to create a device
	/// </summary>
	public class HwConfigImportDevice
	{
		private readonly string _deviceName;
		private readonly List<HwConfigImportModule> _modules = new List<HwConfigImportModule>();
		private string _mlfbGsdid;

		public Dictionary<string, object> Properties { get; } = new Dictionary<string, object>();

		public HwConfigImportDevice(string mlfbGsdid, string deviceName)
		{
			_mlfbGsdid = mlfbGsdid;
			_deviceName = deviceName;
			IsMaster = false;
			// MasterNetworks starts as an empty list, so callers can add to it without a null
			// check, but its public setter can replace the list with another one or with null.
			MasterNetworks = new List<HwConfigImportNetwork>();
		}

		public string DeviceName
		{
			get { return _deviceName; }
		}

		public bool IsMaster { get; set; }
		public string MlfbGsdid
		{
			get { return _mlfbGsdid; }
			set { _mlfbGsdid = value; }
		}

		public List<HwConfigImportModule> Modules
		{
			get { return _modules; }
		}

		public List<HwConfigImportNetwork> MasterNetworks { get; set; }

		public void AddModule(HwConfigImportModule modul)
		{
			_modules.Add(modul);
		}
	}

	public class HwConfigImportModule
	{
        public Dictionary<string, object> Properties { get; } = new Dictionary<string, object>();
	}

	public class HwConfigImportNetwork
	{
		public HwConfigImportNetwork()
		{
		}
        public Dictionary<string, string> Properties { get; } = new Dictionary<string, string>();
	}
}
