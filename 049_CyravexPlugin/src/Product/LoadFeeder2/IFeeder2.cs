/*
 * A load feeder with its chosen settings, devices by role, the cable inside the cabinet, fuse data
 * and extra info, plus a settable link to its load. The same settings appear again through
 * CurrentSettings as an IFeederConfiguration2, where a Voltage takes the place of the
 * ControlCircuitVoltage enum. IFeederDefaults2 mirrors these setting members one for one.
 */
using System.Collections.Generic;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;


namespace Cyravex.Plugin.Product.LoadFeeder2;

[PublicAPI]
public interface IFeeder2 : INavigable
{
    void InvalidateResult();
    IElectricalLoad2 AssociatedLoad { get; set; }
    IIecCableProperties CableInside { get; }
    LoadFeeder.ConnectionType ConnectionType { get; }
    ControlCircuitVoltage ControlCircuitVoltage { get; }
    CoordinationType CoordinationType { get; }
    IFeederConfiguration2 CurrentSettings { get; }
    string DisplayName { get; }
    OverloadClass OverloadClass { get; }
    OverloadProtection OverloadProtection { get; }
    IFeederDeviceProperties OverloadProtectionDevice { get; }
    IEnumerable<IFeederDeviceProperties> PreAssembledDevices { get; }
    string PreAssembledOrderNumber { get; }
    ProtectionType ProtectionType { get; }
    IFeederDeviceProperties ShortCircuitLimiterDevice { get; }
    IFeederDeviceProperties ShortCircuitProtectionDevice { get; }
    StartType StartType { get; }
    IEnumerable<IFeederDeviceProperties> SwitchingDevices { get; }
    ValueWithUnit TemperatureInsideCabinet { get; }

    /// <summary>
    /// GetProperty and SetProperty reach properties by string name with string values, so the
    /// compiler never checks the names.
    /// </summary>
    string GetProperty(string propertyName);
    void SetProperty(string propertyName, string value);
    IFeederProtectionFuses ProtectionFuses { get; }
    string FuseOperatingClass { get; }
    ValueWithUnit FuseCurrent { get; }
    ValueWithUnit FuseCurrentIec60947 { get; }
    IAdditionalFeederInfo AdditionalInfo { get; }
}
