namespace Siemens.Dalrilin.CPD.Common;

using System.Collections.Generic;


using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;

using Cyravex.Shared.Units;


using Siemens.Dalrilin.CPD.Common.Attributes;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using ConnectionType = Cyravex.Plugin.Product.LoadFeeder.ConnectionType;


/// <summary>
/// The ICpdFeeder interface represents a Cd feeder.
/// </summary>
public interface ICpdFeeder : INavigable
{
    /// <summary>
    /// Gets the electrical standard of a load feeder.
    /// </summary>
    public ElectricalStandard Standard { get; }

    /// <summary>
    /// Gets feeder display name.
    /// </summary>
    string DisplayName { get; }

    /// <summary>
    /// Gets the associated sst loads.
    /// </summary>
    ICpdElectricalLoad AssociatedLoad { get; }

    /// <summary>
    /// Gets or sets the switching technology.
    /// </summary>
    [DeviceSelectionRelevant]
    FeederSwitchingTechnology SwitchingTechnology { get; set; }

    /// <summary>
    /// Gets or sets the start type.
    /// </summary>
    [DeviceSelectionRelevant]
    StartType StartType { get; set; }

    /// <summary>
    /// Gets or sets the protection type.
    /// </summary>
    [DeviceSelectionRelevant]
    ProtectionType ProtectionType { get; set; }

    /// <summary>
    /// Gets or sets the user defined configuration.
    /// </summary>
    [DeviceSelectionRelevant]
    ICpdFeederUserDefinedConfig UserDefinedConfig { get; set; }

    /// <summary>
    /// Gets or sets the configuration for power socket.
    /// </summary>
    [DeviceSelectionRelevant]
    ICpdFeederPowerSocketConfig PowerSocketConfig { get; set; }

    /// <summary>
    /// Gets or sets the overload protection.
    /// </summary>
    [DeviceSelectionRelevant]
    CpdOverloadProtection OverloadProtection { get; set; }

    /// <summary>
    /// Gets or sets the softstartConfig.
    /// </summary>
    [DeviceSelectionRelevant]
    ISoftStarterConfig SoftStarterConfig { get; set; }

    /// <summary>
    /// Gets or sets the Control Supply Voltage.
    /// </summary>
    [DeviceSelectionRelevant]
    Voltage ControlSupplyVoltage { get; set; }

    /// <summary>
    /// Gets or sets the CoordinationType.
    /// </summary>
    [DeviceSelectionRelevant]
    CpdCoordinationType CoordinationType { get; set; }

    /// <summary>
    /// Gets or sets the ConnectionType.
    /// </summary>
    [DeviceSelectionRelevant]
    ConnectionType ConnectionType { get; set; }

    /// <summary>
    /// Gets or sets the air temperature inside control cabinet of load in Celsius.
    /// </summary>
    [DeviceSelectionRelevant]
    ValueWithUnit AirTemperatureInsideCabinet { get; set; }

    /// <summary>
    /// Gets the load feeder group of a load feeder. This Load feeder group only contains the devices in the line side and main flow.
    /// This Loadfeeder group only contains the feeders from type FeederRole.LoadSideDevice and FeederRole.MainFlow.
    /// </summary>
    IReadOnlyExtensibleGroup LoadFeederGroup { get; }

    /// <summary>
    /// Gets the control device group of a load feeder.
    /// </summary>
    IReadOnlyExtensibleGroup ControlDevicesGroup { get; }

    /// <summary>
    /// Gets the load feeter short circuit protection device properties.
    /// Null if there are not configured SCPD in the load feeder (Release mode, no STS Simulation, no user-defined load).
    /// </summary>
    ICpdFeederDeviceProperties ShortCircuitProtectionDevice { get; }

    /// <summary>
    /// Gets the load feeder fuse properties (if there is a fuse configured).
    /// </summary>
    IFeederFuseDeviceProperties FuseDevice { get; }

    /// <summary>
    /// Gets the load feeder short circuit limiter device properties.
    /// Null if there is not configured SCLD in the load feeder (Release mode, no STS Simulation, no user-defined load).
    /// </summary>
    ICpdFeederDeviceProperties ShortCircuitLimiterDevice { get; }

    /// <summary>
    /// Gets all load feeder switching devices.
    /// </summary>
    IEnumerable<ICpdFeederDeviceProperties> SwitchingDevices { get; }

    /// <summary>
    /// Gets the load feeder overload protection device properties.
    /// Null if there is not configured overload protection device in the load feeder (Release mode, no STS Simulation, no user-defined load).
    /// </summary>
    ICpdFeederDeviceProperties OverloadProtectionDevice { get; }

    /// <summary>
    /// Gets or sets the initial configuration of a loadfeeder.
    /// Contains the used Mlfbs when pressing the stop button in CoPa Assistant.
    /// </summary>
    IInitialFeederConfiguration InitialFeederConfiguration { get; set; }

    /// <summary>
    /// Gets or sets the maximum rated short-circuit current of an feeder.
    /// This value supports the "Evaluate existing graph" flow in which no load devices are available.
    /// It must be configured manually in this scenario.
    /// </summary>
    ValueWithUnit LoadFeederShortCircuitCurrentRating { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the failsafe check is activated.
    /// </summary>
    [DeviceSelectionRelevant]
    bool HasFailSafeSupport { get; set; }

    /// <summary>
    /// Gets numeric value of the custom property.
    /// </summary>
    /// <param name="propertyName">Name of the property.</param>
    /// <returns>Value of property.</returns>
    string GetProperty(string propertyName);

    /// <summary>
    /// Sets numeric value of custom property.
    /// </summary>
    /// <param name="propertyName">Name of property.</param>
    /// <param name="value">Value of the custom property.</param>
    /// <param name="accessor">Graph emitting this change. If it is from other graph, it will not be recorded in local change tracking.</param>
    void SetProperty(string propertyName, string value, IGraph accessor);

    /// <summary>
    /// Removes the custom property from the graph.
    /// </summary>
    /// <param name="propertyName">Name of the custom property.</param>
    /// <param name="accessor">Graph emitting this change. If it is from other graph, it will not be recorded in local change tracking.</param>
    void RemoveProperty(string propertyName, IGraph accessor);

    /// <summary>
    /// Gets the load feeter soft starter device properties.
    /// Null if there are not configured Softstarter in the load feeder (Release mode, no STS Simulation, no user-defined load).
    /// </summary>
    ICpdFeederDeviceProperties SoftStarterDevice { get; }

    /// <summary>
    /// Gets the load feeder semiconductor fuse properties (if there is a Semiconductor Fuse configured).
    /// </summary>
    IFeederFuseDeviceProperties SemiConductorFuseDevice { get; }
}
