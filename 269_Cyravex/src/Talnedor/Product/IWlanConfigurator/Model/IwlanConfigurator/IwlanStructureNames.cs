namespace Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator
{
	/// <summary>
	/// Structure names for the iwlan configurator.
	/// </summary>
	public struct IwlanStructureNames
	{
		/// <summary>
		/// Structure names are matched as exact strings, so renaming a value here breaks lookups
		/// that use the old text.
		/// </summary>
		public const string RootNameDirectConfigurator = "IwlanConfigurator";

		/// <summary>
		/// Structure names for the accessory list.
		/// </summary>
		public struct AccessoryList
		{
			public const string Name = "AccessoryList";

			public const string Mlfb = "Mlfb";

			public const string Count = "Count";
		}

		/// <summary>
		/// Structure names for the accessory page.
		/// </summary>
		public struct AccessoryPage
		{
			public const string Name = "AccessoryPage";

			public const string TopologyInfoText = "TopologyInfoText";

			public const string CableList = "CableList";

			public const string SmallPartList = "SmallPartList";

			public const string PlugsList = "PlugsList";

			public const string PowerSupplyList = "PowerSupplyList";

			public const string RcoaxAccessoryList = "RcoaxAccessoryList";

			public const string SfpAccessoryList = "SfpAccessoryList";
		}

		/// <summary>
		/// Structure names for the antenna composition.
		/// </summary>
		public struct AntennaComposition
		{
			public const string Name = "AntennaComposition";

			public const string Antenna = "Antenna";
		}

		/// <summary>
		/// Structure names for the antenna selector composition.
		/// </summary>
		public struct AntennaSelectorComposition
		{
			public const string Name = "AntennaSelectorComposition";

			public const string CabinetBushing = "CabinetBushing";

			/// <summary>
			/// Name of the flag that tells whether the antenna is placed outside.
			/// </summary>
			public const string IsPlacedOutside = "IsPlacedOutside";

			public const string CableLengthClientBushing = "CableLengthClientBushing";

			public const string CableLengthClientLp = "CableLengthClientLp";

			public const string CableLengthSsdLp = "CableLengthSsdLp";

			public const string CableLengthBushingAntenna = "CableLengthBushingAntenna";

			public const string CableLengthLpAntenna = "CableLengthLpAntenna";

			public const string CableLengthClientAntenna = "CableLengthClientAntenna";
		}

		/// <summary>
		/// Structure names for the device accessories.
		/// </summary>
		public struct DeviceAccessories
		{
			/// <summary>
			/// These names have no Name constant of their own, unlike the other groups, so they are
			/// not tied to a structure of their own here.
			/// </summary>
			public const string SfpPortsCount = "SfpPortsCount";

			public const string SfpPortFirst = "SfpPortFirst";

			public const string SfpPortSecond = "SfpPortSecond";

			public const string MontageKit = "MontageKit";
		}

		/// <summary>
		/// Structure names for the device composition.
		/// </summary>
		public struct DeviceComposition
		{
			public const string Name = "DeviceComposition";
		}

		/// <summary>
		/// Structure names for the device page.
		/// </summary>
		public struct DevicePage
		{
			public const string Name = "DevicePage";

			/// <summary>
			/// Name of the warning entry for the key plug on the device page.
			/// </summary>
			public const string KeyPlugWarning = "KeyPlugWarning";

			/// <summary>
			/// Name of the warning entry for the antenna connection count.
			/// </summary>
			public const string AntennaConnectionCountWarning = "AntennaConnectionCountWarning";
		}

		/// <summary>
		/// Structure names for the global properties.
		/// </summary>
		public struct Globals
		{
			/// <summary>
			/// Global names are shared across all pages; each value equals its member name.
			/// </summary>
			public const string Error = "Error";

			public const string Device = "Device";

			public const string InterfaceList = "InterfaceList";

			public const string AntennaList = "AntennaList";

			public const string InfoText = "InfoText";
		}

		/// <summary>
		/// Structure names for the interface page.
		/// </summary>
		public struct InterfacePage
		{
			/// <summary>
			/// Only one interface page name is defined, and its value ends in "1", unlike the other
			/// page names.
			/// </summary>
			public const string Name1 = "InterfacePage1";
		}

		/// <summary>
		/// Structure names for the overview page.
		/// </summary>
		public struct OverviewPage
		{
			public const string Name = "OverviewPage";
		}
	}
}
