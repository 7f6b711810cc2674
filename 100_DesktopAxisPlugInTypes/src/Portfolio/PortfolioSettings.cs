/*
 * Reads and writes the portfolio selection settings of one axis, and answers both the writable and
 * the read-only settings interfaces. Most getters read through a read-only portfolio persistence
 * wrapper, keyed by a navigator built from the axis id, and map the result to domain types with
 * PortfolioPersistenceMapper. Calculated voltages, validation states and results, and
 * JSON-serialized option and combination lists live in a key/value persistent storage keyed by the
 * axis instead. SetSelectionData runs the main write path inside a sizer command. That path checks
 * whether anything changed, works out which devices must go, writes the selection to the graph and
 * to storage, updates articles, dispatches a change notification, and only then removes obsolete
 * items and stamps a modification time. Composite getters build motor, motor-module and
 * frequency-converter settings objects by calling the single-value getters each time they are
 * asked.
 */
#nullable disable

using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Interfaces.Navigators;
using Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;
using Shared.Axis.Infrastructure.Interfaces.Portfolio.Persistence;
using Shared.Axis.Infrastructure.Portfolio.Persistence;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainModel.Commons.Validation;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Motor.DomainModel;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;
using Cyravex.Plugin;
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Axis.DomainModel;
using Shared.Axis.DomainModel.GroupDrive;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Adapter.Interfaces;
using Shared.Converter.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Desktop.Axis.PlugIn.Types.GroupDrive;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Newtonsoft.Json;
using Shared.Axis.ApplicationServices.VS_ValidateGroupDrive;
using Shared.Axis.Infrastructure.Interfaces;
using Siemens.Sizer.Significance;

namespace Desktop.Axis.PlugIn.Types.Portfolio
{
    /// <summary>
    /// All state is held in readonly fields set by the constructor, so an instance is bound to one
    /// axis, one storage and one project for its lifetime.
    /// </summary>
    public sealed class PortfolioSettings : IPortfolioSettings, IReadOnlyPortfolioSettings
    {
        /// <summary>
        /// Serves three roles: the key for every storage read and write, the target of graph
        /// writers, and the source of RestoreBool reads.
        /// </summary>
        private readonly IReadOnlyExtensibleGroup _axis;
        private readonly IPersistentStorage _storage;
        /// <summary>
        /// Invoked only inside SetSelectionDataInTransaction, so the motor used is the one current
        /// at that moment; a null result makes the article update a no-op.
        /// </summary>
        private readonly Func<IMotor> _motorGetter;
        private readonly IProject _project;
        private readonly IGraphChangeDispatcher _graphChangeDispatcher;
        /// <summary>
        /// The same provider instance is given to the visitor both when group drive flags are set
        /// and when they are deleted, so both paths use the same storage names.
        /// </summary>
        private readonly GroupDriveLimitsValidationFlagsStorageNameProvider _groupDriveLimitsValidationFlagsStorageNameProvider;
        private readonly IProductSeriesFeatureFilter _seriesFilter;
        /// <summary>
        /// Wraps the read-only property persistence handed to the constructor; every getter that
        /// uses it passes _sizerAxis as the key.
        /// </summary>
        private readonly IReadOnlyPortfolioPersistence _portfolioPersistence;

        /// <summary>
        /// Built once from the axis id, so reads through _portfolioPersistence always address the
        /// axis this instance was created for.
        /// </summary>
        private readonly global::Shared.Axis.Infrastructure.Interfaces.Navigators.SizerAxis _sizerAxis;

        public string AxisId => _axis.Id;

        /// <summary>
        /// Nothing is checked for null here, but axis.Id is read at once, so a null axis fails
        /// during construction.
        /// </summary>
        public PortfolioSettings(IReadOnlyExtensibleGroup axis, IPersistentStorage storage, Func<IMotor> motorGetter,
            IProject project, IGraphChangeDispatcher graphChangeDispatcher,
            IProductSeriesFeatureFilter seriesFilter, IReadOnlyPropertyPersistence readOnlyPersistence)
        {
            _axis = axis;
            _project = project;
            _graphChangeDispatcher = graphChangeDispatcher;
            _storage = storage;
            _motorGetter = motorGetter;
            _groupDriveLimitsValidationFlagsStorageNameProvider = new GroupDriveLimitsValidationFlagsStorageNameProvider();
            _seriesFilter = seriesFilter;
            _portfolioPersistence = new ReadOnlyPortfolioPersistence(readOnlyPersistence);

            _sizerAxis = new global::Shared.Axis.Infrastructure.Interfaces.Navigators.SizerAxis(axis.Id);
        }

        public void SetSelectionData(PortfolioSelectionData data, ModelType? loadModelType, IEnumerable<UpdatedDeviceArticles> updatedAxisArticles, 
            IEnumerable<UpdatedDeviceArticles> updatedCuArticles)
        {
            // The lambda parameter named _ is the command's graph and is passed through as the
            // transaction graph.
            SizerCommand.CreateAndExecute("ID_ChangedPortfolioSelectionData", _ =>
                SetSelectionDataInTransaction(_, data, loadModelType, updatedAxisArticles, updatedCuArticles));
        }

        /// <summary>
        /// Can also be called directly by code that already holds a graph, for example to join a
        /// larger transaction. Removals are done last, so every earlier step still sees the devices
        /// that are about to be deleted.
        /// </summary>
        public void SetSelectionDataInTransaction(IGraph graph, PortfolioSelectionData data, ModelType? loadModelType,
            IEnumerable<UpdatedDeviceArticles> updatedAxisArticles, IEnumerable<UpdatedDeviceArticles> updatedCuArticles)
        {
            // Filled by IsUpdateNeeded with the kinds of change it detected, then read by
            // SerializeGearboxPlanetaryRequired and
            // CallChangeNotificationOnSupplySystemOrMotorSeriesChange.
            HashSet<PortfolioChanged> portfolioChanged = new HashSet<PortfolioChanged>();

            // When no update is needed the method returns before writing anything, so neither the
            // visited flag nor the modification timestamp is touched.
            if (!PortfolioSelectionAdapterHelper.IsUpdateNeeded(this, data, portfolioChanged))
            {
                return;
            }

            // Only drive type, gearbox, installation, mounting and motor solution, plus
            // loadModelType, decide what must be deleted. The result is held until the end of the
            // method so nothing is removed while the other writes still run.
            var (itemsToDelete, emptyAxisToDelete) = DeviceDeletionHelper.GetItemsThatNeedToBeDeleted(_axis,
                new DeletionRelevantPortfolioSettings
                {
                    AxisDriveType = data.AxisDriveType,
                    Gearbox = data.Gearbox,
                    Installation = data.Installation,
                    Mounting = data.Mounting,
                    MotorSolution = data.MotorSolution
                }, loadModelType);

            var graphWriter = graph.GetWriter(_axis);

            // save combos list to graph in order to use it in a validation server call when no portfolio was made yet but a first axis is added (and combo list is empty)
            PortfolioSelectionAdapterHelper.PortfolioSelectiondataToGraph(data, graphWriter);
            //multiple getters are still needed so keep the data in storage too (although this might be a concurrency risk when doing asynchronous backups)
            SavePortfolioSelectiondataToStorage(data);
            // The motor getter is called here, once per transaction.
            UpdateArticleInTransaction(updatedAxisArticles, _motorGetter.Invoke(), graph);
            SetPortFolioSelectionVisitedInTransaction(graphWriter);
            // Receives the graph writer as its axis, so the flag is written inside the
            // transaction.
            SerializeGearboxPlanetaryRequired(data, portfolioChanged, graphWriter);

            // Called after the new selection has been written to graph and storage. It reads
            // series, gearbox and supply-system values back through this class's own getters.
            CallChangeNotificationOnSupplySystemOrMotorSeriesChange(portfolioChanged, graph);

            PortfolioSelectionAdapterHelper.ClearProductSeriesFilters_InTransaction(graph, graphWriter);

            // The default control unit data is looked up with an empty string argument and fetched
            // whether or not a control unit update follows.
            var controlUnitData = _project.ControlElectronics.GetDefaultControlUnitData(string.Empty);
            var motionControlInfo = _project.GetMotionControlFromAxis(AxisId);
            var assignedControlUnitId = _project.GetAxis(AxisId).GetAssignedControlUnitId();

            // Control unit articles are updated only when the axis has an assigned control unit id
            // and updated CU articles were supplied; otherwise this step is skipped without error.
            if (!string.IsNullOrEmpty(assignedControlUnitId) && updatedCuArticles != null)
            {
                _project.ControlElectronics.UpdateControlUnitArticlesInTransaction(graph, assignedControlUnitId, updatedCuArticles, controlUnitData, motionControlInfo);
            }

            // The second removal covers an axis that the deletion helper reports as left empty; it
            // can be null, hence the check.
            graphWriter.Remove(itemsToDelete);
            if (emptyAxisToDelete != null)
            {
                graphWriter.Remove(emptyAxisToDelete);
            }

            // The timestamp goes straight into persistent storage rather than through the graph
            // writer, after all graph changes have been queued.
            PortfolioWasUpdatedOnThisAxis();
        }

        /// <summary>
        /// Only a change to the standard supply system, the motor series or the gearbox series
        /// triggers a dispatch. A drive type change is only passed as a flag: a set holding just
        /// AxisDriveType returns early, while MotorSeries plus AxisDriveType dispatches with the
        /// flag true.
        /// </summary>
        private void CallChangeNotificationOnSupplySystemOrMotorSeriesChange(HashSet<PortfolioChanged> portfolioChanged, IGraph graph)
        {
            if (!portfolioChanged.Contains(PortfolioChanged.StandardSupplySystem) &&
                !portfolioChanged.Contains(PortfolioChanged.MotorSeries) &&
                !portfolioChanged.Contains(PortfolioChanged.GearboxSeries))
            {
                return;
            }

            var selectedMotorSeriesFromPortfolioSelection = GetSelectedMotorSeriesFromPortfolioSelection();
            var selectedGearboxSeriesFromPortfolioSelection = GetSelectedGearboxSeriesFromPortfolioSelection();
            var isGearboxForPortfolioEnabled = GetGearBoxForPortfolio().IsEnabled;
            var gearboxCategory = GetGearboxCategory();
            var standardSupplySystem = GetStandardSupplySystem();

            _graphChangeDispatcher.Dispatch(new DimSpecRelevantPortfolioChange(
                graph,
                _axis.Id,
                selectedMotorSeriesFromPortfolioSelection,
                selectedGearboxSeriesFromPortfolioSelection,
                portfolioChanged.Contains(PortfolioChanged.AxisDriveType),
                standardSupplySystem,
                isGearboxForPortfolioEnabled,
                gearboxCategory));
        }

        /// <summary>
        /// A null motor or a null list does nothing; otherwise each updated article set is applied
        /// to the motor in list order within the same graph.
        /// </summary>
        private static void UpdateArticleInTransaction(IEnumerable<UpdatedDeviceArticles> updatedAxisArticles, IMotor motor, IGraph graph)
        {
            if (motor != null && updatedAxisArticles != null)
            {
                foreach (var updatedArticles in updatedAxisArticles)
                {
                    motor.SetUpdatedArticlesInTransaction(updatedArticles, graph);
                }
            }
        }

        /// <summary>
        /// The axis parameter is the graph writer, and the flag is stored only when the motor
        /// solution changed, taking the planetary setting from the new gearbox data.
        /// </summary>
        private static void SerializeGearboxPlanetaryRequired(PortfolioSelectionData data, HashSet<PortfolioChanged> portfolioChanged, IExtensibleGroup axis)
        {
            if (portfolioChanged.Contains(PortfolioChanged.MotorSolution))
            {
                axis.StoreBool("GearboxPlanetaryRequired", data.Gearbox.IsPlanetaryEnabled);
            }
        }

        /// <summary>
        /// GetPortfolioSelectionVisited reads this flag back; once it is true,
        /// GetMotorPortfolioSelectionSettings stops returning fixed defaults and uses stored
        /// values.
        /// </summary>
        private void SetPortFolioSelectionVisitedInTransaction(IExtensibleGroup writeableDevice)
        {
            writeableDevice.StoreBool("PortfolioSelectionVisited", true);
        }

        /// <summary>
        /// A null argument throws before anything is written. The five JSON values go into one
        /// batch so they are stored together, and are read back by TryGetMotorGearboxCombinations,
        /// TryGetMotorFreqConvCombinations and TryGetAllPossibleOptionsFromStorage.
        /// </summary>
        public void SavePortfolioSelectiondataToStorage(PortfolioSelectionData data)
        {
            if (data is null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            // A null list is serialized by JsonConvert as the text "null", so a key is still
            // written for it.
            PersistentStorageChange[] changes =
            {
                PersistentStorageChange.SetValue(_axis, "MotorGearboxCombinations", JsonConvert.SerializeObject(data.MotorGearboxCombinations)),
                PersistentStorageChange.SetValue(_axis, "MotorFreqConvCombinations", JsonConvert.SerializeObject(data.MotorFreqConverterCombinations)),
                PersistentStorageChange.SetValue(_axis, "GearboxOptions", JsonConvert.SerializeObject(data.GearboxSeries)),
                PersistentStorageChange.SetValue(_axis, "MotorOptions", JsonConvert.SerializeObject(data.MotorSeries)),
                PersistentStorageChange.SetValue(_axis, "FrequencyConverterOptions", JsonConvert.SerializeObject(data.FrequencyConverterSeries))
            };

            _storage.MakeBatchChanges(changes);
        }

        /// <summary>
        /// The value stored is DateTime.ToBinary of local time, a 64-bit encoding that
        /// DateTime.FromBinary turns back into a DateTime with its Kind.
        /// </summary>
        private void PortfolioWasUpdatedOnThisAxis()
        {
            var time = DateTime.Now;
            var unixTime = time.ToBinary();
            _storage.SetValue(_axis, "LastPortfolioModificationDate", unixTime);
        }

        public ControlMode GetControlMode()
        {
            return PortfolioPersistenceMapper.ToDomain(_portfolioPersistence.GetControlMode(_sizerAxis));
        }

        public bool GetAmbientTemperatureIsCombined()
        {
            return _portfolioPersistence.GetAmbientTemperatureIsCombined(_sizerAxis);
        }

        public int GetAmbientTemperature4Motor()
        {
            return _portfolioPersistence.GetTemperature4Motor(_sizerAxis);
        }

        public int GetAmbientTemperature4FrequencyConverter()
        {
            return _portfolioPersistence.GetTemperature4FrequencyConverter(_sizerAxis);
        }

        public bool GetInstallationAltitudeIsCombined()
        {
            return _portfolioPersistence.GetInstallationAltitudeIsCombined(_sizerAxis);
        }

        public int GetInstallationAltitude4Motor()
        {
            return _portfolioPersistence.GetAltitude4Motor(_sizerAxis);
        }

        public int GetInstallationAltitude4FrequencyConverter()
        {
            return _portfolioPersistence.GetAltitude4FrequencyConverter(_sizerAxis);
        }

        public StandardSupplySystem GetStandardSupplySystem()
        {
            return PortfolioPersistenceMapper.ToDomain(_portfolioPersistence.GetStandardSupplySystem(_sizerAxis));
        }

        /// <summary>
        /// Only the Voltage of the persisted supply system is used, wrapped in SZDouble without
        /// going through the mapper.
        /// </summary>
        public SZDouble GetStandardVoltageOfSupplySystem()
        {
            return new SZDouble(_portfolioPersistence.GetStandardSupplySystem(_sizerAxis).Voltage);
        }

        public SZDouble GetPermanentlyDivergentSupplyVoltage()
        {
            return new SZDouble(_portfolioPersistence.GetPermanentlyDivergentSupplyVoltage(_sizerAxis));
        }
        
        public int GetMainsPhases()
        {
            return _portfolioPersistence.GetMainsPhases(_sizerAxis);
        }

        public int GetFrequency()
        {
            return _portfolioPersistence.GetFrequency(_sizerAxis);
        }

        public ExplosionProtectionDustPortfolio GetExplosionProtectionDust()
        {
            return PortfolioPersistenceMapper.ToDomain(_portfolioPersistence.GetExplosionProtectionDust(_sizerAxis));
        }

        public ExplosionProtectionGasPortfolio GetExplosionProtectionGas()
        {
            return PortfolioPersistenceMapper.ToDomain(_portfolioPersistence.GetExplosionProtectionGas(_sizerAxis));
        }

        public LineModule GetPortfolioLineModule()
        {
            return PortfolioPersistenceMapper.ToDomain(_portfolioPersistence.GetLineModuleType(_sizerAxis));
        }

        public GearboxPortfolio GetGearBoxForPortfolio()
        {
            return PortfolioPersistenceMapper.ToDomain(_portfolioPersistence.GetGearBoxForPortfolio(_sizerAxis));
        }

        public MotorSolution GetMotorSolution()
        {
            return PortfolioPersistenceMapper.ToDomain(_portfolioPersistence.GetMotorSolution(_sizerAxis));
        }

        public ProductCertificates GetProductCertificates()
        {
            return PortfolioPersistenceMapper.ToDomain(_portfolioPersistence.GetProductCertificates(_sizerAxis));
        }

        public string GetCountryPreselectionId()
        {
            return _portfolioPersistence.GetCountryPreselection(_sizerAxis);
        }

        public TechnologyFieldbus GetPortfolioFieldbus()
        {
            return PortfolioPersistenceMapper.ToDomain(_portfolioPersistence.GetFieldBus(_sizerAxis));
        }

        public PortfolioInstallation GetPortfolioInstallation()
        {
            return PortfolioPersistenceMapper.ToDomain(_portfolioPersistence.GetInstallation(_sizerAxis));
        }

        public PortfolioFcMounting GetPortfolioFcMounting()
        {
            return PortfolioPersistenceMapper.ToDomain(_portfolioPersistence.GetMounting(_sizerAxis));
        }

        public TechnologySpeedControlMode GetPortfolioSpeedControl()
        {
            return PortfolioPersistenceMapper.ToDomain(_portfolioPersistence.GetSpeedControlMode(_sizerAxis));
        }

        public TechnologyMotionControl GetPortfolioMotionControl()
        {
            return PortfolioPersistenceMapper.ToDomain(_portfolioPersistence.GetMotionControl(_sizerAxis));
        }

        public TechnologyNumericalControlType GetPortfolioNumericalControlType()
        {
            return PortfolioPersistenceMapper.ToDomain(_portfolioPersistence.GetNumericalControlType(_sizerAxis));
        }

        public SafetyFunctions GetSafetyFunctions()
        {
            return PortfolioPersistenceMapper.ToDomain(_portfolioPersistence.GetSafetyFunctions(_sizerAxis));
        }

        public SafetyActualValueSensing GetSafetyActualValueSensing()
        {
            return PortfolioPersistenceMapper.ToSafetyActualValueSensing(_portfolioPersistence.GetSafetyActualValueSensing(_sizerAxis));
        }

        public SILLevel GetSafetyIntegrityLevel()
        {
            return PortfolioPersistenceMapper.ToSilLevel(_portfolioPersistence.GetSafetyIntegrityLevel(_sizerAxis));
        }

        public TechnologyRegenerativeBrake GetPortfolioRegenerativeBrake()
        {
            return PortfolioPersistenceMapper.ToDomain(_portfolioPersistence.GetRegenerativeBrake(_sizerAxis));
        }

        public AlmRegulationMode GetAlmRegulationMode()
        {
            return PortfolioPersistenceMapper.ToDomain(_portfolioPersistence.GetRegulationMode(_sizerAxis));
        }

        public int GetShortTermFluctationPercent()
        {
            return _portfolioPersistence.GetShortTermFluctuationPercentage(_sizerAxis);
        }

        public bool GetShortTermFluctuationsEnabled()
        {
            return _portfolioPersistence.GetShortTermFluctuationsEnabled(_sizerAxis);
        }

        /// <summary>
        /// RestoreBool gives null when the flag was never stored, which counts as not visited.
        /// </summary>
        public bool GetPortfolioSelectionVisited()
        {
            return _axis.RestoreBool("PortfolioSelectionVisited") ?? false;
        }

        public AxisDriveType GetAxisDriveType()
        {
            return PortfolioPersistenceMapper.ToDomain(_portfolioPersistence.GetAxisDriveType(_sizerAxis));
        }

        /// <summary>
        /// A NaN from persistence means no coolant temperature is set and becomes null;
        /// GetAmbientConditions4Motor then uses the ambient temperature in its place.
        /// </summary>
        public SZDouble? GetCoolantTemperature()
        {
            var coolantTemperature = _portfolioPersistence.GetCoolantTemperature(_sizerAxis);
            if (double.IsNaN(coolantTemperature))
            {
                return null;
            }

            return new SZDouble(coolantTemperature);
        }

        public CoolantTemperatureSelection GetCoolantTemperatureSelection()
        {
            return PortfolioPersistenceMapper.ToDomain(_portfolioPersistence.GetCoolantTemperatureSelection(_sizerAxis));
        }

        /// <summary>
        /// Reads the full gearbox portfolio and keeps only its category, the same value as
        /// GetGearBoxForPortfolio().GearboxCategory.
        /// </summary>
        public GearboxCategory GetGearboxCategory()
        {
            return PortfolioPersistenceMapper.ToDomain(_portfolioPersistence.GetGearBoxForPortfolio(_sizerAxis)).GearboxCategory;
        }

        /// <summary>
        /// Gives NaN when SetCalculatedVoltages has never stored a value for this axis.
        /// </summary>
        public double GetCalculatedMinTempUndervoltage()
        {
            return _storage.TryGetValue<double>(_axis, "MinTempUnderVoltage", out double value)
                ? value
                : double.NaN;
        }

        /// <summary>
        /// The country preselection is overwritten with the string "NONE" in a separate command.
        /// The modification timestamp is written afterwards, outside that command.
        /// </summary>
        public void RemoveCountryPreselection()
        {
            new SizerCommand("ID_Command_SetCountryPreselection", graph =>
            {
                var writeableDevice = graph.GetWriter(_axis);
                writeableDevice.StoreString("CountryPreselectionId", "NONE");
            }).Execute();

            PortfolioWasUpdatedOnThisAxis();
        }

        /// <summary>
        /// Coolant temperature falls back to the motor ambient temperature. With ambient 40 and no
        /// stored coolant value the coolant used is 40; with a stored 25 it is 25. The selection
        /// mode is passed on unchanged.
        /// </summary>
        public AmbientConditionsMotor GetAmbientConditions4Motor()
        {
            var temperature = GetAmbientTemperature4Motor();
            var altitude = GetInstallationAltitude4Motor();
            var coolantTemperatureSelection = GetCoolantTemperatureSelection();
            var coolantTemperatureValue = GetCoolantTemperature();
            var usedCoolantTemperature = coolantTemperatureValue?.Value ?? temperature;

            return new AmbientConditionsMotor(new AmbientConditions(altitude, temperature, usedCoolantTemperature),
                coolantTemperatureSelection);
        }

        /// <summary>
        /// There is no coolant value for the converter, so its ambient temperature fills both
        /// temperature slots of AmbientConditions.
        /// </summary>
        public AmbientConditions GetAmbientConditions4FrequencyConverter()
        {
            var temperature = GetAmbientTemperature4FrequencyConverter();
            var altitude = GetInstallationAltitude4FrequencyConverter();

            return new AmbientConditions(altitude, temperature, temperature);
        }

        /// <summary>
        /// When short-term fluctuations are disabled, the minimum-temperature undervoltage is NaN
        /// and the DC link value is null, whatever is stored. The permanently divergent voltage is
        /// passed on as it is read.
        /// </summary>
        public ConverterVoltageData GetConverterVoltageData()
        {
            var standardSupplySystem = GetStandardSupplySystem();
            var permanentlyDivergentSupplyVoltage = GetPermanentlyDivergentSupplyVoltage();
            var shortTermFluctuationsEnabled = GetShortTermFluctuationsEnabled();
            var effectivePDSV = permanentlyDivergentSupplyVoltage;
            var minTempUnderVoltage = shortTermFluctuationsEnabled ? GetCalculatedMinTempUndervoltage() : double.NaN;
            var calculatedDcLinkVoltageWithShortTermFluct = !shortTermFluctuationsEnabled
                ? default(double?)
                : GetCalculatedDcLinkVoltageWithShortTermFluct();

            return new ConverterVoltageData(standardSupplySystem, effectivePDSV,
                minTempUnderVoltage, calculatedDcLinkVoltageWithShortTermFluct);
        }

        /// <summary>
        /// NaN when no DC link voltage has been stored.
        /// </summary>
        public double GetCalculatedDcLinkVoltage()
        {
            return _storage.TryGetValue<double>(_axis, "CalculatedDcLinkVoltage", out double value)
                ? value
                : double.NaN;
        }

        /// <summary>
        /// All three values go into one batch. A null dclinkMinVoltage removes the key, so
        /// GetCalculatedDcLinkVoltageWithShortTermFluct returns null afterwards.
        /// </summary>
        public void SetCalculatedVoltages(double dcLinkVoltage, double minTempUndervoltage, double? dclinkMinVoltage)
        {
            PersistentStorageChange[] changes = new PersistentStorageChange[]
            {
                PersistentStorageChange.SetValue(_axis, "CalculatedDcLinkVoltage", dcLinkVoltage),
                PersistentStorageChange.SetValue(_axis, "MinTempUnderVoltage", minTempUndervoltage),
                dclinkMinVoltage == null? PersistentStorageChange.Remove(_axis, "CalculateMinDcLinkUnderVoltage") : PersistentStorageChange.SetValue(_axis, "CalculateMinDcLinkUnderVoltage", dclinkMinVoltage.Value),
            };

            _storage.MakeBatchChanges(changes);
        }

        /// <summary>
        /// Removes only the state key; the validation result for calculated voltages is kept until
        /// DeleteValidationResultForCalculatedVoltages runs.
        /// </summary>
        public void DeleteValidationStateForCalculatedVlotages()
        {
            _storage.Remove(_axis, "ValidationState_CalculatedDcLinkVoltage");
        }

        public void DeleteValidationResultForCalculatedVoltages()
        {
            _storage.Remove(_axis, "ValidationResult_CalculatedDcLinkVoltage");
        }

        public ValidationState GetValidationStateForCalculatedVoltages()
        {
            // The success flag of TryGetValue is ignored, so for a missing key the method returns
            // whatever the out value holds.
            _storage.TryGetValue(_axis, "ValidationState_CalculatedDcLinkVoltage", out ValidationState value);
            return value;
        }

        /// <summary>
        /// Uninitialized is rejected with an ArgumentException. Any other state is stored as its
        /// int value, and only when it differs from the stored one, which avoids needless storage
        /// writes.
        /// </summary>
        public void SetValidationStateForCalculatedVoltages(ValidationState state)
        {
            if (state == ValidationState.Uninitialized)
            {
                throw new ArgumentException("Setting an uninitialized validation state is not allowed", nameof(state));
            }

            if (state != GetValidationStateForCalculatedVoltages())
            {
                _storage.SetValue(_axis, "ValidationState_CalculatedDcLinkVoltage", (int)state);
            }
        }

        /// <summary>
        /// Gives __Uninitialized__ when no result has been stored.
        /// </summary>
        public Shared.Common.DomainModel.Commons.Enums.ValidationResult GetValidationResultForCalculatedVoltages()
        {
            return _storage.TryGetValue(_axis, "ValidationResult_CalculatedDcLinkVoltage", out Shared.Common.DomainModel.Commons.Enums.ValidationResult value)
                ? value
                : Shared.Common.DomainModel.Commons.Enums.ValidationResult.__Uninitialized__;
        }

        public void SetValidationResultForCalculatedVoltages(Shared.Common.DomainModel.Commons.Enums.ValidationResult result)
        {
            // Written as an int, and only when it differs from the stored result.
            if (result != GetValidationResultForCalculatedVoltages())
            {
                _storage.SetValue(_axis, "ValidationResult_CalculatedDcLinkVoltage", (int)result);
            }
        }

        /// <summary>
        /// Flag changes are produced only when the result carries flags. The three maximum parallel
        /// motor counts are each JSON-serialized, and everything is written in one batch.
        /// </summary>
        public void SetValidationResultForGroupDrive(ValidateGroupDriveResult result)
        {
            var storageChangeVisitor = new StorageChangeVisitor(_axis, _groupDriveLimitsValidationFlagsStorageNameProvider);
            result.GroupDriveLimitsValidationFlags?.Accept(storageChangeVisitor);

            var storageChanges = new List<PersistentStorageChange>(storageChangeVisitor.StorageChanges);

            storageChanges.Add(CreateSerializablePropertyChange(result.GroupDriveLimitsValidationValues.MaxNumberParallelMotorsUf, "MaxNumberParallelMotorsUf"));
            storageChanges.Add(CreateSerializablePropertyChange(result.GroupDriveLimitsValidationValues.MaxNumberParallelMotorsVector, "MaxNumberParallelMotorsVector"));
            storageChanges.Add(CreateSerializablePropertyChange(result.GroupDriveLimitsValidationValues.MaxNumberParallelMotorsServo, "MaxNumberParallelMotorsServo"));

            _storage.MakeBatchChanges(storageChanges);
        }

        /// <summary>
        /// Visits a default-constructed flags object with the same visitor and name provider used
        /// when setting, then removes the three count keys, all in one batch.
        /// </summary>
        public void DeleteValidationResultForGroupDrive()
        {
            var storageChangeVisitor = new StorageChangeVisitor(_axis, _groupDriveLimitsValidationFlagsStorageNameProvider);
            new GroupDriveLimitsValidationFlags().Accept(storageChangeVisitor);

            var storageChanges = new List<PersistentStorageChange>(storageChangeVisitor.StorageChanges);

            storageChanges.Add(PersistentStorageChange.Remove(_axis, "MaxNumberParallelMotorsUf"));
            storageChanges.Add(PersistentStorageChange.Remove(_axis, "MaxNumberParallelMotorsVector"));
            storageChanges.Add(PersistentStorageChange.Remove(_axis, "MaxNumberParallelMotorsServo"));

            _storage.MakeBatchChanges(storageChanges);
        }

        /// <summary>
        /// Gives Uninitialized when no group drive state has been stored.
        /// </summary>
        public ValidationState GetValidationStateForGroupDrive()
        {
            return _storage.TryGetValue(_axis, "ValidationState_GroupDrive", out ValidationState value)
                ? value
                : ValidationState.Uninitialized;
        }

        /// <summary>
        /// Unlike the setter for calculated voltages, any state is accepted here, Uninitialized
        /// included; it is stored as an int only when it differs from the stored state.
        /// </summary>
        public void SetValidationStateForGroupDrive(ValidationState state)
        {
            if (state != GetValidationStateForGroupDrive())
            {
                _storage.SetValue(_axis, "ValidationState_GroupDrive", (int)state);
            }
        }

        public void DeleteValidationStateForGroupDrive()
        {
            _storage.Remove(_axis, "ValidationState_GroupDrive");
        }

        /// <summary>
        /// Built fresh on each call from the single getters, so it reflects the current stored
        /// values, including the fluctuation-dependent converter voltage data.
        /// </summary>
        public FreqConvPortfolioSelectionSettings GetFrequencyConverterPortfolioSelectionSettings()
        {
            return new FreqConvPortfolioSelectionSettings(
                GetMotorSolution(),
                GetPortfolioFieldbus(),
                GetPortfolioInstallation(),
                GetPortfolioFcMounting(),
                GetPortfolioRegenerativeBrake(),
                GetSafetyFunctions(),
                GetPortfolioMotionControl(),
                GetPortfolioSpeedControl(),
                GetAmbientConditions4FrequencyConverter(),
                GetProductCertificates(),
                GetConverterVoltageData(),
                GetSelectedFreqConvSeriesFromPortfolioSelection());
        }

        /// <summary>
        /// Passes the raw voltage of the standard supply system and the calculated DC link voltage,
        /// which is NaN if SetCalculatedVoltages was never called.
        /// </summary>
        public MotorModulePortfolioSelectionSettings GetMotorModulePortfolioSelectionSettings()
        {
            return new MotorModulePortfolioSelectionSettings(GetMotorSolution(),
                GetStandardVoltageOfSupplySystem().Value, GetAmbientConditions4FrequencyConverter(),
                GetConverterVoltageData(), GetSelectedFreqConvSeriesFromPortfolioSelection(), GetPortfolioSpeedControl(), GetCalculatedDcLinkVoltage());
        }

        public MotorPortfolioSelectionSettings GetMotorPortfolioSelectionSettings()
        {
            // Until the portfolio page has been visited, fixed defaults are returned and nothing
            // stored is read. These are the axis defaults: converter-duty motor, no gearbox, any
            // speed control, 1000 altitude, 40 ambient and 20 coolant from the catalog, no explosion
            // protection, no certificates, no series filter, no safety function, no encoder and
            // SIL 2.
            if (!GetPortfolioSelectionVisited())
            {
                return new MotorPortfolioSelectionSettings(
                    MotorSolution.ConverterDutyMotor,
                    new GearboxPortfolio(false, false, default(GearboxCoupling), GearboxCategory.Standard,
                        default(GearboxOutputDirection), default(GearboxPlanetaryCategory)),    // No preselection
                    TechnologySpeedControlMode.Any,
                    new AmbientConditionsMotor(
                        new AmbientConditions(1000, 40, 20),
                        CoolantTemperatureSelection.CatalogValue),
                    ExplosionProtectionDustPortfolio.None,
                    ExplosionProtectionGasPortfolio.None,
                    ProductCertificates.None,
                    false,
                    Array.Empty<int>(),
                    Array.Empty<int>(),
                    new SelectedSafetyPortfolioSettings(
                        SafetyFunctions.None,
                        SafetyActualValueSensing.WithoutEncoder,
                        SILLevel.SIL2)
                );
            }

            var axisDriveType = GetAxisDriveType();
            // An extra-low-voltage integrated axis always counts as an EMD drive. Otherwise the drive
            // type, installation and mounting decide.
            var isEmdDrive = axisDriveType == AxisDriveType.ExtraLowVoltageIntegratedAxis ||
                             PortfolioSelectionConsequences.ArePortfolioData4DriveSystem(axisDriveType, GetPortfolioInstallation(), GetPortfolioFcMounting());

            // After the page has been visited, every part is read from the stored portfolio,
            // including the full motor ambient conditions with their coolant fallback.
            return new MotorPortfolioSelectionSettings(
                GetMotorSolution(),
                GetGearBoxForPortfolio(),
                GetPortfolioSpeedControl(),
                GetAmbientConditions4Motor(),
                GetExplosionProtectionDust(),
                GetExplosionProtectionGas(),
                GetProductCertificates(),
                isEmdDrive,
                GetSelectedMotorSeriesFromPortfolioSelection(),
                GetSelectedGearboxSeriesFromPortfolioSelection(),
                new SelectedSafetyPortfolioSettings(
                    GetSafetyFunctions(),
                    GetSafetyActualValueSensing(),
                    GetSafetyIntegrityLevel())
            );
        }

        /// <summary>
        /// Flattens the series ids of all selected converter entries and drops duplicates. Entries
        /// with ids 1, 2 and 2, 3 yield 1, 2 and 3, each once.
        /// </summary>
        public IReadOnlyList<int> GetSelectedFreqConvSeriesFromPortfolioSelection()
        {
            var persistedSelectedConverterSeriesInformation = _portfolioPersistence.GetSelectedConverterSeriesInformation(_sizerAxis);
            var combinedIds = persistedSelectedConverterSeriesInformation.SelectMany(x => x.SeriesIds);

            return combinedIds.Distinct().ToList();
        }

        /// <summary>
        /// Gives the distinct entry names rather than their ids, so two entries sharing a name
        /// appear once.
        /// </summary>
        public IReadOnlyList<string> GetSelectedConverterSeriesNamesFromPortfolioSelection()
        {
            var persistedSelectedConverterSeriesInformation = _portfolioPersistence.GetSelectedConverterSeriesInformation(_sizerAxis);
            var combinedIds = persistedSelectedConverterSeriesInformation.Select(x => x.Name);

            return combinedIds.Distinct().ToList();
        }

        /// <summary>
        /// Uses the same flattening and deduplication of converter series ids as
        /// GetSelectedFreqConvSeriesFromPortfolioSelection.
        /// </summary>
        public IReadOnlyList<int> GetSelectedConverterSeriesIdsFromPortfolioSelection()
        {
            var persistedSelectedConverterSeriesInformation = _portfolioPersistence.GetSelectedConverterSeriesInformation(_sizerAxis);
            var combinedIds = persistedSelectedConverterSeriesInformation.SelectMany(x => x.SeriesIds);

            return combinedIds.Distinct().ToList();
        }

        public IReadOnlyList<int> GetSelectedMotorSeriesFromPortfolioSelection()
        {
            var persistedSelectedMotorSeriesInformation = _portfolioPersistence.GetSelectedMotorSeriesInformation(_sizerAxis);
            var combinedIds = persistedSelectedMotorSeriesInformation.SelectMany(x => x.SeriesIds);

            return combinedIds.Distinct().ToList();
        }

        /// <summary>
        /// Deduplicated like the other series getters, but returned as an array rather than a list.
        /// </summary>
        public IReadOnlyList<int> GetSelectedGearboxSeriesFromPortfolioSelection()
        {
            var persistedSelectedGearboxSeriesInformation = _portfolioPersistence.GetSelectedGearboxSeriesInformation(_sizerAxis);
            var combinedIds = persistedSelectedGearboxSeriesInformation.SelectMany(x => x.SeriesIds);
            return combinedIds.Distinct().ToArray();
        }

        /// <summary>
        /// Returns false, with all three outputs null, unless all three JSON strings are present; a
        /// missing key is detected by its out string being null.
        /// </summary>
        public bool TryGetAllPossibleOptionsFromStorage(out IList<PossibleOption> gearboxOptions, out IList<PossibleOption> motorOptions, out IList<PossibleOption> freqConvOptions)
        {
            gearboxOptions = null;
            motorOptions = null;
            freqConvOptions = null;

            _storage.TryGetValue<string>(_axis, "GearboxOptions", out string jsonGearbox);
            _storage.TryGetValue<string>(_axis, "MotorOptions", out string jsonMotor);
            _storage.TryGetValue<string>(_axis, "FrequencyConverterOptions", out string jsonFreqConv);

            if (jsonGearbox == null || jsonMotor == null || jsonFreqConv == null)
            {
                return false;
            }

            gearboxOptions = JsonConvert.DeserializeObject<List<PossibleOption>>(jsonGearbox);
            motorOptions = JsonConvert.DeserializeObject<List<PossibleOption>>(jsonMotor);
            freqConvOptions = JsonConvert.DeserializeObject<List<PossibleOption>>(jsonFreqConv);

            return true;
        }
        
        /// <summary>
        /// Reads from the graph persistence rather than from storage and always returns true.
        /// </summary>
        public bool TryGetAllPossibleOptionsBaseFromGraph(out IList<PossibleOptionBase> gearboxOptions, out IList<PossibleOptionBase> motorOptions, out IList<PossibleOptionBase> freqConvOptions)
        {
            gearboxOptions = _portfolioPersistence.GetAllGearboxSeriesInformation(_sizerAxis).ToDomainArray();
            motorOptions = _portfolioPersistence.GetAllMotorSeriesInformation(_sizerAxis).ToDomainArray();
            freqConvOptions = _portfolioPersistence.GetAllConverterSeriesInformation(_sizerAxis).ToDomainArray();

            return true;
        }

        /// <summary>
        /// Returns false only when the key is absent. A key holding the text "null", written when
        /// the list was null at save time, deserializes to null and still returns true.
        /// </summary>
        public bool TryGetMotorFreqConvCombinations(out IReadOnlyList<MotorFreqConvSeriesCombination> combinations)
        {
            _storage.TryGetValue<string>(_axis, "MotorFreqConvCombinations", out string json);
            if (json == null)
            {
                combinations = null;
                return false;
            }

            combinations = JsonConvert.DeserializeObject<List<MotorFreqConvSeriesCombination>>(json);

            return true;
        }

        /// <summary>
        /// Same rule as TryGetMotorFreqConvCombinations: a missing key gives false, while a stored
        /// "null" yields a null list with true.
        /// </summary>
        public bool TryGetMotorGearboxCombinations(out IReadOnlyList<MotorGearboxSeriesCombination> combinations)
        {
            _storage.TryGetValue<string>(_axis, "MotorGearboxCombinations", out string json);
            if (json == null)
            {
                combinations = null;
                return false;
            }

            combinations = JsonConvert.DeserializeObject<List<MotorGearboxSeriesCombination>>(json);

            return true;
        }

        /// <summary>
        /// Null when the key is absent, which SetCalculatedVoltages causes by removing the key when
        /// given a null minimum.
        /// </summary>
        public double? GetCalculatedDcLinkVoltageWithShortTermFluct()
        {
            return _storage.TryGetValue<double>(_axis, "CalculateMinDcLinkUnderVoltage", out double value)
                ? value
                : null;
        }

        private PersistentStorageChange CreateSerializablePropertyChange(object propetyValue, string propertyName)
        {
            return CreateSerializablePropertyChange(propetyValue, propertyName, null);
        }

        /// <summary>
        /// JsonConvert turns a null value into the text "null", which is not empty, so the key is
        /// set to "null" rather than removed; removal happens only for an empty serialization
        /// result.
        /// </summary>
        private PersistentStorageChange CreateSerializablePropertyChange(object propetyValue, string propertyName, JsonConverter jsonConverter)
        {
            var value = jsonConverter is not null
                ? JsonConvert.SerializeObject(propetyValue, jsonConverter)
                : JsonConvert.SerializeObject(propetyValue);

            return !string.IsNullOrEmpty(value)
                ? PersistentStorageChange.SetValue(_axis, propertyName, value)
                : PersistentStorageChange.Remove(_axis, propertyName);
        }

        /// <summary>
        /// Goes through the motor settings, so before the portfolio page is visited it answers for
        /// the fixed default converter-duty motor settings.
        /// </summary>
        public bool IsAlienMotor()
        {
            return GetMotorPortfolioSelectionSettings().IsAlienMotor();
        }

        public SupplySystemVoltageLevel GetSupplySystemVoltageLevel()
        {
            return PortfolioPersistenceMapper.ToDomain(_portfolioPersistence.GetSupplySystemVoltageLevel(_sizerAxis));
        }
    }
}
