/*
 * Writes configuration-engine results for one motor device back into the project model. Initialize
 * binds the device, its storage and a SizerMotor key built from the device id. Each Save method
 * then derives the wanted articles and device name from the incoming configurations and compares
 * them with what is persisted. Only if something differs does it run one "ID_ChangedMotorOptions"
 * command whose lambda writes the changes through the graph. Afterwards the merged status of the
 * configurations goes to persistent storage outside that command, and again only when it differs
 * from the stored values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons.ObjectManager;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.PlugIn.Accessors;
using Shared.Common.PlugIn.ObjectManager;
using Shared.Common.PlugIn.Persistence;
using Shared.Common.PlugIn.SerializationHelper;
using Shared.Motor.Infrastructure.Interfaces.Persistence;
using Shared.Motor.Infrastructure.Persistence;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Motor.PlugIn.Types;

public class ConfigurationUpdater : IConfigurationUpdater
{
    public ConfigurationUpdater(ICommandProvider commandProvider,
        IReadOnlyArticleObjectManager readOnlyArticleObjectManager,
        IReadOnlyArticlePersistence readOnlyArticlePersistence, IReadOnlyMotorPersistence readOnlyMotorPersistence)
    {
        CommandProvider = commandProvider;
        ReadOnlyArticleObjectManager = readOnlyArticleObjectManager;
        ReadOnlyArticlePersistence = readOnlyArticlePersistence;
        ReadOnlyMotorPersistence = readOnlyMotorPersistence;
    }

    /// <summary>
    /// The device, the SizerMotor and the storage are set by Initialize and nulled by Deinitialize,
    /// so every Save method needs a prior Initialize.
    /// </summary>
    private IReadOnlyDevice ReadOnlyMotor { get; set; }

    /// <summary>
    /// Built from the device id; it is the key passed to the object manager and the motor
    /// persistence for every lookup and write.
    /// </summary>
    private SizerMotor SizerMotor { get; set; }

    private IPersistentStorage Storage { get; set; }

    private ICommandProvider CommandProvider { get; }

    private IReadOnlyArticleObjectManager ReadOnlyArticleObjectManager { get; set; }

    private IBackendServiceContainer TstServices { get; set; }

    private IReadOnlyArticlePersistence ReadOnlyArticlePersistence { get; set; }

    private IReadOnlyMotorPersistence ReadOnlyMotorPersistence { get; }

    public void Initialize(IReadOnlyDevice device, IPersistentStorage storage, IBackendServiceContainer services)
    {
        ReadOnlyMotor = device;
        Storage = storage;
        // A new SizerMotor wraps only the id, so lookups go by id rather than by the device
        // instance.
        SizerMotor = new SizerMotor(device.Id);
        TstServices = services;
    }

    public void Deinitialize()
    {
        ReadOnlyMotor = null;
        Storage = null;
        SizerMotor = null;
    }

    /// <summary>
    /// Saves a motor plus optional adapter gearbox configuration, scaling every article quantity by
    /// the motor count.
    /// </summary>
    public void SaveChangedConfiguration4DriveTrain(IConfiguration motorConfiguration,
        IConfiguration gearboxConfiguration, int numberOfMotors)
    {
        var motorContainer = ReadOnlyArticleObjectManager.GetArticleContainerOfType(SizerMotor, "Motor");
        var gearboxContainer = ReadOnlyArticleObjectManager.GetArticleContainerOfType(SizerMotor, "AdapterGearbox");

        var manufacturerNameOfPersistedPrimaryArticleMotor = GetManufacturerNameOfPersistedPrimaryArticle(motorContainer);
        // Without a gearbox container, an empty manufacturer name is handed to the gearbox article
        // builder.
        var manufacturerNameOfPersistedPrimaryArticleGearbox = gearboxContainer != null
            ? GetManufacturerNameOfPersistedPrimaryArticle(gearboxContainer)
            : string.Empty;

        // Each quantity is multiplied by numberOfMotors, e.g. quantity 1 with 3 motors gives 3,
        // and UpdateContainerArticlesInTransaction later stores three separate entries.
        var articles4Motor = ArticleSerializationHelper.GetArticlesWithQuantities(motorConfiguration?.OrderNumbers,
                manufacturerNameOfPersistedPrimaryArticleMotor)
            .Select(x =>
                new ArticleWithQuantity(x.OrderNumber, x.Type, x.Quantity * numberOfMotors, x.ManufacturerName)).ToList();
        var articles4Gearbox = ArticleSerializationHelper.GetArticlesWithQuantities(gearboxConfiguration?.OrderNumbers,
                manufacturerNameOfPersistedPrimaryArticleGearbox)
            .Select(x =>
                new ArticleWithQuantity(x.OrderNumber, x.Type, x.Quantity * numberOfMotors, x.ManufacturerName)).ToList();

        var newDeviceName = ArticleWithQuantity.AddHyphens(motorConfiguration?.OrderNumbers?.PrimaryOrderNumber);
        // Cuts the hyphenated name to at most 95 characters, e.g. a 120-character result keeps its
        // first 95; shorter names pass through unchanged.
        newDeviceName = newDeviceName[..Math.Min(newDeviceName.Length, 95)];

        var isUpdateNeeded4DeviceName = IsUpdateNeeded4DeviceName(newDeviceName);
        var isUpdateNeeded4MotorArticles = ArticleSerializationHelper.CheckIfUpdateNeeded4NonDqArticlesInContainer(
            ReadOnlyMotor, "Motor",
            articles4Motor);
        var isUpdateNeeded4GearboxArticles = ArticleSerializationHelper.CheckIfUpdateNeeded4NonDqArticlesInContainer(
            ReadOnlyMotor, "AdapterGearbox", articles4Gearbox);

        // These are computed before the command runs and reach its lambda through the closure, so
        // the transaction works on values read outside it.
        var isDriveTrain =
            DriveTrainNetworkHelper.IsDriveTrainConfigured(ReadOnlyMotor, gearboxConfiguration?.ConfigConsequence);
        var atexLabel =
            DriveTrainNetworkHelper.GetAtexLabelFromConfiguration(ReadOnlyMotor, motorConfiguration?.ConfigConsequence);
        // When nothing differs no command is created, so an unchanged configuration leaves the
        // undoable history untouched.
        if (isUpdateNeeded4MotorArticles || isUpdateNeeded4DeviceName || isUpdateNeeded4GearboxArticles)
        {
            CommandProvider.Create("ID_ChangedMotorOptions", graph =>
            {
                var motorPersistence = new MotorPersistence(new TstPropertyPersistence(graph));
                var writableDevice = graph.GetWriter(ReadOnlyMotor);
                // If the graph yields no writer for the device, the command runs but changes
                // nothing.
                if (writableDevice is not null)
                {
                    if (isUpdateNeeded4DeviceName) SetDeviceNameInTransaction(motorPersistence, newDeviceName);

                    if (isUpdateNeeded4MotorArticles)
                        UpdateContainerArticlesInTransaction(motorContainer, articles4Motor, graph);

                    // A null gearboxContainer is tolerated here, because
                    // UpdateContainerArticlesInTransaction returns at once for a null container.
                    if (isUpdateNeeded4GearboxArticles)
                        UpdateContainerArticlesInTransaction(gearboxContainer, articles4Gearbox, graph);

                    // In this method the drive-train networks are refreshed whenever the command
                    // runs, even if only the name changed.
                    DriveTrainNetworkHelper.UpdateDriveTrainNetworks(
                        graph, writableDevice, isDriveTrain, atexLabel, numberOfMotors);
                }

            }).Execute(null);
        }

        // The status update happens after and outside the command, through Storage directly.
        var (mergedMessage, mergedState, mergedConsequences, isUpdateNeeded4ConfigStatus) =
            MergeConfiguration(motorConfiguration, gearboxConfiguration);
        UpdateConfigStatus(isUpdateNeeded4ConfigStatus, mergedMessage, mergedState, mergedConsequences);
    }

    /// <summary>
    /// Saves a motor plus inverter configuration; unlike the drive-train path, quantities are not
    /// scaled by a motor count and inverter articles carry no persisted manufacturer name.
    /// </summary>
    public void SaveChangedConfiguration4DriveSystem(bool isMotorMounted, IConfiguration motorConfiguration,
        IConfiguration inverterConfiguration)
    {
        var motorContainer = ReadOnlyArticleObjectManager.GetArticleContainerOfType(SizerMotor, "Motor");
        var converterContainer = ReadOnlyArticleObjectManager.GetArticleContainerOfType(SizerMotor, "Inverter");

        var manufacturerNameOfPersistedPrimaryArticleMotor = GetManufacturerNameOfPersistedPrimaryArticle(motorContainer);

        var articles4Motor = ArticleSerializationHelper.GetArticlesWithQuantities(motorConfiguration?.OrderNumbers,
            manufacturerNameOfPersistedPrimaryArticleMotor);
        var articles4Inverter =
            ArticleSerializationHelper.GetArticlesWithQuantities(inverterConfiguration?.OrderNumbers);

        if (isMotorMounted)

            // don't store inverter articles if motor is mounted on the converter
            articles4Inverter.RemoveAll(x => x.Type == ArticleType.Inverter);

        var newDeviceName = ArticleWithQuantity.AddHyphens(motorConfiguration?.OrderNumbers?.PrimaryOrderNumber);
        newDeviceName = newDeviceName[..Math.Min(newDeviceName.Length, 95)];
        var isUpdateNeeded4DeviceName = IsUpdateNeeded4DeviceName(newDeviceName);

        var isUpdateNeeded4MotorArticles = ArticleSerializationHelper.CheckIfUpdateNeeded4NonDqArticlesInContainer(
            ReadOnlyMotor, "Motor",
            articles4Motor);
        var isUpdateNeeded4InverterArticles = ArticleSerializationHelper.CheckIfUpdateNeeded4NonDqArticlesInContainer(
            ReadOnlyMotor, "Inverter", articles4Inverter);

        // Both stay false unless the inverter consequences contain the custom braking resistor
        // key, so a missing key never triggers a resistor change.
        var isUpdateNeeded4CustomBrakingResistor = false;
        var customBrakingResistorSelected = false;
        if (inverterConfiguration != null)
            if (inverterConfiguration.ConfigConsequence.PrimaryConsequenceDictionary
                .ContainsKey(ConfigurationConsequenceList.SelectedCustomBrakingResistor))
            {
                customBrakingResistorSelected
                    = (bool)inverterConfiguration.ConfigConsequence.PrimaryConsequenceDictionary[
                        ConfigurationConsequenceList.SelectedCustomBrakingResistor];
                // An update is needed only when the configured flag differs from the persisted
                // one, e.g. configured true with nothing persisted.
                isUpdateNeeded4CustomBrakingResistor =
                    customBrakingResistorSelected != IsDriveSystemCustomBrakingResistorSelected();
            }

        if (isUpdateNeeded4MotorArticles || isUpdateNeeded4DeviceName || isUpdateNeeded4InverterArticles ||
            isUpdateNeeded4CustomBrakingResistor)
        {
            CommandProvider.Create("ID_ChangedMotorOptions", graph =>
            {
                var motorPersistence = new MotorPersistence(new TstPropertyPersistence(graph));
                var writableDevice = graph.GetWriter(ReadOnlyMotor);

                if (writableDevice is not null)
                {
                    if (isUpdateNeeded4DeviceName) SetDeviceNameInTransaction(motorPersistence, newDeviceName);

                    if (isUpdateNeeded4MotorArticles)
                        UpdateContainerArticlesInTransaction(motorContainer, articles4Motor, graph);

                    if (isUpdateNeeded4InverterArticles)
                        UpdateContainerArticlesInTransaction(converterContainer, articles4Inverter, graph);

                    // A true selection is stored, while a false one deletes the stored flag
                    // instead of writing false.
                    if (isUpdateNeeded4CustomBrakingResistor)
                        UpdateDriveSystemCustomBrakingResistorSelectionInTransaction(motorPersistence,
                            customBrakingResistorSelected);
                }

            }).Execute(null);
        }

        var (mergedMessage, mergedState, mergedConsequences, isUpdateNeeded4ConfigStatus) =
            MergeConfiguration(motorConfiguration, inverterConfiguration);
        UpdateConfigStatus(isUpdateNeeded4ConfigStatus, mergedMessage, mergedState, mergedConsequences);
    }

    /// <summary>
    /// Saves a single configuration either into the motor container or into the adapter gearbox
    /// container, and the connected order number decides which.
    /// </summary>
    public void SaveChangedConfiguration(
        IConfiguration configuration, string connectedOrderNumber, int numberOfMotors)
    {
        // The motor container is the default whenever no connected order number is given or no
        // gearbox match is found.
        var articleContainerTypeString = ArticleContainerType.Motor.ContainerName();

        if (!string.IsNullOrWhiteSpace(connectedOrderNumber))
        {
            var container = ReadOnlyArticleObjectManager.GetArticleContainerOfType(SizerMotor,
                ArticleContainerType.AdapterGearbox.ContainerName());
            if (container != null)
            {
                var gearboxArticles = ReadOnlyArticleObjectManager.GetArticlesFromContainer(container).ToList();
                // Restores the persisted gearbox articles into domain objects so their order
                // numbers can be compared.
                var restoredArticles = ReadOnlyArticlePersistence.RestoreArticles(gearboxArticles)
                    .Select(x => ArticleWithQuantityMapper.ToDomain(x)).ToList();
                // A match is either the first four characters of the separated order number or the
                // whole unseparated order number, e.g. connected "AB12XYZ" matches an article
                // whose separated number starts with "AB12".
                var isConnectedToGearbox = restoredArticles.Any(x =>
                    x.OrderNumberWithSeparators[..4] == connectedOrderNumber[..4] ||
                    x.OrderNumber == connectedOrderNumber);

                if (isConnectedToGearbox)
                    articleContainerTypeString = ArticleContainerType.AdapterGearbox.ContainerName();
            }
        }

        var articleContainer =
            ReadOnlyArticleObjectManager.GetArticleContainerOfType(SizerMotor, articleContainerTypeString);

        var manufacturerNameOfPersistedPrimaryArticle = GetManufacturerNameOfPersistedPrimaryArticle(articleContainer);

        var newArticles = ArticleSerializationHelper
            .GetArticlesWithQuantities(
                configuration?.OrderNumbers, manufacturerNameOfPersistedPrimaryArticle)
            .Select(x =>
                new ArticleWithQuantity(x.OrderNumber, x.Type, x.Quantity * numberOfMotors,x.ManufacturerName))
            .ToList();

        var newDeviceName = ArticleWithQuantity.AddHyphens(configuration?.OrderNumbers?.PrimaryOrderNumber);
        newDeviceName = newDeviceName[..Math.Min(newDeviceName.Length, 95)];

        var isUpdateNeeded4DeviceName = IsUpdateNeeded4DeviceName(newDeviceName);
        var updateNeeded4Articles = ArticleSerializationHelper.CheckIfUpdateNeeded4NonDqArticlesInContainer(ReadOnlyMotor,
            articleContainerTypeString, newArticles);

        var isDriveTrain = DriveTrainNetworkHelper.IsDriveTrainConfigured(ReadOnlyMotor, configuration?.ConfigConsequence);
        var atexLabel = DriveTrainNetworkHelper.GetAtexLabelFromConfiguration(ReadOnlyMotor, configuration?.ConfigConsequence);
        // Here the network refresh is nested under the article update, so a name-only change
        // leaves the drive-train networks alone.
        if (updateNeeded4Articles || isUpdateNeeded4DeviceName)
        {
            CommandProvider.Create("ID_ChangedMotorOptions", graph =>
            {
                var motorPersistence = new MotorPersistence(new TstPropertyPersistence(graph));
                var writableDevice = graph.GetWriter(ReadOnlyMotor);

                if (writableDevice is not null)
                {
                    if (isUpdateNeeded4DeviceName) SetDeviceNameInTransaction(motorPersistence, newDeviceName);

                    if (updateNeeded4Articles)
                    {
                        UpdateContainerArticlesInTransaction(articleContainer, newArticles, graph);

                        DriveTrainNetworkHelper.UpdateDriveTrainNetworks(
                            graph, writableDevice, isDriveTrain, atexLabel, numberOfMotors);
                    }
                }

            }).Execute(null);
        }

        // The configuration is merged with no partner configuration, and the flag is then computed
        // again from the same merged values.
        var (mergedMessage, mergedState, mergedConsequences, _) = MergeConfiguration(configuration, null);
        var isUpdateNeeded4ConfigStatus =
            IsUpdateNeeded4ConfigStatus(mergedMessage, mergedState, mergedConsequences);

        UpdateConfigStatus(isUpdateNeeded4ConfigStatus, mergedMessage, mergedState, mergedConsequences);
    }

    /// <summary>
    /// Reads the persisted resistor flag for the bound motor; the drive-system save compares the
    /// configured flag with it.
    /// </summary>
    public bool IsDriveSystemCustomBrakingResistorSelected()
    {
        return ReadOnlyMotorPersistence.IsDriveSystemCustomBrakingResistorSelected(SizerMotor);
    }

    private void UpdateDriveSystemCustomBrakingResistorSelectionInTransaction(
        IMotorPersistence motorPersistence, bool customBrakingResistorSelected)
    {
        if (customBrakingResistorSelected)
            motorPersistence.SetDriveSystemCustomBrakingResistorSelected(SizerMotor, true);
        else motorPersistence.DeleteDriveSystemCustomBrakingResistorSelected(SizerMotor);
    }

    /// <summary>
    /// Picks the first article in the container whose persisted type is Motor and returns its
    /// manufacturer name, or an empty string if no such article exists.
    /// </summary>
    private string GetManufacturerNameOfPersistedPrimaryArticle(SizerArticleContainer container)
    {
        var articleMotor = ReadOnlyArticleObjectManager.GetArticlesFromContainer(container)
            .FirstOrDefault(x => ReadOnlyArticlePersistence.GetArticleType(x) == PersistedArticleType.Motor);

        if (articleMotor != null) return ReadOnlyArticlePersistence.GetManufacturerName(articleMotor);

        return string.Empty;
    }

    /// <summary>
    /// Replaces the non-DQ articles of one container inside the running command; a null container
    /// makes it return silently without any change.
    /// </summary>
    private void UpdateContainerArticlesInTransaction(SizerArticleContainer articleContainer,
        IEnumerable<ArticleWithQuantity> articles, IGraph graph)
    {
        if (articleContainer is null) return;

        // The accessors, object manager and persistence are bound to the command's graph so that
        // deletes and stores become part of that transaction rather than going through the
        // read-only services.
        var propertyAccessor = new PersistenceAccessor();
        propertyAccessor.Set(new TstPropertyPersistence(graph));

        var graphAccessor = new GraphAccessor();
        graphAccessor.Set(graph);

        var sizerObjectManager = new SizerObjectManager(graphAccessor);
        var articlePersistence = new ArticlePersistence(propertyAccessor, sizerObjectManager);

        // Existing entries are read through the read-only manager and then passed in as the set to
        // delete from.
        var existingArticles = ReadOnlyArticleObjectManager.GetArticlesFromContainer(articleContainer);
        articlePersistence.DeleteNonDqArticlesOnlyFromContainer(articleContainer, existingArticles);

        // Each unit of quantity is stored as its own entry, e.g. an article with quantity 2 yields
        // two identical persisted articles, and quantity 0 stores nothing.
        foreach (var article in articles)
            for (var i = 0; i < article.Quantity; i++)
                articlePersistence.StoreOneArticleInArticleContainer(articleContainer,
                    ArticleWithQuantityMapper.ToPersisted(article));
    }

    /// <summary>
    /// Writes message, state and serialized consequences together in one batch; with Storage nulled
    /// by Deinitialize the call does nothing.
    /// </summary>
    private void UpdateConfigStatus(bool isUpdateNeeded4ConfigStatus, string mergedMessage,
        ResultState mergedState, IDictionary<string, object> mergedConsequences)
    {
        if (!isUpdateNeeded4ConfigStatus) return;

        Storage?.MakeBatchChanges(
            [
                PersistentStorageChange.SetValue(ReadOnlyMotor, "ConfigurationEngineStatusMessage",
                    mergedMessage),
                PersistentStorageChange.SetValue(ReadOnlyMotor, "ConfigurationEngineStatus",
                    (int)mergedState),
                PersistentStorageChange.SetValue(ReadOnlyMotor, "ConfigurationEngineConsequences",
                    ConfigDataSerializationHelper.SerializeConfigEngineConsequences(mergedConsequences))
            ]
        );
    }

    /// <summary>
    /// Combines two configurations, either of which may be null, into one message, state and
    /// consequence set, and reports whether storage already holds exactly these.
    /// </summary>
    private (string mergedMessage, ResultState mergedState, IDictionary<string, object> mergedConsequences, bool
        isUpdateNeeded4ConfigStatus)
        MergeConfiguration(IConfiguration configurationA, IConfiguration configurationB)
    {
        // The merger receives configurationB first and configurationA second.
        var merger =
            new ConfigurationMerger(configurationB, configurationA);
        var mergedMessage = merger.MergedMessage;
        var mergedState = merger.MergedState;
        var mergedConsequences = merger.MergedConsequences;
        var isUpdateNeeded4ConfigStatus = IsUpdateNeeded4ConfigStatus(mergedMessage, mergedState, mergedConsequences);

        return (mergedMessage, mergedState, mergedConsequences, isUpdateNeeded4ConfigStatus);
    }

    /// <summary>
    /// Returns true unless all three stored values can be read and each equals its merged
    /// counterpart.
    /// </summary>
    private bool IsUpdateNeeded4ConfigStatus(string mergedMessage, ResultState mergedState,
        IDictionary<string, object> mergedConsequences)
    {
        var message = "";
        var ms = new Dictionary<string, object>();

        // The reads short-circuit, so if the stored state is missing the message and consequences
        // are not read and the method returns true, forcing a first write.
        if (TryGetConfigEngineResultState(out var state) && TryGetConfigEngineResultMessage(out message) &&
            TryGetConfigEngineConsequences(out ms))
            return message != mergedMessage || state != mergedState || !ms.DictionariesEqual(mergedConsequences);

        return true;
    }

    /// <summary>
    /// Compares the persisted device name with the new one, so the name is only written when it
    /// actually changes.
    /// </summary>
    private bool IsUpdateNeeded4DeviceName(string newDeviceName)
    {
        return ReadOnlyMotorPersistence.GetDeviceName(SizerMotor) != newDeviceName;
    }

    /// <summary>
    /// Called inside a command with the transaction-bound persistence; a null persistence throws
    /// ArgumentNullException.
    /// </summary>
    public void SetDeviceNameInTransaction(IMotorPersistence motorPersistence, string newDeviceName)
    {
        ArgumentNullException.ThrowIfNull(motorPersistence);
        motorPersistence.SetDeviceName(SizerMotor, newDeviceName);
    }

    private bool TryGetConfigEngineResultState(out ResultState state)
    {
        return Storage.TryGetValue(ReadOnlyMotor, "ConfigurationEngineStatus", out state);
    }

    private bool TryGetConfigEngineResultMessage(out string message)
    {
        return Storage.TryGetValue(ReadOnlyMotor, "ConfigurationEngineStatusMessage", out message);
    }

    /// <summary>
    /// On a missing stored value the out dictionary stays empty and the method returns false;
    /// otherwise the stored JSON string is deserialized and cast to a Dictionary.
    /// </summary>
    private bool TryGetConfigEngineConsequences(out Dictionary<string, object> configConsequences)
    {
        configConsequences = new Dictionary<string, object>();
        if (Storage.TryGetValue(ReadOnlyMotor, "ConfigurationEngineConsequences", out string consequenceJsonString))
        {
            configConsequences = (Dictionary<string, object>)ConfigDataSerializationHelper.DeserializeConfigEngineConsequences(consequenceJsonString);
            return true;
        }
        else
        {
            return false;
        }
    }
}
