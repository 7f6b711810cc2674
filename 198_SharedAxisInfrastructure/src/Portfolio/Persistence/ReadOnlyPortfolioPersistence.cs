/*
 * Reads the portfolio selection settings of one axis from a read-only property store. Each named
 * property may be absent, so it is turned into a typed value with a fallback. Most getters do one
 * lookup by a fixed key through the injected IReadOnlyPropertyPersistence, then use ?? or a
 * pattern test to supply a default when the read returns null. GetStandardSupplySystem,
 * GetGearBoxForPortfolio and GetSelectionData call several reads in turn and pack the results into
 * persisted data models. Series options are stored as a JSON array string and parsed with
 * Newtonsoft.Json on each call. The class holds no state besides the store, so its methods can be
 * called in any order.
 */
#nullable disable

using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Shared.Axis.Infrastructure.Interfaces.Navigators;
using Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;
using Shared.Axis.Infrastructure.Interfaces.Portfolio.Persistence;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.Axis.Infrastructure.Portfolio.Persistence;


public class ReadOnlyPortfolioPersistence : IReadOnlyPortfolioPersistence
{
    /// <summary>
    /// The only dependency, set once in the constructor and never replaced. Every read goes through
    /// it, and nothing is cached here, so each getter call queries the store again.
    /// </summary>
    private IReadOnlyPropertyPersistence ReadOnlyPropertyPersistence { get; }

    public ReadOnlyPortfolioPersistence(IReadOnlyPropertyPersistence readOnlyPropertyPersistence)
    {
        ReadOnlyPropertyPersistence = readOnlyPropertyPersistence;
    }

    public string GetCountryPreselection(SizerAxis sizerAxis)
    {
        // A missing country id becomes an empty string, never null, so callers can test it with
        // string.IsNullOrEmpty or compare it without guarding against null.
        return ReadOnlyPropertyPersistence.ReadString(sizerAxis, "CountryPreselectionId") ?? string.Empty;
    }

    /// <summary>
    /// Builds the supply system from three separate reads, each with its own default. An axis with
    /// none of the three properties stored yields Voltage 400, Phases 3 and Frequency 50.
    /// </summary>
    public PersistedStandardSupplySystem GetStandardSupplySystem(SizerAxis sizerAxis)
    {
        var voltage = GetStandardVoltageOfSupplySystem(sizerAxis);
        var phases = GetMainsPhases(sizerAxis);
        var frequency = GetFrequency(sizerAxis);

        return new PersistedStandardSupplySystem
        {
            Voltage = voltage,
            Phases = phases,
            Frequency = frequency
        };
    }

    /// <summary>
    /// The parameter is SizerObject, and the SizerAxis arguments passed in from this class are
    /// accepted by it. Convert.ToInt32 rounds the stored value to the nearest integer, with ties
    /// going to the even neighbour, instead of truncating: 399.6 gives 400 and 230.5 gives 230. If
    /// nothing is stored, the voltage is 400.
    /// </summary>
    private int GetStandardVoltageOfSupplySystem(SizerObject sizerAxis)
    {
        return ReadOnlyPropertyPersistence.ReadSZDouble(sizerAxis, "StandardVoltageOfSupplySystem") is { } voltage
            ? Convert.ToInt32(voltage.Value)
            : 400;
    }

    public bool GetShortTermFluctuationsEnabled(SizerAxis sizerAxis)
    {
        // The key must match the stored property name character for character, so it is kept
        // exactly as written. An absent value reads as disabled.
        return ReadOnlyPropertyPersistence.ReadBool(sizerAxis, "Fluctoations") ?? false;
    }

    public int GetShortTermFluctuationPercentage(SizerAxis sizerAxis)
    {
        // An absent percentage reads as 0, matching the disabled default of the flag read just
        // above. The two values are not checked against each other.
        return ReadOnlyPropertyPersistence.ReadInt(sizerAxis, "FluctionsPercent") ?? 0;
    }

    public int GetPermanentlyDivergentSupplyVoltage(SizerAxis sizerAxis)
    {
        // Same rounding and same 400 fallback as the standard voltage, but read under its own key.
        // The two values can therefore differ when only one of them is stored.
        return ReadOnlyPropertyPersistence.ReadSZDouble(sizerAxis, "PermanentlyDivergentSupplyVoltage") is { } voltage
            ? Convert.ToInt32(voltage.Value)
            : 400;
    }

    public int GetMainsPhases(SizerAxis sizerAxis)
    {
        // Three phases when the property is absent. This is also the value GetStandardSupplySystem
        // and GetSelectionData pick up.
        return ReadOnlyPropertyPersistence.ReadInt(sizerAxis, "MainsPhases") ?? 3;
    }

    public int GetFrequency(SizerAxis sizerAxis)
    {
        // Defaults to 50 when absent, and is read as an int, so a fractional frequency cannot be
        // represented here.
        return ReadOnlyPropertyPersistence.ReadInt(sizerAxis, "MainsFrequency") ?? 50;
    }

    public PersistedSupplySystemVoltageLevel GetSupplySystemVoltageLevel(SizerAxis sizerAxis)
    {
        // `?? default` yields the enum member whose underlying value is 0, whatever it is named.
        // The enum getters below follow the same pattern unless they name a specific member as the
        // fallback.
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedSupplySystemVoltageLevel>(
            sizerAxis,
            "SupplySystemVoltageLevel") ?? default;
    }

    public PersistedAlmRegulationMode GetRegulationMode(SizerAxis sizerAxis)
    {
        // Unlike most enum getters here, a missing value falls back to Smart instead of the zero
        // member.
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedAlmRegulationMode>(
            sizerAxis,
            "AlmRegulationMode") ?? PersistedAlmRegulationMode.Smart;
    }

    public PersistedLineModule GetLineModuleType(SizerAxis sizerAxis)
    {
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedLineModule>(
            sizerAxis,
            "PortfolioLineModule") ?? default;
    }

    public PersistedInstallation GetInstallation(SizerAxis sizerAxis)
    {
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedInstallation>(
            sizerAxis,
            "Installation") ?? default;
    }

    public PersistedAxisDriveType GetAxisDriveType(SizerAxis sizerAxis)
    {
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedAxisDriveType>(
            sizerAxis,
            "AxisDriveType") ?? default;
    }

    public PersistedFcMounting GetMounting(SizerAxis sizerAxis)
    {
        // A missing mounting falls back to the named Irrelevant member rather than the zero
        // member.
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedFcMounting>(
            sizerAxis,
            "FcMounting") ?? PersistedFcMounting.Irrelevant;
    }

    /// <summary>
    /// Six independent reads. A missing category becomes Standard, the other enums become their
    /// zero member, and both flags become false. The flags and categories are not checked against
    /// each other, so IsPlanetaryEnabled can be true while IsEnabled is false if the store holds
    /// that combination.
    /// </summary>
    public PersistedGearboxPortfolio GetGearBoxForPortfolio(SizerAxis sizerAxis)
    {
        return new PersistedGearboxPortfolio
        {
            IsEnabled = ReadOnlyPropertyPersistence.ReadBool(sizerAxis, "GearboxRequired") ?? false,
            IsPlanetaryEnabled = ReadOnlyPropertyPersistence.ReadBool(sizerAxis, "GearboxPlanetaryRequired") ?? false,
            Coupling = ReadOnlyPropertyPersistence.ReadEnum<PersistedGearboxCoupling>(
                sizerAxis,
                "GearboxCoupling") ?? default,
            GearboxCategory = ReadOnlyPropertyPersistence.ReadEnum<PersistedGearboxCategory>(
                sizerAxis,
                "GearboxCategory") ?? PersistedGearboxCategory.Standard,
            GearboxOutputDirection = ReadOnlyPropertyPersistence.ReadEnum<PersistedGearboxOutputDirection>(
                sizerAxis,
                "GearboxOutputDirection") ?? default,
            GearboxPlanetaryCategory = ReadOnlyPropertyPersistence.ReadEnum<PersistedGearboxPlanetaryCategory>(
                sizerAxis,
                "GearboxPlanetaryCategory") ?? default
        };
    }

    public PersistedMotorSolution GetMotorSolution(SizerAxis sizerAxis)
    {
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedMotorSolution>(
            sizerAxis,
            "MotorSolution") ?? default;
    }

    public PersistedTechnologyFieldbus GetFieldBus(SizerAxis sizerAxis)
    {
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedTechnologyFieldbus>(
            sizerAxis,
            "TechFieldbus") ?? default;
    }

    public PersistedTechnologyRegenerativeBrake GetRegenerativeBrake(SizerAxis sizerAxis)
    {
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedTechnologyRegenerativeBrake>(
            sizerAxis,
            "TechRegenerativeBrake") ?? default;
    }

    public PersistedSafetyFunctions GetSafetyFunctions(SizerAxis sizerAxis)
    {
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedSafetyFunctions>(
            sizerAxis,
            "SafetyFunctions") ?? default;
    }

    public int GetSafetyActualValueSensing(SizerAxis sizerAxis)
    {
        // Stored as a plain int rather than an enum, so any stored number passes through
        // unchanged. An absent value gives 0.
        return ReadOnlyPropertyPersistence.ReadInt(sizerAxis, "SafetyActualValueSensing") ?? 0;
    }

    public int GetSafetyIntegrityLevel(SizerAxis sizerAxis)
    {
        // Plain int as well, with 0 when absent. No range check is applied to the stored level.
        return ReadOnlyPropertyPersistence.ReadInt(sizerAxis, "SafetyIntegrityLevel") ?? 0;
    }

    public PersistedTechnologyMotionControl GetMotionControl(SizerAxis sizerAxis)
    {
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedTechnologyMotionControl>(
            sizerAxis,
            "TechMotionControl") ?? default;
    }

    public PersistedTechnologyNumericalControlType GetNumericalControlType(SizerAxis sizerAxis)
    {
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedTechnologyNumericalControlType>(
            sizerAxis,
            "TechnologyNumericalControl") ?? default;
    }

    public PersistedTechnologySpeedControlMode GetSpeedControlMode(SizerAxis sizerAxis)
    {
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedTechnologySpeedControlMode>(
            sizerAxis,
            "TechSpeedControl") ?? default;
    }

    public PersistedControlMode GetControlMode(SizerAxis sizerAxis)
    {
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedControlMode>(
            sizerAxis,
            "ControlMode") ?? default;
    }

    public bool GetInstallationAltitudeIsCombined(SizerAxis sizerAxis)
    {
        // When absent, the altitude is treated as not combined. The separate motor and converter
        // altitudes below are returned regardless of this flag.
        return ReadOnlyPropertyPersistence.ReadBool(sizerAxis, "CombInstAlt") ?? false;
    }

    public int GetAltitude4Motor(SizerAxis sizerAxis)
    {
        // An absent motor altitude reads as 0.
        return ReadOnlyPropertyPersistence.ReadInt(sizerAxis, "MotInstAlt") ?? 0;
    }

    public int GetAltitude4FrequencyConverter(SizerAxis sizerAxis)
    {
        return ReadOnlyPropertyPersistence.ReadInt(sizerAxis, "FreqConvInstAlt") ?? 0;
    }

    public bool GetAmbientTemperatureIsCombined(SizerAxis sizerAxis)
    {
        // Mirrors the altitude flag: absent means not combined. The two temperatures below are
        // read independently of it.
        return ReadOnlyPropertyPersistence.ReadBool(sizerAxis, "CombAmbTemp") ?? false;
    }

    public int GetTemperature4Motor(SizerAxis sizerAxis)
    {
        // An absent motor temperature reads as 0.
        return ReadOnlyPropertyPersistence.ReadInt(sizerAxis, "MotAmbTemp") ?? 0;
    }

    public int GetTemperature4FrequencyConverter(SizerAxis sizerAxis)
    {
        return ReadOnlyPropertyPersistence.ReadInt(sizerAxis, "FreqConvAmbTemp") ?? 0;
    }

    public PersistedCoolantTemperatureSelection GetCoolantTemperatureSelection(SizerAxis sizerAxis)
    {
        // A missing selection falls back to the named CatalogValue member.
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedCoolantTemperatureSelection>(
            sizerAxis,
            "MotCoolantTempSelection") ?? PersistedCoolantTemperatureSelection.CatalogValue;
    }

    public double GetCoolantTemperature(SizerAxis sizerAxis)
    {
        const string CoolantTemperature = "MotCoolantTemp";
        
        // Returns double.NaN instead of 0 when nothing is stored, so an absent value can be told
        // apart from a stored 0. Callers must test it with double.IsNaN, because NaN compares
        // unequal to every value, itself included.
        return ReadOnlyPropertyPersistence.ReadSZDouble(sizerAxis, CoolantTemperature) is { } coolantTemperature 
                ? coolantTemperature.Value 
                : double.NaN;
    }

    public PersistedExplosionProtectionGas GetExplosionProtectionGas(SizerAxis sizerAxis)
    {
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedExplosionProtectionGas>(
            sizerAxis,
            "ExplosionProtectionGas") ?? default;
    }

    public PersistedExplosionProtectionDust GetExplosionProtectionDust(SizerAxis sizerAxis)
    {
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedExplosionProtectionDust>(
            sizerAxis,
            "ExplosionProtectionDust") ?? default;
    }

    public PersistedProductCertificates GetProductCertificates(SizerAxis sizerAxis)
    {
        return ReadOnlyPropertyPersistence.ReadEnum<PersistedProductCertificates>(
            sizerAxis,
            "ProductCertificates") ?? default;
    }

    public IReadOnlyList<PersistedPossibleOptionBase> GetSelectedGearboxSeriesInformation(SizerAxis sizerAxis)
    {
        // Only the checked gearbox options are returned. The full set, including unchecked
        // entries, comes from GetAllGearboxSeriesInformation, which reads the same key.
        return GetSelectedPossibleOptions(
            sizerAxis,
            "GearboxOptions");
    }

    public IReadOnlyList<PersistedPossibleOptionBase> GetSelectedMotorSeriesInformation(SizerAxis sizerAxis)
    {
        return GetSelectedPossibleOptions(
            sizerAxis,
            "MotorOptions");
    }

    public IReadOnlyList<PersistedPossibleOptionBase> GetSelectedConverterSeriesInformation(SizerAxis sizerAxis)
    {
        return GetSelectedPossibleOptions(
            sizerAxis,
            "FrequencyConverterOptions");
    }

    /// <summary>
    /// Filters the parsed options to those with IsChecked set and copies them into a new list. An
    /// absent or empty store entry, or an entry with nothing checked, gives an empty list.
    /// </summary>
    private IReadOnlyList<PersistedPossibleOptionBase> GetSelectedPossibleOptions(
        SizerAxis sizerAxis,
        string propName)
    {
        return ReadPossibleOptions(sizerAxis, propName)
            .Where(x => x.IsChecked)
            .ToList();
    }

    public IReadOnlyList<PersistedPossibleOptionBase> GetAllGearboxSeriesInformation(SizerAxis sizerAxis)
    {
        // Returns every stored gearbox option, checked or not, straight from the JSON parse.
        return ReadPossibleOptions(
            sizerAxis,
            "GearboxOptions");
    }

    public IReadOnlyList<PersistedPossibleOptionBase> GetAllMotorSeriesInformation(SizerAxis sizerAxis)
    {
        return ReadPossibleOptions(
            sizerAxis,
            "MotorOptions");
    }

    public IReadOnlyList<PersistedPossibleOptionBase> GetAllConverterSeriesInformation(SizerAxis sizerAxis)
    {
        return ReadPossibleOptions(
            sizerAxis,
            "FrequencyConverterOptions");
    }

    /// <summary>
    /// Turns the JSON array stored under propName into option objects. An empty key returns an
    /// empty array before the store is queried.
    /// </summary>
    private IReadOnlyList<PersistedPossibleOptionBase> ReadPossibleOptions(
        SizerAxis sizerAxis,
        string propName)
    {
        if (string.IsNullOrEmpty(propName))
        {
            return Array.Empty<PersistedPossibleOptionBase>();
        }

        var optionsString = ReadOnlyPropertyPersistence.ReadString(sizerAxis, propName);

        // A missing or empty stored string means no options, so no parse is attempted.
        if (string.IsNullOrEmpty(optionsString))
        {
            return Array.Empty<PersistedPossibleOptionBase>();
        }

        // Parsing runs on every call, with no cache. Malformed JSON is not caught here, so the
        // exception from JsonConvert reaches the caller.
        var options = JsonConvert.DeserializeObject<List<PersistedPossibleOptionBase>>(optionsString);
        // DeserializeObject returns null when the stored text is the JSON literal null. That case
        // is mapped to an empty array, so callers never see a null list.
        if (options == null)
        {
            return Array.Empty<PersistedPossibleOptionBase>();
        }

        // A freshly parsed list on each call, so a caller that changes it through a cast does not
        // affect later reads.
        return options;
    }

    /// <summary>
    /// Gathers every setting into one model by calling the getters above, so their defaults apply
    /// here too. The three series fields hold the full option sets, checked and unchecked, copied
    /// into arrays. Because each getter reads independently, the store is queried at least once per
    /// field, and each of the three option strings is parsed once.
    /// </summary>
    public PersistedSelectionData GetSelectionData(SizerAxis sizerAxis)
    {
        return new PersistedSelectionData
        {
            SupplySystemVoltageLevel = GetSupplySystemVoltageLevel(sizerAxis),
            Altitude4FrequencyConverter = GetAltitude4FrequencyConverter(sizerAxis),
            Altitude4Motor = GetAltitude4Motor(sizerAxis),
            AxisDriveType = GetAxisDriveType(sizerAxis),
            CountryId = GetCountryPreselection(sizerAxis),
            CoolantTemperatureSelection = GetCoolantTemperatureSelection(sizerAxis),
            CoolantTemperature = GetCoolantTemperature(sizerAxis),
            ExplosionProtectionDust = GetExplosionProtectionDust(sizerAxis),
            ExplosionProtectionGas = GetExplosionProtectionGas(sizerAxis),
            FieldBus = GetFieldBus(sizerAxis),
            Frequency = GetFrequency(sizerAxis),
            FrequencyConverterSeries = GetAllConverterSeriesInformation(sizerAxis).ToArray(),
            Gearbox = GetGearBoxForPortfolio(sizerAxis),
            GearboxSeries = GetAllGearboxSeriesInformation(sizerAxis).ToArray(),
            Installation = GetInstallation(sizerAxis),
            IsAmbientTemperatureCombined = GetAmbientTemperatureIsCombined(sizerAxis),
            IsInstallationAltitudeCombined = GetInstallationAltitudeIsCombined(sizerAxis),
            LineModule = GetLineModuleType(sizerAxis),
            MotionControl = GetMotionControl(sizerAxis),
            Mounting = GetMounting(sizerAxis),
            MotorSeries = GetAllMotorSeriesInformation(sizerAxis).ToArray(),
            MotorSolution = GetMotorSolution(sizerAxis),
            PermanentlyDivergentSupplyVoltage = GetPermanentlyDivergentSupplyVoltage(sizerAxis),
            Phases = GetMainsPhases(sizerAxis),
            ProductCertificates = GetProductCertificates(sizerAxis),
            RegenerativeBrake = GetRegenerativeBrake(sizerAxis),
            SafetyFunctions = GetSafetyFunctions(sizerAxis),
            SelectedSafetyActualValueSensing = GetSafetyActualValueSensing(sizerAxis),
            SelectedSafetyIntegrityLevel = GetSafetyIntegrityLevel(sizerAxis),
            SpeedControlMode = GetSpeedControlMode(sizerAxis),
            StandardVoltageOfSupplySystem = GetStandardVoltageOfSupplySystem(sizerAxis),
            Temperature4FrequencyConverter = GetTemperature4FrequencyConverter(sizerAxis),
            Temperature4Motor = GetTemperature4Motor(sizerAxis),
            AlmRegulationMode = GetRegulationMode(sizerAxis),
            ShortTermFluctuationEnabled = GetShortTermFluctuationsEnabled(sizerAxis),
            FluctuationPercent = GetShortTermFluctuationPercentage(sizerAxis),
            NumericalControlType = GetNumericalControlType(sizerAxis),
            ControlMode = GetControlMode(sizerAxis)
        };
    }

    public int GetNumberOfMotors(SizerAxis sizerAxis)
    {
        // An absent count reads as 0, so callers that divide by it must handle zero themselves.
        const string NumberOfMotorProp = "NumberOfMotors";
        
        return ReadOnlyPropertyPersistence.ReadInt(sizerAxis, NumberOfMotorProp) ?? 0;
    }
    
    public double GetMaxLoadDistribution(SizerAxis sizerAxis)
    {
        // Uses ReadDouble, not the ReadSZDouble used for the voltages and the coolant temperature.
        // The key carries the _Val suffix, and an absent value gives 0 rather than NaN.
        const string MaxLoadDistributionProp = "MaxLoadDistribution_Val";
        
        return ReadOnlyPropertyPersistence.ReadDouble(sizerAxis, MaxLoadDistributionProp) ?? 0;
    }
}
