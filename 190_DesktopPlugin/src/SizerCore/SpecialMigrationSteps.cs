/*
 * Applies one-off migration steps to a loaded project graph, each public or internal method
 * handling one kind of change: stored portfolio option lists on axis groups, frequency converter
 * data ids, filters and 24 V interfaces, motor connection and order numbers, the multi-axis
 * restructuring, control electronics and control units, DC link data, gearbox series splits and
 * the 24 V power supply. Most steps first compare the project's source version with a published
 * version tag and return early for newer projects. All reads and writes go through the
 * string-keyed property stores of axis groups, devices, containers and logical connections.
 * Database adapters, services and factories are resolved from the shared instance provider at each
 * call. The control unit steps share GetControlUnitDataByCpu, ClearArticles, SaveConfiguration and
 * UpdateControlUnitDeviceInfo, and HandleMultiAxisRestructureMigration calls MigrateCombiSeriesId
 * and the motor module type-of-construction update itself.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.CE.PlugIn.Types;
using Desktop.CE.PlugIn.Types.ControlElectronics;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.ProjectMigration.MultiAxisRestructureMigration;
using Desktop.Common.Infrastructure.ProjectMigration.V2021_02VersionObjects;
using Desktop.Common.Infrastructure.ProjectMigration.V2022_12VersionObjects;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.Article;
using Desktop.Converter.PlugIn.Types;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Desktop.Converter.PlugIn.Types.LineModule;
using Desktop.DCLink.PlugIn.Types;
using Desktop.Motor.PlugIn.Types;
using Desktop.Multiaxis.Plugin.Types.MultiAxisGroup;
using Desktop.Plugin.SizerCore.DcLink;
using Desktop.Plugin.SizerCore.DriveCliq;
using Desktop.Plugin.SizerCore.PowerSupply24V;
using Cyravex.Plugin;
using Cyravex.Plugin.MotionControl;
using Newtonsoft.Json;
using Shared.Axis.ApplicationServices.SS_GetPossibleProductSeriesAndCombinations;
using Shared.Axis.DomainModel;
using Shared.Axis.DomainModel.Comparers;
using Shared.Axis.DomainModel.PortfolioSelection;
using Shared.Axis.DomainServices;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;
using Shared.Base;
using Shared.CE.DomainModel;
using Shared.CE.DomainServices;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.CE.Infrastructure.Factories;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.DomainServices;
using Shared.Common.DomainServices.Commons;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ConfigContextMapper.Interfaces;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_RestoreFreqConvAfterLoad;
using Shared.Converter.DomainModel;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainModel.MotorModule.ProductData;
using Shared.Converter.DomainServices.FrequencyConverter.Extensions;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.ApplicationServices.SS_GetDcLinkArrangement;
using Shared.DCLink.DomainServices.Interfaces.Database;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.DQ.DomainServices.Interfaces.Database;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;
using Desktop.Converter.Infrastructure.Factories;
using Desktop.Converter.Infrastructure.Factories.Common;
using Desktop.DCLink.Infrastructure.Factories;
using Desktop.Converter.Infrastructure.Factories.LineModule;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Plugin.SizerCore
{
    /// <summary>
    /// Holds no per-graph state, only the resolver and the logger, so one instance can run any step
    /// on any graph. Each step decides from its version argument whether it applies, and none of
    /// the methods checks which other steps have already run.
    /// </summary>
    internal class SpecialMigrationSteps
    {
        /// <summary>
        /// Source of every adapter, service and factory used below; values are resolved inside each
        /// step, some inside loops, and never cached in fields.
        /// </summary>
        private readonly IInstanceProvider _resolver;
        /// <summary>
        /// Used only by SaveConfiguration, to report a configuration result that has no primary
        /// order number.
        /// </summary>
        private readonly ISizerLogger _sizerLogger;

        /// <summary>
        /// Series ids searched in the stored gearbox options by
        /// MigratePossibleSolutionGearboxSplitNrkNp: when the option containing the first id is
        /// checked, the option containing the second id is checked as well.
        /// </summary>
        private const int SeriesIdGearBoxNrk = 1010;
        private const int SeriesIdGearBoxNp = 1011;

        /// <summary>
        /// Series id pair used the same way by MigratePossibleSolutionGearboxSplitSpPlus: a checked
        /// option with the first id causes the option with the second id to be checked too.
        /// </summary>
        private const int SeriesIdGearBoxSpPlusWithoutFeatherKey = 1055;
        private const int SeriesIdGearBoxSpPlusWithFeatherKey = 1056;

        /// <summary>
        /// Stores both dependencies as given; nothing is resolved or checked here, so a null
        /// resolver only fails once a step tries to resolve from it.
        /// </summary>
        public SpecialMigrationSteps(IInstanceProvider resolver, ISizerLogger sizerLogger)
        {
            _resolver = resolver;
            _sizerLogger = sizerLogger;
        }

        /// <summary>
        /// For each axis group, rebuilds the stored portfolio selection from its properties, asks
        /// the product series service for the currently possible series, merges the answer into the
        /// stored motor, gearbox and converter option lists and writes all three back as JSON. A
        /// missing required axis property makes CheckForNull throw, and axis groups handled before
        /// that point stay updated.
        /// </summary>
        public void UpdatePortfolioPossibleSolutionsWithNewOnes(IGraph graph)
        {
            // Resolved once and reused for every axis group in the loop.
            var service = _resolver.Resolve<IServiceBase<GetPossibleProductSeriesAndCombinationsInput, GetPossibleProductSeriesAndCombinationsResult>>();

            foreach (var containerAsExtensibleGroup in graph.GetExtensibleGroups(AxisGroupType.GetInstance()))
            {
                // Reading the selection data also writes default supply voltages into the axis
                // group when they are absent, as a side effect of the two Restore helpers.
                var psd = GetPortfolioSelectionData(containerAsExtensibleGroup);

                // An axis group is skipped only when each of the three lists holds exactly one
                // entry and that entry equals the default option; two entries, or one non-default
                // entry in any list, lead to the service call.
                if (psd.GearboxSeries.Count == 1 && psd.GearboxSeries[0].Equals(PossibleOptionBase.GetDefaultOptionBase())
                    && psd.MotorSeries.Count == 1 && psd.MotorSeries[0].Equals(PossibleOptionBase.GetDefaultOptionBase())
                    && psd.FrequencyConverterSeries.Count == 1 && psd.FrequencyConverterSeries[0].Equals(PossibleOptionBase.GetDefaultOptionBase()))
                {
                    // no solutions have been selected yet, so there is nothing to update or extend
                    continue;
                }
                // The service call blocks until the result is there; its query values come from
                // the selection data through QueryHelper.
                var result = CallService(psd, service);
                // Converter options are merged by PortfolioMerger built on the service result,
                // while motors and gearboxes go through ExtendGraphOptions below.
                var portfolioMerger = new Desktop.Plugin.SizerCore.PortfolioSelection.PortfolioMerger(result);
                var extendedMotors = ExtendGraphOptions(result.MotorOptions, psd.MotorSeries);
                var extendedGearboxes = ExtendGraphOptions(result.GearboxOptions, psd.GearboxSeries);
                var extendedConverters = portfolioMerger.MergeConverterOptions(psd.FrequencyConverterSeries);

                // One serializer instance is passed to all three SerializeObject calls of this
                // axis group.
                var simpleListSerializer = new BaseListSerializer<PossibleOptionBase>();

                // Motor and converter lists are also passed through
                // ExcludeNoLongerAvailableGraphOptions, which keeps only stored entries the
                // combined name and series-id comparer still finds in the service result.
                var serializedMotorOptions = JsonConvert.SerializeObject(ExcludeNoLongerAvailableGraphOptions(result.MotorOptions, extendedMotors), simpleListSerializer);
                SerializationHelperCommons.StoreString(containerAsExtensibleGroup, nameof(AxisGroupPropertyIds.MotorOptions), serializedMotorOptions);

                // The converter list is stored under FrequencyConverterOptions; the motor variable
                // name is reused for this JSON string.
                serializedMotorOptions = JsonConvert.SerializeObject(ExcludeNoLongerAvailableGraphOptions(result.FreqConvOptions, extendedConverters), simpleListSerializer);
                SerializationHelperCommons.StoreString(containerAsExtensibleGroup, nameof(AxisGroupPropertyIds.FrequencyConverterOptions), serializedMotorOptions);

                // The gearbox list is stored without the availability filter applied to motors and
                // converters, so gearbox entries the service no longer returns stay in the stored
                // list.
                var serializedGearboxOptions = JsonConvert.SerializeObject(extendedGearboxes, simpleListSerializer);
                SerializationHelperCommons.StoreString(containerAsExtensibleGroup, nameof(AxisGroupPropertyIds.GearboxOptions), serializedGearboxOptions);
            }
        }
        
        /// <summary>
        /// Merges a service list into a stored list. newOptions are service entries the series-id
        /// comparer finds absent from the stored list; changedOptions are service entries the name
        /// comparer finds absent. New entries are appended, and every entry whose SeriesIds
        /// sequence equals a changed entry's takes that entry's Name. Example: stored A with ids
        /// [1], service A2 with ids [1] and B with ids [2]; if only B is new by series id, the
        /// result is [A, B], then A is renamed A2.
        /// </summary>
        private static IReadOnlyList<PossibleOptionBase> ExtendGraphOptions(IReadOnlyList<PossibleOptionBase> fromService,
            IReadOnlyList<PossibleOptionBase> fromGraph)
        {
            // Both Except queries are lazy and are evaluated again at each Any, AddRange and
            // foreach below; Except also yields each distinct element once according to its
            // comparer.
            var changedOptions = fromService.Except(fromGraph, new PossibleOptionBaseNameEqualityComparer());
            var newOptions = fromService.Except(fromGraph, new PossibleOptionSeriesIdEqualityComparer());

            // Nothing differs, so the stored list instance itself is returned rather than a copy.
            if (!changedOptions.Any() && !newOptions.Any())
            {
                return fromGraph;
            }

            // A new list, so appending leaves the caller's list alone; the option objects inside
            // are still the same instances.
            var result = fromGraph.ToList();
            if (newOptions.Any())
            {
                result.AddRange(newOptions);
            }

            if (!changedOptions.Any())
            {
                return result;
            }

            // Matching uses SequenceEqual, which is order-sensitive: ids [1, 2] and [2, 1] don't
            // match. Entries appended from newOptions are in result too and can be renamed by this
            // loop.
            foreach (var option in changedOptions)
            {
                foreach (var oldOption in result)
                {
                    if (oldOption.SeriesIds.SequenceEqual(option.SeriesIds))
                    {
                        // This assignment changes the shared option object, so the same entry in
                        // the caller's stored list sees the new name as well.
                        oldOption.Name = option.Name;
                    }
                }
            }

            return result;
        }
        
        /// <summary>
        /// Intersect yields elements of the first sequence, so the stored (extended) option objects
        /// are kept, in their order, with duplicates removed by the comparer; an empty service list
        /// therefore yields an empty list and clears the stored options.
        /// </summary>
        private IReadOnlyList<PossibleOptionBase> ExcludeNoLongerAvailableGraphOptions(IReadOnlyList<PossibleOptionBase> fromService, IReadOnlyList<PossibleOptionBase> fromExtendedResult)
        {
            var availableOptions = fromExtendedResult.Intersect(fromService, new PossibleOptionBaseNameAndSeriesIdEqualityComparer());
            return availableOptions.ToList();
        }

        /// <summary>
        /// Builds the portfolio selection data for one axis group from its stored properties. Every
        /// setting passed through CheckForNull is required; CountryId and CoolantTemperature may be
        /// null. Used by UpdatePortfolioPossibleSolutionsWithNewOnes and both gearbox split
        /// migrations.
        /// </summary>
        private PortfolioSelectionData GetPortfolioSelectionData(IExtensibleGroup axis)
        {
            // The bool result is ignored, so when any of the three option strings is absent the
            // out lists stay null and ToList below is called on them.
            TryGetAllPossibleOptionsBaseFromGraph(out var gearboxes, out var motors, out var fcsFromGraph, axis);

            // An object initializer runs its assignments in textual order, so if
            // SupplySystemVoltageLevel is missing the exception comes before the two voltage
            // defaults are written to the axis group.
            var psd = new PortfolioSelectionData
            {
                MotorSeries = motors.ToList(),
                GearboxSeries = gearboxes.ToList(),
                FrequencyConverterSeries = fcsFromGraph.ToList(),
                SupplySystemVoltageLevel = CheckForNull(axis.RestoreEnum<SupplySystemVoltageLevel>(nameof(AxisGroupPropertyIds.SupplySystemVoltageLevel)), nameof(AxisGroupPropertyIds.SupplySystemVoltageLevel)),
                StandardVoltageOfSupplySystem = RestoreStandardVoltageOfSupplySystem(axis),
                PermanentlyDivergentSupplyVoltage = RestorePermanentlyDivergentSupplyVoltage(axis),
                Frequency = CheckForNull(axis.RestoreInt(nameof(AxisGroupPropertyIds.MainsFrequency)), nameof(AxisGroupPropertyIds.MainsFrequency)),
                Phases = CheckForNull(axis.RestoreInt(nameof(AxisGroupPropertyIds.MainsPhases)), nameof(AxisGroupPropertyIds.MainsPhases)),
                IsAmbientTemperatureCombined = CheckForNull(axis.RestoreBool(nameof(AxisGroupPropertyIds.CombAmbTemp)), nameof(AxisGroupPropertyIds.CombAmbTemp)),
                Temperature4Motor = CheckForNull(axis.RestoreInt(nameof(AxisGroupPropertyIds.MotAmbTemp)), nameof(AxisGroupPropertyIds.MotAmbTemp)),
                Temperature4FrequencyConverter = CheckForNull(axis.RestoreInt(nameof(AxisGroupPropertyIds.FreqConvAmbTemp)), nameof(AxisGroupPropertyIds.FreqConvAmbTemp)),
                IsInstallationAltitudeCombined = CheckForNull(axis.RestoreBool(nameof(AxisGroupPropertyIds.CombInstAlt)), nameof(AxisGroupPropertyIds.CombInstAlt)),
                Altitude4Motor = CheckForNull(axis.RestoreInt(nameof(AxisGroupPropertyIds.MotInstAlt)), nameof(AxisGroupPropertyIds.MotInstAlt)),
                Altitude4FrequencyConverter = CheckForNull(axis.RestoreInt(nameof(AxisGroupPropertyIds.FreqConvInstAlt)), nameof(AxisGroupPropertyIds.FreqConvInstAlt)),
                ExplosionProtectionDust = CheckForNull(axis.RestoreEnum<ExplosionProtectionDustPortfolio>(nameof(AxisGroupPropertyIds.ExplosionProtectionDust)), nameof(AxisGroupPropertyIds.ExplosionProtectionDust)),
                ExplosionProtectionGas = CheckForNull(axis.RestoreEnum<ExplosionProtectionGasPortfolio>(nameof(AxisGroupPropertyIds.ExplosionProtectionGas)), nameof(AxisGroupPropertyIds.ExplosionProtectionGas)),
                SafetyFunctions = CheckForNull(axis.RestoreEnum<SafetyFunctions>(nameof(AxisGroupPropertyIds.SafetyFunctions)), nameof(AxisGroupPropertyIds.SafetyFunctions)),
                SelectedSafetyActualValueSensing = CheckForNull(axis.RestoreInt(nameof(AxisGroupPropertyIds.SafetyActualValueSensing)), nameof(AxisGroupPropertyIds.SafetyActualValueSensing)).ToSafetyActualValueSensing(),
                SelectedSafetyIntegrityLevel = CheckForNull(axis.RestoreInt(nameof(AxisGroupPropertyIds.SafetyIntegrityLevel)), nameof(AxisGroupPropertyIds.SafetyIntegrityLevel)).ToSilLevel(),
                CountryId = axis.RestoreString(nameof(AxisGroupPropertyIds.CountryPreselectionId)),
                Gearbox = new GearboxPortfolio
                {
                    IsEnabled = CheckForNull(axis.RestoreBool(nameof(AxisGroupPropertyIds.GearboxRequired)), nameof(AxisGroupPropertyIds.GearboxRequired)),
                    Coupling = CheckForNull(axis.RestoreEnum<GearboxCoupling>(nameof(AxisGroupPropertyIds.GearboxCoupling)), nameof(AxisGroupPropertyIds.GearboxCoupling)),
                    GearboxCategory = CheckForNull(axis.RestoreEnum<GearboxCategory>(nameof(AxisGroupPropertyIds.GearboxCategory)), nameof(AxisGroupPropertyIds.GearboxCategory)),
                },
                ProductCertificates = CheckForNull(axis.RestoreEnum<ProductCertificates>(nameof(AxisGroupPropertyIds.ProductCertificates)), nameof(AxisGroupPropertyIds.ProductCertificates)),
                RegenerativeBrake = CheckForNull(axis.RestoreEnum<TechnologyRegenerativeBrake>(nameof(AxisGroupPropertyIds.TechRegenerativeBrake)), nameof(AxisGroupPropertyIds.TechRegenerativeBrake)),
                FieldBus = CheckForNull(axis.RestoreEnum<TechnologyFieldbus>(nameof(AxisGroupPropertyIds.TechFieldbus)), nameof(AxisGroupPropertyIds.TechFieldbus)),
                Installation = CheckForNull(axis.RestoreEnum<PortfolioInstallation>(nameof(AxisGroupPropertyIds.Installation)), nameof(AxisGroupPropertyIds.Installation)),
                Mounting = CheckForNull(axis.RestoreEnum<PortfolioFcMounting>(nameof(AxisGroupPropertyIds.FcMounting)), nameof(AxisGroupPropertyIds.FcMounting)),
                AxisDriveType = CheckForNull(axis.RestoreEnum<AxisDriveType>(nameof(AxisGroupPropertyIds.AxisDriveType)), nameof(AxisGroupPropertyIds.AxisDriveType)),
                MotionControl = CheckForNull(axis.RestoreEnum<TechnologyMotionControl>(nameof(AxisGroupPropertyIds.TechMotionControl)), nameof(AxisGroupPropertyIds.TechMotionControl)),
                SpeedControlMode = CheckForNull(axis.RestoreEnum<TechnologySpeedControlMode>(nameof(AxisGroupPropertyIds.TechSpeedControl)), nameof(AxisGroupPropertyIds.TechSpeedControl)),
                MotorSolution = CheckForNull(axis.RestoreEnum<MotorSolution>(nameof(AxisGroupPropertyIds.MotorSolution)), nameof(AxisGroupPropertyIds.MotorSolution)),
                LineModule = CheckForNull(axis.RestoreEnum<LineModule>(nameof(AxisGroupPropertyIds.PortfolioLineModule)), nameof(AxisGroupPropertyIds.PortfolioLineModule)),
                AlmRegulationMode = CheckForNull(axis.RestoreEnum<AlmRegulationMode>(nameof(AxisGroupPropertyIds.AlmRegulationMode)), nameof(AxisGroupPropertyIds.AlmRegulationMode)),
                ShortTermFluctoationEnabled = CheckForNull(axis.RestoreBool(nameof(AxisGroupPropertyIds.Fluctoations)), nameof(AxisGroupPropertyIds.Fluctoations)),
                FluctoationPercent = CheckForNull(axis.RestoreInt(nameof(AxisGroupPropertyIds.FluctionsPercent)), nameof(AxisGroupPropertyIds.FluctionsPercent)),
                NumericalControlType = CheckForNull(axis.RestoreEnum<TechnologyNumericalControlType>(nameof(AxisGroupPropertyIds.TechnologyNumericalControl)), nameof(AxisGroupPropertyIds.TechnologyNumericalControl)),
                CoolantTemperatureSelection = CheckForNull(axis.RestoreEnum<CoolantTemperatureSelection>(nameof(AxisGroupPropertyIds.MotCoolantTempSelection)), nameof(AxisGroupPropertyIds.MotCoolantTempSelection)),
                CoolantTemperature = axis.RestoreSZDouble(nameof(AxisGroupPropertyIds.MotCoolantTemp)),
                ControlMode = CheckForNull(axis.RestoreEnum<ControlMode>(nameof(AxisGroupPropertyIds.ControlMode)), nameof(AxisGroupPropertyIds.ControlMode))
            };
            return psd;
        }

        /// <summary>
        /// Reads the three stored option lists as JSON. If any one of the three strings is absent,
        /// it returns false and all three out values stay null, even when the other two strings
        /// exist. Each call deserializes new list objects, so changes to them reach the project
        /// only when a caller stores them again.
        /// </summary>
        private bool TryGetAllPossibleOptionsBaseFromGraph(out IList<PossibleOptionBase> gearboxOptions,
            out IList<PossibleOptionBase> motorOptions, out IList<PossibleOptionBase> freqConvOptions,
            IExtensibleGroup axis)
        {
            gearboxOptions = null;
            motorOptions = null;
            freqConvOptions = null;

            var gearboxesFromGraphString = axis.RestoreString(nameof(AxisGroupPropertyIds.GearboxOptions));
            var motorsFromGraphString = axis.RestoreString(nameof(AxisGroupPropertyIds.MotorOptions));
            var freqConvFromGraphString = axis.RestoreString(nameof(AxisGroupPropertyIds.FrequencyConverterOptions));
            if (gearboxesFromGraphString == null || motorsFromGraphString == null
                                                 || freqConvFromGraphString == null)
            {
                return false;
            }

            gearboxOptions = JsonConvert.DeserializeObject<List<PossibleOptionBase>>(gearboxesFromGraphString);
            motorOptions = JsonConvert.DeserializeObject<List<PossibleOptionBase>>(motorsFromGraphString);
            freqConvOptions = JsonConvert.DeserializeObject<List<PossibleOptionBase>>(freqConvFromGraphString);

            return true;
        }

        /// <summary>
        /// Returns the stored permanently divergent supply voltage. When none is stored, it writes
        /// SZDouble(400, 3) to the axis group first, so later reads, including
        /// GetFreqConvPortfolioSelectionSettings, find that value.
        /// </summary>
        private static SZDouble RestorePermanentlyDivergentSupplyVoltage(IPropertyContainer axis)
        {
            var result = axis.RestoreSZDouble(nameof(AxisGroupPropertyIds.PermanentlyDivergentSupplyVoltage));
            if (!result.HasValue)
            {
                result = new SZDouble(400, 3);
                axis.StoreSZDouble(nameof(AxisGroupPropertyIds.PermanentlyDivergentSupplyVoltage), result.Value);
            }
            return result.Value;
        }
        
        /// <summary>
        /// Same pattern for the standard voltage of the supply system: a missing value is replaced
        /// by SZDouble(400, 3) and stored back before it is returned.
        /// </summary>
        private static SZDouble RestoreStandardVoltageOfSupplySystem(IPropertyContainer axis)
        {
            var result = axis.RestoreSZDouble(nameof(AxisGroupPropertyIds.StandardVoltageOfSupplySystem));
            if (!result.HasValue)
            {
                result = new SZDouble(400, 3);
                axis.StoreSZDouble(nameof(AxisGroupPropertyIds.StandardVoltageOfSupplySystem), result.Value);
            }
            return result.Value;
        }

        /// <summary>
        /// Builds the service input from the motor and frequency converter query values derived
        /// from the selection data and waits for the synchronous result.
        /// </summary>
        private static GetPossibleProductSeriesAndCombinationsResult CallService(PortfolioSelectionData psd, IServiceBase<GetPossibleProductSeriesAndCombinationsInput, GetPossibleProductSeriesAndCombinationsResult> service)
        {
            var serviceInput = new GetPossibleProductSeriesAndCombinationsInput(QueryHelper.GetMotorQueryValues(psd), QueryHelper.GetFrequencyConverterQueryValues(psd));
            return service.RequestSync(serviceInput);
        }
        
        /// <summary>
        /// Unwraps a nullable struct or throws InvalidOperationException whose message carries the
        /// given property name. Example: a missing MainsPhases value stops
        /// GetPortfolioSelectionData with a message naming MainsPhases.
        /// </summary>
        private static T CheckForNull<T>(T? value, string Propnme) where T : struct
        {
            if (!value.HasValue)
            {
                throw new System.InvalidOperationException("Property " + Propnme + " value should not be null");
            }

            return value.Value;
        }

        /// <summary>
        /// Only for projects older than the tagged version: collects one restore input per
        /// frequency converter device, asks the restore service for data ids and base types, and
        /// writes them back onto the devices.
        /// </summary>
        public void RestoreDataIds4FreqConv(IGraph graph, System.Version sourceVersion)
        {
            if (!SizerVersionControl.TstReadVersionInfo.IsOlderThan(sourceVersion, SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2023_03))
            {
                return;
            }

            // The service call is synchronous; if its result dictionary is null or empty,
            // SetRestoredFreqConv changes nothing.
            var freqConvTypeService = _resolver.Resolve<ISS_RestoreFreqConvAfterLoad>();
            var inputData = GetInputData4RestoreFreqConvAfterLoad(graph);
            var result = freqConvTypeService.RequestSync(inputData);
            SetRestoredFreqConv(graph, result.FreqConvDataIdsAndBaseTypes);
        }

        /// <summary>
        /// Has no version check. It groups each axis with the order number and short options of
        /// every article in its converter's inverter container, asks the database once for all of
        /// them, and then adds or removes the Dc24Volt network interface on the converter article
        /// depending on whether any of its articles has intrinsic current consumption.
        /// </summary>
        public void RestoreDc24VoltNetworks4FreqConv(IGraph graph)
        {
            var convAdapter = _resolver.Resolve<IDBAdapterForFreqConv>();

            
            // Only axis groups that have a converter device, an Inverter container and an article
            // of inverter type appear in this dictionary.
            var axisFcData = CollectAxisFcData(graph); // each axis with its associated (unique) fc and its connections (if any)
            // The set removes identical order number and short option pairs shared by several
            // axes, so the database is asked once per pair.
            var allFcIdsWithCurrConsInfo = new HashSet<(string mlfb, string shortOptions)>();
            foreach (var fcData in axisFcData)
            {
                allFcIdsWithCurrConsInfo.UnionWith(fcData.Value.FcIdData);
            }

            // Get all relevant infos from db for all fcs, that are relevant for migration
            var connectedIdsWithCurrConsInfo = convAdapter.GetIntrinsicCurrentConsumptionInfo4FcProducts(allFcIdsWithCurrConsInfo);

            foreach (var firstFcAssociatedWithAxis in axisFcData)
            {
                // The first existing Dc24Volt interface of the converter article, or null when it
                // has none.
                var dc24VoltInterface = firstFcAssociatedWithAxis.Value.Converter.GetNetworkInterfaces().FirstOrDefault(x => x.NetworkType == NetworkType.Dc24Volt);
                var isDc24VoltInterfaceNeeded = false;
                foreach (var fcData in firstFcAssociatedWithAxis.Value.FcIdData)
                {
                    // A pair missing from the database answer counts the same as one without
                    // consumption; the loop stops at the first pair with consumption.
                    if (connectedIdsWithCurrConsInfo.TryGetValue(fcData, out var aFC))
                    {
                        // when at least one fc has intrinsic current consumption
                        if (aFC)
                        {
                            isDc24VoltInterfaceNeeded = true;
                            break;
                        }
                    }
                }

                Update24VoltNetworkInterfaceIfNeeded(firstFcAssociatedWithAxis.Value.Converter, dc24VoltInterface, isDc24VoltInterfaceNeeded);
            }
        }
        
        /// <summary>
        /// Decision table: interface present and needed, or absent and not needed, leaves the
        /// article unchanged; present but not needed removes it; absent but needed creates one from
        /// the Dc24Volt definition. A null converter changes nothing.
        /// </summary>
        private static void Update24VoltNetworkInterfaceIfNeeded(IArticle? converter, INetworkInterface networkInterface, bool isInterfaceNeeded)
        {
            if (converter == null)
            {
                return;
            }

            if (networkInterface != null && !isInterfaceNeeded)
            {
                // remove 24Volt interface whenever fc has no intrinsic current consumption
                converter.RemoveNetworkInterface(networkInterface);
            }
            else if (networkInterface == null && isInterfaceNeeded)
            {
                // currently no 24Volt interface, but at least one fc with intrinsic current consumption
                converter.CreateNetworkInterface(NetworkInterfaceDefinitions.Dc24Volt);
            }
        }

        /// <summary>
        /// For each axis group, takes the first frequency converter device and its first container
        /// of type Inverter, and lists every article whose Type property equals "Article" as a
        /// hyphen-free order number with its short options. Result entries are keyed by axis group
        /// id.
        /// </summary>
        private static IDictionary<string, (IEnumerable<(string mlfb, string shortOptions)> FcIdData, IArticle? Converter)> CollectAxisFcData(IGraph graph)
        {
            var collection = new Dictionary<string, (IEnumerable<(string mlfb, string shortOptions)> FcIdData, IArticle? Converter)>();
            // A null graph yields an empty dictionary, so the caller only queries the database
            // with an empty set.
            if (graph == null)
            {
                return collection;
            }

            foreach (var axisGroup in graph.GetExtensibleGroups(AxisGroupType.GetInstance()))
            {
                var convDevice = axisGroup.GetDevices().FirstOrDefault(x => x.DeviceType.Equals(FrequencyConverterDeviceType.GetInstance()));
                if (convDevice == null)
                {
                    continue;
                }

                var backupInverterContainer = convDevice.GetContainers().FirstOrDefault(x => x.ContainerType == "Inverter");
                if (backupInverterContainer == null)
                {
                    continue;
                }

                IArticle? convArticle = null;
                var fcIdData = new List<(string mlfb, string shortOptions)>();
                // Articles whose Type property holds any other value are ignored here, both for
                // the id list and for the converter article.
                var articles = backupInverterContainer.GetArticles().Where(m => "Article" == m.GetProperty(nameof(ArticlePropertyIds.Type)));
                foreach (var article in articles!)
                {
                    // The stored Mlfb is split into order number and short options; only the order
                    // number part has its hyphens removed.
                    var mlfbAndShortOptions = ArticleWithQuantity.SplitOrderNumberAndShortOptions(article.Mlfb);
                    var converterMlfb = mlfbAndShortOptions.Item1;
                    var shortOptions = mlfbAndShortOptions.Item2;
                    fcIdData.Add((ArticleWithQuantity.RemoveHyphens(converterMlfb), shortOptions!));

                    // If more than one article has the inverter type, the last one in enumeration
                    // order becomes the converter article.
                    if (ArticleType.Inverter == article.GetArticleType())
                    {
                        convArticle = article;
                    }
                }

                // Axis groups without an inverter-type article are left out completely, even when
                // their id list is not empty.
                if (convArticle != null)
                {
                    // Dictionary.Add throws on a duplicate key, so two axis groups with the same
                    // id would stop the collection.
                    collection.Add(axisGroup.Id, (fcIdData, convArticle));
                }
            }

            return collection;
        }

        /// <summary>
        /// Has no version check. For each axis group whose stored motor solution is Servo, gives
        /// the first rotary motor device a motor connection if it has none.
        /// </summary>
        public void UpdateMotorConnection(IGraph graph)
        {
            var axisGroups = graph.GetExtensibleGroups(AxisGroupType.GetInstance());
            foreach (var axisGroup in axisGroups)
            {
                // nameof yields only the last identifier, so this key is the same "MotorSolution"
                // string that GetPortfolioSelectionData reads through AxisGroupPropertyIds.
                var motorSolution = axisGroup.RestoreEnum<MotorSolution>(nameof(MotorSolution));
                if (motorSolution != null && motorSolution.Value == MotorSolution.Servo)
                {
                    var motor = axisGroup.GetDevices().FirstOrDefault(x => x.DeviceType.Equals(RotaryMotorDeviceType.GetInstance()));
                    if (motor != null)
                    {
                        UpdateServoMotorConnection(motor);
                    }
                }
            }
        }

        /// <summary>
        /// Stores STAR only when no connection value exists; any stored value, whatever it is,
        /// stays as it is.
        /// </summary>
        private void UpdateServoMotorConnection(IPropertyContainer motor)
        {
            var motorConnection = motor.RestoreEnum<Shared.Motor.DomainModel.Enums.Connection>("MotorConnection");
            if (motorConnection == null)
            {
                motorConnection = Shared.Motor.DomainModel.Enums.Connection.STAR;
                motor.StoreEnum("MotorConnection", motorConnection.Value);
            }
        }

        /// <summary>
        /// For each DC link network that has no stored converter DC link voltage, computes one from
        /// the first connected axis group's converter: divergent supply voltage times the database
        /// ratio of DC link voltage to reference voltage. Example: 400 with DC link voltage 540 and
        /// reference voltage 400 gives 400 × 1.35 = 540.
        /// </summary>
        internal void UpdateDcLinkVoltageOnDcLink(IGraph graph, System.Version sourceVersion)
        {
            // In SIZER 2021.03.0, the actual DC link voltage was stored only for the converter.
            // In SIZER 2021.06.0, it has to be stored for each converter in the DC link.
            // For older projects, store voltage from converter to DC link.
            if (!SizerVersionControl.TstReadVersionInfo.IsOlderThan(sourceVersion, SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2021_06))
            {
                return;
            }

            // The list is materialized before any StoreDouble call writes to the networks.
            var dcLinkGroups = graph.GetNetworks().Where(x => x.Type is DCLinkNetworkType).ToList();
            foreach (var dcLinkGroup in dcLinkGroups)
            {
                var dcLinkVoltage = dcLinkGroup.RestoreDouble(nameof(OrderDataPropertyIdsPlugin.DCLinkVoltageFromConverter));
                // Only the first connected axis group is considered, and the first frequency
                // converter device in it.
                var converterGroup = dcLinkGroup.GetConnectedExtensibleGroups().FirstOrDefault(x => x.Type is AxisGroupType);
                var converterDevice = converterGroup?.GetDevices().FirstOrDefault(x => x.DeviceType.Equals(FrequencyConverterDeviceType.GetInstance()));
                // A voltage already stored on the DC link is never overwritten, and a DC link
                // without a converter device keeps no value.
                if (!dcLinkVoltage.HasValue && converterDevice is not null)
                {
                    // The adapter is resolved again for each DC link that needs a value.
                    var adapter = _resolver.Resolve<IDBAdapterForFreqConv>();
                    var orderNumber = converterDevice.RestoreString(nameof(OrderDataPropertyIdsPlugin.OrdNmb_Basetype));
                    var FcData = adapter.GetConverter(orderNumber);
                    // A base order number the database doesn't know leaves this DC link unchanged.
                    if (FcData is not null)
                    {
                        var permanentlyDivergentVoltage = converterGroup.RestoreSZDouble(nameof(AxisGroupPropertyIds.PermanentlyDivergentSupplyVoltage));
                        var permanentlyDivergentVoltageValue = permanentlyDivergentVoltage?.Value;
                        // The divergent voltage passes through Convert.ToInt32, which rounds a
                        // double to the nearest integer before the ratio is applied.
                        var actualVoltageForThisDevice = System.Convert.ToInt32(permanentlyDivergentVoltageValue) * (FcData.ElectricalData.DCLinkVoltage.Value / FcData.ElectricalData.ReferenceVoltage.Value);
                        dcLinkGroup.StoreDouble(nameof(OrderDataPropertyIdsPlugin.DCLinkVoltageFromConverter), actualVoltageForThisDevice);
                    }
                }
            }
        }

        /// <summary>
        /// Has no version check. For every rotary motor in any axis group, rewrites order numbers
        /// in its Motor and AdapterGearbox containers so that a space before a plus sign is
        /// removed.
        /// </summary>
        public void UpdateMotorMLFBOptions(IGraph graph)
        {
            var motors = GetMotorDevices(graph);
            foreach (var m in motors)
            {
                UpdateMotorMLFBOptionsInternal(m, "Motor");
                UpdateMotorMLFBOptionsInternal(m, "AdapterGearbox");
            }
        }

        /// <summary>
        /// Collects rotary motor devices across all axis groups into a new list; an axis group may
        /// add several.
        /// </summary>
        private IEnumerable<IDevice> GetMotorDevices(IGraph graph)
        {
            var retVal = new List<IDevice>();
            var axisGroups = graph.GetExtensibleGroups(AxisGroupType.GetInstance());

            foreach (var axisGroup in axisGroups)
            {
                retVal.AddRange(axisGroup.GetDevices().Where(x => x.DeviceType.Equals(RotaryMotorDeviceType.GetInstance())));
            }

            return retVal;
        }

        /// <summary>
        /// Builds the replacement list in the original order. The container is deleted and
        /// rewritten only when CheckIfUpdateNeeded4NonDqArticlesInContainer reports a difference,
        /// so unchanged containers keep their stored articles.
        /// </summary>
        private void UpdateMotorMLFBOptionsInternal(IDevice? motor, string containerType)
        {
            var articles = motor.RestoreNonDqArticles(containerType);
            var newMlfbList = new List<ArticleWithQuantity>(articles.Count);
            foreach (var article in articles)
            {
                // The test accepts any "-Z" or any space, but Update only removes the sequence "
                // +". Example: "AB-Z +C12" becomes "AB-Z+C12", while an order number whose space
                // isn't followed by a plus is rebuilt unchanged.
                if (HasZOptions(article))
                {
                    var updated = Update(article);
                    newMlfbList.Add(updated);
                }
                else
                {
                    newMlfbList.Add(article);
                }
            }

            if (motor.CheckIfUpdateNeeded4NonDqArticlesInContainer(containerType, newMlfbList))
            {
                motor.DeleteNonDqArticlesInContainer(containerType);
                motor.StoreArticlesInArticleContainer(containerType, newMlfbList, false, null);
            }
        }

        private bool HasZOptions(ArticleWithQuantity article)
        {
            if (article.OrderNumber.Contains("-Z"))
            {
                return true;
            }

            return article.OrderNumber.Contains(" ");
        }

        /// <summary>
        /// A new article carries over type, quantity and manufacturer name; only the order number
        /// text changes.
        /// </summary>
        private ArticleWithQuantity Update(ArticleWithQuantity article)
        {
            return new ArticleWithQuantity(article.OrderNumber.Replace(" +", "+"), article.Type, article.Quantity, article.ManufacturerName);
        }

        // set correct typee of construction for old multiaxis groups and according control elecronics groups
        public void HandleMultiAxisRestructureMigration(IGraph graph, System.Version sourceVersion, INameService nameService, Shared.Project.Infrastructure.Adapter.Interfaces.IReadOnlyProject projectForMigration)
        {
            // IsOlderThan receives the published tag first and the source version second here, so
            // the step returns whenever that tag counts as older than the project's source
            // version.
            if (SizerVersionControl.TstReadVersionInfo.IsOlderThan(SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2025_03, sourceVersion))
            {
                return;
            }
            // These three adapters are shared by the migration handler and the unassigned axis
            // handler.
            var motorModuleAdapter = _resolver.Resolve<IDBAdapterForMotorModules>();
            var dcLinkAdapter = _resolver.Resolve<IDBAdapterForDcLink>();
            var converterAdapter = _resolver.Resolve<IDBAdapterForFreqConv>();
            // The config factory and assignment helper are built once and used for every control
            // unit device created in the loop below.
            var controlUnitConfigFactory = new ControlUnitConfigFactory(_resolver.Resolve<IDBAdapterForControlElectronics>(), _resolver.Resolve<IExtendedAxisPropertyContainerFactory>(), projectForMigration);

            var cuAssignmentHelper = new ControlUnitAssignmentHelper(_resolver.Resolve<IDBAdapterForControlElectronics>(),
                _resolver.Resolve<IConfigurator>(), _resolver.Resolve<ISizerGlobalization>(), controlUnitConfigFactory, projectForMigration);
            // The write version info read from the graph is handed to every group and device
            // factory used in this step.
            var writeVersionInfo = SizerVersionControl.TstVersionInfoProvider.GetWriteVersionInfo(graph);
            // Handle runs before the unassigned axis pass, which creates groups for still
            // unassigned axes and then removes groups left empty; the loop below sees the groups
            // from both.
            var converter = new MultiAxisGroupMigrationHandler(graph, nameService, writeVersionInfo, motorModuleAdapter, dcLinkAdapter, converterAdapter);
            converter.Handle();
            new UnassignedAxisHandler(graph, nameService, writeVersionInfo, motorModuleAdapter, dcLinkAdapter, converterAdapter)
                    .CreateMultiAxisGroupsForUnassignedAxes()
                    .RemoveEmptyGroups(graph.GetProject());

            // Combi series id cleanup runs on all axis groups as part of this step.
            MigrateCombiSeriesId(graph);

            // Snapshot taken before new control electronics groups are created in the loop.
            var multiAxisGroups = graph.GetExtensibleGroups(MultiAxisGroupType.GetInstance()).ToList();

            foreach (var multiAxisGroup in multiAxisGroups)
            {
                // Only groups marked NotMigratedYet are skipped; a group without a stored kind
                // compares unequal and is processed.
                var migratedMultiAxisGroupKind = multiAxisGroup.RestoreEnum<MultiAxisGroupKind>(nameof(MultiAxisGroupKind));
                if (migratedMultiAxisGroupKind == MultiAxisGroupKind.NotMigratedYet)
                    continue;

                // A multi-axis group that already has a control electronics child is skipped, so a
                // second run doesn't add another one.
                var controlElectronicsGroups = GetChildExtensibleGroups(graph, multiAxisGroup, ControlElectronicsGroupType.GetInstance());
                var ceExists = controlElectronicsGroups.Any();
                if (ceExists)
                    continue;

                // Creates the control electronics group under the multi-axis group and then a
                // control unit device named by the "ID_ControlUnit" key inside it.
                var controlElectronicsGroupInstance = new ControlElectronicsGroupFactory(nameService, writeVersionInfo).CreateGroup(multiAxisGroup);
                var controlUnitFactory = new ControlUnitDeviceFactory(nameService, writeVersionInfo, cuAssignmentHelper);
                controlUnitFactory.CreateDevice(controlElectronicsGroupInstance, "ID_ControlUnit");
            }
            
            // Same type-of-construction update as MigrateMoMoTypeOfConstructions, but without that
            // method's version check.
            var dcLinksOfDriveCouplingType = graph.GetExtensibleGroups(DcLinkGroupType.GetInstance())
                .Where(
                    dcLink =>
                        dcLink.RestoreEnum<AxisDriveType>(nameof(AxisGroupPropertyIds.DCLinkType)) ==
                        AxisDriveType.Coupling);
            var logicalConnectionsFromDcLinkWithAxes = dcLinksOfDriveCouplingType.SelectMany(dcLink => dcLink
                .GetLogicalConnections(LogicalConnectionGuids.DcLinkAxisConnection));
            foreach (var connectionFromDcLinkToAxis in logicalConnectionsFromDcLinkWithAxes)
            {
                UpdateMoMoTypeOfConstructions(graph, connectionFromDcLinkToAxis);
            }
        }

        // In SIZER 2023.12, multiple combi choices were possible for booksize FCs, in SIZER 2024.1
        // this was changed to only accept one combi choice. Therefore, remove the combi series id from
        // existing axes.
        private static void MigrateCombiSeriesId(IGraph graph)
        {
            // Removes series id 63900 from the stored converter options of every axis group; the
            // list is materialized before any store.
            foreach (var axisGroup in graph.GetExtensibleGroups(AxisGroupType.GetInstance()).ToList())
            {
                var fcOptionsAsJson = axisGroup.RestoreString(nameof(AxisGroupPropertyIds.FrequencyConverterOptions));
                // Deserializes the stored JSON list; the null-forgiving operator only silences the
                // compiler and changes nothing at run time.
                var deserializedFcOptions =
                    JsonConvert.DeserializeObject<List<PossibleOptionBase>>(fcOptionsAsJson)!;
                var updateRequired = false;
                foreach (var possibleOption in deserializedFcOptions)
                {
                    if (possibleOption.SeriesIds.Contains(63900))
                    {
                        // Every occurrence of the id is removed; an option whose only id it was
                        // stays in the list with empty SeriesIds.
                        possibleOption.SeriesIds = possibleOption.SeriesIds
                            .Where(x => x != 63900).ToList();
                        updateRequired = true;
                    }
                }

                if (updateRequired)
                {
                    // Serialized with default Json.NET settings, not with the BaseListSerializer
                    // used by the portfolio update, and stored only when some option changed.
                    fcOptionsAsJson = JsonConvert.SerializeObject(deserializedFcOptions);
                    SerializationHelperCommons.StoreString(axisGroup, nameof(AxisGroupPropertyIds.FrequencyConverterOptions), fcOptionsAsJson);
                }
            }
        }

        /// <summary>
        /// Lazily yields the child groups of the given group that the graph knows as extensible
        /// groups of the requested type; children the graph doesn't return as extensible groups are
        /// skipped without error.
        /// </summary>
        private static IEnumerable<IReadOnlyExtensibleGroup> GetChildExtensibleGroups(IReadOnlyGraph graph, IExtensibleGroup group, ExtensibleGroupType type)
        {
            foreach (var equipment in group.GetGroups())
            {
                var controlElectronicGroup = graph.GetExtensibleGroup(equipment.Id);
                if (controlElectronicGroup?.Type == type)
                {
                    yield return controlElectronicGroup;
                }
            }
        }

        /// <summary>
        /// Writes restored data id and base type order number onto every frequency converter device
        /// whose id is a key in the result. A null or empty result, or a graph without axis groups,
        /// changes nothing.
        /// </summary>
        private static void SetRestoredFreqConv(IGraph graph, IReadOnlyDictionary<string, FreqConvDataIdAndBaseType> resultFreqConvDataIdAndBaseTypes)
        {
            if (resultFreqConvDataIdAndBaseTypes == null)
            {
                return;
            }

            if (resultFreqConvDataIdAndBaseTypes.Count == 0)
            {
                return;
            }

            var axisGroups = graph.GetExtensibleGroups(AxisGroupType.GetInstance());
            // Reuses the sequence when it already is a read-only list, otherwise materializes it,
            // so it isn't enumerated twice.
            var axisGroupList = axisGroups as IReadOnlyList<IExtensibleGroup> ?? axisGroups.ToList();

            if (!axisGroupList.Any())
            {
                return;
            }

            foreach (var axisGroup in axisGroupList)
            {
                foreach (var converterDevice in axisGroup.GetDevices())
                {
                    // Devices of other types, or converter devices absent from the result, keep
                    // their stored values.
                    if (converterDevice.DeviceType.Equals(FrequencyConverterDeviceType.GetInstance()) && resultFreqConvDataIdAndBaseTypes.ContainsKey(converterDevice.Id))
                    {
                        converterDevice.StoreString(nameof(OrderDataPropertyIdsPlugin.DataId_Basetype), resultFreqConvDataIdAndBaseTypes[converterDevice.Id].DataId.DataIdBaseType);
                        converterDevice.StoreString(nameof(OrderDataPropertyIdsPlugin.OrdNmb_Basetype), resultFreqConvDataIdAndBaseTypes[converterDevice.Id].BaseTypeOrderNumber);
                    }
                }
            }
        }

        /// <summary>
        /// Builds one restore entry per frequency converter device, keyed by device id, from the
        /// stored data id, the stored base type order number and the portfolio settings of the
        /// owning axis group. A graph without axis groups yields an empty input.
        /// </summary>
        private static RestoreFreqConvAfterLoadInput GetInputData4RestoreFreqConvAfterLoad(IReadOnlyGraph readOnlyGraph)
        {
            var axisGroups = readOnlyGraph.GetExtensibleGroups(AxisGroupType.GetInstance());
            var axisGroupList = axisGroups as IReadOnlyList<IReadOnlyExtensibleGroup> ?? axisGroups.ToList();

            if (!axisGroupList.Any())
            {
                return new RestoreFreqConvAfterLoadInput(new Dictionary<string, RestoreInput4OneFreqConv>());
            }

            // Capacity is only a size hint: one entry per axis group, although an axis group may
            // hold several converter devices.
            var restoreInput4OneFreqConv = new Dictionary<string, RestoreInput4OneFreqConv>(axisGroupList.Count);

            foreach (var axisGroup in axisGroupList)
            {
                foreach (var converterDevice in axisGroup.GetDevices())
                {
                    if (converterDevice.DeviceType.Equals(FrequencyConverterDeviceType.GetInstance()))
                    {
                        // Read once per converter device; a missing required axis property throws
                        // here and stops building the whole input.
                        var freqConvPortfolioSelectionSettings = GetFreqConvPortfolioSelectionSettings(axisGroup);

                        // An empty data id is used when no base type data id is stored or it is
                        // empty.
                        var freqConvDataId = new FreqConvProductDataId(string.Empty);
                        var dataIdBaseType = converterDevice.RestoreString(nameof(OrderDataPropertyIdsPlugin.DataId_Basetype));
                        if (!string.IsNullOrEmpty(dataIdBaseType))
                        {
                            freqConvDataId = new FreqConvProductDataId(dataIdBaseType!);
                        }

                        var orderNumberBaseType = converterDevice.RestoreString(nameof(OrderDataPropertyIdsPlugin.OrdNmb_Basetype));
                        // The base order number may be null; the null-forgiving operator does not
                        // change that.
                        var restoreInput = new RestoreInput4OneFreqConv(new FreqConvDataIdAndBaseType(freqConvDataId, orderNumberBaseType!), freqConvPortfolioSelectionSettings);

                        // Dictionary.Add throws if the same device id is seen twice.
                        restoreInput4OneFreqConv.Add(converterDevice.Id, restoreInput);
                    }
                }
            }

            return new RestoreFreqConvAfterLoadInput(restoreInput4OneFreqConv);
        }

        /// <summary>
        /// Collects the frequency converter portfolio settings of one axis group. Each required
        /// value throws InvalidOperationException with a message that, unlike CheckForNull's,
        /// doesn't name the property.
        /// </summary>
        private static FreqConvPortfolioSelectionSettings GetFreqConvPortfolioSelectionSettings(IReadOnlyExtensibleGroup axis)
        {
            var motorSolution = axis.RestoreEnum<MotorSolution>(nameof(AxisGroupPropertyIds.MotorSolution));
            if (!motorSolution.HasValue)
            {
                throw new System.InvalidOperationException("Property value should not be null");
            }

            var fieldbus = axis.RestoreEnum<TechnologyFieldbus>(nameof(AxisGroupPropertyIds.TechFieldbus));
            if (!fieldbus.HasValue)
            {
                throw new System.InvalidOperationException("Property value should not be null");
            }

            var installation = axis.RestoreEnum<PortfolioInstallation>(nameof(AxisGroupPropertyIds.Installation));
            if (!installation.HasValue)
            {
                throw new System.InvalidOperationException("Property value should not be null");
            }

            var mounting = axis.RestoreEnum<PortfolioFcMounting>(nameof(AxisGroupPropertyIds.FcMounting));
            if (!mounting.HasValue)
            {
                throw new System.InvalidOperationException("Property value should not be null");
            }

            var brake = axis.RestoreEnum<TechnologyRegenerativeBrake>(nameof(AxisGroupPropertyIds.TechRegenerativeBrake));
            if (!brake.HasValue)
            {
                throw new System.InvalidOperationException("Property value should not be null");
            }

            var safetyFunctions = axis.RestoreEnum<SafetyFunctions>(nameof(AxisGroupPropertyIds.SafetyFunctions));
            if (!safetyFunctions.HasValue)
            {
                throw new System.InvalidOperationException("Property value should not be null");
            }

            var technologyMotionControl = axis.RestoreEnum<TechnologyMotionControl>(nameof(AxisGroupPropertyIds.TechMotionControl));
            if (!technologyMotionControl.HasValue)
            {
                throw new System.InvalidOperationException("Property value should not be null");
            }

            var speedMode = axis.RestoreEnum<TechnologySpeedControlMode>(nameof(AxisGroupPropertyIds.TechSpeedControl));
            if (!speedMode.HasValue)
            {
                throw new System.InvalidOperationException("Property value should not be null");
            }

            var temperature = axis.RestoreInt(nameof(AxisGroupPropertyIds.FreqConvAmbTemp));
            if (!temperature.HasValue)
            {
                throw new System.InvalidOperationException("Property value should not be null");
            }

            var altitude = axis.RestoreInt(nameof(AxisGroupPropertyIds.FreqConvInstAlt));
            if (!altitude.HasValue)
            {
                throw new System.InvalidOperationException("Property value should not be null");
            }

            // The converter ambient temperature is passed for both temperature parameters, with
            // the converter installation altitude first.
            var ambientConditions = new AmbientConditions(altitude.Value, temperature.Value, temperature.Value);

            var productCertificates = axis.RestoreEnum<ProductCertificates>(nameof(AxisGroupPropertyIds.ProductCertificates));
            if (!productCertificates.HasValue)
            {
                throw new System.InvalidOperationException("Property value should not be null");
            }

            var supplySystem = GetStandardSupplySystem(axis);

            // Defaults to SZDouble(400, 3) when no divergent voltage is stored; unlike
            // RestorePermanentlyDivergentSupplyVoltage, the default isn't written back to the axis
            // group.
            var divergentVoltage = new SZDouble(400, 3);
            var storedVoltage = axis.RestoreSZDouble(nameof(AxisGroupPropertyIds.PermanentlyDivergentSupplyVoltage));
            if (storedVoltage != null)
            {
                divergentVoltage = storedVoltage.Value;
            }

            var voltage = new ConverterVoltageData(supplySystem, divergentVoltage);

            // The trailing series id list is always empty here.
            return new FreqConvPortfolioSelectionSettings(motorSolution.Value, fieldbus.Value, installation.Value, mounting.Value, brake.Value, safetyFunctions.Value, technologyMotionControl.Value, speedMode.Value, ambientConditions, productCertificates.Value, voltage, new List<int>());
        }

        /// <summary>
        /// Returns StandardSupplySystem.Default when no standard voltage is stored; otherwise maps
        /// voltage, phase count and frequency to an enum value, and then phases and frequency are
        /// required.
        /// </summary>
        private static StandardSupplySystem GetStandardSupplySystem(IReadOnlyExtensibleGroup axis)
        {
            var supplySystem = StandardSupplySystem.Default;
            var standardVoltageOfSupplySystem = axis.RestoreSZDouble(nameof(AxisGroupPropertyIds.StandardVoltageOfSupplySystem));
            if (standardVoltageOfSupplySystem.HasValue)
            {
                // The cast drops the fraction, e.g. a stored 400.7 becomes 400 before the enum
                // lookup.
                var voltageOfSupplySystem = (int)standardVoltageOfSupplySystem.Value.Value;
                var addOn4NoPhases = axis.RestoreInt(nameof(AxisGroupPropertyIds.MainsPhases));
                if (!addOn4NoPhases.HasValue)
                {
                    throw new System.InvalidOperationException("Property value should not be null");
                }
                
                var frequency = axis.RestoreInt(nameof(AxisGroupPropertyIds.MainsFrequency));
                if (!frequency.HasValue)
                {
                    throw new System.InvalidOperationException("Property value should not be null");
                }
                supplySystem = StandardSupplySystemExtensions.GetStandardSupplySystemEnumFromValues(voltageOfSupplySystem, addOn4NoPhases.Value, frequency.Value);
            }
            return supplySystem;
        }

        /// <summary>
        /// Applies only to projects strictly newer than the first tag and not newer than the
        /// second. For every frequency converter device with a product series filter, maps the
        /// selected series names to series ids through the portfolio database and back to the
        /// converter series names whose id lists contain any of those ids, then rewrites the
        /// filters.
        /// </summary>
        internal void UpdateFreqConvFilter(IGraph graph, System.Version sourceVersion)
        {
            // In project versions after SIZER 2021.08.0 up to SIZER 2022.07.0 all fc filter had incorrect series information
            // in case that the fc had more than one series and one of these series was one of combi or string series.
            // Therefore the "correct" series from database have to be merged with the selected ones
            if (!(sourceVersion > SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2021_08) || !(sourceVersion <= SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2022_07))
            {
                return;
            }

            var freqConvConverter = _resolver.Resolve<IDBAdapterForFreqConv>();
            var adapterForPortfolioSelection = _resolver.Resolve<IDBAdapterForPortfolioSelection>();
            
            // Distinct converter series entries from the converter database; one entry may carry
            // several series ids.
            var seriesInformation = freqConvConverter.GetDistinctFreqConvSeriesInformation();
            // Portfolio series data for every id seen above, giving one name per series id.
            var correctFCSeries = adapterForPortfolioSelection.GetFreqConvSeriesInformations(seriesInformation.SelectMany(x => x.SeriesIds).ToList());

            var fcDevices = graph.GetDevices().Where(x => x.DeviceType.Equals(FrequencyConverterDeviceType.GetInstance())).ToList();

            foreach (var fcDevice in fcDevices)
            {
                var propContainer = fcDevice.RestoreFilters();

                var productSeriesCriteria = propContainer.SelectionFilter.Find(x => x.CriteriaId == "ID_ProductSeries");
                if (productSeriesCriteria != null)
                {
                    // Both queries are lazy and run when ToList is called below. Example: a filter
                    // holding name S, where the portfolio data maps S to id 5 and a converter
                    // entry P has ids 5 and 7, is replaced by a filter holding P.
                    var selectedFilterSeriesIds = correctFCSeries.Where(x => productSeriesCriteria.SelectedValues.Contains(x.SeriesName)).Select(x => x.SeriesId);
                    var selectedFilterSeriesNames = seriesInformation.Where(x => x.SeriesIds.Any(y => selectedFilterSeriesIds.Contains(y))).Select(x => x.SeriesName);

                    // All product series criteria are removed and a single new one is added, so
                    // duplicates collapse into one.
                    propContainer.SelectionFilter.RemoveAll(x => x.CriteriaId == "ID_ProductSeries");
                    propContainer.SelectionFilter.Add(new SelectionFilterCriteria("ID_ProductSeries", selectedFilterSeriesNames.ToList()));

                    // Deleting first and then storing writes all three filter kinds back, so range
                    // and text filters are stored again unchanged.
                    fcDevice.DeleteFilters();
                    fcDevice.StoreFilters(propContainer.SelectionFilter, propContainer.RangeFilter, propContainer.PureTextFilter);
                }
            }
        }

        /// <summary>
        /// For projects up to the tagged version, looks up each line module's type by its base
        /// order number and stores the matching endpoint device on its LineModule container: INFEED
        /// and RECOVERYUNIT map to their own endpoints, other types store nothing.
        /// </summary>
        public void UpdateLineModuleTypes(IGraph graph, System.Version sizerVersionFromProject)
        {
            if (sizerVersionFromProject > SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2022_09)
            {
                return;
            }

            var lineModuleAdapter = _resolver.Resolve<IDBAdapterForLineModules>();

            var lineModuleDevices = graph.GetDevices().Where(x => x.DeviceType.Equals(LineModuleDeviceType.GetInstance()));
            foreach (var lineModuleDevice in lineModuleDevices)
            {
                // The container may be absent; the null-conditional store below then writes
                // nothing for this device.
                var lineModuleContainer = lineModuleDevice.GetContainers().FirstOrDefault(x => x.ContainerType == "LineModule");
                var orderNumber = lineModuleDevice.RestoreString(nameof(OrderDataPropertyIdsPlugin.OrdNmb_Basetype));
                if (!string.IsNullOrEmpty(orderNumber))
                {
                    var lineModuleType = lineModuleAdapter.GetLineModuleByOrderNumber(orderNumber)?.GeneralData.LineModuleType;
                    if (lineModuleType == null)
                    {
                        // A line module with an unknown order number is skipped; the remaining
                        // line modules are still processed.
                        continue;
                    }

                    // Any type other than INFEED or RECOVERYUNIT maps to NONE, which the next
                    // check skips.
                    var endpointDevice = lineModuleType switch
                    {
                        LineModule.INFEED => EndpointDevice.LINE_MODULE_INFEED,
                        LineModule.RECOVERYUNIT => EndpointDevice.LINE_MODULE_RECOVERYUNIT,
                        _ => EndpointDevice.NONE
                    };
                    if (endpointDevice != EndpointDevice.NONE)
                    {
                        lineModuleContainer?.StoreString(nameof(ArticlePropertyIds.EndpointDevice), endpointDevice.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// For projects up to the tagged version, sets the name of every stored converter option
        /// containing the combi series id to the series name the portfolio database returns for
        /// that id.
        /// </summary>
        public void UpdateBooksizeSeriesNamesWithCombiDescription(IGraph graph, System.Version sizerVersionFromProject)
        {
            if (sizerVersionFromProject > SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2024_04)
            {
                return;
            }

            var adapterForPortfolioSelection = _resolver.Resolve<IDBAdapterForPortfolioSelection>();

            // Only this id is looked up, once, before the loop over axis groups.
            var combiSeriesId = 63000;
            var correctFCSeries = adapterForPortfolioSelection.GetFreqConvSeriesInformations(new List<int> { combiSeriesId });
            var axisGroups = graph.GetExtensibleGroups(AxisGroupType.GetInstance());
            foreach (var axisGroup in axisGroups)
            {
                var fcOptionsAsJson = axisGroup.RestoreString(nameof(AxisGroupPropertyIds.FrequencyConverterOptions));
                var deserializedFcOptions = JsonConvert.DeserializeObject<List<PossibleOptionBase>>(fcOptionsAsJson);

                var updateRequired = false;
                // Stored JSON is deserialized for each axis group; options without the combi id
                // keep their names.
                foreach (var possibleOption in deserializedFcOptions)
                {
                    if (possibleOption.SeriesIds.Contains(combiSeriesId))
                    {
                        // First throws InvalidOperationException when the database list has no
                        // entry for the id; it is only evaluated when some option contains that
                        // id.
                        possibleOption.Name = correctFCSeries.First(x => x.SeriesId == combiSeriesId).SeriesName;
                        updateRequired = true;
                    }
                }

                if (updateRequired)
                {
                    fcOptionsAsJson = JsonConvert.SerializeObject(deserializedFcOptions);
                    // The rewritten list is stored only when at least one option was renamed,
                    // again with default Json.NET settings.
                    axisGroup.StoreString(nameof(AxisGroupPropertyIds.FrequencyConverterOptions), fcOptionsAsJson);
                }
            }
        }

        /// <summary>
        /// For projects up to and including the tagged version. For each control electronics group,
        /// finds the motion control on the network of the first control unit's first connected
        /// axis, derives a control unit from that motion control's CPU, stores the CPU order
        /// number, and connects group and motion control. A derived unit that differs from the
        /// default replaces the first control unit's articles through a fresh start configuration;
        /// otherwise the default is kept. Every further control unit gets the default with a
        /// numbered name.
        /// </summary>
        public void MigrateControlElectronics(IGraph graph, System.Version sizerVersionFromProject)
        {
            if (SizerVersionControl.TstReadVersionInfo.IsOlderThan(sizerVersionFromProject, SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2022_11)
                || sizerVersionFromProject == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2022_11)
            {
                var controlUnitAdapter = _resolver.Resolve<IDBAdapterForControlElectronics>();
                var plcConfigurator = _resolver.Resolve<IServiceBase<StartConfigurationInput, StartConfigurationResult>>();
                var globalization = _resolver.Resolve<ISizerDesktopGlobalization>();
                // Materialized once and searched for each control electronics group.
                var networks = graph.GetNetworks().Where(x => x.Type is MotionControlNetworkType).ToList();
                foreach (var controlElectronicsGroup in graph.GetExtensibleGroups(ControlElectronicsGroupType.GetInstance()).ToList())
                {
                    var controlUnitDevices = controlElectronicsGroup.GetDevices().Where(x => x.DeviceType.DeviceTypeId == ControlUnitDeviceType.SizerDeviceTypeId.ToString());
                    var firstCU = controlUnitDevices.FirstOrDefault();
                    // Lazy sequence of axis ids; an absent first control unit gives an empty
                    // array.
                    var axisIds = firstCU?.GetLogicalConnections(LogicalConnectionGuids.ControlUnitAxisConnection).Select(x => x.Target.Id) ?? System.Array.Empty<string>();
                    INetwork? network = null;
                    if (axisIds.Any())
                    {
                        // Only the first axis id is compared, so the network of the first
                        // connected axis decides the motion control.
                        network = networks.FirstOrDefault(x => x.GetConnectedExtensibleGroups().Any(a => a.Id == axisIds.FirstOrDefault()));
                    }

                    var motionControl = network?.GetConnectedDevices().FirstOrDefault();

                    ControlUnitData? containedControlUnit = null;
                    string? cpuOrderNumber = null;
                    var isControlUnitChanged = false;
                    // Fetched for each control electronics group and compared by Equals with the
                    // CPU-derived unit.
                    var defaultControlUnit = controlUnitAdapter.GetDefaultControlUnit();
                    if (motionControl != null)
                    {
                        (containedControlUnit, cpuOrderNumber) = GetControlUnitDataByCpu(graph, controlUnitAdapter, motionControl.Id);
                        // The unit counts as changed only when the CPU yields a control unit
                        // different from the default; a null result leaves it unchanged.
                        if (containedControlUnit != null && !defaultControlUnit.Equals(containedControlUnit))
                        {
                            isControlUnitChanged = true;
                        }

                        if (!string.IsNullOrEmpty(cpuOrderNumber))
                        {
                            controlElectronicsGroup.StoreString(nameof(OrderDataPropertyIdsPlugin.CpuOrderNumber), cpuOrderNumber);
                        }

                        // Connection is made whenever a motion control was found, even if no CPU
                        // data was found for it.
                        controlElectronicsGroup.LogicalConnectTo(motionControl, LogicalConnectionGuids.ControlElectronicsCPUConnection, ConnectionType.Bidirectional);
                    }

                    if (!isControlUnitChanged)
                    {
                        containedControlUnit = defaultControlUnit;
                    }
                    else
                    {
                        // Existing ControlUnit and AdditionalConfiguration articles are removed
                        // before SaveConfiguration writes the new ones.
                        ClearArticles(firstCU);
                    }

                    // The configuration service runs only for a changed unit that has a
                    // configuration; a changed unit without one keeps the cleared containers.
                    if (containedControlUnit != null && containedControlUnit.HasConfig && isControlUnitChanged)
                    {
                        var configurationResult = plcConfigurator.RequestSync(CreateStartConfigurationInput(cpuOrderNumber, containedControlUnit, globalization.GetCurrentCulture()));
                        SaveConfiguration(firstCU, containedControlUnit, configurationResult?.Configuration);
                    }

                    // Fallback so UpdateControlUnitDeviceInfo below receives the default unit
                    // whenever no other unit was chosen.
                    if (containedControlUnit == null)
                    {
                        containedControlUnit = defaultControlUnit;
                    }

                    // update cu data
                    UpdateControlUnitDeviceInfo(firstCU, containedControlUnit);

                    // Lazy filter that Count and ElementAt evaluate again on each loop pass.
                    var furtherControlUnits = controlUnitDevices.Where(x => x.Id != firstCU.Id);
                    if (furtherControlUnits.Any())
                    {
                        var defaultControlUnitForFurtherDevices = controlUnitAdapter.GetDefaultControlUnit();
                        for (var i = 0; i < furtherControlUnits.Count(); i++)
                        {
                            // The suffix counts from 2: with three control units, the second gets
                            // "_2" and the third "_3" appended to the default unit's full name.
                            UpdateControlUnitDeviceInfo(furtherControlUnits.ElementAt(i), defaultControlUnitForFurtherDevices, $"_{i + 2}");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For projects older than the tagged version and control electronics groups with a stored
        /// CPU order number: the first integrated control unit in device order stays, each later
        /// integrated unit gets the default control unit's article and data. Example: units
        /// [integrated A, other B, integrated C] change only C.
        /// </summary>
        public void MigrateMultipleIntegratedControlUnits(IGraph graph, System.Version sizerVersionFromProject, Shared.Project.Infrastructure.Adapter.Interfaces.IReadOnlyProject projectForMigration)
        {
            // Only the first integrated control unit is kept, all further integrated control units are switched to the default control unit.
            if (SizerVersionControl.TstReadVersionInfo.IsOlderThan(sizerVersionFromProject, SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2023_08))
            {
                var controlUnitAdapter = _resolver.Resolve<IDBAdapterForControlElectronics>();
                // The config factory is built only to construct the assignment helper that writes
                // the default article below.
                var controlUnitConfigFactory = new ControlUnitConfigFactory(_resolver.Resolve<IDBAdapterForControlElectronics>(), _resolver.Resolve<IExtendedAxisPropertyContainerFactory>(), projectForMigration);
                var controlUnitAssignmentHelper = new ControlUnitAssignmentHelper(_resolver.Resolve<IDBAdapterForControlElectronics>(),
                                                                                _resolver.Resolve<IConfigurator>(), _resolver.Resolve<ISizerGlobalization>(), controlUnitConfigFactory, projectForMigration);
                foreach (var controlElectronicsGroup in graph.GetExtensibleGroups(ControlElectronicsGroupType.GetInstance()).ToList())
                {
                    var cpuOrderNumber = controlElectronicsGroup.RestoreString(nameof(OrderDataPropertyIdsPlugin.CpuOrderNumber));
                    if (!string.IsNullOrEmpty(cpuOrderNumber))
                    {
                        var controlUnitDevices = controlElectronicsGroup.GetDevices().Where(x => x.DeviceType.DeviceTypeId == ControlUnitDeviceType.SizerDeviceTypeId.ToString()).ToList();
                        if (controlUnitDevices.Any())
                        {
                            // Fetched once per group and used for every extra integrated unit in
                            // it.
                            var defaultControlUnit = controlUnitAdapter.GetDefaultControlUnit();
                            var foundIntegratedCu = false;
                            foreach (var controlUnitDevice in controlUnitDevices)
                            {
                                var controlUnitType = controlUnitDevice.RestoreEnum<ControlUnitType>(nameof(OrderDataPropertyIdsPlugin.ControlUnitType));
                                if (controlUnitType == ControlUnitType.INTEGRATED_CONTROL_UNIT)
                                {
                                    if (foundIntegratedCu)
                                    {
                                        // migrate all not first control units to the default one
                                        controlUnitAssignmentHelper.CreateArticleInOrderList(controlUnitDevice, defaultControlUnit, cpuOrderNumber);
                                        // update cu data
                                        UpdateControlUnitDeviceInfo(controlUnitDevice, defaultControlUnit);
                                    }
                                    else
                                    {
                                        foundIntegratedCu = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the project is not older than the tagged version. Fills CpuOrderNumber on
        /// control electronics groups that have a CPU connection but no stored number, using the
        /// CPU order number found among the motion control's articles; stored numbers are never
        /// overwritten.
        /// </summary>
        public void MigrateControlElectronicsCpuOrderNumbers(IGraph graph, System.Version sizerVersionFromProject)
        {
            if (!SizerVersionControl.TstReadVersionInfo.IsOlderThan(sizerVersionFromProject, SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2022_12))
            {
                var controlUnitAdapter = _resolver.Resolve<IDBAdapterForControlElectronics>();
                foreach (var controlElectronicsGroup in graph.GetExtensibleGroups(ControlElectronicsGroupType.GetInstance()).ToList())
                {
                    var logicalConnectionToMotionControl = controlElectronicsGroup.GetLogicalConnections(LogicalConnectionGuids.ControlElectronicsCPUConnection).FirstOrDefault();
                    var cpuOrderNumber = controlElectronicsGroup.RestoreString(nameof(OrderDataPropertyIdsPlugin.CpuOrderNumber));
                    if (logicalConnectionToMotionControl != null && string.IsNullOrEmpty(cpuOrderNumber))
                    {
                        string? orderNumber = null;
                        // The control unit lookup runs as part of the call, but only the order
                        // number part of the tuple is used.
                        orderNumber = GetControlUnitDataByCpu(graph, controlUnitAdapter, logicalConnectionToMotionControl.Target.Id).AssignedOrderNumber;
                        if (!string.IsNullOrEmpty(orderNumber))
                        {
                            controlElectronicsGroup.StoreString(nameof(OrderDataPropertyIdsPlugin.CpuOrderNumber), orderNumber);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For projects up to and including the tagged hotfix version, finds control electronics
        /// groups whose connected motion control carries a CPU from the listed series, clears the
        /// first control unit's articles, rebuilds them from a fresh start configuration when the
        /// derived control unit has one, and updates the unit's name, type and id.
        /// </summary>
        public void MigrateCUsFor828D(IGraph graph, System.Version sizerVersionFromProject)
        {
            if (SizerVersionControl.TstReadVersionInfo.IsOlderThan(sizerVersionFromProject, SizerVersionHelper.PublishedSizerVersions.VersionTag4HFVersion2024_06)
                || sizerVersionFromProject == SizerVersionHelper.PublishedSizerVersions.VersionTag4HFVersion2024_06)
            {
                // only for these 828D CPU series
                var type828D = new int[] { 2000394, 2000395, 2000396, 2000397, 2000398, 2000399 };
                var controlUnitAdapter = _resolver.Resolve<IDBAdapterForControlElectronics>();
                var plcConfigurator = _resolver.Resolve<IServiceBase<StartConfigurationInput, StartConfigurationResult>>();
                var globalization = _resolver.Resolve<ISizerGlobalization>();
                var controlElectronicsGroups = graph.GetExtensibleGroups(ControlElectronicsGroupType.GetInstance()).ToList();
                // Fetched once and used as fallback for every group whose CPU yields no control
                // unit.
                var defaultControlUnit = controlUnitAdapter.GetDefaultControlUnit();
                foreach (var controlElectronicsGroup in controlElectronicsGroups)
                {
                    var logicalConnectionToMotionControl = controlElectronicsGroup.GetLogicalConnections(LogicalConnectionGuids.ControlElectronicsCPUConnection).FirstOrDefault();
                    if (logicalConnectionToMotionControl != null)
                    {
                        // CPU data is looked up here to test the series and again inside
                        // GetControlUnitDataByCpu below.
                        var centralProcessingUnitData = GetCentralProcessingUnitData(graph, controlUnitAdapter, logicalConnectionToMotionControl.Target.Id);
                        if (centralProcessingUnitData != null && type828D.Contains(centralProcessingUnitData.SeriesId))
                        {
                            var controlUnitDevices = controlElectronicsGroup.GetDevices().Where(x => x.DeviceType.DeviceTypeId == ControlUnitDeviceType.SizerDeviceTypeId.ToString());
                            if (controlUnitDevices.Any())
                            {
                                var firstCU = controlUnitDevices.FirstOrDefault();
                                string? cpuOrderNumber = null;
                                ControlUnitData? containedControlUnit = null;
                                (containedControlUnit, cpuOrderNumber) = GetControlUnitDataByCpu(graph, controlUnitAdapter, logicalConnectionToMotionControl.Target.Id);
                                // Articles are cleared unconditionally for matching groups, even
                                // when no control unit is derived and nothing is configured
                                // afterwards.
                                ClearArticles(firstCU);
                                if (containedControlUnit != null && containedControlUnit.HasConfig)
                                {
                                    // start a fresh default configuration of CCU because later new OrderData-Container will be loaded out of the configuration result
                                    var freshConfigurationResult = plcConfigurator.RequestSync(CreateStartConfigurationInput(cpuOrderNumber, containedControlUnit, globalization.GetCurrentCulture()));
                                    SaveConfiguration(firstCU, containedControlUnit, freshConfigurationResult?.Configuration);
                                }

                                // Falls back to the default so the device data below is still
                                // written.
                                if (containedControlUnit == null)
                                {
                                    containedControlUnit = defaultControlUnit;
                                }

                                // update cu data
                                UpdateControlUnitDeviceInfo(firstCU, containedControlUnit);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A null device is ignored. Otherwise sets the name to the unit's full name plus the
        /// suffix, then stores the control unit type derived from the data and its id, overwriting
        /// previous values.
        /// </summary>
        private void UpdateControlUnitDeviceInfo(IDevice? device, ControlUnitData cuData, string nameExtension = "")
        {
            if (device == null)
            {
                return;
            }

            device.SetName(cuData.GetFullName() + nameExtension);
            device.StoreEnum(
                nameof(OrderDataPropertyIdsPlugin.ControlUnitType),
                ControlUnitDataExtension.GetControlUnitTypeEnum(cuData)
            );
            device.StoreInt(nameof(OrderDataPropertyIdsPlugin.ControlUnitId), cuData.ControlUnitId);
        }

        /// <summary>
        /// Returns the control unit data for the CPU series found under the motion control,
        /// together with that CPU's order number, or two nulls when no article there is a known
        /// CPU; the callers here leave addOrder at 0.
        /// </summary>
        private (ControlUnitData? ContainedControlUnit, string? AssignedOrderNumber) GetControlUnitDataByCpu(IGraph graph, IDBAdapterForControlElectronics db, string motionControlId, int addOrder = 0)
        {
            var cpuData = GetCentralProcessingUnitData(graph, db, motionControlId);
            if (cpuData != null)
            {
                return (db.GetControlUnitDataByCpu(cpuData.SeriesId, addOrder), cpuData.OrderNumber);
            }

            return (null, null);
        }
        /// <summary>
        /// Scans every article of the graph whose device id equals the motion control id and
        /// returns the first whose hyphen-free order number the database recognizes as a CPU; the
        /// graph's article order decides between several matches.
        /// </summary>
        private CentralProcessingUnitData? GetCentralProcessingUnitData(IGraph graph, IDBAdapterForControlElectronics db, string? motionControlId)
        {
            var elementsUnderMotionControl = graph.GetArticles().Where(a => a.GetDevice()?.Id == motionControlId);
            var articlesUnderMotionControl = elementsUnderMotionControl.Select(x => ArticleWithQuantity.RemoveHyphens(x.Mlfb));
            foreach (var article in articlesUnderMotionControl)
            {
                // One database query per article until the first match.
                var cpuData = db.GetCentralProcessingUnitData(article);
                if (cpuData != null)
                {
                    return cpuData;
                }
            }

            return null;
        }

        /// <summary>
        /// Removes every article from the first ControlUnit container and the first
        /// AdditionalConfiguration container, and the DQEndpoint and EndpointDevice properties from
        /// the ControlUnit container; the containers themselves stay on the device.
        /// </summary>
        private void ClearArticles(IDevice device)
        {
            var controlUnitContainer = device.GetContainers().FirstOrDefault(x => x.ContainerType == "ControlUnit");
            var configContainer = device.GetContainers().FirstOrDefault(x => x.ContainerType == "AdditionalConfiguration");
            if (controlUnitContainer != null)
            {
                device.Remove(controlUnitContainer.GetArticles().ToArray());
                controlUnitContainer.RemoveProperty(nameof(OrderDataPropertyIdsPlugin.DQEndpoint));
                controlUnitContainer.RemoveProperty(nameof(OrderDataPropertyIdsPlugin.EndpointDevice));
            }

            if (configContainer != null)
            {
                device.Remove(configContainer.GetArticles().ToArray());
            }
        }

        /// <summary>
        /// Builds a start configuration input from the CPU order number, no secondary order numbers
        /// and the control unit's order number, with the control unit series as the only context
        /// entry and the legacy performance flag set to false.
        /// </summary>
        private StartConfigurationInput CreateStartConfigurationInput(
            string mlfb,
            ControlUnitData cuData,
            System.Globalization.CultureInfo cultureInfo
        )
        {
            var orderNumbers = new OrderNumbers(
                mlfb,
                null,
                cuData.OrderNumber
            );

            var configContext = new Dictionary<string, object> { { ConfigContextList.SeriesID, cuData.SeriesId } };

            return new StartConfigurationInput(
                new ConfigInputBuilder(
                    new ControlUnitConfigInputBuilderBehaviour(
                        cuData.ControlUnitId,
                        _resolver.Resolve<IDBAdapterForControlElectronics>(),
                        orderNumbers,
                        new LegacyConfigInput4AxisAssignmentUpdateArticle(false),
                        configContext,
                        cultureInfo
                    )
                ),
                ConfigurationUseCase.CONFIG_UC_APPCONFIG
            );
        }

        /// <summary>
        /// Writes a configuration result onto a control unit device. A missing configuration or
        /// primary order number is logged and nothing is written. Otherwise creates ControlUnit and
        /// AdditionalConfiguration containers; only non-integrated units get the endpoint, the
        /// DQEndpoint flag and the primary article, and every unit gets the secondary articles.
        /// </summary>
        private void SaveConfiguration(IDevice device, [System.Diagnostics.CodeAnalysis.NotNull] ControlUnitData cuData, IConfiguration config)
        {
            if (config == null || config.OrderNumbers?.PrimaryOrderNumber == null)
            {
                _sizerLogger.Error(new System.InvalidOperationException(),
                        "Property 'PrimaryOrderNumber' value should not be null in special migration steps");
                return;
            }

            var containerToAddInverter = device.CreateContainer("ControlUnit");
            var containerToAddAdditionalConfiguration = device.CreateContainer("AdditionalConfiguration");
            // Integrated control units receive no primary article and no endpoint properties in
            // the ControlUnit container.
            if (cuData.ControlUnitType != ControlUnitType.INTEGRATED_CONTROL_UNIT)
            {
                var endpointDeviceType = GetEndpointDevice(cuData);
                containerToAddInverter.StoreString(nameof(OrderDataPropertyIdsPlugin.EndpointDevice), endpointDeviceType.ToString());
                containerToAddInverter.StoreBool(nameof(OrderDataPropertyIdsPlugin.DQEndpoint), true);
                containerToAddInverter.CreateArticle(config.OrderNumbers.PrimaryOrderNumber);
            }
            
            foreach (var orderNumberWithQuantity in config.OrderNumbers.SecondaryOrderNumbers)
            {
                // One article is created per unit of quantity: quantity 3 gives three identical
                // articles, quantity 0 gives none.
                for (var i = 0; i < orderNumberWithQuantity.Quantity; i++)
                {
                    var article = containerToAddAdditionalConfiguration.CreateArticle(
                        orderNumberWithQuantity.OrderNumber);
                    // Manufacturer name is stored only when the result gives a non-empty one.
                    if (!string.IsNullOrEmpty(orderNumberWithQuantity.Manufacturer))
                    {
                        article.StoreString(nameof(DescriptionAndPart3PropertyIdsPlugin.ManufacturerName),
                            orderNumberWithQuantity.Manufacturer);
                    }
                }
            }
        }

        /// <summary>
        /// DRIVE-CLiQ and serial interface control units map to the DRIVE-CLiQ endpoint; every
        /// other type reaching here gets PN.
        /// </summary>
        private EndpointDevice GetEndpointDevice(ControlUnitData cuData)
        {
            if (cuData.ControlUnitType == ControlUnitType.DRIVE_CLIQ_CONTROL_UNIT
                || cuData.ControlUnitType == ControlUnitType.SERIAL_INTERFACE_CONTROL_UNIT)
            {
                return EndpointDevice.DRIVE_CLiQ_CONTROL_UNITS_AND_MOTOR_MODULES;
            }

            return EndpointDevice.PN;
        }

        /// <summary>
        /// For projects up to and including the tagged version. For each control unit in any
        /// control electronics group, finds the CPU via the network of its first connected axis,
        /// reads the axis types the CPU and stored control unit allow together, and sets each
        /// connected axis whose stored type isn't allowed to the first allowed type.
        /// </summary>
        public void UpdateAxisTypes(IGraph graph, System.Version sizerVersionFromProject)
        {
            // for SIZER 7 versions it could happen that an assigned control unit supports less axis types than are already
            // selected in belonging axis properties
            // that means the selected one has to be adapted, to be able to configure the control unit support axes (again)
            if (SizerVersionControl.TstReadVersionInfo.IsOlderThan(sizerVersionFromProject, SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2022_12) 
                || sizerVersionFromProject == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2022_12)
            {
                var controlUnitAdapter = _resolver.Resolve<IDBAdapterForControlElectronics>();
                var networks = graph.GetNetworks().Where(x => x.Type is MotionControlNetworkType).ToList();
                // Each group's control units are materialized per group, while the outer
                // SelectMany is evaluated lazily by the foreach.
                var controlUnitWithBackupAxesIds = graph.GetExtensibleGroups(ControlElectronicsGroupType.GetInstance()).ToList()
                    .SelectMany(x => GetControlUnits(x.GetDevices()).ToArray());
                foreach (var controlUnitWithBackupAxis in controlUnitWithBackupAxesIds)
                {
                    // Axis ids are materialized so they can be tested and then iterated below.
                    var axisIds = controlUnitWithBackupAxis?.GetLogicalConnections(LogicalConnectionGuids.ControlUnitAxisConnection).Select(x => x.Target.Id).ToArray() ?? System.Array.Empty<string>();
                    if (axisIds.Any())
                    {
                        // The network is chosen by the first axis id only; all connected axes are
                        // then checked against what that network's CPU allows.
                        var network = networks.FirstOrDefault(x => x.GetConnectedExtensibleGroups().Any(a => a.Id == axisIds.FirstOrDefault()));
                        var motionControl = network?.GetConnectedDevices().FirstOrDefault();
                        var cpuData = GetCentralProcessingUnitData(graph, controlUnitAdapter, motionControl?.Id);
                        var controlUnitId = controlUnitWithBackupAxis.RestoreInt(nameof(OrderDataPropertyIdsPlugin.ControlUnitId));
                        ControlUnitData? containedControlUnit = null;
                        if (controlUnitId != null)
                        {
                            // Only a stored control unit id leads to a lookup; without it the axis
                            // type list stays empty and nothing changes.
                            containedControlUnit = controlUnitAdapter.GetControlUnitDataById((int)controlUnitId);
                        }

                        IList<AxisType> axisTypes = new List<AxisType>();
                        if (cpuData != null && containedControlUnit != null)
                        {
                            // control unit and cpu are already converting by assigning the correct control unit ids during handling of corresponding interface ids
                            var controlUnitCpuDependantData = controlUnitAdapter.GetControlUnitCpuDependantData(cpuData.SeriesId, containedControlUnit.ControlUnitId);
                            if (controlUnitCpuDependantData != null)
                            {
                                axisTypes = controlUnitCpuDependantData.AxisTypes;
                            }
                        }

                        // if no available axis types are in the axis type list, the requested axes are not compatible
                        // that means, backup of not success full started axis types was already migrated by the control unit migration automatically
                        if (axisTypes.Any())
                        {
                            foreach (var axisId in axisIds)
                            {
                                var axisGroup = graph.GetExtensibleGroup(axisId);
                                var containedAxisType = axisGroup.RestoreEnum<AxisType>(nameof(AxisGroupPropertyIds.AxisType));
                                // Axes without a stored axis type are left alone.
                                if (containedAxisType != null && !axisTypes.Contains(containedAxisType.Value))
                                {
                                    // AxisType will be adapted while handling of available properties on axis
                                    axisGroup.StoreEnum(nameof(AxisGroupPropertyIds.AxisType), axisTypes.FirstOrDefault());
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lazy filter keeping devices whose type id equals the control unit device type id as a
        /// string.
        /// </summary>
        private IEnumerable<IDevice> GetControlUnits(IEnumerable<IDevice> devices)
        {
            return devices.Where(x => x.DeviceType.DeviceTypeId == ControlUnitDeviceType.SizerDeviceTypeId.ToString());
        }

        /// <summary>
        /// For projects up to and including the tagged version, hands the whole graph to the
        /// bundled cable migrator together with the DRIVE-CLiQ database adapter.
        /// </summary>
        public void MigrateDQBundledCables(IGraph graph, System.Version sizerVersionFromProject)
        {
            if (SizerVersionControl.TstReadVersionInfo.IsOlderThan(sizerVersionFromProject, SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2023_02)
                || sizerVersionFromProject == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2023_02)
            {
                var bundledMigrator = new BundledCableSpecialMigrator(graph, _resolver.Resolve<IDBAdapterForDriveCliq>());
                bundledMigrator.Migrate();
            }
        }

        /// <summary>
        /// For projects up to and including the tagged version, migrates DC link type of
        /// construction and cooling through DCLinkMigrator with converter and motor module
        /// adapters.
        /// </summary>
        public void MigrateDCLinkTypeOfConstructionAndCooling(IGraph graph, System.Version sizerVersionFromProject)
        {
            if (SizerVersionControl.TstReadVersionInfo.IsOlderThan(sizerVersionFromProject, SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2023_08)
                || sizerVersionFromProject == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2023_08)
            {
                var migrator = new DCLinkMigrator(graph, _resolver.Resolve<IDBAdapterForFreqConv>(), _resolver.Resolve<IDBAdapterForMotorModules>());
                migrator.MigrateTypeOfConstructionAndCooling();
            }
        }

        /// <summary>
        /// For projects up to and including the tagged hotfix version, rewrites ControlUnitType on
        /// every control unit with a stored id from the database data for that id, overwriting any
        /// stored type; unknown ids and missing ids are skipped.
        /// </summary>
        public void MigrateControlUnitType(IGraph graph, System.Version sizerVersionFromProject)
        {
            // There may be project in SIZER 7 which faulty were created in versions published between SIZER 2022.12 and SIZER 2023.08
            // and therefore could not be open in SIZER 7. That means for this project ControlUnitType is null, but ControlUnitId available.
            // Here the ControlUnit gets adapted afterwards to be autonomy of migration of ControlUnits in SS_MigrateControlUnits.
            if (SizerVersionControl.TstReadVersionInfo.IsOlderThan(sizerVersionFromProject, SizerVersionHelper.PublishedSizerVersions.VersionTag4HFVersion2024_06)
                || sizerVersionFromProject == SizerVersionHelper.PublishedSizerVersions.VersionTag4HFVersion2024_06)
            {
                var controlUnitAdapter = _resolver.Resolve<IDBAdapterForControlElectronics>();
                var controlUnitDevices = graph.GetExtensibleGroups(ControlElectronicsGroupType.GetInstance()).ToList().SelectMany(x => 
                    GetControlUnits(x.GetDevices().ToList()).ToArray());
                foreach (var controlUnitDevice in controlUnitDevices)
                {
                    var controlUnitId = controlUnitDevice.RestoreInt(nameof(OrderDataPropertyIdsPlugin.ControlUnitId));
                    if (controlUnitId != null)
                    {
                        var cuData = controlUnitAdapter.GetControlUnitDataById((int)controlUnitId);
                        if (cuData != null)
                        {
                            controlUnitDevice.StoreEnum(nameof(OrderDataPropertyIdsPlugin.ControlUnitType), ControlUnitDataExtension.GetControlUnitTypeEnum(cuData));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For projects older than the tagged version, reruns the start configuration for every
        /// control unit whose database type is CONTROL_UNIT, so its articles are rebuilt with the
        /// performance expansion context.
        /// </summary>
        public void MigrateCUPerformanceExpansion(IGraph graph, System.Version sizerVersionFromProject, Shared.Project.Infrastructure.Adapter.Interfaces.IReadOnlyProject projectForMigration)
        {
            // with AXIS-7034 an additional property is necessary on the CU - PerformanceExpansion and the four new DQBundled cables possible to add for the interface indexes 6,7,8,9 if needed.
            // therefor a start configuration is necessary to add / remove the DQ-Bundled cables

            if (SizerVersionControl.TstReadVersionInfo.IsOlderThan(sizerVersionFromProject, SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2024_07))
            {
                var controlUnitAdapter = _resolver.Resolve<IDBAdapterForControlElectronics>();
                var controlElectronicsGroups = graph.GetExtensibleGroups(ControlElectronicsGroupType.GetInstance()).ToList();
                var controlUnitDevices = controlElectronicsGroups.SelectMany(x =>
                    GetControlUnits(x.GetDevices().ToList()).ToArray());
                foreach (var controlUnitDevice in controlUnitDevices)
                {
                    var cuId = controlUnitDevice.RestoreInt(nameof(OrderDataPropertyIdsPlugin.ControlUnitId));
                    // A missing id is looked up as 0 through GetValueOrDefault.
                    var cuData = controlUnitAdapter.GetControlUnitDataById(cuId.GetValueOrDefault());
                    if (cuData?.ControlUnitType == ControlUnitType.CONTROL_UNIT)
                    {
                        RunStartConfigurationForControlUnit(graph, controlUnitDevice, controlElectronicsGroups, cuData, cuId, projectForMigration);
                    }
                }
            }
        }

        /// <summary>
        /// For projects up to the tagged version, finds DC link groups of Coupling type and, for
        /// each of their DC link to axis connections, stores the motor module type of construction
        /// on the connection.
        /// </summary>
        public void MigrateMoMoTypeOfConstructions(IGraph graph, System.Version sizerVersionFromProject)
        {
            // Beginning with SIZER 2024.12, the comparison of the design type (type of construction) for parallel operation
            // is also to be made for motor modules (modular, chassis, booksize) that are connected to the DC-link.
            // Therefore the design type is read in for the existing motor modules and saved in the existing DC-link object properties for parallel operation.

            if (sizerVersionFromProject > SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2024_11)
            {
                return;
            }
            
            var dcLinksOfDriveCouplingType = graph.GetExtensibleGroups(DcLinkGroupType.GetInstance())
                .Where(
                    dcLink =>
                        dcLink.RestoreEnum<AxisDriveType>(nameof(AxisGroupPropertyIds.DCLinkType)) ==
                        AxisDriveType.Coupling);

            // Each coupling DC link can contribute several axis connections.
            var logicalConnectionsFromDcLinkWithAxes = dcLinksOfDriveCouplingType.SelectMany(dcLink =>
                dcLink.GetLogicalConnections(LogicalConnectionGuids.DcLinkAxisConnection));

            foreach (var logicalConnectionFromDcLinkToAxis in logicalConnectionsFromDcLinkWithAxes)
            {
                UpdateMoMoTypeOfConstructions(graph, logicalConnectionFromDcLinkToAxis);
            }
        }

        /// <summary>
        /// Reads each motor module device of the connection's target axis group, looks up its type
        /// of construction by base order number, and stores it on the connection. With several
        /// motor modules, each known value overwrites the previous one, so the last in device order
        /// remains.
        /// </summary>
        private void UpdateMoMoTypeOfConstructions(IGraph graph, ILogicalConnection connection)
        {
            // Resolved anew for each connection.
            var adapter = _resolver.Resolve<IDBAdapterForMotorModules>();
            var motorModuleDevices = graph.GetExtensibleGroup(connection.Target.Id).GetDevices().Where(device =>
                device.DeviceType.DeviceTypeId == GuidPool.Guids4Plugin.MotorModuleDeviceTypeId.ToString());

            foreach (var motorModuleDevice in motorModuleDevices)
            {
                var orderNumber = motorModuleDevice.RestoreString(nameof(OrderDataPropertyIdsPlugin.OrdNmb_Basetype));
                var mm = adapter.GetConverter(orderNumber)!;
                // An unknown order number gives no type, and the connection keeps its stored
                // value.
                var typeOfConstuction = mm?.GeneralData.TypeOfConstruction;
                if (typeOfConstuction.HasValue)
                {
                    connection.StoreEnum(nameof(OrderDataPropertyIdsPlugin.DCLinkTypeOfConstruction), typeOfConstuction.Value);
                }
            }
        }

        /// <summary>
        /// Reruns the start configuration of one control unit: finds its control electronics group,
        /// reads and removes its current order numbers, builds the config context from its axis and
        /// line module connections, runs the configurator and writes the resulting article changes
        /// back.
        /// </summary>
        private void RunStartConfigurationForControlUnit(IGraph graph, IDevice controlUnit, List<IExtensibleGroup> controlElectronicsGroups, ControlUnitData cuData, int? cuId, Shared.Project.Infrastructure.Adapter.Interfaces.IReadOnlyProject projectForMigration)
        {
            // all is for a start configuration necessary:
            // cu, cc, cpu, axis, lm, cu-data
            // order number, cnc software, number, relevant properties as context list for control unit
            var controlUnitConfigFactory = new ControlUnitConfigFactory(_resolver.Resolve<IDBAdapterForControlElectronics>(), _resolver.Resolve<IExtendedAxisPropertyContainerFactory>(), projectForMigration);
            var plcConfigurator = _resolver.Resolve<IServiceBase<StartConfigurationInput, StartConfigurationResult>>();
            var globalization = _resolver.Resolve<ISizerGlobalization>();

            // Finds the group by device equality; the first group containing this device is used.
            var controlElectronicsGroup = controlElectronicsGroups.FirstOrDefault(x => x.GetDevices().Contains(controlUnit));

            // Reading the order numbers also deletes the unit's articles, so this call has to come
            // before SaveControlUnitConfiguration stores the new ones.
            var orderNumbers = GetOrderNumbersForControlUnitStartConfiguration(controlUnit, cuData);
            var configContext = GetConfigContextForControlUnitStartConfiguration(graph, controlUnit, cuId, controlElectronicsGroup, controlUnitConfigFactory);           

            // A missing key leaves the value null, and Convert.ToBoolean of a null object returns
            // false.
            configContext.ContextDictionary.TryGetValue(ConfigContextList.PerformanceExtensionNecessary, out var performanceExtensionNecessary);
            var legacyPropContainer = new LegacyConfigInput4AxisAssignmentUpdateArticle(System.Convert.ToBoolean(performanceExtensionNecessary));

            var input = new StartConfigurationInput(
                new ConfigInputBuilder(
                    new ControlUnitConfigInputBuilderBehaviour(
                        cuData.ControlUnitId,
                        _resolver.Resolve<IDBAdapterForControlElectronics>(),
                        orderNumbers,
                        legacyPropContainer,
                        configContext.ContextDictionary,
                        globalization.GetCurrentCulture()
                    )
                ),
                ConfigurationUseCase.CONFIG_UC_APPCONFIG
                );
            // Synchronous configurator call; its configuration is stored through article change
            // tracking.
            var configResult = plcConfigurator.RequestSync(input);
            SaveControlUnitConfiguration(configResult.Configuration, controlUnit);
        }

        /// <summary>
        /// Restores the ControlUnit and AdditionalConfiguration articles of the device, takes the
        /// first inverter article as main order number and every Other article as a secondary
        /// number with manufacturer and quantity, then deletes those articles from the device.
        /// </summary>
        private static IOrderNumbers GetOrderNumbersForControlUnitStartConfiguration(IDevice controlUnit, Shared.Converter.DomainModel.FrequencyConverter.ControlUnitData cuData)
        {
            var articleConfig = new ArticleConfig("ControlUnit", new List<string>() { "AdditionalConfiguration" });
            articleConfig.Restore(controlUnit);
            var articles = articleConfig.GetArticles();
            var mainArticle = articles.FirstOrDefault(x => x.Type == ArticleType.Inverter).OrderNumber;
            var secondaryArticles = articles.Where(x => x.Type == ArticleType.Other).Select(x => (IOrderNumberWithQuantity)new OrderNumberWithQuantity(string.Empty, x.ManufacturerName, x.OrderNumber, x.Quantity)).ToList();
            // Delete runs after both lists are built, so the returned numbers still reflect the
            // removed articles.
            articleConfig.Delete(controlUnit);

            return new OrderNumbers(mainArticle, secondaryArticles, cuData.OrderNumber);
        }

        /// <summary>
        /// Builds the control unit config context from this unit's axis and line module property
        /// containers, the group's stored CPU order number and the CNC software of the motion
        /// control. The motion control is located through the group's first control unit's first
        /// axis, even when the unit being configured is a later one.
        /// </summary>
        private IConfigContext GetConfigContextForControlUnitStartConfiguration(
            IGraph graph,
            IDevice controlUnit,
            int? cuId,
            IExtensibleGroup ceGroup,
            IControlUnitConfigFactory controlUnitConfigInputFactory)
        {
            var axisConnectionWrapper = new LogicalConnectionWrapper(controlUnit, LogicalConnectionGuids.ControlUnitAxisConnection);
            var lineModuleConnectionWrapper = new LogicalConnectionWrapper(controlUnit, LogicalConnectionGuids.ControlUnitLineModuleConnection);
            var axisPropertyContainers = GetAxisPropertyContainers(axisConnectionWrapper);
            var lineModulePropertyContainers = GetLineModulePropertyContainers(lineModuleConnectionWrapper);
            var networks = graph.GetNetworks().Where(x => x.Type is MotionControlNetworkType).ToList();
            var controlUnitDevices = ceGroup?.GetDevices().Where(x => x.DeviceType.DeviceTypeId == ControlUnitDeviceType.SizerDeviceTypeId.ToString());
            var firstCU = controlUnitDevices?.FirstOrDefault();
            var axisIds = firstCU?.GetLogicalConnections(LogicalConnectionGuids.ControlUnitAxisConnection).Select(x => x.Target.Id) ?? System.Array.Empty<string>();

            INetwork? network = null;
            if (axisIds.Any())
            {
                network = networks.FirstOrDefault(x => x.GetConnectedExtensibleGroups().Any(a => a.Id == axisIds.FirstOrDefault()));
            }

            var motionControl = network?.GetConnectedDevices().FirstOrDefault();

            var cpuOrderNumber = ceGroup.RestoreString(nameof(OrderDataPropertyIdsPlugin.CpuOrderNumber));
            var cncSoftware = GetCncSoftware(graph, motionControl?.Id);

            // Only the first line module property container is passed; an empty dictionary starts
            // the extra context.
            var configContext = controlUnitConfigInputFactory.GetConfigContextParameters(cuId, cpuOrderNumber, cncSoftware, new Dictionary<string, object>(), lineModulePropertyContainers.FirstOrDefault(), axisPropertyContainers);
            return configContext;
        }

        /// <summary>
        /// Returns an empty string when no motion control id is given or the graph has no such
        /// device; otherwise returns the configured CNC software value with hyphens removed.
        /// </summary>
        private string GetCncSoftware(IGraph graph, string? motionControlId)
        {
            var configurationResultProvider = _resolver.Resolve<ISizerPlcConfiguration>();
            if (string.IsNullOrWhiteSpace(motionControlId))
            {
                return string.Empty;
            }

            var motionControlDevice = graph.GetDevice(motionControlId);
            if (motionControlDevice == null)
            {
                return string.Empty;
            }

            return ArticleWithQuantity.RemoveHyphens(configurationResultProvider.GetConsequence<string>(motionControlDevice, ConfigResult.CncSoftware));
        }

        /// <summary>
        /// One AxisPropertyContainer per control unit axis connection, deserialized from its
        /// "AxisProperties" string, with ItemId set to the connected target's id; without
        /// connections the result is empty.
        /// </summary>
        private IEnumerable<AxisPropertyContainer> GetAxisPropertyContainers(LogicalConnectionWrapper connectionWrapper)
        {
            if (connectionWrapper.HasConnections())
            {
                return connectionWrapper.ReadFromAllConnections(connections =>
                    connections.Select(lc =>
                    {
                        var store =
                            JsonConvert.DeserializeObject<AxisPropertyContainer>(
                                lc.RestoreString("AxisProperties"));
                        store.ItemId = (string)lc.Target.Id.Clone();
                        return store;
                    }));
            }

            return Enumerable.Empty<AxisPropertyContainer>();
        }
        /// <summary>
        /// Same pattern for line module connections, using the "LineModuleProperties" string of
        /// each connection.
        /// </summary>
        private IEnumerable<LineModulePropertyContainer> GetLineModulePropertyContainers(LogicalConnectionWrapper connectionWrapper)
        {
            if (connectionWrapper.HasConnections())
            {
                return connectionWrapper.ReadFromAllConnections(connections =>
                    connections.Select(lc =>
                    {
                        var store =
                            JsonConvert.DeserializeObject<LineModulePropertyContainer>(
                                lc.RestoreString("LineModuleProperties"));
                        store.ItemId = (string)lc.Target.Id.Clone();
                        return store;
                    }));
            }

            return Enumerable.Empty<LineModulePropertyContainer>();
        }
        /// <summary>
        /// Turns a configuration result into ControlUnit article changes, compares them with the
        /// device's current ControlUnit articles and stores them only when something differs; a
        /// null configuration writes nothing.
        /// </summary>
        private void SaveControlUnitConfiguration(IConfiguration configuration, IDevice controlUnit)
        {
            if (configuration == null)
            {
                return;
            }

            var changes = ArticleSerializationHelper.CreateArticleConfig(configuration, "ControlUnit", true);
            var config = new ArticleConfig("ControlUnit");
            config.Restore(controlUnit);

            config.CreateChanges(changes);

            if (config.HasChanges && controlUnit != null)
            {
                config.StoreChanges(controlUnit);
            }
        }

        /// <summary>
        /// For projects up to the tagged version, checks the Np gearbox option in every axis group
        /// whose Nrk option is checked. The gearbox list is written back for every axis group,
        /// changed or not.
        /// </summary>
        public void MigratePossibleSolutionGearboxSplitNrkNp(IGraph graph, System.Version sizerVersionFromProject)
        {
            if (sizerVersionFromProject > SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2025_02)
            {
                return;
            }

            var axisGroups = graph.GetExtensibleGroups(AxisGroupType.GetInstance());
            foreach (var axisGroup in axisGroups)
            {
                // Needs all required portfolio properties and may also store the default supply
                // voltages, as in the portfolio update.
                var portfolioSelectionData = GetPortfolioSelectionData(axisGroup);
                var gearboxOptions = portfolioSelectionData.GearboxSeries;
                
                // Only the first option containing the id is tested; a missing option yields null,
                // which isn't equal to true.
                if (gearboxOptions.FirstOrDefault(x => x.SeriesIds.Contains(SeriesIdGearBoxNrk))?.IsChecked == true)
                {
                    var gearBoxNp = gearboxOptions.FirstOrDefault(x => x.SeriesIds.Contains(SeriesIdGearBoxNp));
                    if (gearBoxNp != null)
                    {
                        gearBoxNp.IsChecked = true;
                    }
                }
                
                var simpleListSerializer = new BaseListSerializer<PossibleOptionBase>();
                var serializedGearboxOptions = JsonConvert.SerializeObject(gearboxOptions, simpleListSerializer);
                SerializationHelperCommons.StoreString(axisGroup, nameof(AxisGroupPropertyIds.GearboxOptions), serializedGearboxOptions);
            }
        }

        /// <summary>
        /// For projects up to the tagged version, checks the SP+ option with feather key in every
        /// axis group whose SP+ option without feather key is checked, and writes the gearbox list
        /// back for each axis group.
        /// </summary>
        public void MigratePossibleSolutionGearboxSplitSpPlus(IGraph graph, System.Version sizerVersionFromProject)
        {
            if (sizerVersionFromProject > SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2025_03)
            {
                return;
            }

            var axisGroups = graph.GetExtensibleGroups(AxisGroupType.GetInstance());
            foreach (var axisGroup in axisGroups)
            {
                var portfolioSelectionData = GetPortfolioSelectionData(axisGroup);
                var gearboxOptions = portfolioSelectionData.GearboxSeries;
                
                if (gearboxOptions.FirstOrDefault(x => x.SeriesIds.Contains(SeriesIdGearBoxSpPlusWithoutFeatherKey))?.IsChecked == true)
                {
                    var gearBoxSp = gearboxOptions.FirstOrDefault(x => x.SeriesIds.Contains(SeriesIdGearBoxSpPlusWithFeatherKey));
                    if (gearBoxSp != null)
                    {
                        gearBoxSp.IsChecked = true;
                    }
                }
                
                var simpleListSerializer = new BaseListSerializer<PossibleOptionBase>();
                var serializedGearboxOptions = JsonConvert.SerializeObject(gearboxOptions, simpleListSerializer);
                SerializationHelperCommons.StoreString(axisGroup, nameof(AxisGroupPropertyIds.GearboxOptions), serializedGearboxOptions);
            }
        }

        /// <summary>
        /// For projects up to and including the tagged version, builds the chain of data factories
        /// the 24 V arrangement needs and runs the power supply migrator on the graph.
        /// </summary>
        public void MigratePowerSupply24V(IGraph graph, System.Version sizerVersion, Shared.Project.Infrastructure.Adapter.Interfaces.IProject projectAdapterForMigration, INameService nameService)
        {
            if (sizerVersion <= SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2025_07)
            {
                var cuService = _resolver.Resolve<ISS_GetDcLinkArrangement>();
                var brakingModuleDataFactory = _resolver.Resolve<IBrakingModuleDataFactory>();
                var globalization = _resolver.Resolve<ISizerGlobalization>();
                // Converter config input builders come first because ConverterDataFactory needs
                // them; axis, dimensioning and DC link factories build on the converter data
                // factory in turn.
                var configInputBuilderFactory = new ConfigInputBuilderFactory(projectAdapterForMigration, _resolver.Resolve<IDBAdapterForFreqConv>(), _resolver.Resolve<IDBAdapterForMotorModules>(), _resolver.Resolve<IMotorDataForConverterConfigFactory>(), _resolver.Resolve<IConfigContextMapper>());
                var converterDataFactory = new ConverterDataFactory(_resolver.Resolve<IDBAdapterForFreqConv>(), _resolver.Resolve<IDBAdapterForMotorModules>(), _resolver.Resolve<IDBAdapterForPortfolioSelection>(), _resolver.Resolve<IDBAdapterForDcLink>(), _resolver.Resolve<IConfigurator>(), configInputBuilderFactory, globalization, _resolver.Resolve<IPortfolioSelectionSettingsProviderFactory>(), projectAdapterForMigration);
                var axisDataFactory = new AxisDataFactory(projectAdapterForMigration, _resolver.Resolve<IDBAdapterForPortfolioSelection>(), _resolver.Resolve<IDBAdapterForMotorModules>(), converterDataFactory);
                var dimSpecFactory = new DimSpecProviderFactory(projectAdapterForMigration, _resolver.Resolve<IDBAdapterForDcLink>(), axisDataFactory, converterDataFactory);
                var dcLinkDataFactory = new DCLinkDataFactory(projectAdapterForMigration, dimSpecFactory);
                var lineModuleConfigInputBuilderFactory = new LineModuleConfigInputBuilderFactory(projectAdapterForMigration, _resolver.Resolve<IDBAdapterForLineModules>(), _resolver.Resolve<IConfigContextMapper>(), dcLinkDataFactory);
                // Line module data uses its own configuration results provider, whose input
                // builders depend on the DC link data factory built above.
                var lineModuleDataFactory = new LineModuleDataFactory(projectAdapterForMigration, _resolver.Resolve<IDBAdapterForLineModules>(), _resolver.Resolve<IDBAdapterForConfigurableLink>(), new ConfigurationResultsProviderFactory(_resolver.Resolve<IConfigurator>(), lineModuleConfigInputBuilderFactory, globalization));
                // This second AxisDataFactory gets a converter-for-axis factory instead of the
                // converter data factory used above.
                var csmFactory = new CsmDataProviderInputFactory(projectAdapterForMigration, new AxisDataFactory(projectAdapterForMigration, _resolver.Resolve<IDBAdapterForPortfolioSelection>(), _resolver.Resolve<IDBAdapterForMotorModules>(), _resolver.Resolve<IConverterForAxisFactory>()));
                // Collects converter, line module, braking module and CSM data for the arrangement
                // service resolved at the top.
                var arrangementInputCollector = new ArrangementInputCollector(projectAdapterForMigration, converterDataFactory, lineModuleDataFactory, brakingModuleDataFactory, globalization, csmFactory);
                var migrator = new PowerSupply24VMigrator(graph, projectAdapterForMigration, cuService, nameService, _resolver.Resolve<IDBAdapterForLineModules>(), arrangementInputCollector);
                migrator.Migrate();
            }
        }
    }
}
