/*
 * Converts a UL load feeder into a flat snapshot and back. Besides the common feeder settings, it
 * carries the construction type, the fuse current and operating class, and a copy of the master
 * table element. The constructor turns unit values into plain numbers. GetFeederModel builds a new
 * FeederUlModel, and UpdateFeeder writes the snapshot onto an existing one.
 */
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;

namespace Siemens.Dalrilin.CPD.Common.Models.SerializeModels;

/// <summary>
/// Simplified serializable object instead of IFeederUl used for serialization
/// </summary>
public class SerializableFeederUl
{
    public SerializableFeederUl(IFeederUl feeder)
    {
        // A null feeder is rejected here; the rest of the constructor reads its members directly.
        ArgumentValidator.AssertNotNull(() => feeder);

        SwitchingTechnology = feeder.SwitchingTechnology;
        StarType = feeder.StartType;
        ProtectionType = feeder.ProtectionType;
        ConstructionType = feeder.ConstructionType;
        CoordinationType = feeder.CoordinationType;
        OverloadProtection = feeder.OverloadProtection;
        // Any voltage type other than Ac maps to DC. Only the Minimum of the supply voltage is
        // kept, as an integer number of volts.
        TypeControlVoltage = feeder.ControlSupplyVoltage.VoltageType == VoltageType.Ac ? ControlSupplyVoltageType.AC : ControlSupplyVoltageType.DC;
        ControlSupplyVoltage = feeder.ControlSupplyVoltage.Minimum.GetInt(Unit.Volt);
        ConnectionType = feeder.ConnectionType;
        AirTemperatureInsideCabinet = feeder.AirTemperatureInsideCabinet.GetInt(Unit.DegreeCentiGrade);
        // A missing rating is stored as 0 instead of null.
        LoadFeederShortCircuitCurrentRating = feeder.LoadFeederShortCircuitCurrentRating?.AsDouble() ?? 0;
        HasFailSafeSupport = feeder.HasFailSafeSupport;
        // Without a fuse, FuseCurrent stays 0 and FuseOperatingClass stays null. Both
        // GetFeederModel and UpdateFeeder still build a FuseUlModel from these values.
        if (feeder.Fuse != null)
        {
            FuseCurrent = feeder.Fuse.FuseCurrent.GetDouble(Unit.Ampere);
            FuseOperatingClass = feeder.Fuse.FuseOperatingClass;
        }

        // The element is always copied into a new object; a null source element yields one with
        // default values, so MastertableElement is not null after this constructor.
        MastertableElement = new UlMasterTableElementModel(feeder.MastertableElement);
        if (feeder.CableInside != null)
        {
            CableInside = new SerializableCablePropertiesUl(feeder.CableInside);
        }

        if (feeder.InitialFeederConfiguration != null)
        {
            InitialFeederConfiguration = new InitialFeederConfiguration(feeder.InitialFeederConfiguration);
        }

        // Only a concrete SoftStarterConfig survives the 'as' cast; any other implementation
        // becomes null.
        SoftStarterConfig = feeder.SoftStarterConfig as SoftStarterConfig;
    }

    public SerializableFeederUl()
    {
    }

    /// <summary>
    /// Builds a new model. The master table element is copied again, so the model does not share it
    /// with the snapshot. Fuse is created even when the source had no fuse.
    /// InitialFeederConfiguration and SoftStarterConfig are assigned by reference.
    /// </summary>
    public FeederUlModel GetFeederModel()
    {
        return new FeederUlModel
        {
            SwitchingTechnology = SwitchingTechnology,
            StartType = StarType,
            ProtectionType = ProtectionType,
            ConstructionType = ConstructionType,
            CoordinationType = CoordinationType,
            OverloadProtection = OverloadProtection,
            ControlSupplyVoltage = new Voltage(TypeControlVoltage == ControlSupplyVoltageType.AC ? VoltageType.Ac : VoltageType.Dc, ControlSupplyVoltage.As(Unit.Volt)),
            ConnectionType = ConnectionType,
            AirTemperatureInsideCabinet = AirTemperatureInsideCabinet.As(Unit.DegreeCentiGrade),
            CableInside = CableInside?.GetAsCablePropertiesModel(),
            LoadFeederShortCircuitCurrentRating = LoadFeederShortCircuitCurrentRating.As(Unit.Ampere),
            HasFailSafeSupport = HasFailSafeSupport,
            MastertableElement = new UlMasterTableElementModel(MastertableElement),
            Fuse = new FuseUlModel()
            {
                FuseCurrent = FuseCurrent.As(Unit.Ampere),
                FuseOperatingClass = FuseOperatingClass
            },
            InitialFeederConfiguration = InitialFeederConfiguration,
            SoftStarterConfig = SoftStarterConfig
        };
    }

    /// <summary>
    /// Writes the snapshot onto an existing model and does nothing for null. Here
    /// MastertableElement is assigned by reference, not copied, and the fuse is replaced by a new
    /// FuseUlModel. The cable is merged only when both sides have one. SoftStarterConfig is
    /// assigned as it is, null included.
    /// </summary>
    public void UpdateFeeder(FeederUlModel feeder)
    {
        if (feeder == null)
        {
            return;
        }

        feeder.SwitchingTechnology = SwitchingTechnology;
        feeder.StartType = StarType;
        feeder.ProtectionType = ProtectionType;
        feeder.ConstructionType = ConstructionType;
        feeder.CoordinationType = CoordinationType;
        feeder.OverloadProtection = OverloadProtection;
        feeder.ControlSupplyVoltage = new Voltage(TypeControlVoltage == ControlSupplyVoltageType.AC ? VoltageType.Ac : VoltageType.Dc, ControlSupplyVoltage.As(Unit.Volt));
        feeder.ConnectionType = ConnectionType;
        feeder.AirTemperatureInsideCabinet = AirTemperatureInsideCabinet.As(Unit.DegreeCentiGrade);
        feeder.LoadFeederShortCircuitCurrentRating = LoadFeederShortCircuitCurrentRating.As(Unit.Ampere);
        feeder.HasFailSafeSupport = HasFailSafeSupport;
        feeder.MastertableElement = MastertableElement;
        feeder.Fuse = new FuseUlModel()
        {
            FuseCurrent = FuseCurrent.As(Unit.Ampere),
            FuseOperatingClass = FuseOperatingClass
        };
        if (feeder.CableInside != null && CableInside != null)
        {
            CableInside.UpdateCableProperties(feeder.CableInside);
        }

        feeder.InitialFeederConfiguration = InitialFeederConfiguration;
        feeder.SoftStarterConfig = SoftStarterConfig;
    }

    public FeederSwitchingTechnology SwitchingTechnology { get; set; }
    public StartType StarType { get; set; }
    public ProtectionType ProtectionType { get; set; }
    public UlConstructionType ConstructionType { get; set; }
    public CpdOverloadProtection OverloadProtection { get; set; }
    public CpdCoordinationType CoordinationType { get; set; }
    public ControlSupplyVoltageType TypeControlVoltage { get; set; }
    /// <summary>
    /// The minimum control supply voltage in whole volts; its AC/DC kind is in TypeControlVoltage.
    /// </summary>
    public int ControlSupplyVoltage { get; set; }
    public ConnectionType ConnectionType { get; set; }
    /// <summary>
    /// The air temperature inside the cabinet in degrees Celsius, as an integer.
    /// </summary>
    public int AirTemperatureInsideCabinet { get; set; }
    public bool HasFailSafeSupport { get; set; }
    public UlInstallationAltitudes InstallationAltitude { get; set; }
    public SerializableCablePropertiesUl CableInside { get; set; }
    public double LoadFeederShortCircuitCurrentRating { get; set; }
    /// <summary>
    /// The fuse current in amperes; 0 when the source feeder had no fuse.
    /// </summary>
    public double FuseCurrent { get; set; }
    public string FuseOperatingClass { get; set; }
    public UlMasterTableElementModel MastertableElement { get; set; }
    public InitialFeederConfiguration InitialFeederConfiguration { get; set; }
    public SoftStarterConfig SoftStarterConfig { get; set; }
}
