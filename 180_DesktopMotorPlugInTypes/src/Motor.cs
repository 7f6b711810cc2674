/*
 * Wraps one read-only motor device and lets callers read and change its selected base type,
 * article containers, device name, product filters, dimensioning specifications and validation
 * states. The constructor builds read-only persistence wrappers over the supplied property
 * persistence and resolves adapters and services from the instance provider. Each write either
 * runs inside a caller-supplied graph (the methods ending in InTransaction, which build fresh
 * writable persistence over that graph) or is wrapped in a SizerCommand that is executed at once.
 * SetSelectedDriveSystemAndOptions first compares the requested state with the stored state and
 * opens a command only when something differs. Validation states and configuration-engine entries
 * go to session storage rather than through the graph.
 */
using Shared.Motor.Infrastructure.Persistence.LinearMotor;
using System;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.PlugIn.Types;
using Desktop.Motor.PlugIn.Types.UpdateArticle;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.DomainModel.Commons.Validation;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons.ObjectManager;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.Accessors;
using Shared.Common.PlugIn.Accessors.Abstractions;
using Shared.Common.PlugIn.Article;
using Shared.Common.PlugIn.ObjectManager;
using Shared.Common.PlugIn.Persistence;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.Infrastructure;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Persistence;
using Shared.Motor.Infrastructure.Interfaces.Persistence.LinearMotor;
using Shared.Motor.Infrastructure.Persistence;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Significance;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Desktop.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.PlugIn.Extensions;
using Shared.Plugin;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.PlugIn.Types
{
    /// <summary>
    /// Implementation of the motor interface.
    /// </summary>
    public partial class Motor : IMotor
    {
        /// <summary>
        /// Static, so all Motor instances share this one field, and each constructor call replaces
        /// it with a new comparer.
        /// </summary>
        private static PrimaryConsequenceDictionaryComparer _consequenceComparer;
        /// <summary>
        /// Resolved in the constructor as the desktop globalization service; construction fails
        /// with an ArgumentException when the resolver returns null.
        /// </summary>
        protected readonly ISizerGlobalization SizerGlobalization;

        /// <summary>
        /// Initializes a new instance of the <see cref="Motor"/> class.
        /// </summary>
        /// <param name="motor">The motor device accessor.</param>
        /// <param name="readOnlyPropertyPersistence">A wrapper around a property value store accessor implementation supporting access to read-only motors.</param>
        /// <param name="tstServices">A container providing TST services.</param>
        /// <param name="resolver">A resolver for registered instances.</param>
        public Motor(IReadOnlyDevice motor,
            IReadOnlyPropertyPersistence readOnlyPropertyPersistence, IBackendServiceContainer tstServices, IInstanceProvider resolver)
        {
            // Null checks run in the order motor, tstServices, resolver, so the first null
            // argument decides which exception is reported.
            ReadOnlyMotor = motor ?? throw new ArgumentNullException(nameof(motor));
            TstServices = tstServices ?? throw new ArgumentNullException(nameof(tstServices));

            if (resolver == null)
            {
                throw new ArgumentNullException(nameof(resolver));
            }

            // Session storage is taken from the service container and later receives validation
            // states and configuration-engine removals.
            this.Storage = tstServices.SessionStorage;

            DimSpecDataProvider = resolver.Resolve<IDimSpecDataProvider>();
            FeatureToggleState = resolver.Resolve<IFeatureToggleState>();

            // All read-only persistence wrappers share the same readOnlyPropertyPersistence, so
            // they read one consistent store; the linear variant also receives the feature toggle
            // state.
            ReadOnlyMotorPersistence = new ReadOnlyMotorPersistence(readOnlyPropertyPersistence);
            ReadOnlyLinearMotorPersistence = new ReadOnlyLinearMotorPersistence(readOnlyPropertyPersistence, FeatureToggleState);

            ReadOnlyArticlePersistence = new ReadOnlyArticlePersistence(readOnlyPropertyPersistence); 
            ReadOnlyFilterPersistence = new ReadOnlyFilterPersistence(readOnlyPropertyPersistence);
            // The read-only object manager reads from the session graph of tstServices, not from
            // any writable graph passed later.
            ReadOnlyArticleObjectManager = new ReadOnlyArticleObjectManager(new ReadOnlyObjectManager(tstServices.Graph));
            SizerGlobalization = resolver.Resolve<Common.Infrastructure.Globalization.ISizerDesktopGlobalization>();
            if (SizerGlobalization == null)
            {
                throw new ArgumentException(nameof(SizerGlobalization));
            }

            DbAdapterForMotors = resolver.Resolve<IDBAdapterForMotors>();
            DbAdapterForLinearMotors = resolver.Resolve<IDBAdapterForLinearMotors>();
            // The configuration updater shares the read-only article object manager and
            // persistences built just above, so this call must come after them.
            ConfigUpdater = new ConfigurationUpdater(
                resolver.Resolve<ICommandProvider>(),
                ReadOnlyArticleObjectManager,
                ReadOnlyArticlePersistence,
                ReadOnlyMotorPersistence);

            // This accessor is later bound to a writable graph inside
            // DeleteSelectedProductAndOptionsInTransaction and keeps that binding afterwards.
            GraphAccessor = resolver.Resolve<IGraphAccessor>();
            _consequenceComparer = new PrimaryConsequenceDictionaryComparer();

        
            UpdateArticleTransactionCode = new UpdateArticleTransactionCode();
            // Keyed by the device id; every persistence read and write in this class addresses the
            // motor through this object.
            SizerMotor = new SizerMotor(ReadOnlyMotor.Id);
        }
        

        private IReadOnlyMotorPersistence ReadOnlyMotorPersistence { get; }

        private IReadOnlyLinearMotorPersistence ReadOnlyLinearMotorPersistence { get; }

        private IReadOnlyArticlePersistence ReadOnlyArticlePersistence { get; }

        private IReadOnlyFilterPersistence ReadOnlyFilterPersistence { get; }

        private IReadOnlyArticleObjectManager ReadOnlyArticleObjectManager { get; }

        private IGraphAccessor GraphAccessor { get; }

        private SizerMotor SizerMotor { get; }

        private IReadOnlyDevice ReadOnlyMotor { get; }

        private IBackendServiceContainer TstServices { get; }

        private IPersistentStorage Storage { get; }

        private IDimSpecDataProvider DimSpecDataProvider { get; }

        private IFeatureToggleState FeatureToggleState { get; }

        /// <inheritdoc/>
        public string Id => this.ReadOnlyMotor.Id;

        /// <inheritdoc/>
        public string Name => this.ReadOnlyMotor.GetName();

        private IDBAdapterForMotors DbAdapterForMotors { get; }

        private IDBAdapterForLinearMotors DbAdapterForLinearMotors { get; }

        private IConfigurationUpdater ConfigUpdater { get; }

        private IUpdateArticleTransactionCode UpdateArticleTransactionCode { get; }

        /// <inheritdoc/>
        public void SetBaseTypeInformationInTransaction(IGraph writableGraph, MotorBasetypeInformation baseTypeInformation)
        {
            // Fails before any write, so a null argument leaves the graph untouched.
            ArgumentNullException.ThrowIfNull(baseTypeInformation);
            // A fresh persistence is bound to the caller's writable graph on each call; nothing
            // writable is cached on the instance.
            var persistence = new MotorPersistence(new TstPropertyPersistence(writableGraph));

            // Stores the order number with short options as well as its raw form and the short
            // options separately, both derived from DataId.
            persistence.SetSelectedBaseTypeOrderNumber(SizerMotor, baseTypeInformation.BaseTypeOrderNumberWithShortOptions);
            persistence.SetSelectedBaseTypeProductFamily(SizerMotor, baseTypeInformation.ProductFamily);
            persistence.SetBaseTypeShortOptions(SizerMotor, baseTypeInformation.DataId.GetBaseTypeShortOptions());
            persistence.SetSelectedBaseTypeOrderNumberRaw(SizerMotor, baseTypeInformation.DataId.GetBaseTypeOrderNumber());
            // Connection type and mounting are converted by MotorEnumPersistenceMapper before
            // storing, so stored values are the persisted enum forms.
            persistence.SetConnectionType(SizerMotor, MotorEnumPersistenceMapper.ToPersisted(
                baseTypeInformation.DataId.MotorConnection));

            // Inverter mounting is written when a value is supplied. Without one, any stored
            // mounting value is removed.
            if (baseTypeInformation.InverterMounting.HasValue)
            {
                persistence.SetInverterMountingOfProduct(SizerMotor,
                   MotorEnumPersistenceMapper.ToPersisted(baseTypeInformation.InverterMounting.Value));
            }
            else
            {
                persistence.DeleteInverterMountingOfProduct(SizerMotor);
            }
        }

        /// <inheritdoc/>
        public void UpdateArticlesInTransaction(string containerName, List<ArticleWithQuantity> articles, IGraph graph)
        {

            // Builds a writable stack over the given graph: property persistence in an accessor, a
            // local graph accessor, an object manager and the article persistence that uses both.
            var persistenceAccessor = new PersistenceAccessor();
            var pp = new TstPropertyPersistence(graph);
            persistenceAccessor.Set(pp);

            var ga = new GraphAccessor();
            ga.Set(graph);

            var om = new SizerObjectManager(ga);

            var ap = new ArticlePersistence(persistenceAccessor, om);

            // The container is looked up through the read-only object manager, which reads the
            // session graph, while the deletes and stores below go to the given graph.
            var articleContainerOfType = ReadOnlyArticleObjectManager.GetArticleContainerOfType(SizerMotor, containerName);

            if (articleContainerOfType == null)
            {
                // A missing container throws before any article is deleted.
                throw new InvalidOperationException($"Article container '{containerName}' not found.");
            }

            var articlesFromContainer = ReadOnlyArticleObjectManager.GetArticlesFromContainer(articleContainerOfType);

            // Only articles the call treats as non-Dq are removed, so the others stay in the
            // container next to the newly stored ones.
            ap.DeleteNonDqArticlesOnlyFromContainer(articleContainerOfType, articlesFromContainer);

            foreach (var article in articles)
            {
                // Each unit is stored as its own entry: an article with Quantity 3 produces three
                // stored entries, and a Quantity of 0 or less stores nothing.
                for (int i = 0; i < article.Quantity; i++)
                {
                    ap.StoreOneArticleInArticleContainer(articleContainerOfType, ArticleWithQuantityMapper.ToPersisted(article));
                }
            }
        }

        /// <inheritdoc/>
        public void SetSelectedDriveSystemAndOptions(MotorBasetypeInformation motorBaseTypeInformation, LoadFactorsForSimpleSelection loadFactorsForSimpleSelection, IConfiguration motorConfiguration, IConfiguration inverterConfiguration)
        {
            // All update checks are computed from stored state before the command is created; the
            // lambda below only reads these captured results.
            var isMotorUpdateNeeded =
                IsUpdateNeeded4MotorBaseTypeInformation(motorBaseTypeInformation);

            // Because ?? binds tighter than ?:, the manufacturer name is passed only when
            // manufacturer info exists and IsSiemens is false; for null info or a Siemens motor
            // the argument is null.
            var articles4Motor = ArticleSerializationHelper.GetArticlesWithQuantities(motorConfiguration?.OrderNumbers, motorBaseTypeInformation.MotorManufacturerInfo?.IsSiemens ?? true ? null : motorBaseTypeInformation.MotorManufacturerInfo?.ManufacturerName);
            var articles4Inverter = ArticleSerializationHelper.GetArticlesWithQuantities(inverterConfiguration?.OrderNumbers);

            // With internal mounting, entries of ArticleType.Inverter are dropped from the list,
            // so they are neither compared with nor stored in the Inverter container.
            if (motorBaseTypeInformation.InverterMounting ==  InverterMounting.Internal)
            {
                articles4Inverter.RemoveAll(x => x.Type == ArticleType.Inverter);
            }

            // The hyphenated primary order number is cut to at most 95 characters; a 120-character
            // result keeps its first 95, a 40-character one is unchanged.
            var newDeviceName = ArticleWithQuantity.AddHyphens(motorConfiguration?.OrderNumbers?.PrimaryOrderNumber);
            newDeviceName = newDeviceName[..Math.Min(newDeviceName.Length, 95)];
            var isUpdateNeeded4DeviceName = IsUpdateNeeded4DeviceName(newDeviceName);

            // The container names "Motor" and "Inverter" must match those passed to
            // UpdateArticlesInTransaction below, or the check and the update would address
            // different containers.
            var isUpdateNeeded4MotorArticles =
                ArticleSerializationHelper.CheckIfUpdateNeeded4NonDqArticlesInContainer(ReadOnlyMotor, "Motor", articles4Motor);

            var isUpdateNeeded4InverterArticles =
                ArticleSerializationHelper.CheckIfUpdateNeeded4NonDqArticlesInContainer(ReadOnlyMotor, "Inverter", articles4Inverter);

            // A null argument means no load-factor update, and the short-circuit keeps
            // IsUpdateNeeded4SimpleSelectionFactors from throwing on null.
            var isUpdateNeeded4MotorLoadFactors =
                loadFactorsForSimpleSelection != null && IsUpdateNeeded4SimpleSelectionFactors(loadFactorsForSimpleSelection);

            // When no check reports a difference, no command is created or executed.
            if (isMotorUpdateNeeded || isUpdateNeeded4DeviceName || isUpdateNeeded4MotorArticles || isUpdateNeeded4InverterArticles || isUpdateNeeded4MotorLoadFactors)
            {
                new SizerCommand("ID_SetDriveSystemAndOptions", graphAccessor => {
                    // CPD connection data is captured before any change and handed back to
                    // RefreshConnectionsData after all writes, so the refresh sees both the old
                    // data and the new state.
                    var cpr = new CpdConnectionRefresher(graphAccessor.GetWriter(ReadOnlyMotor));
                    var cpdConnections = cpr.GetCpdConnectionsData();

                    // Writes run in a fixed order: device name, base type information, motor
                    // articles, inverter articles, then load factors.
                    if (isUpdateNeeded4DeviceName)
                    {
                        SetDeviceNameInTransaction(graphAccessor, newDeviceName);
                    }

                    if (isMotorUpdateNeeded)
                    {
                        SetBaseTypeInformationInTransaction(graphAccessor, motorBaseTypeInformation);
                    }


                    if (isUpdateNeeded4MotorArticles)                
                    {
                        UpdateArticlesInTransaction("Motor", articles4Motor, graphAccessor);
                    }

                    if (isUpdateNeeded4InverterArticles)
                    {
                        UpdateArticlesInTransaction("Inverter", articles4Inverter, graphAccessor);

                    }

                    if (isUpdateNeeded4MotorLoadFactors)
                    {
                        SetLoadFactorsForSimpleSelectionInTransaction(graphAccessor, loadFactorsForSimpleSelection);
                    }


                    // Runs last in the command, after every write above has been applied to the
                    // graph.
                    cpr.RefreshConnectionsData(graphAccessor, cpdConnections);
                }).Execute();
            }
        }


        /// <inheritdoc/>
        public bool IsUpdateNeeded4DeviceName(string newDeviceName)
        {
            // Plain string inequality, so a null stored name and a null new name count as equal
            // and need no update.
            return this.ReadOnlyMotorPersistence.GetDeviceName(SizerMotor) != newDeviceName;
        }

        /// <inheritdoc/>
        public void SetDeviceNameInTransaction(IGraph writableGraph, string newDeviceName)
        {
            var persistence = new MotorPersistence(new TstPropertyPersistence(writableGraph));
            persistence.SetDeviceName(SizerMotor, newDeviceName);
        }

        /// <inheritdoc/>
        public bool IsUpdateNeeded4MotorBaseTypeInformation(MotorBasetypeInformation baseTypeInformation)
        {
            // Three checks run in order and the first difference returns true; string.Equals here
            // compares ordinally and treats two nulls as equal.
            if (!string.Equals(GetSelectedBaseTypeOrderNumber(), baseTypeInformation.BaseTypeOrderNumberWithShortOptions))
            {
                return true;
            }

            var dataId = GetSelectedBaseTypeDataId();
            // The default equality comparer handles null on either side, so a null stored data id
            // only matches a null requested one.
            if (!EqualityComparer<MotorProductDataId>.Default.Equals(baseTypeInformation.DataId, dataId))
            {
                return true;
            }

            var inverterMounting = this.GetInverterMountingOfProduct();
            // Nullable Equals treats two missing mountings as equal, and a missing value never
            // equals a set one.
            if (!baseTypeInformation.InverterMounting.Equals(inverterMounting))
            {
                return true;
            }

            return false;
        }
        /// <inheritdoc/>
        public bool IsUpdateNeeded4SimpleSelectionFactors(LoadFactorsForSimpleSelection loadFactorsForSimpleSelection)
        {
            // Unlike SetSelectedDriveSystemAndOptions, which skips null, this method throws on a
            // null argument.
            ArgumentNullException.ThrowIfNull(loadFactorsForSimpleSelection);
            var factors = GetLoadFactorsForSimpleSelection();

            // The result depends on how LoadFactorsForSimpleSelection.Equals compares itself with
            // the stored factors.
            return !loadFactorsForSimpleSelection.Equals(factors);
        }


        /// <inheritdoc/>
        public void DeleteSelectedDriveSystem()
        {
            // Runs the drive-system variant of the delete, so the device is renamed from
            // "ID_DriveSystem" rather than "ID_Motor".
            new SizerCommand("ID_DeleteSelectedDriveSystem", graphAccessor =>
            {
                var writableDevice = graphAccessor.GetWriter(this.ReadOnlyMotor);
                DeleteSelectedDriveSystemAndOptionsInTransaction(writableDevice, graphAccessor);
            }).Execute();
        }

        /// <summary>
        /// Deletes the selected motor and all related options. Has to be called
        /// in transaction.
        /// </summary>
        /// <param name="writableDevice">The motor device accessor.</param>
        /// <param name="graph">The graph accessor.</param>
        public void DeleteSelectedMotorAndOptionsInTransaction(IDevice writableDevice, IGraph graph)
        {
            // A null device makes the call do nothing, so no configuration is cleared and the name
            // is left unchanged.
            if (writableDevice != null)
            {
                var persistence = new MotorPersistence(new TstPropertyPersistence(graph));
                this.DeleteSelectedProductAndOptionsInTransaction(graph);
                // After clearing, a name is created from the device group with the "ID_Motor" key;
                // the drive-system variant differs only in its key.
                var deviceName = TstServices.NameService.CreateName(writableDevice.GetGroup(), "ID_Motor");
                persistence.SetDeviceName(SizerMotor, deviceName);
            }
        }

        /// <summary>
        /// Same steps as DeleteSelectedMotorAndOptionsInTransaction, but it names the device with
        /// "ID_DriveSystem".
        /// </summary>
        private void DeleteSelectedDriveSystemAndOptionsInTransaction(IDevice writableDevice, IGraph graph)
        {
            if (writableDevice != null)
            {
                var persistence = new MotorPersistence(new TstPropertyPersistence(graph));
                this.DeleteSelectedProductAndOptionsInTransaction(graph);
                var deviceName = TstServices.NameService.CreateName(writableDevice.GetGroup(), "ID_DriveSystem");
                persistence.SetDeviceName(SizerMotor, deviceName);
            }
        }

        /// <summary>
        /// Clears all selection state: six persisted properties, every article in every container,
        /// then four configuration-engine entries in session storage.
        /// </summary>
        private void DeleteSelectedProductAndOptionsInTransaction(IGraph graph)
        {
            // Clear configuration
            var persistence = new MotorPersistence(new TstPropertyPersistence(graph));
            persistence.DeleteSelectedBaseTypeOrderNumber(SizerMotor);
            persistence.DeleteSelectedBaseTypeProductFamily(SizerMotor);
            persistence.DeleteBaseTypeShortOptions(SizerMotor);
            persistence.DeleteSelectedBaseTypeOrderNumberRaw(SizerMotor);
            persistence.DeleteInverterMountingOfProduct(SizerMotor);
            persistence.DeleteConnectionType(SizerMotor);

            IPersistenceAccessor pwa = new PersistenceAccessor();
            pwa.Set(new TstPropertyPersistence(graph));
            // Binds the instance's shared graph accessor to this writable graph; the binding stays
            // after the method returns.
            GraphAccessor.Set(graph);
            var om = new SizerObjectManager(GraphAccessor);

            // Unlike UpdateArticlesInTransaction, this deletes all articles of each container, not
            // just the non-Dq ones.
            var containers = ReadOnlyArticleObjectManager.GetArticleContainers(SizerMotor);
            var ap = new ArticlePersistence(pwa, om);
            foreach (var container in containers)
            {
                var articles = ReadOnlyArticleObjectManager.GetArticlesFromContainer(container);
                ap.DeleteArticlesFromContainer(container, articles);
            }

            // These removals go to session storage, not to the graph, and are applied together in
            // one batch call.
            List<PersistentStorageChange> changes = [
                PersistentStorageChange.Remove(ReadOnlyMotor, "ConfigurationEngineStatus"),
                PersistentStorageChange.Remove(ReadOnlyMotor, "ConfigurationEngineStatusMessage"),
                PersistentStorageChange.Remove(ReadOnlyMotor, "ConfigurationEngineConsequences"),
                PersistentStorageChange.Remove(ReadOnlyMotor, "ConfigurationExpandedState")
            ];
            this.Storage.MakeBatchChanges(changes);
        }

        /// <inheritdoc/>
        public void SetProductFilterSettings(List<SelectionFilterCriteria> selectionFilterCriterion, List<RangeFilterCriteria> rangeFilterCriterion, List<PureTextFilterCriteria> pureTextFilter)
        {
            // Stored filters are mapped to domain settings and compared with the requested ones;
            // equal settings return without creating a command.
            var currentFilters = ReadOnlyFilterPersistence.RestoreFilters(SizerMotor);
            var currentFilterSettings = ProductFilterSettingsMapper.ToDomain(currentFilters);
            if (currentFilterSettings.Equals(new ProductFilterSettings(selectionFilterCriterion, rangeFilterCriterion, pureTextFilter)))
            {
                return;
            }

            new SizerCommand("ID_ChangedProductFilter", graphAccessor =>
            {
                var persistence = new FilterPersistence(new TstPropertyPersistence(graphAccessor));

                // The whole filter set is stored at once, replacing the previous one rather than
                // merging with it.
                persistence.StoreFilters(SizerMotor, ProductFilterSettingsMapper.ToPersisted(new ProductFilterSettings(selectionFilterCriterion, rangeFilterCriterion, pureTextFilter)));
            }).Execute();
        }

        /// <inheritdoc/>
        public GearedDimensioningSpecifications GetGearedDimensioningSpecifications(ControlMode selectedControlMode)
        {
            // Combines the motor specifications for the given control mode with the gear-specific
            // values read below.
            var motorDimSpecs = GetMotorDimensioningSpecifications(selectedControlMode);
            var gearSpecificDimSpecs = GetGearedSpecificDimSpecs();
            return new GearedDimensioningSpecifications(motorDimSpecs, gearSpecificDimSpecs);
        }

        /// <inheritdoc/>
        public GearedSpecificDimSpecs GetGearedSpecificDimSpecs()
        {
            // Each value is read from stored state by its own getter and passed positionally to
            // the constructor.
            var outputSide = GetOutputSide();
            var gearboxType = GetGearboxType();
            var mountingPosition = GetMountingPosition();
            var requiredServiceFactor = GetRequiredServiceFactor();
            var designAccordingToVDI = this.GetDesignAccordingToVDI();
            var gearboxRating = this.GetGearBoxRating();
            return new GearedSpecificDimSpecs(gearboxType, mountingPosition, outputSide, designAccordingToVDI, requiredServiceFactor, gearboxRating);
        }

        /// <inheritdoc/>
        public MotorDimensioningSpecifications GetMotorDimensioningSpecifications(ControlMode selectedControlMode)
        {
            var brakeRequired = GetBrakeRequired();
            var coolingMethods = GetCoolingMethods();
            var optimizedFor = GetOptimizedFor();
            var requiredEnergyEfficiency = this.GetRequiredEnergyEfficiency();
            var speedFrequencySelection = GetPoleSpeedFrequencySelection();
            var windingsSelection = GetWindingsSelection();
            var temperatureClass = GetTemperatureClass();
            var requiredSpeedRange = GetRequiredSpeedRange();
            var inverterMounting = GetInverterMounting();
            var pulseFrequency = this.GetPulseFrequency();
            var daisyChain = GetDaisyChainSupply();
            var inertiaRatioLimit = GetInertiaRatioLimit();
            var inertiaClasses = GetInertiaClasses();
            var ratedSpeeds = GetRatedSpeeds();
            var gearLubricant = GetRequiredGearLubricant();
            // Nullable: the cable length may be absent and is passed on as null.
            SZDouble? assumedMotorCableLength = GetAssumedMotorCableLength();

            // Arguments are positional and their order differs from the reads above: the control
            // mode is seventh, and inertiaRatioLimit comes before requiredSpeedRange.
            return new MotorDimensioningSpecifications(
                    brakeRequired,
                    coolingMethods,
                    optimizedFor,
                    requiredEnergyEfficiency,
                    speedFrequencySelection,
                    windingsSelection,
                    selectedControlMode,
                    temperatureClass,
                    inertiaRatioLimit,
                    requiredSpeedRange,
                    inverterMounting,
                    daisyChain,
                    pulseFrequency,
                    inertiaClasses,
                    ratedSpeeds,
                    gearLubricant,
                    assumedMotorCableLength);
        }
        /// <inheritdoc/>
        public void SetValidateMotorValidationState(ValidationState validationState)
        {
            // Uninitialized is rejected with an exception, so a stored state can only be moved to
            // another initialized value.
            if (validationState == ValidationState.Uninitialized)
            {
                // Reset scenario not possible
                throw new ArgumentException("Setting an uninitialized validation state is not allowed", nameof(validationState));
            }

            // An unchanged state returns early without touching storage.
            if (validationState == GetValidateMotorValidationState())
            {
                // No change necessary
                return;
            }

            // The device is looked up by id in the session graph; when it is absent, nothing is
            // written.
            var containsLoad = TstServices.Graph.GetDevice(this.ReadOnlyMotor.Id);

            if (containsLoad != null)
            {
                // Stored as the integer value of the enum under the key "ValMotor_VS".
                Storage.SetValue(this.ReadOnlyMotor, "ValMotor_VS", (int)validationState);
            }
        }

        /// <inheritdoc/>
        public void SetValidateDriveSystemValidationState(ValidationState validationState)
        {
            // Same rules as the motor validation state: Uninitialized is rejected and an unchanged
            // value is skipped.
            if (validationState == ValidationState.Uninitialized)
            {
                // Reset scenario not possible
                throw new ArgumentException("Setting an uninitialized validation state is not allowed", nameof(validationState));
            }

            if (validationState == GetValidateDriveSystemValidationState())
            {
                // No change necessary
                return;
            }

            // The device must exist in the session graph for the value to be written.
            var containsLoad = TstServices.Graph.GetDevice(this.ReadOnlyMotor.Id);

            if (containsLoad != null)
            {
                // Stored as the integer value of the enum under "ValDriveSystem_VS", separate from
                // the motor validation key.
                Storage.SetValue(this.ReadOnlyMotor, "ValDriveSystem_VS", (int)validationState);
            }
        }
    }
}
