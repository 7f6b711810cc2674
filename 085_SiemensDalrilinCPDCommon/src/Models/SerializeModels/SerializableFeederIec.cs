/*
 * Converts an IEC load feeder into a flat snapshot and back. The constructor reads an IFeederIec
 * and turns unit values into plain numbers (volts, degrees Celsius, amperes) and the voltage type
 * into an AC/DC enum. GetFeederModel builds a new FeederIecModel from the snapshot, and
 * UpdateFeeder writes the snapshot onto an existing one. Configuration objects are copied with
 * 'as' casts, so they are kept only when they are the concrete model types.
 */
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;

namespace Siemens.Dalrilin.CPD.Common.Models.SerializeModels;

/// <summary>
/// Simplified serializable object instead of IFeederIec used for serialization
/// </summary>
public class SerializableFeederIec
{
    public SerializableFeederIec(IFeederIec feeder)
    {
        // A null feeder is rejected here; the rest of the constructor reads its members directly.
        ArgumentValidator.AssertNotNull(() => feeder);

        SwitchingTechnology = feeder.SwitchingTechnology;
        StarType = feeder.StartType;
        ProtectionType = feeder.ProtectionType;
        OverloadProtection = feeder.OverloadProtection;
        OverloadClass = feeder.OverloadClass;
        CoordinationType = feeder.CoordinationType;
        // Any voltage type other than Ac maps to DC. Only the Minimum of the supply voltage is
        // kept, as an integer number of volts, and both converters rebuild the Voltage from that
        // number and this type.
        TypeControlVoltage = feeder.ControlSupplyVoltage.VoltageType == VoltageType.Ac ? ControlSupplyVoltageType.AC : ControlSupplyVoltageType.DC;
        ControlSupplyVoltage = feeder.ControlSupplyVoltage.Minimum.GetInt(Unit.Volt);
        ConnectionType = feeder.ConnectionType;
        AirTemperatureInsideCabinet = feeder.AirTemperatureInsideCabinet.GetInt(Unit.DegreeCentiGrade);
        HasFailSafeSupport = feeder.HasFailSafeSupport;
        // 'as' yields null when AdditionalInfo is not an AdditionalFeederInfoModel, so other
        // implementations are not kept.
        AdditionalInfo = feeder.AdditionalInfo as AdditionalFeederInfoModel;
        // A missing rating is stored as 0 instead of null.
        LoadFeederShortCircuitCurrentRating = feeder.LoadFeederShortCircuitCurrentRating?.GetDouble(Unit.Ampere) ?? 0;
        // The nested objects are copied only when they are present; otherwise the snapshot
        // properties stay null.
        if (feeder.CableInside != null)
        {
            CableInside = new SerializableCableProperties(feeder.CableInside);
        }

        if (feeder.InitialFeederConfiguration != null)
        {
            InitialFeederConfiguration = new InitialFeederConfiguration(feeder.InitialFeederConfiguration);
        }

        // The same 'as' rule applies to these three configs: other types become null. UpdateFeeder
        // later replaces null configs with new default instances.
        UserDefinedConfig = feeder.UserDefinedConfig as CpdFeederUserDefinedConfigModel;
        SoftStarterConfig = feeder.SoftStarterConfig as SoftStarterConfig;
        PowerSocketConfig = feeder.PowerSocketConfig as CpdFeederPowerSocketConfigModel;
    }

    public SerializableFeederIec()
    {
    }

    /// <summary>
    /// Builds a new model from the snapshot. CableInside is converted back only when present.
    /// InitialFeederConfiguration and the configs are assigned by reference, so the model and the
    /// snapshot share these objects.
    /// </summary>
    public FeederIecModel GetFeederModel()
    {
        return new FeederIecModel
        {
            SwitchingTechnology = SwitchingTechnology,
            StartType = StarType,
            ProtectionType = ProtectionType,
            OverloadProtection = OverloadProtection,
            OverloadClass = OverloadClass,
            CoordinationType = CoordinationType,
            ControlSupplyVoltage = new Voltage(TypeControlVoltage == ControlSupplyVoltageType.AC ? VoltageType.Ac : VoltageType.Dc, ControlSupplyVoltage.As(Unit.Volt)),
            ConnectionType = ConnectionType,
            AirTemperatureInsideCabinet = AirTemperatureInsideCabinet.As(Unit.DegreeCentiGrade),
            HasFailSafeSupport = HasFailSafeSupport,
            AdditionalInfo = AdditionalInfo,
            CableInside = CableInside?.GetAsIecCablePropertiesModel(),
            LoadFeederShortCircuitCurrentRating = LoadFeederShortCircuitCurrentRating.As(Unit.Ampere),
            InitialFeederConfiguration = InitialFeederConfiguration,
            UserDefinedConfig = UserDefinedConfig,
            SoftStarterConfig = SoftStarterConfig,
            PowerSocketConfig = PowerSocketConfig
        };
    }

    /// <summary>
    /// Writes the snapshot onto an existing model and does nothing for null. The cable is merged
    /// into the model's existing cable object only when both sides have one, so a model without a
    /// cable keeps none. Null configs become fresh default instances.
    /// </summary>
    public void UpdateFeeder(FeederIecModel feeder)
    {
        if (feeder == null)
        {
            return;
        }

        feeder.SwitchingTechnology = SwitchingTechnology;
        feeder.StartType = StarType;
        feeder.ProtectionType = ProtectionType;
        feeder.OverloadClass = OverloadClass;
        feeder.CoordinationType = CoordinationType;
        feeder.OverloadProtection = OverloadProtection;
        feeder.ControlSupplyVoltage = new Voltage(TypeControlVoltage == ControlSupplyVoltageType.AC ? VoltageType.Ac : VoltageType.Dc, ControlSupplyVoltage.As(Unit.Volt));
        feeder.ConnectionType = ConnectionType;
        feeder.AirTemperatureInsideCabinet = AirTemperatureInsideCabinet.As(Unit.DegreeCentiGrade);
        feeder.HasFailSafeSupport = HasFailSafeSupport;
        feeder.AdditionalInfo = AdditionalInfo;
        feeder.LoadFeederShortCircuitCurrentRating = LoadFeederShortCircuitCurrentRating.As(Unit.Ampere);
        if (feeder.CableInside != null && CableInside != null)
        {
            CableInside.UpdateCableProperties(feeder.CableInside);
        }

        feeder.InitialFeederConfiguration = InitialFeederConfiguration;
        feeder.UserDefinedConfig = UserDefinedConfig ?? new CpdFeederUserDefinedConfigModel();
        feeder.SoftStarterConfig = SoftStarterConfig ?? new SoftStarterConfig();
        feeder.PowerSocketConfig = PowerSocketConfig ?? new CpdFeederPowerSocketConfigModel();
    }

    public FeederSwitchingTechnology SwitchingTechnology { get; set; }
    /// <summary>
    /// Carries the feeder's StartType in both directions.
    /// </summary>
    public StartType StarType { get; set; }
    public ProtectionType ProtectionType { get; set; }
    public CpdOverloadProtection OverloadProtection { get; set; }
    public CpdOverloadClass OverloadClass { get; set; }
    public CpdCoordinationType CoordinationType { get; set; }
    public ControlSupplyVoltageType TypeControlVoltage { get; set; }
    /// <summary>
    /// The minimum control supply voltage in whole volts; its AC/DC kind is in TypeControlVoltage.
    /// </summary>
    public int ControlSupplyVoltage { get; set; }
    public ConnectionType ConnectionType { get; set; }
    public bool HasFailSafeSupport { get; set; }
    /// <summary>
    /// The air temperature inside the cabinet in degrees Celsius, as an integer.
    /// </summary>
    public int AirTemperatureInsideCabinet { get; set; }
    public AdditionalFeederInfoModel AdditionalInfo { get; set; }
    public SerializableCableProperties CableInside { get; set; }
    /// <summary>
    /// The rating in amperes; 0 when the source had none.
    /// </summary>
    public double LoadFeederShortCircuitCurrentRating { get; set; }
    public InitialFeederConfiguration InitialFeederConfiguration { get; set; }
    public CpdFeederUserDefinedConfigModel UserDefinedConfig { get; set; }
    public SoftStarterConfig SoftStarterConfig { get; set; }
    public CpdFeederPowerSocketConfigModel PowerSocketConfig { get; set; }
}
