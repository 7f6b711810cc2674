/*
 * Turns an axis's portfolio settings into a PortfolioSelectionData snapshot, compares a snapshot
 * against the current one, writes a snapshot back into the axis graph, and trims or clears product
 * series filters. GetPortfolioSelectionData is the single read path, and IsUpdateNeeded calls it
 * to get the current state before comparing it field by field with the incoming data. Change
 * categories go into a caller-owned set, and the bool result decides whether an update is needed.
 * PortfolioSelectiondataToGraph is the write path, storing each field under a fixed key. The two
 * series helpers act on devices or option lists and not on the snapshot itself.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.PlugIn.Persistence;
using Shared.Motor.Infrastructure.Interfaces.Persistence;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Desktop.Axis.PlugIn.Types.Portfolio;

/// <summary>
/// Stateless helpers, so every call works only on the axis, graph, data or options passed in.
/// </summary>
public static class PortfolioSelectionAdapterHelper
{
    /// <summary>
    /// Assembles the snapshot in one pass of getters on the settings object. The results of the
    /// three TryGet calls are not checked, so whatever the out parameters hold is used as is.
    /// </summary>
    public static PortfolioSelectionData GetPortfolioSelectionData(IReadOnlyPortfolioSettings axis)
    {
        // The series lists are copied with ?.ToList(), so a null out value stays null in the
        // snapshot instead of throwing; the two combination results are assigned without copying.
        axis.TryGetAllPossibleOptionsBaseFromGraph(out var gearboxSeries, out var motorSeries, out var frequencyConverterSeries);
        axis.TryGetMotorFreqConvCombinations(out var motorFreqComb);
        axis.TryGetMotorGearboxCombinations(out var motorGearboxComb);

        return new PortfolioSelectionData
        {
            SupplySystemVoltageLevel = axis.GetSupplySystemVoltageLevel(),
            Altitude4FrequencyConverter = axis.GetInstallationAltitude4FrequencyConverter(),
            Altitude4Motor = axis.GetInstallationAltitude4Motor(),
            AxisDriveType = axis.GetAxisDriveType(),
            CountryId = axis.GetCountryPreselectionId(),
            CoolantTemperatureSelection = axis.GetCoolantTemperatureSelection(),
            CoolantTemperature = axis.GetCoolantTemperature(),
            ExplosionProtectionDust = axis.GetExplosionProtectionDust(),
            ExplosionProtectionGas = axis.GetExplosionProtectionGas(),
            FieldBus = axis.GetPortfolioFieldbus(),
            Frequency = axis.GetFrequency(),
            FrequencyConverterSeries = frequencyConverterSeries?.ToList(),
            Gearbox = axis.GetGearBoxForPortfolio(),
            GearboxSeries = gearboxSeries?.ToList(),
            Installation = axis.GetPortfolioInstallation(),
            IsAmbientTemperatureCombined = axis.GetAmbientTemperatureIsCombined(),
            IsInstallationAltitudeCombined = axis.GetInstallationAltitudeIsCombined(),
            LineModule = axis.GetPortfolioLineModule(),
            MotionControl = axis.GetPortfolioMotionControl(),
            MotorFreqConverterCombinations = motorFreqComb,
            MotorGearboxCombinations = motorGearboxComb,
            Mounting = axis.GetPortfolioFcMounting(),
            MotorSeries = motorSeries?.ToList(),
            MotorSolution = axis.GetMotorSolution(),
            PermanentlyDivergentSupplyVoltage = axis.GetPermanentlyDivergentSupplyVoltage(),
            Phases = axis.GetMainsPhases(),
            ProductCertificates = axis.GetProductCertificates(),
            RegenerativeBrake = axis.GetPortfolioRegenerativeBrake(),
            SafetyFunctions = axis.GetSafetyFunctions(),
            SelectedSafetyActualValueSensing = axis.GetSafetyActualValueSensing(),
            SelectedSafetyIntegrityLevel = axis.GetSafetyIntegrityLevel(),
            SpeedControlMode = axis.GetPortfolioSpeedControl(),
            StandardVoltageOfSupplySystem = axis.GetStandardVoltageOfSupplySystem(),
            Temperature4FrequencyConverter = axis.GetAmbientTemperature4FrequencyConverter(),
            Temperature4Motor = axis.GetAmbientTemperature4Motor(),
            AlmRegulationMode = axis.GetAlmRegulationMode(),
            ShortTermFluctoationEnabled = axis.GetShortTermFluctuationsEnabled(),
            FluctoationPercent = axis.GetShortTermFluctationPercent(),
            NumericalControlType = axis.GetPortfolioNumericalControlType(),
            ControlMode = axis.GetControlMode()
        };
    }

    /// <summary>
    /// Adds a PortfolioChanged flag for each detected kind of difference and returns whether the
    /// data as a whole differs or the selection page was never visited. The flags and the return
    /// value are computed separately, so a caller can get true with an empty set.
    /// </summary>
    public static bool IsUpdateNeeded(
        IReadOnlyPortfolioSettings axis,
        PortfolioSelectionData data,
        HashSet<PortfolioChanged> portfolioChanged)
    {
        // Reads the current state from the axis, so the "saved" lists below come from the axis and
        // the "actual" lists come from the incoming data.
        var actualData = GetPortfolioSelectionData(axis);

        // ToHashSet drops duplicate option objects by their own equality, then only checked
        // options contribute, and their SeriesIds are flattened into one id list.
        var savedSelectedMotorSeriesIds = actualData.MotorSeries.ToHashSet().Where(m => m.IsChecked).SelectMany(m => m.SeriesIds).ToList();
        var savedSelectedGearboxSeriesIds = actualData.GearboxSeries.ToHashSet().Where(m => m.IsChecked).SelectMany(m => m.SeriesIds).ToList();

        var actualSelectedMotorSeriesIds = data.MotorSeries.ToHashSet().Where(m => m.IsChecked).SelectMany(m => m.SeriesIds).ToList();
        var actualSelectedGearboxSeriesIds = data.GearboxSeries.ToHashSet().Where(m => m.IsChecked).SelectMany(m => m.SeriesIds).ToList();

        // The series comparison looks at count first and then membership only. For example, saved
        // [1,2] against actual [2,1] is unchanged, and saved [1,1] against actual [1,2] is changed
        // because 2 is missing.
        var hasMotorSeriesChanged = HasMotorSeriesChanged(savedSelectedMotorSeriesIds, actualSelectedMotorSeriesIds);
        var hasGearboxSeriesChanged = HasGearboxSeriesChanged(savedSelectedGearboxSeriesIds, actualSelectedGearboxSeriesIds);
        var portfolioSelectionWasVisited = axis.GetPortfolioSelectionVisited();

        // Voltage is compared with Compare.Double.IsEqual rather than !=, so floating-point noise
        // does not count as a change. Any change in voltage, frequency or phases is reported as
        // one StandardSupplySystem flag.
        bool frequencyChanged = !Compare.Double.IsEqual(data.StandardVoltageOfSupplySystem, actualData.StandardVoltageOfSupplySystem) ||
                                data.Frequency != actualData.Frequency ||
                                data.Phases != actualData.Phases;

        bool installationChanged = data.Mounting != actualData.Mounting ||
                                   data.Installation != actualData.Installation;

        bool motorSolutionChanged = data.MotorSolution != actualData.MotorSolution;

        // Relies on the Equals of the gearbox type, so whatever fields that Equals compares decide
        // whether GearBox is flagged.
        bool gearboxChanged = !data.Gearbox.Equals(actualData.Gearbox);

        bool axisDriveTypeChanged = data.AxisDriveType != actualData.AxisDriveType;

        if (frequencyChanged)
            portfolioChanged.Add(PortfolioChanged.StandardSupplySystem);

        if (installationChanged)
            portfolioChanged.Add(PortfolioChanged.InstallationChanged);

        if (motorSolutionChanged)
            portfolioChanged.Add(PortfolioChanged.MotorSolution);

        // Drive-system need is derived from drive type, installation and mounting for both states.
        // DriveSystemNeeded is added only when that boolean flips, so a drive-type change that
        // keeps the same outcome adds only AxisDriveType.
        var oldIsDriveSystemNeeded = PortfolioSelectionConsequences.ArePortfolioData4DriveSystem(actualData.AxisDriveType, actualData.Installation, actualData.Mounting);
        var newIsDriveSystemNeeded = PortfolioSelectionConsequences.ArePortfolioData4DriveSystem(data.AxisDriveType, data.Installation, data.Mounting);

        if (oldIsDriveSystemNeeded != newIsDriveSystemNeeded)
            portfolioChanged.Add(PortfolioChanged.DriveSystemNeeded);

        if (gearboxChanged)
            portfolioChanged.Add(PortfolioChanged.GearBox);

        if (axisDriveTypeChanged)
            portfolioChanged.Add(PortfolioChanged.AxisDriveType);

        // The caller's set is only ever added to, never cleared. Repeated calls accumulate flags,
        // and a HashSet ignores duplicates.
        if (hasMotorSeriesChanged)
            portfolioChanged.Add(PortfolioChanged.MotorSeries);

        if (hasGearboxSeriesChanged)
            portfolioChanged.Add(PortfolioChanged.GearboxSeries);

        // Uses the snapshot's full Equals, not the flags. An unvisited portfolio selection forces
        // true even when nothing differs.
        return !actualData.Equals(data) || !portfolioSelectionWasVisited;
    }

    /// <summary>
    /// Returns true when the id counts differ, or when any incoming id is missing from the saved
    /// list. Contains is linear, so the check is quadratic in list length.
    /// </summary>
    private static bool HasGearboxSeriesChanged(
        List<int> savedSelectedGearboxSeriesIds, List<int> actualSelectedGearboxSeriesIds)
    {
        var serialiesHaveChanged = savedSelectedGearboxSeriesIds.Count != actualSelectedGearboxSeriesIds.Count;

        if (!serialiesHaveChanged)
        {
            foreach (var item in actualSelectedGearboxSeriesIds)
            {
                if (!savedSelectedGearboxSeriesIds.Contains(item))
                {
                    serialiesHaveChanged = true;
                    break;
                }
            }
        }

        return serialiesHaveChanged;
    }

    /// <summary>
    /// Same count-then-membership logic as HasGearboxSeriesChanged, applied to motor series ids.
    /// </summary>
    private static bool HasMotorSeriesChanged(
        List<int> savedSelectedMotorSeriesIds, List<int> actualSelectedMotorSeriesIds)
    {
        var serialiesHaveChanged = savedSelectedMotorSeriesIds.Count != actualSelectedMotorSeriesIds.Count;

        if (!serialiesHaveChanged)
        {
            foreach (var item in actualSelectedMotorSeriesIds)
            {
                if (!savedSelectedMotorSeriesIds.Contains(item))
                {
                    serialiesHaveChanged = true;
                    break;
                }
            }
        }
        
        return serialiesHaveChanged;
    }

    /// <summary>
    /// Writes every snapshot field into the axis under fixed string keys. Renaming a key string,
    /// including spellings such as "Fluctoations" and "FluctionsPercent", changes where the value
    /// is stored.
    /// </summary>
    public static void PortfolioSelectiondataToGraph(PortfolioSelectionData data, IExtensibleGroup axis)
    {
        axis.StoreEnum("SupplySystemVoltageLevel", data.SupplySystemVoltageLevel);
        axis.StoreEnum("PortfolioLineModule", data.LineModule);
        axis.StoreBool("GearboxRequired", data.Gearbox.IsEnabled);
        axis.StoreBool("GearboxPlanetaryRequired", data.Gearbox.IsPlanetaryEnabled);
        axis.StoreEnum("GearboxCoupling", data.Gearbox.Coupling);
        axis.StoreEnum("GearboxCategory", data.Gearbox.GearboxCategory);
        axis.StoreEnum("GearboxOutputDirection", data.Gearbox.GearboxOutputDirection);
        axis.StoreEnum("GearboxPlanetaryCategory", data.Gearbox.GearboxPlanetaryCategory);
        // ControlMode is stored as its int value through StoreInt rather than StoreEnum.
        axis.StoreInt("ControlMode", (int)data.ControlMode);
        axis.StoreEnum("MotorSolution", data.MotorSolution);
        axis.StoreString("CountryPreselectionId", data.CountryId);
        axis.StoreSZDouble("StandardVoltageOfSupplySystem", data.StandardVoltageOfSupplySystem);
        axis.StoreSZDouble("PermanentlyDivergentSupplyVoltage", data.PermanentlyDivergentSupplyVoltage);
        axis.StoreInt("MainsPhases", data.Phases);
        axis.StoreInt("MainsFrequency", data.Frequency);
        axis.StoreBool("Fluctoations", data.ShortTermFluctoationEnabled);
        axis.StoreInt("FluctionsPercent", data.FluctoationPercent);
        axis.StoreBool("CombAmbTemp", data.IsAmbientTemperatureCombined);
        axis.StoreInt("MotAmbTemp", data.Temperature4Motor);
        axis.StoreInt("FreqConvAmbTemp", data.Temperature4FrequencyConverter);
        axis.StoreBool("CombInstAlt", data.IsInstallationAltitudeCombined);
        axis.StoreInt("MotInstAlt", data.Altitude4Motor);
        axis.StoreInt("FreqConvInstAlt", data.Altitude4FrequencyConverter);
        axis.StoreEnum("MotCoolantTempSelection", data.CoolantTemperatureSelection);
        // CoolantTemperature is the only nullable value here and goes through the store-or-delete
        // call instead of a plain store.
        axis.StoreOrDeleteNullableSZDouble("MotCoolantTemp", data.CoolantTemperature);
        axis.StoreEnum("ExplosionProtectionDust", data.ExplosionProtectionDust);
        axis.StoreEnum("ExplosionProtectionGas", data.ExplosionProtectionGas);
        axis.StoreEnum("ProductCertificates", data.ProductCertificates);
        axis.StoreEnum("TechRegenerativeBrake", data.RegenerativeBrake);
        axis.StoreEnum("SafetyFunctions", data.SafetyFunctions);
        // Safety sensing and integrity level are converted by
        // PortfolioPersistenceMapper.ToPersisted before being stored as ints.
        axis.StoreInt("SafetyActualValueSensing", PortfolioPersistenceMapper.ToPersisted(data.SelectedSafetyActualValueSensing));
        axis.StoreInt("SafetyIntegrityLevel", PortfolioPersistenceMapper.ToPersisted(data.SelectedSafetyIntegrityLevel));
        // One BaseListSerializer instance is reused for all three series lists, and each list is
        // stored as a JSON string under its own key.
        var serializer = new BaseListSerializer<PossibleOptionBase>();
        var serializedStringlist = Newtonsoft.Json.JsonConvert.SerializeObject(data.MotorSeries, serializer);
        axis.StoreString("MotorOptions", serializedStringlist);
        serializedStringlist = Newtonsoft.Json.JsonConvert.SerializeObject(data.GearboxSeries, serializer);
        axis.StoreString("GearboxOptions", serializedStringlist);
        serializedStringlist = Newtonsoft.Json.JsonConvert.SerializeObject(data.FrequencyConverterSeries, serializer);
        axis.StoreString("FrequencyConverterOptions", serializedStringlist);
        axis.StoreEnum("TechFieldbus", data.FieldBus);
        axis.StoreEnum("Installation", data.Installation);
        axis.StoreEnum("FcMounting", data.Mounting);
        axis.StoreEnum("AxisDriveType", data.AxisDriveType);
        axis.StoreEnum("TechSpeedControl", data.SpeedControlMode);
        axis.StoreEnum("TechMotionControl", data.MotionControl);
        axis.StoreEnum("TechnologyNumericalControl", data.NumericalControlType);
        axis.StoreEnum("AlmRegulationMode", data.AlmRegulationMode);
    }

    /// <summary>
    /// Finds the first motor device and the first frequency converter device on the axis by device
    /// type id. For the motor it deletes both product series and gearbox series filters, and for
    /// the converter only the product series filter.
    /// </summary>
    public static void ClearProductSeriesFilters_InTransaction(IGraph graph, IExtensibleGroup axis)
    {
        // With a null axis both lookups yield null, so no filter is deleted.
        var motor = axis?.GetDevices().FirstOrDefault(x => x.DeviceType.DeviceTypeId == RotaryMotorDeviceType.SizerDeviceTypeId.ToString());
        var freqConv = axis?.GetDevices().FirstOrDefault(x => x.DeviceType.DeviceTypeId == FrequencyConverterDeviceType.SizerDeviceTypeId.ToString());
        
        // The filter persistence works on the passed graph, and the device ids only select which
        // entries are deleted.
        FilterPersistence fp = new FilterPersistence(new TstPropertyPersistence(graph));

        if (motor != null)
        {
            SizerMotor sizerMotor = new SizerMotor(motor.Id);
            fp.DeleteProductSeriesFilter(sizerMotor);
            fp.DeleteGearboxSeriesFilter(sizerMotor);
        }
        
        if (freqConv != null)
        {
            SizerDevice sizerDevice = new SizerDevice(freqConv.Id);
            fp.DeleteProductSeriesFilter(sizerDevice);
        }
    }

    /// <summary>
    /// Mutates each option in place, keeping only series ids the filter reports as available. For
    /// example, [3,5,7] with 5 unavailable becomes [3,7].
    /// </summary>
    public static void RemoveUnavailableSeries(
        IEnumerable<PossibleOptionBase> options,
        IProductSeriesFeatureFilter seriesFilter)
    {
        // A null options list or a null filter leaves everything unchanged.
        if (options == null || seriesFilter == null)
            return;

        foreach (var source in options)
            source.SeriesIds = source.SeriesIds?.Where(seriesFilter.IsAvailable).ToArray() ?? [];
    }
}
