/*
 * Stores an axis's portfolio settings as named properties on a SizerAxis through an
 * IPropertyPersistence. These cover the supply system, installation, motor and gearbox,
 * technology, ambient conditions, certificates and the selected series lists, while the
 * ReadOnlyPortfolioPersistence base handles reading. Each public setter maps one value, or a small
 * group of values, to fixed string keys. SetPortfolioSettingDefaults runs private section helpers
 * that call those same public setters with fixed values, so defaults take the same write path as
 * individual changes. The series-information setters read the stored lists back through base-class
 * getters and write only when the selection differs as a set. CopyAllPortfolio moves the same keys
 * from one axis to another.
 */
using System;
using Newtonsoft.Json;
using Shared.Axis.Infrastructure.Interfaces.Navigators;
using Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;
using Shared.Axis.Infrastructure.Interfaces.Portfolio.Persistence;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.Persistence;
using Siemens.Sizer.Significance;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Axis.Infrastructure.Portfolio.Persistence;

/// <summary>
/// Writes portfolio values by string key; the same key strings appear in the setters and in the
/// copy methods below, so a key renamed in one place must be renamed in all the others that use it.
/// </summary>
public class PortfolioPersistence : ReadOnlyPortfolioPersistence, IPortfolioPersistence
{
    #region default values
    private const PersistedAxisType DefaultAxisType = PersistedAxisType.PlcS71500SpeedAxis;
    #endregion
    /// <summary>
    /// Holds the same object passed to the base constructor, so this class writes to the same store
    /// the base reads from.
    /// </summary>
    private IPropertyPersistence PropertyPersistence { get; }

    /// <summary>
    /// persistenceAccessor.Current is read at construction and kept, so this instance keeps using
    /// that store even if Current later returns another one; a null accessor throws
    /// NullReferenceException here.
    /// </summary>
    public PortfolioPersistence(IPersistenceAccessor persistenceAccessor) : base(persistenceAccessor.Current)
    {
        PropertyPersistence = persistenceAccessor.Current;
    }

    /// <summary>
    /// Applies defaults section by section, and each section overwrites its keys unconditionally
    /// except the series lists, which are written only when they differ from what is stored.
    /// axisDriveType is the only caller-chosen value and also decides the line module (see
    /// SetInstallationDefaults).
    /// </summary>
    public void SetPortfolioSettingDefaults(SizerAxis sizerAxis, PersistedAxisDriveType axisDriveType)
    {
        // Supply System Selection
        SetSupplySystemSelectionDefaults(sizerAxis);

        // Installation settings
        SetInstallationDefaults(sizerAxis, axisDriveType);

        // Motor & Gearbox
        SetMotorAndGearboxDefaults(sizerAxis);

        // Technology
        SetTechnologyDefaults(sizerAxis);

        // Ambient conditions
        SetAmbientConditionsDefaults(sizerAxis);

        // Product certificates and explosion protection
        SetProductCertificatesDefaults(sizerAxis);

        // Selected series information
        SetSelectedSeriesInformationDefaults(sizerAxis);
    }

    /// <summary>
    /// Writes the string as given; the default path passes "Europe".
    /// </summary>
    public void SetCountryPreselection(SizerAxis sizerAxis, string supplySelectionCountry)
    {
        PropertyPersistence.WriteString(sizerAxis, "CountryPreselectionId", supplySelectionCountry);
    }

    /// <summary>
    /// Writes three keys from one supply-system object: its Voltage as an SZDouble and its Phases
    /// and Frequency as ints.
    /// </summary>
    public void SetStandardSupplySystem(SizerAxis sizerAxis, PersistedStandardSupplySystem standardSupplySystem)
    {
        // Throws before any key is written, so a null argument never leaves voltage, phases and
        // frequency partly updated.
        ArgumentNullException.ThrowIfNull(standardSupplySystem);

        // Voltage is wrapped with the single-argument SZDouble constructor, whereas the default
        // and copy paths build the divergent voltage with a two-argument one.
        var networkVoltage = new SZDouble(standardSupplySystem.Voltage);

        PropertyPersistence.WriteSZDouble(sizerAxis, "StandardVoltageOfSupplySystem", networkVoltage);
        PropertyPersistence.WriteInt(sizerAxis, "MainsPhases", standardSupplySystem.Phases);
        PropertyPersistence.WriteInt(sizerAxis, "MainsFrequency", standardSupplySystem.Frequency);
    }

    /// <summary>
    /// Writes the same "MainsPhases" key that SetStandardSupplySystem writes, so whichever call
    /// runs last decides the stored value.
    /// </summary>
    public void SetMainsPhases(SizerAxis sizerAxis, int value)
    {
        PropertyPersistence.WriteInt(sizerAxis, "MainsPhases", value);
    }

    public void SetSupplySystemVoltageLevel(SizerAxis sizerAxis, PersistedSupplySystemVoltageLevel voltageLevel)
    {
        PropertyPersistence.WriteEnum<PersistedSupplySystemVoltageLevel>(sizerAxis, "SupplySystemVoltageLevel", voltageLevel);
    }


    public void SetPermanentlyDivergentSupplyVoltage(SizerAxis sizerAxis, SZDouble supplySelectionPermanentlyDivergentSupplyVoltage)
    {
        PropertyPersistence.WriteSZDouble(sizerAxis, "PermanentlyDivergentSupplyVoltage", supplySelectionPermanentlyDivergentSupplyVoltage);
    }

    /// <summary>
    /// The key string "Fluctoations" must stay exactly as written, because
    /// CopyMultiAxisRelevantPortfolio uses the same spelling.
    /// </summary>
    public void SetShortTermFluctuationsEnabled(SizerAxis sizerAxis, bool shortTermFluctuationsEnabled)
    {
        PropertyPersistence.WriteBool(sizerAxis, "Fluctoations", shortTermFluctuationsEnabled);
    }

    /// <summary>
    /// The key string "FluctionsPercent" is likewise shared with the copy path; the default written
    /// by SetSupplySystemSelectionDefaults is 15.
    /// </summary>
    public void SetShortTermFluctuationPercentage(SizerAxis sizerAxis, int shortTermFluctuationPercentage)
    {
        PropertyPersistence.WriteInt(sizerAxis, "FluctionsPercent", shortTermFluctuationPercentage);
    }

    public void SetAlmRegulationMode(SizerAxis sizerAxis, PersistedAlmRegulationMode regulationMode)
    {
        PropertyPersistence.WriteEnum<PersistedAlmRegulationMode>(sizerAxis, "AlmRegulationMode", regulationMode);
    }

    public void SetLineModule(SizerAxis sizerAxis, PersistedLineModule lineModule)
    {
        PropertyPersistence.WriteEnum<PersistedLineModule>(sizerAxis, "PortfolioLineModule", lineModule);
    }

    public void SetInstallation(SizerAxis sizerAxis, PersistedInstallation installation)
    {
        PropertyPersistence.WriteEnum<PersistedInstallation>(sizerAxis, "Installation", installation);
    }

    public void SetAxisDriveType(SizerAxis sizerAxis, PersistedAxisDriveType axisDriveType)
    {
        PropertyPersistence.WriteEnum<PersistedAxisDriveType>(sizerAxis, "AxisDriveType", axisDriveType);
    }

    /// <summary>
    /// Writes six keys from one object. Four of them (coupling, category, required and planetary
    /// required) are also written one at a time by the separate gearbox setters further down.
    /// Output direction and planetary category are written only here.
    /// </summary>
    public void SetGearBoxForPortfolio(SizerAxis sizerAxis, PersistedGearboxPortfolio gearboxPortfolio)
    {
        PropertyPersistence.WriteBool(sizerAxis, "GearboxRequired", gearboxPortfolio.IsEnabled);
        PropertyPersistence.WriteBool(sizerAxis, "GearboxPlanetaryRequired", gearboxPortfolio.IsPlanetaryEnabled);

        PropertyPersistence.WriteEnum<PersistedGearboxCoupling>(sizerAxis, "GearboxCoupling", gearboxPortfolio.Coupling);
        PropertyPersistence.WriteEnum<PersistedGearboxCategory>(sizerAxis, "GearboxCategory", gearboxPortfolio.GearboxCategory);
        PropertyPersistence.WriteEnum<PersistedGearboxOutputDirection>(sizerAxis, "GearboxOutputDirection", gearboxPortfolio.GearboxOutputDirection);
        PropertyPersistence.WriteEnum<PersistedGearboxPlanetaryCategory>(sizerAxis, "GearboxPlanetaryCategory", gearboxPortfolio.GearboxPlanetaryCategory);
    }

    public void SetMotorSolution(SizerAxis sizerAxis, PersistedMotorSolution motorSolution)
    {
        PropertyPersistence.WriteEnum<PersistedMotorSolution>(sizerAxis, "MotorSolution", motorSolution);
    }

    public void SetAxisType(SizerAxis sizerAxis, PersistedAxisType axisType)
    {
        PropertyPersistence.WriteEnum<PersistedAxisType>(sizerAxis, "AxisType", axisType);
    }

    public void SetMotorInstallationAltitude(SizerAxis sizerAxis, int installationAltitude) =>
        PropertyPersistence.WriteInt(sizerAxis, "MotInstAlt", installationAltitude);

    public void SetConverterInstallationAltitude(SizerAxis sizerAxis, int installationAltitude) =>
        PropertyPersistence.WriteInt(sizerAxis, "FreqConvInstAlt", installationAltitude);

    public void SetInstallationAltitudesCombined(SizerAxis sizerAxis, bool combinedInstallationAltitude) =>
        PropertyPersistence.WriteBool(sizerAxis, "CombInstAlt", combinedInstallationAltitude);

    public void SetMotorAmbientTemperature(SizerAxis sizerAxis, int ambientTemperature) =>
        PropertyPersistence.WriteInt(sizerAxis, "MotAmbTemp", ambientTemperature);

    /// <summary>
    /// Chooses how the coolant temperature is taken; CopyAllPortfolio copies the numeric
    /// "MotCoolantTemp" only when the source's selection reads as Manually.
    /// </summary>
    public void SetMotorCoolantTemperatureSelection(SizerAxis sizerAxis, PersistedCoolantTemperatureSelection motorCoolantTemperatureSelection)
    {
        PropertyPersistence.WriteEnum<PersistedCoolantTemperatureSelection>(sizerAxis, "MotCoolantTempSelection", motorCoolantTemperatureSelection);
    }

    /// <summary>
    /// NaN is the "no value" marker for this setter: it becomes a null SZDouble, while any other
    /// number, including infinities, is wrapped in a new SZDouble.
    /// </summary>
    public void SetMotorCoolantTemperature(SizerAxis sizerAxis, double coolantTemperature)
    {
        var motorCoolantTemperature = double.IsNaN(coolantTemperature) ? (SZDouble?)null : new SZDouble(coolantTemperature);

        PropertyPersistence.WriteSZDouble(sizerAxis, "MotCoolantTemp", motorCoolantTemperature);
    }

    public void SetConverterAmbientTemperature(SizerAxis sizerAxis, int ambientTemperature) =>
        PropertyPersistence.WriteInt(sizerAxis, "FreqConvAmbTemp", ambientTemperature);

    public void SetAmbientTemperaturesCombined(SizerAxis sizerAxis, bool combinedAmbientTemperature) =>
        PropertyPersistence.WriteBool(sizerAxis, "CombAmbTemp", combinedAmbientTemperature);

    public void SetExProtectionDust(SizerAxis sizerAxis, PersistedExplosionProtectionDust defaultExplosionProtectionDust) =>
        PropertyPersistence.WriteEnum<PersistedExplosionProtectionDust>(sizerAxis, "ExplosionProtectionDust", defaultExplosionProtectionDust);

    public void SetExProtectionGas(SizerAxis sizerAxis, PersistedExplosionProtectionGas defaultExplosionProtectionGas) =>
        PropertyPersistence.WriteEnum<PersistedExplosionProtectionGas>(sizerAxis, "ExplosionProtectionGas", defaultExplosionProtectionGas);

    public void SetGearboxCoupling(SizerAxis sizerAxis, PersistedGearboxCoupling gearboxCoupling) =>
        PropertyPersistence.WriteEnum<PersistedGearboxCoupling>(sizerAxis, "GearboxCoupling", gearboxCoupling);

    public void SetGearboxCategory(SizerAxis sizerAxis, PersistedGearboxCategory gearboxCategory) =>
        PropertyPersistence.WriteEnum<PersistedGearboxCategory>(sizerAxis, "GearboxCategory", gearboxCategory);

    public void SetGearboxRequired(SizerAxis sizerAxis, bool gearboxRequired) =>
        PropertyPersistence.WriteBool(sizerAxis, "GearboxRequired", gearboxRequired);

    public void SetGearboxPlanetaryRequired(SizerAxis sizerAxis, bool planetaryGearboxRequired) =>
        PropertyPersistence.WriteBool(sizerAxis, "GearboxPlanetaryRequired", planetaryGearboxRequired);

    public void SetProductCertificates(SizerAxis sizerAxis, PersistedProductCertificates productCertificates) =>
        PropertyPersistence.WriteEnum<PersistedProductCertificates>(sizerAxis, "ProductCertificates", productCertificates);

    public void SetConverterMounting(SizerAxis sizerAxis, PersistedFcMounting portfolioFcMounting)
    {
        PropertyPersistence.WriteEnum<PersistedFcMounting>(sizerAxis, "FcMounting", portfolioFcMounting);
    }

    public void SetTechnologyFieldBus(SizerAxis sizerAxis, PersistedTechnologyFieldbus technologyFieldBus)
    {
        PropertyPersistence.WriteEnum<PersistedTechnologyFieldbus>(sizerAxis, "TechFieldbus", technologyFieldBus);
    }

    public void SetTechnologyMotionControl(SizerAxis sizerAxis, PersistedTechnologyMotionControl technologyMotionControl)
    {
        PropertyPersistence.WriteEnum<PersistedTechnologyMotionControl>(sizerAxis, "TechMotionControl", technologyMotionControl);
    }

    public void SetTechnologyNumericalControl(SizerAxis sizerAxis, PersistedTechnologyNumericalControlType technologyNumericalControlType)
    {
        PropertyPersistence.WriteEnum<PersistedTechnologyNumericalControlType>(sizerAxis, "TechnologyNumericalControl", technologyNumericalControlType);
    }

    public void SetTechnologyRegenerativeBrake(SizerAxis sizerAxis, PersistedTechnologyRegenerativeBrake technologyRegenerativeBrake)
    {
        PropertyPersistence.WriteEnum<PersistedTechnologyRegenerativeBrake>(sizerAxis, "TechRegenerativeBrake", technologyRegenerativeBrake);
    }

    public void SetTechnologySafetyFunctions(SizerAxis sizerAxis, PersistedSafetyFunctions safetyFunctions)
    {
        PropertyPersistence.WriteEnum<PersistedSafetyFunctions>(sizerAxis, "SafetyFunctions", safetyFunctions);
    }

    public void SetTechnologySafetyActualValueSensing(SizerAxis sizerAxis, int safetyActualValueSensing)
    {
        PropertyPersistence.WriteInt(sizerAxis, "SafetyActualValueSensing", safetyActualValueSensing);
    }

    public void SetTechnologySafetyIntegrityLevel(SizerAxis sizerAxis, int safetyIntegrityLevel)
    {
        PropertyPersistence.WriteInt(sizerAxis, "SafetyIntegrityLevel", safetyIntegrityLevel);
    }

    public void SetTechnologySpeedControlMode(SizerAxis sizerAxis, PersistedTechnologySpeedControlMode technologySpeedControlMode)
    {
        PropertyPersistence.WriteEnum<PersistedTechnologySpeedControlMode>(sizerAxis, "TechSpeedControl", technologySpeedControlMode);
    }

    /// <summary>
    /// The enum is cast to int and written with WriteInt rather than WriteEnum, matching the
    /// CopyInt used for "ControlMode" in CopyAllPortfolio.
    /// </summary>
    public void SetControlMode(SizerAxis sizerAxis, PersistedControlMode controlMode)
    {
        PropertyPersistence.WriteInt(sizerAxis, "ControlMode", (int)controlMode);
    }

    /// <summary>
    /// Stores the gearbox series selection as a JSON array under "GearboxOptions", but only when it
    /// differs as a set from the list the base class currently reads for this axis.
    /// </summary>
    public void SetSelectedGearboxSeriesInformation(SizerAxis sizerAxis, PersistedPossibleOptionBase[] selectedGearboxSeriesInformation)
    {
        // Folds the array into a HashSet, which drops duplicates and ignores order using
        // PersistedPossibleOptionBase's own equality; a null array throws ArgumentNullException
        // from Aggregate.
        var selectedOptions = selectedGearboxSeriesInformation
            .Aggregate(new HashSet<PersistedPossibleOptionBase>(), (set, option) =>
            {
                set.Add(option);
                return set;
            });

        // The stored list is turned into a set as well, so both sides are compared the same way.
        var previousOptions = GetAllGearboxSeriesInformation(sizerAxis).ToHashSet();

        // Example: stored [A, B] and selected [B, A, A] give equal sets, so nothing is written. An
        // empty selection against an empty stored list is also skipped.
        if (!HaveOptionsChanged(selectedOptions, previousOptions))
            return;

        // Serializes the original array, not the set, so when a write happens the stored JSON
        // keeps the caller's order and any duplicates.
        var convertFrequencyFreqConvCombinations = JsonConvert.SerializeObject(selectedGearboxSeriesInformation);
        PropertyPersistence.WriteString(sizerAxis, "GearboxOptions", convertFrequencyFreqConvCombinations);
    }

    /// <summary>
    /// Same compare-then-write sequence as the gearbox setter, applied to the motor list under
    /// "MotorOptions".
    /// </summary>
    public void SetSelectedMotorSeriesInformation(SizerAxis sizerAxis, PersistedPossibleOptionBase[] selectedMotorSeriesInformation)
    {
        var selectedOptions = selectedMotorSeriesInformation
            .Aggregate(new HashSet<PersistedPossibleOptionBase>(), (set, option) =>
            {
                set.Add(option);
                return set;
            });

        // Reads the motor list through the base class so the comparison sees the value currently
        // stored for this axis.
        var previousOptions = GetAllMotorSeriesInformation(sizerAxis).ToHashSet();

        // Returns early without touching storage when the sets are equal, so the stored JSON text
        // of an equal selection stays as it was.
        if (!HaveOptionsChanged(selectedOptions, previousOptions))
            return;

        var convertFrequencyFreqConvCombinations = JsonConvert.SerializeObject(selectedMotorSeriesInformation);
        PropertyPersistence.WriteString(sizerAxis, "MotorOptions", convertFrequencyFreqConvCombinations);
    }

    /// <summary>
    /// Same compare-then-write sequence again, for the converter list under
    /// "FrequencyConverterOptions".
    /// </summary>
    public void SetSelectedConverterSeriesInformation(SizerAxis sizerAxis, PersistedPossibleOptionBase[] selectedConverterSeriesInformation)
    {
        var selectedOptions = selectedConverterSeriesInformation
            .Aggregate(new HashSet<PersistedPossibleOptionBase>(), (set, option) =>
            {
                set.Add(option);
                return set;
            });

        var previousOptions = GetAllConverterSeriesInformation(sizerAxis).ToHashSet();

        if (!HaveOptionsChanged(selectedOptions, previousOptions))
            return;

        // The array is serialized with Newtonsoft.Json default settings, as are the other two
        // lists.
        var convertFrequencyFreqConvCombinations = JsonConvert.SerializeObject(selectedConverterSeriesInformation);
        PropertyPersistence.WriteString(sizerAxis, "FrequencyConverterOptions", convertFrequencyFreqConvCombinations);
    }

    /// <summary>
    /// Copies every portfolio key from source to target. Keys that CopyMultiAxisRelevantPortfolio
    /// handles come first, then the remaining keys. Unlike the setters, the Copy calls are typed
    /// with the domain enums (for example CoolantTemperatureSelection) rather than the Persisted*
    /// types.
    /// </summary>
    public void CopyAllPortfolio(SizerAxis source, SizerAxis target)
    {
        CopyMultiAxisRelevantPortfolio(source, target);

        // The selection is copied unconditionally, but the decision below reads the source, not
        // the target.
        PropertyPersistence.CopyEnum<CoolantTemperatureSelection>(source, target, "MotCoolantTempSelection", CoolantTemperatureSelection.CatalogValue);

        // Only a source set to Manually has its coolant temperature copied; for any other
        // selection the target's "MotCoolantTemp" is left as it was.
        if (PropertyPersistence.ReadEnum<CoolantTemperatureSelection>(source, "MotCoolantTempSelection") == CoolantTemperatureSelection.Manually)
        {
            PropertyPersistence.CopySZDouble(source, target, "MotCoolantTemp", null);
        }

        PropertyPersistence.CopyEnum<ExplosionProtectionDustPortfolio>(source, target, "ExplosionProtectionDust", ExplosionProtectionDustPortfolio.None);
        PropertyPersistence.CopyEnum<ExplosionProtectionGasPortfolio>(source, target, "ExplosionProtectionGas", ExplosionProtectionGasPortfolio.None);
        PropertyPersistence.CopyEnum<GearboxCoupling>(source, target, "GearboxCoupling", GearboxCoupling.Direct);
        PropertyPersistence.CopyEnum<GearboxCategory>(source, target, "GearboxCategory", GearboxCategory.Standard);
        PropertyPersistence.CopyEnum<GearboxOutputDirection>(source, target, "GearboxOutputDirection", GearboxOutputDirection.Angled);
        PropertyPersistence.CopyEnum<GearboxPlanetaryCategory>(source, target, "GearboxPlanetaryCategory", GearboxPlanetaryCategory.Any);
        PropertyPersistence.CopyBool(source, target, "GearboxPlanetaryRequired", false);
        PropertyPersistence.CopyEnum<MotorSolution>(source, target, "MotorSolution", MotorSolution.ConverterDutyMotor);
        PropertyPersistence.CopyBool(source, target, "GearboxRequired", false);
        PropertyPersistence.CopyEnum<ProductCertificates>(source, target, "ProductCertificates", ProductCertificates.CE);
        PropertyPersistence.CopyEnum<TechnologySpeedControlMode>(source, target, "TechSpeedControl", TechnologySpeedControlMode.Any);
        PropertyPersistence.CopyEnum<SafetyFunctions>(source, target, "SafetyFunctions", SafetyFunctions.None);
        // Safety sensing and integrity level are copied as ints, matching their int setters; the
        // value argument is the None member converted with ToPersisted.
        PropertyPersistence.CopyInt(source, target, "SafetyActualValueSensing", SafetyActualValueSensing.None.ToPersisted());
        PropertyPersistence.CopyInt(source, target, "SafetyIntegrityLevel", SILLevel.None.ToPersisted());
        // The int value here comes from the control mode that the ConverterDutyMotor solution
        // reports as its default, cast to int.
        PropertyPersistence.CopyInt(source, target, "ControlMode", (int)MotorSolution.ConverterDutyMotor.GetDefaultControlMode());
        // The series lists are copied as raw JSON strings under their keys, so no set comparison
        // or reserialization happens here.
        PropertyPersistence.CopyString(source, target, "GearboxOptions", string.Empty);
        PropertyPersistence.CopyString(source, target, "MotorOptions", string.Empty);
        PropertyPersistence.CopyString(source, target, "FrequencyConverterOptions", string.Empty);
        // These two combination keys are copied here but have no setter in this class.
        PropertyPersistence.CopyString(source, target, "MotorFreqConvCombinations", string.Empty);
        PropertyPersistence.CopyString(source, target, "MotorGearboxCombinations", string.Empty);
        // "PortfolioSelectionVisited" is copied here but not set by this class.
        PropertyPersistence.CopyBool(source, target, "PortfolioSelectionVisited", false);
    }

    /// <summary>
    /// Copies the keys covering supply system, installation, line module, regulation mode, the
    /// technology choices other than safety and speed control, and the ambient altitudes and
    /// temperatures.
    /// </summary>
    private void CopyMultiAxisRelevantPortfolio(SizerAxis source, SizerAxis target)
    {
        PropertyPersistence.CopyEnum<PortfolioInstallation>(source, target, "Installation", PortfolioInstallation.CentralCabinetMounted);
        PropertyPersistence.CopyEnum<PortfolioFcMounting>(source, target, "FcMounting", PortfolioFcMounting.Irrelevant);
        PropertyPersistence.CopyEnum<AxisDriveType>(source, target, "AxisDriveType", AxisDriveType.MultiAxis);
        PropertyPersistence.CopyEnum<LineModule>(source, target, "PortfolioLineModule", LineModule.Irrelevant);
        PropertyPersistence.CopyEnum<AlmRegulationMode>(source, target, "AlmRegulationMode", AlmRegulationMode.Smart);
        // The two SZDouble values are built separately with the same arguments, one for each
        // voltage key.
        var networkVoltage = new SZDouble(400d, 3);
        var permanentlyDivergentSupplyVoltage = new SZDouble(400d, 3);
        PropertyPersistence.CopySZDouble(source, target, "StandardVoltageOfSupplySystem", networkVoltage);
        PropertyPersistence.CopySZDouble(source, target, "PermanentlyDivergentSupplyVoltage", permanentlyDivergentSupplyVoltage);
        PropertyPersistence.CopyInt(source, target, "MainsPhases", 3);
        // "MainsFrequency" is copied on its own here, while the setters write it only as part of
        // SetStandardSupplySystem.
        PropertyPersistence.CopyInt(source, target, "MainsFrequency", 50);
        PropertyPersistence.CopyString(source, target, "CountryPreselectionId", "Europe");
        PropertyPersistence.CopyBool(source, target, "Fluctoations", false);
        PropertyPersistence.CopyInt(source, target, "FluctionsPercent", 15);
        PropertyPersistence.CopyEnum<TechnologyFieldbus>(source, target, "TechFieldbus", TechnologyFieldbus.Any);
        PropertyPersistence.CopyEnum<TechnologyRegenerativeBrake>(source, target, "TechRegenerativeBrake", TechnologyRegenerativeBrake.Any);
        PropertyPersistence.CopyEnum<TechnologyMotionControl>(source, target, "TechMotionControl", TechnologyMotionControl.Any);
        PropertyPersistence.CopyEnum<TechnologyNumericalControlType>(source, target, "TechnologyNumericalControl", TechnologyNumericalControlType.CNCSolution);
        // Motor and converter altitudes are copied independently of the "CombInstAlt" flag copied
        // two lines later, and the same holds for the ambient temperatures and "CombAmbTemp".
        PropertyPersistence.CopyInt(source, target, "MotInstAlt", 1000);
        PropertyPersistence.CopyInt(source, target, "FreqConvInstAlt", 1000);
        PropertyPersistence.CopyBool(source, target, "CombInstAlt", true);
        PropertyPersistence.CopyInt(source, target, "MotAmbTemp", 40);
        PropertyPersistence.CopyInt(source, target, "FreqConvAmbTemp", 40);
        PropertyPersistence.CopyBool(source, target, "CombAmbTemp", true);
    }

    /// <summary>
    /// Writes the supply defaults through the public setters: the country string, a standard supply
    /// system, the divergent voltage, and fluctuations turned off with a percentage of 15.
    /// </summary>
    private void SetSupplySystemSelectionDefaults(SizerAxis sizerAxis)
    {
        SetCountryPreselection(sizerAxis, "Europe");
        // Looks up the standard supply system enum from the numbers 400, 3 and 50; its persisted
        // form is then written through SetStandardSupplySystem, which stores its Voltage, Phases
        // and Frequency.
        var standardSupplySystem = StandardSupplySystemExtensions.GetStandardSupplySystemEnumFromValues(400, 3, 50);
        SetStandardSupplySystem(sizerAxis, standardSupplySystem.ToPersisted());
        // Built with the same two-argument SZDouble constructor that
        // CopyMultiAxisRelevantPortfolio uses.
        var permanentlyDivergentSupplyVoltage = new SZDouble(400, 3);
        SetPermanentlyDivergentSupplyVoltage(sizerAxis, permanentlyDivergentSupplyVoltage);
        SetShortTermFluctuationsEnabled(sizerAxis, false);
        SetShortTermFluctuationPercentage(sizerAxis, 15);
    }

    /// <summary>
    /// The drive type is stored as passed, and it alone picks the line module.
    /// </summary>
    private void SetInstallationDefaults(SizerAxis sizerAxis, PersistedAxisDriveType axisDriveType)
    {
        SetAxisDriveType(sizerAxis, axisDriveType);

        // Line module should depend on the axis drive type
        var lineModule = axisDriveType == PersistedAxisDriveType.MultiAxis
            ? PersistedLineModule.Active
            : PersistedLineModule.Irrelevant;
        // Example: MultiAxis stores Active; any other drive type stores Irrelevant.
        SetLineModule(sizerAxis, lineModule);

        // Installation, converter mounting and regulation mode get fixed defaults regardless of
        // the drive type.
        SetInstallation(sizerAxis, PortfolioInstallation.CentralCabinetMounted.ToPersisted());
        SetConverterMounting(sizerAxis, PortfolioFcMounting.Irrelevant.ToPersisted());
        SetAlmRegulationMode(sizerAxis, AlmRegulationMode.Smart.ToPersisted());
    }

    /// <summary>
    /// Sets the motor solution and four gearbox keys through the single-key setters, leaving output
    /// direction, planetary category and control mode as they were.
    /// </summary>
    private void SetMotorAndGearboxDefaults(SizerAxis sizerAxis)
    {
        SetMotorSolution(sizerAxis, MotorSolution.ConverterDutyMotor.ToPersisted());
        SetGearboxCoupling(sizerAxis, GearboxCoupling.Direct.ToPersisted());
        SetGearboxCategory(sizerAxis, GearboxCategory.Standard.ToPersisted());
        SetGearboxRequired(sizerAxis, false);
        SetGearboxPlanetaryRequired(sizerAxis, false);
    }

    /// <summary>
    /// Writes the technology defaults, including the axis type, which the copy methods do not copy.
    /// </summary>
    private void SetTechnologyDefaults(SizerAxis sizerAxis)
    {
        SetTechnologyFieldBus(sizerAxis, TechnologyFieldbus.Any.ToPersisted());
        SetTechnologyRegenerativeBrake(sizerAxis, TechnologyRegenerativeBrake.Any.ToPersisted());
        SetTechnologySafetyFunctions(sizerAxis, SafetyFunctions.None.ToPersisted());
        SetTechnologySafetyActualValueSensing(sizerAxis, SafetyActualValueSensing.None.ToPersisted());
        SetTechnologySafetyIntegrityLevel(sizerAxis, SILLevel.None.ToPersisted());
        SetAxisType(sizerAxis, PersistedAxisType.PlcS71500SpeedAxis);
        SetTechnologyMotionControl(sizerAxis, TechnologyMotionControl.Any.ToPersisted());
        SetTechnologyNumericalControl(sizerAxis, TechnologyNumericalControlType.CNCSolution.ToPersisted());
        SetTechnologySpeedControlMode(sizerAxis, TechnologySpeedControlMode.Any.ToPersisted());
    }

    /// <summary>
    /// Sets both altitudes to 1000 and both ambient temperatures to 40 with the combined flags on.
    /// It selects CatalogValue for coolant temperature without writing "MotCoolantTemp", then
    /// applies the explosion-protection defaults.
    /// </summary>
    private void SetAmbientConditionsDefaults(SizerAxis sizerAxis)
    {
        SetMotorInstallationAltitude(sizerAxis, 1000);
        SetConverterInstallationAltitude(sizerAxis, 1000);
        SetInstallationAltitudesCombined(sizerAxis, true);
        SetMotorAmbientTemperature(sizerAxis, 40);
        SetMotorCoolantTemperatureSelection(sizerAxis, CoolantTemperatureSelection.CatalogValue.ToPersisted());
        SetConverterAmbientTemperature(sizerAxis, 40);
        SetAmbientTemperaturesCombined(sizerAxis, true);
        SetExplosionProtectionDefaults(sizerAxis);
    }

    /// <summary>
    /// Sets both dust and gas explosion protection to None.
    /// </summary>
    private void SetExplosionProtectionDefaults(SizerAxis sizerAxis)
    {
        SetExProtectionDust(sizerAxis, ExplosionProtectionDustPortfolio.None.ToPersisted());
        SetExProtectionGas(sizerAxis, ExplosionProtectionGasPortfolio.None.ToPersisted());
    }

    /// <summary>
    /// Sets the product certificates to CE.
    /// </summary>
    private void SetProductCertificatesDefaults(SizerAxis sizerAxis)
    {
        SetProductCertificates(sizerAxis, ProductCertificates.CE.ToPersisted());
    }

    /// <summary>
    /// One single-element array holding the persisted default option is shared by all three list
    /// setters. Each compares it against its own stored list, so any of the three writes can be
    /// skipped independently when that list already equals the default as a set.
    /// </summary>
    private void SetSelectedSeriesInformationDefaults(SizerAxis sizerAxis)
    {
        var defaultOption = new[] { PortfolioPersistenceMapper.ToPersisted(PossibleOptionBase.GetDefaultOptionBase()) };

        SetSelectedGearboxSeriesInformation(sizerAxis, defaultOption);
        SetSelectedMotorSeriesInformation(sizerAxis, defaultOption);
        SetSelectedConverterSeriesInformation(sizerAxis, defaultOption);
    }

    /// <summary>
    /// SetEquals ignores order and duplicates on both sides, so the lists count as changed only
    /// when some option is present in one and missing from the other.
    /// </summary>
    private static bool HaveOptionsChanged(
        IReadOnlySet<PersistedPossibleOptionBase> optionsA,
        IEnumerable<PersistedPossibleOptionBase> optionsB)
        => !optionsA.SetEquals(optionsB);
}
