namespace Siemens.Dalrilin.CPD.Common;



using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;

using Cyravex.Shared.Units;

using Siemens.Dalrilin.CPD.Common.Attributes;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.Sts.AppContainer;

/// <summary>
/// Represents electrical load for CP feeder.
/// </summary>
public interface ICpdElectricalLoad : INavigable
{
    /// <summary>
    /// Gets or sets the device Id for electrical load.
    /// </summary>
    string DeviceId { get; set; }

    /// <summary>
    /// Gets the device of electrical load.
    /// </summary>
    IReadOnlyDevice Device { get; }

    /// <summary>
    /// Gets or sets Id for electrical load.
    /// </summary>
    string Id { get; set; }

    /// <summary>
    /// Gets or sets load manufacturer.
    /// </summary>
    string Manufacturer { get; set; }

    /// <summary>
    /// Gets or sets load order number.
    /// </summary>
    string OrderNumber { get; set; }

    /// <summary>
    /// Gets or sets load reference designation.
    /// </summary>
    string ReferenceDesignation { get; set; }

    /// <summary>
    /// Gets the load display name.
    /// </summary>
    string DisplayName { get; }

    /// <summary>
    /// Gets the current value of load.
    /// </summary>
    ValueWithUnit Current { get; }

    /// <summary>
    /// Gets the power value of load.
    /// </summary>
    [DeviceSelectionRelevant]
    ValueWithUnit Power { get; }

    /// <summary>
    /// Gets the load type.
    /// </summary>
    [DeviceSelectionRelevant]
    CpdElectricalLoadType LoadType { get; }

    /// <summary>
    /// Gets the minimum value of the upstream network short circuit current.
    /// </summary>
    ValueWithUnit Ikmin { get; }

    /// <summary>
    /// Gets the maximum value of the upstream network short circuit current.
    /// </summary>
    ValueWithUnit Ikmax { get; }

    /// <summary>
    /// Gets the air temperature outside control cabinet of load in Celsius.
    /// </summary>
    ValueWithUnit AirTemperatureOutsideCabinet { get; }

    /// <summary>
    /// Gets the ConcurrencyGroup.
    /// </summary>
    ConcurrencyGroup ConcurrencyGroup { get; }

    /// <summary>
    /// Gets the electrical net properties for load.
    /// </summary>
    ICpdElectricalNetProperties ElectricalNet { get; }

    /// <summary>
    /// Gets the user defined load model.
    /// </summary>
    [DeviceSelectionRelevant]
    UserDefinedLoadModel UserDefinedLoad { get; }

    /// <summary>
    /// Gets a value indicating whether load is user defined or not.
    /// </summary>
    bool IsUserDefinedLoad { get; }

    /// <summary>
    /// Gets the power supply model.
    /// </summary>
    [DeviceSelectionRelevant]
    PowerSupplyLoadModel PowerSupply { get; }

    /// <summary>
    /// Gets a value indicating whether load is power supply or not.
    /// </summary>
    bool IsPowerSupplyLoad { get; }

    /// <summary>
    /// Gets the power socket load model.
    /// </summary>
    [DeviceSelectionRelevant]
    PowerSocketLoadModel PowerSocket { get; }

    /// <summary>
    /// Gets the Sinamics load model.
    /// </summary>
    [DeviceSelectionRelevant]
    SinamicsLoadModel SinamicsLoad { get; }

    /// <summary>
    /// Gets or sets the load location.
    /// </summary>
    LoadLocation LoadLocation { get; set; }

    /// <summary>
    /// Gets or sets the poles.
    /// </summary>
    [DeviceSelectionRelevant]
    Poles Pole { get; set; }

    /// <summary>
    /// Gets or sets the Phase.
    /// </summary>
    Phase Phase { get; set; }

    /// <summary>
    /// Gets a bool value indicating if the load is a power socket load.
    /// </summary>
    bool IsPowerSocketLoad { get; }

    /// <summary>
    /// Gets a value indicating whether the load is configured as a motion controlled load or not.
    /// </summary>
    bool IsMotionControlledLoad { get; }

    /// <summary>
    /// Gets or sets the sts app container instance.
    /// </summary>
    StsAppContainer StsAppContainer { get; set; }

    /// <summary>
    /// Gets or sets the sts simulation state.
    /// </summary>
    Sts.AppContainer.API.Model.SimulationState StsSimulationState { get; set; }
}
