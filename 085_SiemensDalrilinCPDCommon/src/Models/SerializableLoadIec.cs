/*
 * Converts an IEC electrical load to and from a flat object that System.Text.Json can write, with
 * every quantity held as a plain number in a fixed unit. The copying constructor reads from the
 * load interface. GetAsElectricalLoadModel creates a fresh ElectricalLoadIecModel and fills it
 * through UpdateElectricalLoad, which hands each sub-section to a helper that first creates the
 * target's sub-object if it is missing and then copies chosen members into it.
 * LoadIecJsonConverter plugs both directions into the serializer, so reading always yields an
 * ElectricalLoadIecModel, whatever concrete type was written.
 */
using System.Text.Json.Serialization;
using Cyravex.Shared.Units;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Serializing;
using Siemens.Dalrilin.Sts.AppContainer.API.Model;

namespace Siemens.Dalrilin.CPD.Common.Models;

/// <summary>
/// The stored units are fixed by the conversions below: current in amperes, power in whole watts,
/// air temperature in whole degrees Celsius and minimum cross section in square millimetres.
/// </summary>
public class SerializableLoadIec
{
    /// <summary>
    /// A null load returns early and leaves every property at its default, so it is written as an
    /// object of nulls, zeros and first enum members rather than as JSON null.
    /// </summary>
    public SerializableLoadIec(IElectricalLoadIec electricalLoad)
    {
        if (electricalLoad == null)
        {
            return;
        }
        DeviceId = electricalLoad.DeviceId;
        Id = electricalLoad.Id;
        Manufacturer = electricalLoad.Manufacturer;
        OrderNumber = electricalLoad.OrderNumber;
        ReferenceDesignation = electricalLoad.ReferenceDesignation;
        ConcurrencyGroup = electricalLoad.ConcurrencyGroup;
        // The sub-load objects and the periodic configuration are kept by reference here, while
        // restore copies only chosen members of them into the target's own instances.
        UserDefinedLoad = electricalLoad.UserDefinedLoad;
        PowerSupply = electricalLoad.PowerSupply;
        PowerSocket = electricalLoad.PowerSocket;
        SinamicsLoad = electricalLoad.SinamicsLoad;
        DisplayName = electricalLoad.DisplayName;
        Current = electricalLoad.Current.GetDouble(Unit.Ampere);
        // Power and air temperature are stored as int, in watts and degrees Celsius;
        // UpdateElectricalLoad reads them back in the same units.
        Power = electricalLoad.Power.GetInt(Unit.Watt);
        EfficiencyClass = electricalLoad.MotorEfficiencyClass;
        StartingCurrentFactor = electricalLoad.StartingCurrentFactor.GetDouble(Unit.Ampere);
        IECUtilizationCategory = electricalLoad.IECUtilizationCategory;
        LoadType = electricalLoad.LoadType;
        LoadLocation = electricalLoad.LoadLocation;
        Phase = electricalLoad.Phase;
        Pole = electricalLoad.Pole;
        AmbienAirTemperature = electricalLoad.AirTemperatureOutsideCabinet.GetInt(Unit.DegreeCentiGrade);
        MinimumCrossSection = electricalLoad.MinimumCableCrossSectionOutside.GetDouble(Unit.SquareMilliMeter);
        OperatingMode = electricalLoad.OperatingMode;
        // Cable data is wrapped only when present; otherwise CableOutside stays null, and restore
        // then leaves the target's cable untouched.
        if (electricalLoad.CableOutside != null)
        {
            CableOutside = new SerializableCableProperties(electricalLoad.CableOutside);
        }

        StsSimulationState = electricalLoad.StsSimulationState;
        PeriodicOperationConfiguration = electricalLoad.PeriodicOperationConfiguration;
    }

    /// <summary>
    /// Gives deserialization an empty instance to fill property by property.
    /// </summary>
    public SerializableLoadIec()
    {
    }

    /// <summary>
    /// Builds a new model on each call; anything UpdateElectricalLoad does not set keeps the value
    /// the model's own constructor gives it.
    /// </summary>
    public ElectricalLoadIecModel GetAsElectricalLoadModel()
    {
        var model = new ElectricalLoadIecModel();
        UpdateElectricalLoad(model);
        return model;
    }

    /// <summary>
    /// Writes the stored values onto an existing load and ignores a null one. UserDefinedLoad,
    /// PowerSupply, PeriodicOperationConfiguration, PowerSocket and SinamicsLoad are created on the
    /// load when missing, so after this call they are non-null even if the stored value was null.
    /// </summary>
    public void UpdateElectricalLoad(ElectricalLoadIecModel load)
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
        UpdateUserDefinedLoad(load);
        UpdatePowerSupplyLoad(load);
        UpdatePeriodicConfiguration(load);
        UpdatePowerSocketLoad(load);
        UpdateSinamicsLoad(load);
        // ElectricalNet is not assigned in this method, so a fallback simulation state is built
        // from whatever net the load already holds; for GetAsElectricalLoadModel, that is a newly
        // constructed model's value.
        UpdateSimulationState(load);
        load.DisplayName = DisplayName;
        load.Current = Current.Create(Unit.Ampere);
        load.Power = Power.Create(Unit.Watt);
        load.IECUtilizationCategory = IECUtilizationCategory;
        load.StartingCurrentFactor = StartingCurrentFactor.Create(Unit.Ampere);
        load.MotorEfficiencyClass = EfficiencyClass;
        load.LoadType = LoadType;
        load.LoadLocation = LoadLocation;
        load.Phase = Phase;
        load.Pole = Pole;
        load.AirTemperatureOutsideCabinet = AmbienAirTemperature.As(Unit.DegreeCentiGrade);
        load.MinimumCableCrossSectionOutside = MinimumCrossSection.As(Unit.SquareMilliMeter);
        load.ConcurrencyGroup = ConcurrencyGroup;
        load.OperatingMode = OperatingMode;
        // Unlike the other sub-objects, a missing CableOutside on the target is not created here,
        // so stored cable values are dropped when the target has none.
        if (load.CableOutside != null && CableOutside != null)
        {
            CableOutside.UpdateCableProperties(load.CableOutside);
        }
    }

    /// <summary>
    /// Takes the interface rather than the model. A null stored configuration leaves the load's own
    /// values, or a new default object, in place; otherwise the five members below are overwritten.
    /// </summary>
    private void UpdatePeriodicConfiguration(IElectricalLoadIec load)
    {
        if (load.PeriodicOperationConfiguration == null)
        {
            load.PeriodicOperationConfiguration = new LoadPeriodicOperationConfiguration();
        }
        
        if (PeriodicOperationConfiguration != null)
        {
            load.PeriodicOperationConfiguration.StartingCurrentFactor = PeriodicOperationConfiguration.StartingCurrentFactor;
            load.PeriodicOperationConfiguration.ApplicationMotorCurrent = PeriodicOperationConfiguration.ApplicationMotorCurrent;
            load.PeriodicOperationConfiguration.SwitchingCyclesPerHour = PeriodicOperationConfiguration.SwitchingCyclesPerHour;
            load.PeriodicOperationConfiguration.StartupTime = PeriodicOperationConfiguration.StartupTime;
            load.PeriodicOperationConfiguration.OnTimePercentage = PeriodicOperationConfiguration.OnTimePercentage;
        }
    }

    /// <summary>
    /// Only KindOfLoad is restored; no other member of the stored UserDefinedLoad reaches the
    /// target.
    /// </summary>
    private void UpdateUserDefinedLoad(ElectricalLoadIecModel load)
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
    /// Restores only SelectedSitopDevice and Name, into the load's existing or newly created
    /// PowerSupply.
    /// </summary>
    private void UpdatePowerSupplyLoad(ElectricalLoadIecModel load)
    {
        if (load.PowerSupply == null)
        {
            load.PowerSupply = new PowerSupplyLoadModel();
        }

        if (PowerSupply != null)
        {
            load.PowerSupply.SelectedSitopDevice = PowerSupply.SelectedSitopDevice;
            load.PowerSupply.Name = PowerSupply.Name;
        }
    }
    private void UpdatePowerSocketLoad(ElectricalLoadIecModel load)
    {
        if (load.PowerSocket == null)
        {
            load.PowerSocket = new PowerSocketLoadModel();
        }

        if (PowerSocket!= null)
        {
            load.PowerSocket.SelectedPowerSocketProperties = PowerSocket.SelectedPowerSocketProperties;
        }
    }

    /// <summary>
    /// Five members are copied; LineSideCurrentFromOcpd and CalcRatedCurrentOfVfd of the stored
    /// Sinamics load are not carried over.
    /// </summary>
    private void UpdateSinamicsLoad(ElectricalLoadIecModel load)
    {
        if (load.SinamicsLoad == null)
        {
            load.SinamicsLoad = new SinamicsLoadModel();
        }

        if (SinamicsLoad != null)
        {
            load.SinamicsLoad.Name = SinamicsLoad.Name;
            load.SinamicsLoad.Voltage = SinamicsLoad.Voltage;
            load.SinamicsLoad.Frequency = SinamicsLoad.Frequency;
            load.SinamicsLoad.SinamicsType = SinamicsLoad.SinamicsType;
            load.SinamicsLoad.NameOfSeries = SinamicsLoad.NameOfSeries;
        }
    }

    /// <summary>
    /// A stored state wins; only when it is null is a default built from the load's ElectricalNet,
    /// with true passed as the second argument.
    /// </summary>
    private void UpdateSimulationState(ElectricalLoadIecModel load)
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

    public ConcurrencyGroup ConcurrencyGroup { get; set; }
    public UserDefinedLoadModel? UserDefinedLoad { get; set; }
    public PowerSupplyLoadModel? PowerSupply { get; set; }
    public PowerSocketLoadModel? PowerSocket { get; set; }
    public SinamicsLoadModel? SinamicsLoad { get; set; }
    public string DisplayName { get; set; }
    public double Current { get; set; }
    public int Power { get; set; }
    public IecUtilizationCategory IECUtilizationCategory { get; set; }
    public MotorEfficiencyClass EfficiencyClass { get; set; }
    public double StartingCurrentFactor { get; set; }
    public SerializableCableProperties? CableOutside { get; set; }
    public CpdElectricalLoadType LoadType { get; set; }
    public LoadLocation LoadLocation { get; set; }
    public Poles Pole { get; set; }
    public Phase Phase { get; set; }
    public double MinimumCrossSection { get; set; }
    public int AmbienAirTemperature { get; set; }
    public MotorOperatingMode OperatingMode { get; set; }
    public SimulationState? StsSimulationState { get; set; }
    public LoadPeriodicOperationConfiguration? PeriodicOperationConfiguration { get; set; }
}

/// <summary>
/// On write, the interface is wrapped through the copying constructor; on read, the substitute is
/// turned back into a new ElectricalLoadIecModel.
/// </summary>
public class LoadIecJsonConverter : SubstituteJsonConverter<IElectricalLoadIec, SerializableLoadIec>
{
    public override Func<SerializableLoadIec, IElectricalLoadIec> ToOriginal { get; } = substitute => substitute.GetAsElectricalLoadModel();
    public override Func<IElectricalLoadIec, SerializableLoadIec> ToSubstitute { get; } = original => new SerializableLoadIec(original);
}
