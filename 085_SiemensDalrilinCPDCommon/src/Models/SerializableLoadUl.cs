/*
 * Converts a UL electrical load to and from a flat object for JSON, following the same pattern as
 * the IEC load. The copying constructor reads from the interface, and GetAsElectricalLoadModel
 * fills a fresh ElectricalLoadUlModel through UpdateElectricalLoad. It keeps two currents, FLA and
 * FLC, in amperes, stores power as a bare number and keeps the minimum cross section as a
 * UlCrossSection enum written by name.
 */
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.Sts.AppContainer.API.Model;
using System.ComponentModel.DataAnnotations;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Siemens.Dalrilin.CPD.Common.Models;

public class SerializableLoadUl
{
    /// <summary>
    /// A null load returns early and leaves all properties at their defaults.
    /// </summary>
    public SerializableLoadUl(IElectricalLoadUl electricalLoad)
    {
        if (electricalLoad == null)
        {
            return;
        }
        DeviceId = electricalLoad.DeviceId;
        Id = electricalLoad.Id;
        Manufacturer = electricalLoad.Manufacturer;
        OrderNumber = electricalLoad.OrderNumber;
        AmbienAirTemperature = electricalLoad.AirTemperatureOutsideCabinet.GetInt(Unit.DegreeCentiGrade);
        MinimumCrossSection = electricalLoad.MinimumCableCrossSectionOutside;
        ReferenceDesignation = electricalLoad.ReferenceDesignation;
        UserDefinedLoad = electricalLoad.UserDefinedLoad;
        DisplayName = electricalLoad.DisplayName;
        CurrentFla = electricalLoad.CurrentFla.GetDouble(Unit.Ampere);
        CurrentFlc = electricalLoad.CurrentFlc.GetDouble(Unit.Ampere);
        // A missing Power is stored as 0. No unit travels with the number; restore reads it as
        // kilowatts or horsepower.
        Power = electricalLoad.Power?.AsDouble() ?? 0;
        PowerFactor = electricalLoad.PowerFactor;
        EfficiencyFactor = electricalLoad.EfficiencyFactor;
        ServiceFactor = electricalLoad.ServiceFactor;
        LoadType = electricalLoad.LoadType;
        LoadLocation = electricalLoad.LoadLocation;
        Phase = electricalLoad.Phase;
        Pole = electricalLoad.Pole;
        ConcurrencyGroup = electricalLoad.ConcurrencyGroup;
        if (electricalLoad.CableOutside != null)
        {
            // Cable data is wrapped only when present, so CableOutside may stay null.
            CableOutside = new SerializableCablePropertiesUl(electricalLoad.CableOutside);
        }
        StsSimulationState = electricalLoad.StsSimulationState;
    }

    public SerializableLoadUl()
    {
    }

    public ElectricalLoadUlModel GetAsElectricalLoadModel()
    {
        var model = new ElectricalLoadUlModel();
        UpdateElectricalLoad(model);
        return model;
    }

    /// <summary>
    /// Writes the stored values onto an existing load and ignores a null one. UserDefinedLoad is
    /// created if missing, but CableOutside is not, so cable data is restored only when the target
    /// already has a cable object.
    /// </summary>
    public void UpdateElectricalLoad(ElectricalLoadUlModel load)
    {
        if (load == null)
        {
            return;
        }

        load.DeviceId = DeviceId;
        load.Id = Id;
        load.Manufacturer = Manufacturer;
        load.OrderNumber = OrderNumber;
        load.ReferenceDesignation = ReferenceDesignation;
        load.AirTemperatureOutsideCabinet = AmbienAirTemperature.As(Unit.DegreeCentiGrade);
        load.MinimumCableCrossSectionOutside = MinimumCrossSection;
        UpdateUserDefinedLoad(load);
        UpdateSimulationState(load);
        load.DisplayName = DisplayName;
        load.LoadType = LoadType;
        load.LoadLocation = LoadLocation;
        load.Phase = Phase;
        load.Pole = Pole;
        load.CurrentFla = CurrentFla.Create(Unit.Ampere);
        load.CurrentFlc = CurrentFlc.Create(Unit.Ampere);
        // The unit comes from load.IsUserDefinedLoad, which is read after LoadType and
        // UserDefinedLoad were written to the load; a stored 7.5 becomes 7.5 kW when the flag is
        // true and 7.5 hp when it is false.
        load.Power = Power.Create(load.IsUserDefinedLoad ? Unit.KiloWatt : Unit.HorsePower);
        load.PowerFactor = PowerFactor;
        load.EfficiencyFactor = EfficiencyFactor;
        load.ServiceFactor = ServiceFactor;
        load.ConcurrencyGroup = ConcurrencyGroup;
        if (load.CableOutside != null && CableOutside != null)
        {
            CableOutside.UpdateCableProperties(load.CableOutside);
        }
    }

    /// <summary>
    /// Only KindOfLoad is restored, into the load's existing or newly created UserDefinedLoad.
    /// </summary>
    private void UpdateUserDefinedLoad(ElectricalLoadUlModel load)
    {
        if (load.UserDefinedLoad == null)
        {
            load.UserDefinedLoad = new UserDefinedLoadModel();
        }

        if (UserDefinedLoad != null)
        {
            load.UserDefinedLoad.KindOfLoad = UserDefinedLoad.KindOfLoad;
        }
    }

    /// <summary>
    /// A stored state wins; only when it is null is a default built from the load's ElectricalNet.
    /// </summary>
    private void UpdateSimulationState(ElectricalLoadUlModel load)
    {
        if (StsSimulationState != null)
        {
            load.StsSimulationState = StsSimulationState;
            return;
        }

        load.StsSimulationState = StsCommonHelper.InitDefaultSimulationState(load.ElectricalNet, true);
    }

    public string DeviceId { get; set; }
    public string Id { get; set; }
    public string Manufacturer { get; set; }
    public string OrderNumber { get; set; }
    public string ReferenceDesignation { get; set; }
    public string DisplayName { get; set; }

    public double CurrentFlc { get; set; }
    public double CurrentFla { get; set; }
    public double Power { get; set; }
    public double PowerFactor { get; set; }
    public double EfficiencyFactor { get; set; }
    public double ServiceFactor { get; set; }
    public SerializableCablePropertiesUl? CableOutside { get; set; }
    public CpdElectricalLoadType LoadType { get; set; }
    public LoadLocation LoadLocation { get; set; }
    public Poles Pole { get; set; }
    public Phase Phase { get; set; }
    public int AmbienAirTemperature { get; set; }
    /// <summary>
    /// The enum is written by member name, so renaming a UlCrossSection member breaks reading saved
    /// data, while reordering members does not.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public UlCrossSection MinimumCrossSection { get; set; }
    public ConcurrencyGroup ConcurrencyGroup { get; set; }
    public UserDefinedLoadModel? UserDefinedLoad { get; set; }
    public SimulationState? StsSimulationState { get; set; }
}
