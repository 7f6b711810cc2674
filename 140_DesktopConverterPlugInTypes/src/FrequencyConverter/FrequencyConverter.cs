/*
 * Wraps one frequency-converter device of the project graph and reads and writes its selected base
 * type, articles, DQ participant containers, product filters, dimensioning settings, validation
 * results and UI expander states. Getters read the current state on each call, either through a
 * read-only converter persistence or through the session storage. Graph edits are wrapped in
 * SizerCommand instances. Each command callback receives a writable graph, gets a writer for the
 * device and builds a ConverterPersistence bound to that graph. Most setters first compare the new
 * value with the stored one and only run a command when something differs, while validation
 * results are written to or removed from the session storage directly as one batch.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;

using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.ArticleProperties;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.Converter.PlugIn.Types.Common;
using Desktop.DQ.PlugIn.Types;

using Cyravex.Collections;
using Cyravex.Plugin;
using Cyravex.Plugin.UI;

using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.Persistence;
using Shared.Common.PlugIn.SerializationHelper;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.FrequencyConverter.VS_ValidateFreqConv;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainServices.Common.ConfigurationConsequences;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Converter.Infrastructure.Interfaces.Persistence.DataModels;
using Shared.Converter.Infrastructure.Interfaces.ProjectNavigation;
using Shared.Converter.Infrastructure.Persistence;
using Shared.DQ.Infrastructure.Adapter.Interfaces;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;
using Shared.Common.Infrastructure.PropertyNames;
using Shared.Common.Infrastructure.PropertyNames.Converter;

using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;

using ValidationResult = Shared.Common.DomainModel.Commons.Enums.ValidationResult;

#endregion

namespace Desktop.Converter.PlugIn.Types.FrequencyConverter;

/// <summary>
/// Adapter over a single read-only device. Every persisted value is addressed through that device,
/// either as a session-storage entry on the device or through a SizerFrequencyConverter key built
/// from its id. The getters here keep no copies of stored values, so they always reflect what was
/// last written.
/// </summary>
public class FrequencyConverter : IFrequencyConverter, IExpanderStateStoreDevice, IEquipmentInfoProvider
{
    /// <summary>
    /// The three guards below cover only the device, the service container and the resolver. The
    /// read-only property persistence and the graph change dispatcher are stored as given. The
    /// low-voltage flag is only kept so GetIsLowVoltageSupplySystem can return it.
    /// </summary>
    public FrequencyConverter(
        bool isLowVoltageSupplySystem,
        IReadOnlyDevice frequencyConverter,
        IBackendServiceContainer tstServices,
        IInstanceProvider resolver,
        IReadOnlyPropertyPersistence readOnlyPropertyPersistence,
        IGraphChangeDispatcher graphChangeDispatcher)
    {
        ArgumentNullException.ThrowIfNull(frequencyConverter);
        ArgumentNullException.ThrowIfNull(tstServices);
        ArgumentNullException.ThrowIfNull(resolver);

        _isLowVoltageSupplySystem = isLowVoltageSupplySystem;
        _frequencyConverter = frequencyConverter;
        Id = frequencyConverter.Id;
        _tstServices = tstServices;
        _storage = tstServices.SessionStorage;
        // Both resolved services are mandatory. When the resolver returns null, the constructor
        // throws a NullReferenceException that carries the field name, so no instance is created
        // without them.
        _dbFreqConv = resolver.Resolve<IDBAdapterForFreqConv>()
                      ?? throw new NullReferenceException("_dbFreqConv");
        _sizerGlobalization = resolver.Resolve<ISizerDesktopGlobalization>()
                              ?? throw new NullReferenceException("_sizerGlobalization");
        _graphChangeDispatcher = graphChangeDispatcher;

        // Built from the device id. This object is the key passed to every ConverterPersistence
        // and ReadOnlyConverterPersistence call in the class, so reads and writes address the same
        // device.
        SizerFrequencyConverter = new SizerFrequencyConverter(frequencyConverter.Id);

        // The same read-only persistence instance is used by the getters and by the
        // simple-load-settings object created next, so both read the same stored values.
        ReadOnlyConverterPersistence = new ReadOnlyConverterPersistence(readOnlyPropertyPersistence);
        _defineSimpleLoadSettings = new ConverterSimpleLoadSettings(ReadOnlyConverterPersistence, SizerFrequencyConverter);

        // The DRIVE-CLiQ adapter works on the same device and storage, receives the same
        // dispatcher, and is fixed to the single-axis topology type.
        DriveCliq = new DriveCliqAdapter(_frequencyConverter, _storage, TopologyType.SingleAxis, graphChangeDispatcher);
    }

    private readonly bool _isLowVoltageSupplySystem;
    /// <summary>
    /// Read-only view of the device. Writes first obtain a writer inside a command through
    /// GetWriter(_frequencyConverter).
    /// </summary>
    private readonly IReadOnlyDevice _frequencyConverter;
    private readonly IBackendServiceContainer _tstServices;
    /// <summary>
    /// Session storage holding validation states, validation results and expander states. Methods
    /// that use it write without a SizerCommand.
    /// </summary>
    private readonly IPersistentStorage _storage;
    private readonly ISizerGlobalization _sizerGlobalization;
    /// <summary>
    /// Database adapter used for product data lookups and for the auxiliary current consumptions
    /// checked by Has24VConsumption.
    /// </summary>
    private readonly IDBAdapterForFreqConv _dbFreqConv;
    private readonly ConverterSimpleLoadSettings _defineSimpleLoadSettings;
    private readonly IGraphChangeDispatcher _graphChangeDispatcher;

    private ReadOnlyConverterPersistence ReadOnlyConverterPersistence { get; }
    private SizerFrequencyConverter SizerFrequencyConverter { get; }

    #region public methods

    public IDriveCliqAdapter DriveCliq { get; }
    /// <summary>
    /// Explicit interface member that returns the same adapter instance, typed as the read-only
    /// interface.
    /// </summary>
    IReadOnlyDriveCliqAdapter IReadOnlyFrequencyConverter.DriveCliq => DriveCliq;

    public double? GetMaxDcLinkVoltage()
    {
        return ReadOnlyConverterPersistence.GetMaxDCLinkVoltage(SizerFrequencyConverter);
    }

    /// <summary>
    /// Builds the product id from the persisted base-type data id and product family. Returns null
    /// when no data id is stored. It also returns null when the constructed id reports an empty
    /// OrderNumber, so callers get either null or an id with an order number.
    /// GetSelectedBaseTypeOrderNumber and GetSelectedBaseTypeSeriesId both depend on this.
    /// </summary>
    public FreqConvProductId GetSelectedProductId()
    {
        var orderNumber = ReadOnlyConverterPersistence.GetDataIdBasetype(SizerFrequencyConverter);
        if (string.IsNullOrEmpty(orderNumber)) return null;
        var productId = new FreqConvProductId(orderNumber, ReadOnlyConverterPersistence.GetProductFamilyBasetype(SizerFrequencyConverter));
        return string.IsNullOrEmpty(productId.OrderNumber) ? null : productId;
    }

    /// <summary>
    /// Must run inside a command, because it writes through a persistence bound to the given graph.
    /// A null information object is ignored. Otherwise it writes the derived device name, base-type
    /// data id, product family and maximum DC-link voltage.
    /// </summary>
    public void SetBaseTypeInformationInTransaction(FreqConvBasetypeInformation basetypeInformation, IGraph graph)
    {
        if (basetypeInformation == null) return;
        var persistence = GetConverterPersistence(graph);
        var deviceName = DetermineDeviceName(basetypeInformation.ProductFamilyShortDescription, basetypeInformation.RatedCurrent,
                                             basetypeInformation.MaxCurrent);
        persistence.SetName(SizerFrequencyConverter, deviceName);
        persistence.SetDataIdBasetype(SizerFrequencyConverter, basetypeInformation.DataId.DataIdBaseType);
        persistence.SetProductFamilyBasetype(SizerFrequencyConverter, basetypeInformation.ProductFamily);
        persistence.SetMaxDCLinkVoltage(SizerFrequencyConverter, basetypeInformation.MaxDcLinkVoltage);
    }

    /// <summary>
    /// Joins the family description and both currents, each formatted with at most two decimals and
    /// no trailing zeros. For example, "FAM" with 12.5 and 18.0 gives "FAM 12.5/18 A" under a
    /// culture that uses a dot as the decimal separator. IsUpdateNeeded4FreqConvBaseTypeInformation
    /// builds the same string to detect name changes, so both must stay identical.
    /// </summary>
    private static string DetermineDeviceName(string productFamilyShortDescription, double ratedCurrent, double maxCurrent)
    {
        var deviceName = productFamilyShortDescription;
        // ToString uses the current culture, so the decimal separator in the stored name follows
        // the culture active when the name is built.
        deviceName += $" {ratedCurrent.ToString("0.##")}/{maxCurrent.ToString("0.##")}";
        deviceName += " A";
        return deviceName;
    }

    /// <summary>
    /// Computes four independent change flags from the current stored state before opening any
    /// command: base type, order-number articles, DQ containers and removal of non-config DQ
    /// articles. The command runs only if at least one flag is set, and inside it each step runs
    /// only for its own flag. A null configuration still passes null to the extraction and article
    /// helpers and skips the delete check.
    /// </summary>
    public void SetSelectedBaseTypeAndOptions(FreqConvBasetypeInformation baseTypeInformation, IConfiguration configuration)
    {
        var converterConseq = ExtractConverterConfigurationConsequences.ExtractDimensioningData(configuration?.ConfigConsequence);
        var updateNeeded4BaseTypeInformation = IsUpdateNeeded4FreqConvBaseTypeInformation(baseTypeInformation);
        var orderNumbersForProducts = ArticleSerializationHelper.GetArticlesWithQuantities(configuration?.OrderNumbers);
        // This call dereferences configuration.ConfigConsequence, so it only runs for a non-null configuration.
        var isDeleteNeeded4FreqConvNonConfigDqArticles = configuration != null && IsDeleteNeeded4FreqConvNonConfigDqArticles(configuration);
        // Compares the desired articles with those restored from the device. The articles are only
        // rewritten when they differ.
        var updateNeeded4Articles = ArticleSerializationHelper.CheckIfUpdateNeeded4Articles(_frequencyConverter, orderNumbersForProducts);
        var updateNeeded4DqContainer = IsUpdateNeeded4FreqConvDqContainer(converterConseq);
        if (updateNeeded4BaseTypeInformation || updateNeeded4Articles || updateNeeded4DqContainer || isDeleteNeeded4FreqConvNonConfigDqArticles)
            new SizerCommand(CommonCommandNames.CommandNameIdSetFreqConvBaseType, graphAccessor =>
            {
                // Without a writer for the device, the command ends without changing anything.
                var frequencyConverter = graphAccessor.GetWriter(_frequencyConverter);
                if (frequencyConverter == null) return;

                // Refresh CPD connections data before updating frequency converter to retrieve cpd connections data
                // for later update
                var cpdConnectionsRefresher = new CpdConnectionRefresher(frequencyConverter);
                // The snapshot must be taken before any update below and is handed back to
                // RefreshConnectionsData as the last step. Moving either call would restore
                // connection data from the wrong state.
                var connectionData = cpdConnectionsRefresher.GetCpdConnectionsData();

                if (updateNeeded4BaseTypeInformation)
                    SetBaseTypeInformationInTransaction(baseTypeInformation, graphAccessor);
                if (updateNeeded4Articles)
                {
                    // The factory receives the configuration consequences. Its method is passed on
                    // as the callback applied to the article containers created when the articles
                    // are stored.
                    var articlePropertiesFactory = new ConverterArticlePropertiesFactory(configuration?.ConfigConsequence);
                    UpdateFreqConvArticlesInTransaction(orderNumbersForProducts, frequencyConverter, graphAccessor,
                                                        articlePropertiesFactory.CreateAdditionalPropertiesForConverter);
                }
                if (updateNeeded4DqContainer) UpdateFreqConvDqContainerInTransaction(frequencyConverter, converterConseq, graphAccessor);
                if (isDeleteNeeded4FreqConvNonConfigDqArticles)
                    DeleteFreqConvNonConfigDqArticlesAndExternalDqConnectionsInTransaction(graphAccessor, frequencyConverter);

                // Supply topology change?
                IReadOnlyGroup drivingGroup = null;
                // Finds the group that drives this converter. If the parent of the converter's
                // group is a load distribution group, the driving group is one level higher.
                // Example: converter group G with parent L, where L is a load distribution group,
                // gives L's parent; otherwise G's parent is used. A null at any level yields null,
                // and nothing is dispatched.
                if (_frequencyConverter.GetGroup()?.GetParent()?.IsLoadDistributionGroup() == true)
                    drivingGroup = _frequencyConverter.GetGroup()?.GetParent()?.GetParent();
                else
                    drivingGroup = _frequencyConverter.GetGroup()?.GetParent();
                // Only a coupled single-axis DC-link group is notified. The change lists this
                // converter as an added converter and is bound to the same graph accessor as the
                // command.
                if (drivingGroup != null && drivingGroup.IsCoupledSingleAxisDcLink())
                    _graphChangeDispatcher.Dispatch(new DcLinkComponentChange(graphAccessor, drivingGroup.Id) { AddedConverters = [_frequencyConverter.Id] });

                // Refresh cpd connections data to restore updated data
                cpdConnectionsRefresher.RefreshConnectionsData(graphAccessor, connectionData);
            }).Execute();
    }

    /// <summary>
    /// Goes through every FreqConvDqParticipantTypes value. For each type whose stored participant
    /// id differs from the id in the consequences, it creates, updates or removes the matching DQ
    /// container. The enum member name is stored as the participant type, so existing containers
    /// are only found while the member names stay the same.
    /// </summary>
    public void UpdateFreqConvDqContainerInTransaction(IDevice fcDevice, ConverterConfigurationConsequences converterConseq, IGraph graph)
    {
        // The comparison reads the stored id through the read-only device, while the change below
        // is written to fcDevice.
        foreach (FreqConvDqParticipantTypes dqType in Enum.GetValues(typeof(FreqConvDqParticipantTypes)))
            if (IsUpdateNeeded4FreqConvDqContainerOfType(dqType, converterConseq))
            {
                var participantTypeId = dqType.GetSelectedIdInConverterConsequences(converterConseq);
                SetSelection4DqContainerInTransaction(fcDevice, Enum.GetName(dqType), participantTypeId, graph);
            }
    }

    /// <summary>
    /// First, for each DRIVE-CLiQ connection container, collects the external DQ articles and
    /// removes them from their own parent containers. Then it deletes from fcDevice every article
    /// container whose type is in the non-config DQ type list. Must run inside a command, because
    /// the removals use writers from the given graph.
    /// </summary>
    public void DeleteFreqConvNonConfigDqArticlesAndExternalDqConnectionsInTransaction(IGraph graph, IDevice fcDevice)
    {
        var driveCliqConnectionContainers = _frequencyConverter.GetContainers()
                                                               .Where(container => container.ContainerType == CommonNamesInTST.ContainerType_DriveCliqConnection)
                                                               .ToList();
        foreach (var container in driveCliqConnectionContainers)
        {
            var wrapper = new DriveCliqLogicalConnectionWrapper(container);
            // Grouping by parent container gives one dictionary key per container, so ToDictionary
            // meets no duplicate key. Each container then receives a single Remove call with all
            // its articles.
            var dict = wrapper.GetExternalDQArticles().GroupBy(x => x.GetParentContainer())
                              .ToDictionary(x => x.Key, x => x.ToArray());
            foreach (var removalData in dict)
            {
                var writableTargetContainer = graph?.GetWriter(removalData.Key);
                // A null graph or a container without writer is skipped, and its external articles
                // stay in place.
                if (writableTargetContainer == null) continue;
                writableTargetContainer.Remove(removalData.Value);
            }
        }
        // This deletion runs even when no connection container exists.
        ArticleSerializationHelper.DeleteArticleContainers(fcDevice, new HashSet<string>(CommonNamesInTST.SizerFreqConvNonConfigDQContainerTypes));
    }

    /// <summary>
    /// Handles four cases. No container and no id: nothing happens. No container but an id: a
    /// container is created and tagged with type and id. An existing container with an id: only the
    /// id is overwritten. An existing container without an id: the container is removed.
    /// </summary>
    private void SetSelection4DqContainerInTransaction(IDevice fcDevice, string dqParticipantTypeName, string dqParticipantId, IGraph graph)
    {
        var converterPersistence = GetConverterPersistence(graph);
        var dqContainer = GetDqContainer4ParticipantOfType(fcDevice, dqParticipantTypeName);
        // A null or empty id means the participant is no longer selected.
        var hasId = !string.IsNullOrEmpty(dqParticipantId);

        if (dqContainer == null)
        {
            if (!hasId) return;

            dqContainer = fcDevice.CreateContainer(ConverterGraphContainerNames.ContainerType_DqParticipant);
            // If the device cannot create the container, nothing is stored for this participant.
            if (dqContainer == null) return;
            var containerData = new SizerArticleContainer(dqContainer.Id);
            // The type must be written because both GetDqContainer4ParticipantOfType overloads
            // find containers by comparing this stored type with the enum name.
            converterPersistence.SetDqParticipantType(containerData, dqParticipantTypeName);
            converterPersistence.SetDqParticipantId(containerData, dqParticipantId);
        }
        else
        {
            if (!hasId)
            {
                fcDevice.Remove(dqContainer);
                return;
            }
            var containerData = new SizerArticleContainer(dqContainer.Id);
            converterPersistence.SetDqParticipantId(containerData, dqParticipantId);
        }
    }

    /// <summary>
    /// Returns true at the first type whose stored and requested ids differ. Returns false only
    /// when every type matches, including when both sides are empty for all types.
    /// </summary>
    public bool IsUpdateNeeded4FreqConvDqContainer(ConverterConfigurationConsequences converterConseq)
    {
        foreach (FreqConvDqParticipantTypes dqType in Enum.GetValues(typeof(FreqConvDqParticipantTypes)))
            if (IsUpdateNeeded4FreqConvDqContainerOfType(dqType, converterConseq))
                return true;
        return false;
    }

    /// <summary>
    /// Expects a non-null configuration, because ConfigConsequence is read directly. Any non-empty
    /// Selected_CU limit makes the result false regardless of containers. Otherwise the result is
    /// true exactly when the device has at least one container whose type is in the non-config DQ
    /// type list.
    /// </summary>
    public bool IsDeleteNeeded4FreqConvNonConfigDqArticles(IConfiguration freqConvConfiguration)
    {
        // no config limit is active?
        if (!string.IsNullOrEmpty(CommonConfigurationConsequenceFunctions.GetStringLimit(freqConvConfiguration.ConfigConsequence,
                                                                                         ConfigurationConsequenceList.Selected_CU)))
            return false;
        // are articles for current drive cliq configuration available?
        if (_frequencyConverter.GetContainers().Any(container =>
                                                        CommonNamesInTST.SizerFreqConvNonConfigDQContainerTypes.ToList()
                                                                        .Contains(container.ContainerType)))
            return true;
        return false;
    }

    /// <summary>
    /// When both ids are null or whitespace, no update is needed. Otherwise the ids are compared as
    /// strings. Examples: stored "A" and requested null give true; stored "A" and requested "A"
    /// give false; stored " " and requested null give false, because both count as empty.
    /// </summary>
    private bool IsUpdateNeeded4FreqConvDqContainerOfType(FreqConvDqParticipantTypes dqParticipantType, ConverterConfigurationConsequences converterConseq)
    {
        var containerId = GetDqParticipantId4Type(Enum.GetName(dqParticipantType));
        var hasContainerId = !string.IsNullOrWhiteSpace(containerId);
        var propertyId = dqParticipantType.GetSelectedIdInConverterConsequences(converterConseq);
        var hasPropertyId = !string.IsNullOrWhiteSpace(propertyId);

        if (!hasContainerId && !hasPropertyId) return false;
        // Plain string inequality, so values that differ only in case or surrounding spaces count
        // as different when at least one side is non-blank.
        return containerId != propertyId;
    }

    /// <summary>
    /// Returns null for an empty type name, for a missing container, or for a container with an
    /// empty id. Otherwise it returns the participant id stored on the container.
    /// </summary>
    private string GetDqParticipantId4Type(string dqType)
    {
        if (string.IsNullOrEmpty(dqType)) return null;
        var container = GetDqContainer4ParticipantOfType(dqType);
        if (container == null || string.IsNullOrEmpty(container.Id)) return null;
        var containerData = new SizerArticleContainer(container.Id);
        return ReadOnlyConverterPersistence.GetDqParticipantId(containerData);
    }

    /// <summary>
    /// Returns the first DQ participant container whose stored type equals dqType. If several
    /// containers match, only the first is used. This overload searches the read-only device; the
    /// next one searches a writable device inside a command.
    /// </summary>
    private IReadOnlyArticleContainer GetDqContainer4ParticipantOfType(string dqType)
    {
        return _frequencyConverter.GetContainers().FirstOrDefault(x => x.ContainerType == ConverterGraphContainerNames.ContainerType_DqParticipant
                                                                  && dqType == ReadOnlyConverterPersistence.GetDqParticipantType(new SizerArticleContainer(x.Id)));
    }

    /// <summary>
    /// A null device yields null. The stored type is read through the read-only persistence in both
    /// overloads.
    /// </summary>
    private IArticleContainer GetDqContainer4ParticipantOfType(IDevice device, string dqType)
    {
        if (device == null) return null;
        return device.GetContainers().FirstOrDefault(x => x.ContainerType == ConverterGraphContainerNames.ContainerType_DqParticipant
                                                     && dqType == ReadOnlyConverterPersistence.GetDqParticipantType(new SizerArticleContainer(x.Id)));
    }

    /// <summary>
    /// Counts selected cabinet options by whether a non-blank participant id is stored for each
    /// type. SMC10 and SMC20 can be 0 or 1, while SMC30 sums two participant types and can reach 2.
    /// Example: SMC10 and both SMC30 entries selected gives (1, 0, 2).
    /// </summary>
    public (int smc10Quantity, int smc20Quantity, int smc30Quantity) GetSelectedCabinetOptionSmcInfo()
    {
        var sizeSmc10Quantity = 0;
        var selectedDQSMC10Id = GetDqParticipantId4Type(Enum.GetName(FreqConvDqParticipantTypes.DqParticipantType_SMC10));
        if (!string.IsNullOrWhiteSpace(selectedDQSMC10Id)) sizeSmc10Quantity++;

        var sizeSmc20Quantity = 0;
        var selectedDQSMC20Id = GetDqParticipantId4Type(Enum.GetName(FreqConvDqParticipantTypes.DqParticipantType_SMC20));
        if (!string.IsNullOrWhiteSpace(selectedDQSMC20Id)) sizeSmc20Quantity++;

        var sizeSmc30Quantity = 0;
        var selectedDQSMC30_1Id = GetDqParticipantId4Type(Enum.GetName(FreqConvDqParticipantTypes.DqParticipantType_SMC30_1));
        var selectedDQSMC30_2Id = GetDqParticipantId4Type(Enum.GetName(FreqConvDqParticipantTypes.DqParticipantType_SMC30_2));
        if (!string.IsNullOrWhiteSpace(selectedDQSMC30_1Id)) sizeSmc30Quantity++;
        if (!string.IsNullOrWhiteSpace(selectedDQSMC30_2Id)) sizeSmc30Quantity++;

        return (sizeSmc10Quantity, sizeSmc20Quantity, sizeSmc30Quantity);
    }

    /// <summary>
    /// Checks the articles for 24V consumption in the database and collects the still-existing
    /// networks of the primary article. It then stores the articles in the "Inverter" container,
    /// applying the optional callback to created containers. GetConnectedNetworks also deletes the
    /// non-config DQ article containers, so calling this has that side effect too.
    /// </summary>
    public void UpdateFreqConvArticlesInTransaction(
        List<ArticleWithQuantity> articles,
        IDevice device,
        IReadOnlyGraph graphAccessor,
        Action<IArticleContainer> articleContainerCallbackAction = null)
    {
        var has24VConsumption = Has24VConsumption(articles);
        var connectedNetworks = GetConnectedNetworks(graphAccessor, device);
        ArticleSerializationHelper.StoreArticlesInArticleContainer(
            device, "Inverter",
            articles, has24VConsumption, connectedNetworks, articleContainerCallbackAction);
    }

    /// <summary>
    /// Only the entry whose DeviceId equals this converter's Id is applied. With a null list, an
    /// empty list or no matching entry, the command still executes but changes nothing.
    /// </summary>
    public void SetUpdatedArticles(IEnumerable<UpdatedDeviceArticles> updatedArticles)
    {
        new SizerCommand(CommonCommandNames.CommandRepairConfiguration, graphAccessor =>
        {
            if (updatedArticles?.Any() == true)
                SetUpdatedArticlesInTransaction(updatedArticles.FirstOrDefault(x => x.DeviceId == Id), graphAccessor);
        }).Execute();
    }

    private void SetUpdatedArticlesInTransaction(UpdatedDeviceArticles updatedDeviceArticles, IGraph graphAccessor)
    {
        // Needs both the device entry and a writer; otherwise nothing is written.
        if (updatedDeviceArticles == null) return;
        var writableDevice = graphAccessor.GetWriter(_frequencyConverter);
        if (writableDevice == null) return;

        // Get existing frequency converter articles
        var articles = ArticleSerializationHelper.RestoreArticles(_frequencyConverter);

        // Calculate fc quantities
        var fc = articles.FirstOrDefault(x => x.Type == ArticleType.PrimaryProduct);
        // Expects a PrimaryProduct article among the stored articles, because its quantity scales
        // every updated article. Example: converter quantity 3 and an updated article with
        // quantity 2 give a stored quantity of 6.
        var articleCount = fc.Quantity;

        // Update frequency converter articles
        updatedDeviceArticles.MergedNewOrderNumbers.ForEach(article =>
        {
            var updatedOrderNumbers = article.Value.Select(x =>
                                                               new ArticleWithQuantity(x.OrderNumber, x.Type, x.Quantity * articleCount, x.ManufacturerName));

            // Each merged entry is checked against the device's current articles and only written
            // when it differs. The check reads the read-only device view, while the write goes to
            // the writable device.
            if (ArticleSerializationHelper.CheckIfUpdateNeeded4Articles(_frequencyConverter, updatedOrderNumbers))
                UpdateFreqConvArticlesInTransaction(updatedOrderNumbers.ToList(), writableDevice, graphAccessor);
        });
    }

    /// <summary>
    /// Checks the derived name, the order number and the data id, in that order, and returns true
    /// at the first difference. A null argument returns false, so the caller skips the base-type
    /// update.
    /// </summary>
    public bool IsUpdateNeeded4FreqConvBaseTypeInformation(FreqConvBasetypeInformation baseTypeInformation)
    {
        if (baseTypeInformation == null) return false;
        var currentName = ReadOnlyConverterPersistence.GetName(SizerFrequencyConverter);
        var newName = DetermineDeviceName(baseTypeInformation.ProductFamilyShortDescription, baseTypeInformation.RatedCurrent, baseTypeInformation.MaxCurrent);
        if (!string.Equals(currentName, newName)) return true;
        // A missing ProductId or order number gives null. It therefore counts as equal only when
        // no order number is stored either.
        if (!string.Equals(GetSelectedBaseTypeOrderNumber(), baseTypeInformation?.ProductId?.OrderNumber)) return true;
        var currentDataId = GetSelectedBaseTypeDataId();
        // currentDataId is null when no data id is stored.
        if (!baseTypeInformation.DataId.Equals(currentDataId)) return true;
        return false;
    }

    /// <summary>
    /// Always executes a command, even when nothing is selected. Inside, it removes the base-type
    /// data id and product family, removes the external and non-config DQ articles, deletes all
    /// articles, and replaces the product-based name with a generated default name.
    /// </summary>
    public void DeleteSelectedProductAndOptions()
    {
        new SizerCommand(CommonCommandNames.CommandNameIdDeleteFreqConv, graphAccessor =>
        {
            var writableDevice = graphAccessor.GetWriter(_frequencyConverter);
            // The persistence is built before the writer check but is only used when a writer
            // exists.
            var persistence = GetConverterPersistence(graphAccessor);

            if (writableDevice != null)
            {
                persistence.DeleteDataIdBasetype(SizerFrequencyConverter);
                persistence.DeleteProductFamilyBasetype(SizerFrequencyConverter);
                DeleteFreqConvNonConfigDqArticlesAndExternalDqConnectionsInTransaction(graphAccessor, writableDevice);
                ArticleSerializationHelper.DeleteArticles(writableDevice, container =>
                {
                    // members of former article containers for external DQ participants save information in "HasConfiguredCuaAdapter"
                    // that is confusing, if the adapter isn't selected any longer -> remove this property here
                    container.RemoveProperty("HasConfiguredCuaAdapter");
                });
                // The name service creates the default name from the device's group and the
                // "ID_FrequencyConverter" key. This replaces the name written by
                // SetBaseTypeInformationInTransaction.
                var fcName = _tstServices.NameService.CreateName(writableDevice.GetGroup(), "ID_FrequencyConverter");
                persistence.SetName(SizerFrequencyConverter, fcName);
            }
        }).Execute();
    }

    /// <summary>
    /// An empty pure-text list is used for both the comparison and the store call, so only
    /// selection and range criteria are set here.
    /// </summary>
    public void SetProductFilterSettings(List<SelectionFilterCriteria> selectionFilterCriterias,
                                         List<RangeFilterCriteria> rangeFilterCriterias)
    {
        if (FilterSerializationHelper.IsUpdateNeeded4ProductFilterSettings(_frequencyConverter, selectionFilterCriterias, rangeFilterCriterias,
                                                                           new List<PureTextFilterCriteria>()))
            new SizerCommand(CommonCommandNames.CommandNameIdSetProductFilter, graphAccessor =>
            {
                var filteredDevice = graphAccessor.GetWriter(_frequencyConverter);
                if (filteredDevice != null)
                    FilterSerializationHelper.StoreFilters(filteredDevice, selectionFilterCriterias, rangeFilterCriterias,
                                                           new List<PureTextFilterCriteria>());
            }).Execute();
    }

    /// <summary>
    /// A null argument is ignored. The argument is compared with GetDimensioningSpecifications,
    /// which returns ConverterDimSpecs(false, false) when nothing is stored. So writing a value
    /// equal to that default when nothing is stored runs no command.
    /// </summary>
    public void SetDimensioningSpecifications(ConverterDimSpecs converterDimensioningSpecifications)
    {
        if (converterDimensioningSpecifications == null) return;
        if (converterDimensioningSpecifications.Equals(GetDimensioningSpecifications())) return;

        new SizerCommand(CommonCommandNames.CommandNameSetConverterDimSpecs, graphAccessor =>
        {
            var fcDevice = graphAccessor.GetWriter(_frequencyConverter);
            var persistence = GetConverterPersistence(graphAccessor);
            if (fcDevice != null)
                persistence.SetDimensioningSpecifications(SizerFrequencyConverter,
                                                          ConverterPersistenceMapper.ToPersisted(converterDimensioningSpecifications));
        }).Execute();
    }

    /// <summary>
    /// TryGetExtraCurrentsFor24V always returns true, so the write is skipped only when a mapped
    /// stored value exists and Equals the new one. A null mapped value or any difference runs the
    /// command.
    /// </summary>
    public void SetExtraRatedCurrent(NumericInputValue extraRatedCurrent)
    {
        // Only execute command if value has been changed
        var writeNeeded = true;
        if (TryGetExtraCurrentsFor24V(out var currentValue, out _)
            && currentValue != null && currentValue.Equals(extraRatedCurrent)) writeNeeded = false;
        if (writeNeeded)
            new SizerCommand(CommonCommandNames.CommandNameIdChangedAdditionalConsumption, graphAccessor =>
            {
                // A writer for the device is requested inside the command before the value is
                // written through the graph-bound persistence.
                graphAccessor.GetWriter(_frequencyConverter);
                var persistence = GetConverterPersistence(graphAccessor);
                persistence.SetExtraRatedCurrentFor24V(SizerFrequencyConverter, ConverterPersistenceMapper.ToPersisted(extraRatedCurrent));
            }).Execute();
    }

    public void SetExtraPeakCurrent(NumericInputValue extraPeakCurrent)
    {
        // Only execute command if value has been changed
        var writeNeeded = true;
        // Same rule as SetExtraRatedCurrent, applied to the peak value.
        if (TryGetExtraCurrentsFor24V(out _, out var currentValue)
            && currentValue != null && currentValue.Equals(extraPeakCurrent)) writeNeeded = false;
        if (writeNeeded)
            new SizerCommand(CommonCommandNames.CommandNameIdChangedAdditionalConsumption, graphAccessor =>
            {
                // A writer for the device is requested inside the command before the value is
                // written through the graph-bound persistence.
                graphAccessor.GetWriter(_frequencyConverter);
                var persistence = GetConverterPersistence(graphAccessor);
                persistence.SetExtraPeakCurrentFor24V(SizerFrequencyConverter, ConverterPersistenceMapper.ToPersisted(extraPeakCurrent));
            }).Execute();
    }

    public void SetValidationState(ValidationState validationState)
    {
        // Uninitialized is what GetValidationState reports when nothing is stored, so it cannot be written
        // as a real state.
        if (validationState == ValidationState.Uninitialized)
            throw new ArgumentException("Setting an uninitialized validation state is not allowed", nameof(validationState));

        // Writes the enum's integer value straight to the session storage, outside any command,
        // and only when it differs from the value GetValidationState reads.
        if (validationState != GetValidationState())
            _storage.SetValue(_frequencyConverter, FrequencyConverterStoragePropertyNames.ValidateFreqConvValidationState, (int)validationState);
    }

    /// <summary>
    /// Any result that is not a ValidateFreqConvResult, including null, clears the stored result
    /// entries. A result equal to the stored one causes no write.
    /// </summary>
    public void SetValidationResult(IConverterValidationResult converterValidationResult)
    {
        if (converterValidationResult is not ValidateFreqConvResult validationResult)
        {
            DeleteValidationResult();
            return;
        }

        // GetValidationResult returns null when any required entry is missing, so a partly stored
        // result is compared with null here.
        var validationResultInStorage = GetValidationResult() as ValidateFreqConvResult;
        // A null adjusted rated current or actual pulse frequency is stored as 0 and later reads
        // back as 0, not null. The 0 Hz error flag is true only when Ok_Converter_OperatingAt0Hz
        // is exactly false.
        if (!validationResult.Equals(validationResultInStorage))
        {
            // Create persistent storage changes batches, so we trigger only one notification.
            var writeChanges = new List<PersistentStorageChange>
            {
                PersistentStorageChange.SetValue(
                    _frequencyConverter, FrequencyConverterStoragePropertyNames.ValidateFreqConvDimensioningState, validationResult.DimensioningState),
                PersistentStorageChange.SetValue(
                    _frequencyConverter, FrequencyConverterStoragePropertyNames.ValidateFreqConvAdjustedRatedCurrent, validationResult.AdjustedRatedCurrent ?? 0),
                PersistentStorageChange.SetValue(
                    _frequencyConverter, FrequencyConverterStoragePropertyNames.ValidateFreqConvNotSupportedControlModes,
                    validationResult.NotSupportedControlModes.ToList().SerializeData()),
                PersistentStorageChange.SetValue(
                    _frequencyConverter, CommonStoragePropertyNames.HasBrakingResistorCatalogData, validationResult.HasBrakingResistorCatalogData),
                PersistentStorageChange.SetValue(
                    _frequencyConverter, FrequencyConverterStoragePropertyNames.DeratingFactors, validationResult.DeratingFactors),

                // Pulse frequency information
                PersistentStorageChange.SetValue(
                    _frequencyConverter, FrequencyConverterStoragePropertyNames.ActualPulseFrequency, validationResult.PulseFrequencyData.ActualPulseFrequency ?? 0),
                PersistentStorageChange.SetValue(
                    _frequencyConverter, "AvailablePulseFrequencies_FreqConv",
                    validationResult.PulseFrequencyData.AvailablePulseFrequencies.ToList().SerializeData()),

                PersistentStorageChange.SetValue(
                    _frequencyConverter, FrequencyConverterStoragePropertyNames.FreqConvOperatingAt0HzError,
                    validationResult.DimensioningState.Load.Ok_Converter_OperatingAt0Hz == false)
            };
            // Each optional value is either written or explicitly removed in the same batch, so a
            // value from an earlier result does not remain when the new result lacks it.
            if (validationResult.AdjustedRatedPower != null)
                writeChanges.Add(PersistentStorageChange.SetValue(
                                     _frequencyConverter, FrequencyConverterStoragePropertyNames.AdjustedRatedPower, (double)validationResult.AdjustedRatedPower));
            else
                writeChanges.Add(PersistentStorageChange.Remove(_frequencyConverter, FrequencyConverterStoragePropertyNames.AdjustedRatedPower));
            if (validationResult.AdjustedMaxCurrent != null)
                writeChanges.Add(PersistentStorageChange.SetValue(
                                     _frequencyConverter, FrequencyConverterStoragePropertyNames.AdjustedMaxCurrent, (double)validationResult.AdjustedMaxCurrent));
            else
                writeChanges.Add(PersistentStorageChange.Remove(_frequencyConverter, FrequencyConverterStoragePropertyNames.AdjustedMaxCurrent));
            if (validationResult.AdjustedMaxRegenerativeCurrent != null)
                writeChanges.Add(PersistentStorageChange.SetValue(
                                     _frequencyConverter, FrequencyConverterStoragePropertyNames.AdjustedMaxRegenerativeCurrent,
                                     (double)validationResult.AdjustedMaxRegenerativeCurrent));
            else
                writeChanges.Add(PersistentStorageChange.Remove(_frequencyConverter, FrequencyConverterStoragePropertyNames.AdjustedMaxRegenerativeCurrent));
            if (validationResult.ContinuousCurrent != null)
                writeChanges.Add(PersistentStorageChange.SetValue(
                                     _frequencyConverter, FrequencyConverterStoragePropertyNames.ContinuousCurrent, (double)validationResult.ContinuousCurrent));
            else
                writeChanges.Add(PersistentStorageChange.Remove(_frequencyConverter, FrequencyConverterStoragePropertyNames.ContinuousCurrent));
            // The warning is stored only as true and is removed otherwise. GetValidationResult
            // reads a missing entry as false.
            if (validationResult.MotorReactorNecessityWarning)
                writeChanges.Add(PersistentStorageChange.SetValue(
                                     _frequencyConverter, FrequencyConverterStoragePropertyNames.MotorReactorNecessityWarning, true));
            else
                writeChanges.Add(PersistentStorageChange.Remove(_frequencyConverter, FrequencyConverterStoragePropertyNames.MotorReactorNecessityWarning));

            // When the result carries no configuration engine result, the batch leaves the
            // existing engine status, message and consequences untouched.
            if (validationResult.ConfigurationEngineResult != null)
            {
                writeChanges.Add(PersistentStorageChange.SetValue(
                                     _frequencyConverter, CommonStoragePropertyNames.ConfigurationEngineStatus,
                                     (int)validationResult.ConfigurationEngineResult.State));
                writeChanges.Add(PersistentStorageChange.SetValue(
                                     _frequencyConverter, CommonStoragePropertyNames.ConfigurationEngineStatusMessage,
                                     validationResult.ConfigurationEngineResult.Message));
                // The consequences are stored as one serialized string.
                // TryGetConfigEngineConsequences reads them back with the matching deserializer.
                writeChanges.Add(PersistentStorageChange.SetValue(
                                     _frequencyConverter, CommonStoragePropertyNames.ConfigurationEngineConsequences,
                                     ConfigDataSerializationHelper.SerializeConfigEngineConsequences(validationResult.ConfigurationEngineResult
                                                                                                         .PrimaryConsequenceDictionary)));
            }

            _storage.MakeBatchChanges(writeChanges);
        }
    }

    public void DeleteValidationState()
    {
        // Removes only the validation state. The result entries are cleared separately by
        // DeleteValidationResult.
        _storage.Remove(_frequencyConverter, FrequencyConverterStoragePropertyNames.ValidateFreqConvValidationState);
    }

    /// <summary>
    /// Removes the result entries in one batch and leaves the validation state as it is.
    /// </summary>
    public void DeleteValidationResult()
    {
        var changes = new[]
        {
            PersistentStorageChange.Remove(_frequencyConverter, FrequencyConverterStoragePropertyNames.ValidateFreqConvDimensioningState),
            PersistentStorageChange.Remove(_frequencyConverter, FrequencyConverterStoragePropertyNames.ValidateFreqConvAdjustedRatedCurrent),
            PersistentStorageChange.Remove(_frequencyConverter, FrequencyConverterStoragePropertyNames.ValidateFreqConvNotSupportedControlModes),
            PersistentStorageChange.Remove(_frequencyConverter, CommonStoragePropertyNames.HasBrakingResistorCatalogData),
            PersistentStorageChange.Remove(_frequencyConverter, FrequencyConverterStoragePropertyNames.DeratingFactors),
            PersistentStorageChange.Remove(_frequencyConverter, FrequencyConverterStoragePropertyNames.ActualPulseFrequency),
            PersistentStorageChange.Remove(_frequencyConverter, "AvailablePulseFrequencies_FreqConv"),
            PersistentStorageChange.Remove(_frequencyConverter, CommonStoragePropertyNames.ConfigurationEngineStatus),
            PersistentStorageChange.Remove(_frequencyConverter, CommonStoragePropertyNames.ConfigurationEngineStatusMessage),
            PersistentStorageChange.Remove(_frequencyConverter, CommonStoragePropertyNames.ConfigurationEngineConsequences),
            PersistentStorageChange.Remove(_frequencyConverter, FrequencyConverterStoragePropertyNames.AdjustedRatedPower),
            PersistentStorageChange.Remove(_frequencyConverter, FrequencyConverterStoragePropertyNames.MotorReactorNecessityWarning)
        };
        _storage.MakeBatchChanges(changes);
    }

    /// <summary>
    /// A value equal to the stored one does nothing; for example, 4 and 4, or null and null. A null
    /// argument removes the stored requirement instead of writing a value.
    /// </summary>
    public void SetRequiredPulseFrequency(int? pulseFrequency)
    {
        // Only execute command if value has been changed
        var selectedPulseFrequency = GetSelectedPulseFrequency();
        if (selectedPulseFrequency == pulseFrequency) return;
        new SizerCommand(CommonCommandNames.CommandNameIdSetRequiredPulseFrequency, graphAccessor =>
        {
            graphAccessor.GetWriter(_frequencyConverter);
            var persistence = GetConverterPersistence(graphAccessor);
            if (pulseFrequency != null)
                persistence.SetRequiredPulseFrequency(SizerFrequencyConverter, (int)pulseFrequency);
            else
                persistence.DeleteRequiredPulseFrequency(SizerFrequencyConverter);
        }).Execute();
    }

    /// <summary>
    /// A container counts when its property string is exactly "True", which is what true.ToString()
    /// produces. The comparison is case-sensitive, so "true" does not match.
    /// </summary>
    public bool HasCuaConfigured()
    {
        return _frequencyConverter.GetContainers().Any(x => x.GetProperty("HasConfiguredCuaAdapter") == true.ToString());
    }

    /// <summary>
    /// Works like SetSelectedBaseTypeAndOptions, but without base type, CPD refresh or DC-link
    /// notification, and with an extra custom braking resistor flag. All flags are computed against
    /// the stored state before the command. The command runs only if any flag is set.
    /// </summary>
    public void SaveConfiguration(IConfiguration configuration)
    {
        var converterConseq = ExtractConverterConfigurationConsequences.ExtractDimensioningData(configuration?.ConfigConsequence);

        var orderNumbersProducts = ArticleSerializationHelper.GetArticlesWithQuantities(configuration?.OrderNumbers);
        var updateNeeded4Articles = ArticleSerializationHelper.CheckIfUpdateNeeded4Articles(_frequencyConverter, orderNumbersProducts);
        var updateNeeded4DqContainer = IsUpdateNeeded4FreqConvDqContainer(converterConseq);
        var updateNeeded4CustomBrakingResistor = false;
        var customBrakingResistorSelected = false;
        var isDeleteNeeded4FreqConvNonConfigDqArticlesAndDqConnections = false;
        // The braking resistor is only considered when the consequences contain its key. The
        // stored value must be a boxed bool, because it is unboxed with a direct cast.
        if (configuration?.ConfigConsequence != null && configuration.ConfigConsequence.PrimaryConsequenceDictionary
                                                                      .ContainsKey(ConfigurationConsequenceList.SelectedCustomBrakingResistor))
        {
            customBrakingResistorSelected = (bool)configuration.ConfigConsequence.PrimaryConsequenceDictionary
                                                               [ConfigurationConsequenceList.SelectedCustomBrakingResistor];
            // Compared with the persisted flag, where a missing flag reads as false.
            updateNeeded4CustomBrakingResistor = customBrakingResistorSelected != IsCustomBrakingResistorSelected();
        }

        if (configuration != null)
            isDeleteNeeded4FreqConvNonConfigDqArticlesAndDqConnections = IsDeleteNeeded4FreqConvNonConfigDqArticles(configuration);

        // Computed before the command, with one database query per article.
        var needInterfaceForDc24V = Has24VConsumption(orderNumbersProducts);

        if (updateNeeded4Articles || updateNeeded4DqContainer || updateNeeded4CustomBrakingResistor ||
            isDeleteNeeded4FreqConvNonConfigDqArticlesAndDqConnections)
            new SizerCommand(CommonCommandNames.CommandNameIdSetFreqConvOptions, graph =>
            {
                var fcDevice = graph.GetWriter(_frequencyConverter);
                var persistence = GetConverterPersistence(graph);
                // The persistence is built before this check but is only used after it.
                if (fcDevice == null) return;
                if (updateNeeded4Articles)
                {
                    // Reads the primary article's networks before the articles are rewritten, so
                    // the still-existing networks can be passed to the store call.
                    var connectedNetworks = GetConnectedNetworks(graph, fcDevice);
                    ArticleSerializationHelper.DeleteArticles(fcDevice, new HashSet<string>(CommonNamesInTST.SizerFreqConvNonConfigDQContainerTypes));
                    var articlePropertiesFactory = new ConverterArticlePropertiesFactory(configuration?.ConfigConsequence);
                    ArticleSerializationHelper.StoreArticlesInArticleContainer(
                        fcDevice,
                        "Inverter",
                        orderNumbersProducts,
                        needInterfaceForDc24V,
                        connectedNetworks,
                        articlePropertiesFactory.CreateAdditionalPropertiesForConverter);
                }
                if (updateNeeded4DqContainer)
                    UpdateFreqConvDqContainerInTransaction(fcDevice, converterConseq, graph);
                if (updateNeeded4CustomBrakingResistor)
                {
                    // false removes the flag instead of storing false.
                    // IsCustomBrakingResistorSelected treats absence as false.
                    if (customBrakingResistorSelected)
                        persistence.SetBrakingResistorCustomSolution(SizerFrequencyConverter, true);
                    else
                        persistence.DeleteBrakingResistorCustomSolution(SizerFrequencyConverter);
                }
                if (isDeleteNeeded4FreqConvNonConfigDqArticlesAndDqConnections)
                    DeleteFreqConvNonConfigDqArticlesAndExternalDqConnectionsInTransaction(graph, fcDevice);
            }).Execute();
    }

    /// <summary>
    /// Returns null when the helper reports no networks for the primary article. Otherwise it
    /// returns a list, possibly empty, of the networks still present in the graph. It also deletes
    /// the non-config DQ article containers, so it must run inside a command.
    /// </summary>
    private List<IReadOnlyNetwork> GetConnectedNetworks(IReadOnlyGraph graph, IDevice freqConv)
    {
        var networksOfPrimaryArticle = ArticleSerializationHelper.GetConnectedNetworksOfPrimaryArticle(freqConv);
        ArticleSerializationHelper.DeleteArticles(freqConv, new HashSet<string>(CommonNamesInTST.SizerFreqConvNonConfigDQContainerTypes));
        // Check if networks are still available in graph
        List<IReadOnlyNetwork> connectedNetworks = null;
        if (networksOfPrimaryArticle != null)
        {
            connectedNetworks = new List<IReadOnlyNetwork>();
            foreach (var network in networksOfPrimaryArticle)
            {
                // Networks are looked up by id, and ones missing from the graph are dropped.
                // Example: a primary article linked to N1 and N2, where N2 no longer exists, gives
                // [N1].
                if (graph.GetNetwork(network.Id) == null)
                    continue;
                connectedNetworks.Add(network);
            }
        }
        return connectedNetworks;
    }

    /// <summary>
    /// Runs one database query per article, using the order number without short options plus the
    /// short options. Returns true at the first consumption of type "24V". An empty list gives
    /// false, and the list must not be null.
    /// </summary>
    public bool Has24VConsumption(List<ArticleWithQuantity> orderNumbersProducts)
    {
        foreach (var product in orderNumbersProducts)
        {
            var auxCurrentConsumptions = _dbFreqConv.GetAuxCurrentConsumptionsForFreqConv(product.OrderNumberWithoutShortOptions,
                                                                                          product.ShortOptions);
            if (auxCurrentConsumptions.Any(x => x.Type == "24V")) return true;
        }
        return false;
    }

    /// <summary>
    /// Null when no base-type data id is stored.
    /// </summary>
    public FreqConvProductDataId GetSelectedBaseTypeDataId()
    {
        var dataId = ReadOnlyConverterPersistence.GetDataIdBasetype(SizerFrequencyConverter);
        if (!string.IsNullOrEmpty(dataId))
            return new FreqConvProductDataId(dataId);
        return null;
    }

    /// <summary>
    /// Returns the same id, typed as the base product data id required by the read-only base
    /// interface.
    /// </summary>
    BaseProductDataId IReadOnlyBaseConverter.GetSelectedBaseTypeDataId()
    {
        return GetSelectedBaseTypeDataId();
    }

    public string GetSelectedBaseTypeOrderNumber()
    {
        // Null whenever GetSelectedProductId is null, that is, when no base type is selected.
        return GetSelectedProductId()?.OrderNumber;
    }

    public string GetSelectedBaseTypeProductFamily()
    {
        return ReadOnlyConverterPersistence.GetProductFamilyBasetype(SizerFrequencyConverter);
    }

    public int? GetSelectedBaseTypeSeriesId()
    {
        return GetSelectedProductId()?.SeriesId;
    }

    /// <summary>
    /// Passes the three DRIVE-CLiQ container type names to the restore helper together with the
    /// device.
    /// </summary>
    public IEnumerable<ArticleWithQuantity> GetArticles()
    {
        string[] containerTypeNames = [CommonNamesInTST.ContainerType_DriveCliqConnection, CommonNamesInTST.ContainerType_DriveCliqHub,
                                       CommonNamesInTST.ContainerType_DriveCliqAdditionalArticles];
        return ArticleSerializationHelper.RestoreArticles(_frequencyConverter, containerTypeNames);
    }

    public IEnumerable<ArticleWithQuantity> GetHubArticles()
    {
        // Restores only the articles related to the DRIVE-CLiQ hub container type.
        return ArticleSerializationHelper.RestoreArticles(_frequencyConverter, CommonNamesInTST.ContainerType_DriveCliqHub);
    }

    public ProductFilterSettings GetProductFilterSettings()
    {
        return FilterSerializationHelper.RestoreFilters(_frequencyConverter);
    }

    public ConverterDimSpecs GetDimensioningSpecifications()
    {
        var persistedConverDimSpec = ReadOnlyConverterPersistence.GetDimensioningSpecifications(SizerFrequencyConverter);
        // Falls back to ConverterDimSpecs(false, false) when the mapper returns null.
        // SetDimensioningSpecifications compares against this same fallback.
        return ConverterPersistenceMapper.ToDomain(persistedConverDimSpec) ?? new ConverterDimSpecs(false, false);
    }

    public bool GetIsLowVoltageSupplySystem()
    {
        return _isLowVoltageSupplySystem;
    }

    public ValidationState GetValidationState()
    {
        // Uninitialized stands for "no entry". This is why SetValidationState refuses to write it.
        if (_storage.TryGetValue(_frequencyConverter, FrequencyConverterStoragePropertyNames.ValidateFreqConvValidationState, out int state))
            return (ValidationState)state;
        return ValidationState.Uninitialized;
    }

    /// <summary>
    /// Rebuilds the stored result from separate storage entries. Ten entries are required:
    /// dimensioning state, adjusted rated current, unsupported control modes, braking resistor
    /// flag, derating factors, actual and available pulse frequencies, and the engine message,
    /// state and consequences. If any one is missing, the method returns null. The other values are
    /// optional and fall back to their defaults.
    /// </summary>
    public IConverterValidationResult GetValidationResult()
    {
        // The single & evaluates every operand. So every lookup runs and every out variable is
        // assigned, and one missing entry still makes the flag false.
        var hasAllRequiredValues =
            _storage.TryGetValue(_frequencyConverter, FrequencyConverterStoragePropertyNames.ValidateFreqConvDimensioningState, out FreqConvDimensioningStatus dimState) &
            _storage.TryGetValue(_frequencyConverter, FrequencyConverterStoragePropertyNames.ValidateFreqConvAdjustedRatedCurrent, out double? adjustedRatedCurrent) &
            _storage.TryGetValue(_frequencyConverter, FrequencyConverterStoragePropertyNames.ValidateFreqConvNotSupportedControlModes, out string notSupportedControlModes) &
            _storage.TryGetValue(_frequencyConverter, CommonStoragePropertyNames.HasBrakingResistorCatalogData, out bool hasBrakingResistorCatalogData) &
            _storage.TryGetValue(_frequencyConverter, FrequencyConverterStoragePropertyNames.DeratingFactors, out DeratingFactors deratingFactors);

        // Optional values, their absence does not invalidate the result
        _storage.TryGetValue(_frequencyConverter, FrequencyConverterStoragePropertyNames.AdjustedRatedPower, out double? adjustedRatedPower);
        // Optional lookups. A missing entry leaves null, or false for the warning.
        _storage.TryGetValue(_frequencyConverter, FrequencyConverterStoragePropertyNames.AdjustedMaxCurrent, out double? adjustedMaxCurrent);
        _storage.TryGetValue(_frequencyConverter, FrequencyConverterStoragePropertyNames.AdjustedMaxRegenerativeCurrent, out double? adjustedMaxRegenerativeCurrent);
        _storage.TryGetValue(_frequencyConverter, FrequencyConverterStoragePropertyNames.ContinuousCurrent, out double? continuousCurrent);
        _storage.TryGetValue(_frequencyConverter, FrequencyConverterStoragePropertyNames.MotorReactorNecessityWarning, out bool motorReactorNecessityWarning);

        // The two pulse frequency entries are also required. Both are written by
        // SetValidationResult.
        hasAllRequiredValues &=
            _storage.TryGetValue(_frequencyConverter, FrequencyConverterStoragePropertyNames.ActualPulseFrequency, out double? actualPulseFrequency) &
            _storage.TryGetValue(_frequencyConverter, "AvailablePulseFrequencies_FreqConv", out string availablePulseFrequencies);

        // Use a new enumerable Empty because Enumerables.Empty<TechnologyControlMode>() is ambiguous in these situations
        IEnumerable<TechnologySpeedControlMode> notSupportedControlModesList = Enumerable.Empty<TechnologySpeedControlMode>();
        // Deserialize it to an object
        if (!string.IsNullOrEmpty(notSupportedControlModes))
            notSupportedControlModesList = notSupportedControlModes.DeserializeData<List<TechnologySpeedControlMode>>();

        // Stays empty when the entry is missing or empty. Otherwise the stored list is
        // deserialized.
        IEnumerable<int?> availablePulseFrequenciesList = Enumerable.Empty<int?>();
        if (!string.IsNullOrEmpty(availablePulseFrequencies))
            availablePulseFrequenciesList = availablePulseFrequencies.DeserializeData<List<int?>>();

        // Engine message, state and consequences are required as well. The consequences out value
        // is an empty dictionary when missing.
        hasAllRequiredValues &= TryGetConfigEngineResultMessage(out var configurationEngineResultMessage) &
                                TryGetConfigEngineResultState(out var configurationEngineResultState) &
                                TryGetConfigEngineConsequences(out var configurationEngineConsequences);
        // Built even when values are missing, but only used when every required value is present.
        var frequencyConverterConfigurationEngineResult = new ConfigurationEngineServiceResult(configurationEngineResultMessage,
                                                                                               configurationEngineResultState,
                                                                                               configurationEngineConsequences);
        if (hasAllRequiredValues)
            return new ValidateFreqConvResult(dimState, adjustedRatedCurrent, adjustedRatedPower, frequencyConverterConfigurationEngineResult,
                                              notSupportedControlModesList, hasBrakingResistorCatalogData, deratingFactors,
                                              new PulseFrequencyData(actualPulseFrequency, availablePulseFrequenciesList), adjustedMaxCurrent,
                                              adjustedMaxRegenerativeCurrent, continuousCurrent, motorReactorNecessityWarning);
        return null;
    }

    /// <summary>
    /// Always returns true. Both out values are mapped from the persisted values with the same unit
    /// group and mapping arguments. Callers must therefore check the out values rather than the
    /// return value to learn whether anything is stored.
    /// </summary>
    public bool TryGetExtraCurrentsFor24V(out NumericInputValue extraRatedCurrent, out NumericInputValue extraPeakCurrent)
    {
        var persistedExtraRatedCurrent = ReadOnlyConverterPersistence.GetExtraRatedCurrentFor24V(SizerFrequencyConverter);
        extraRatedCurrent = ConverterPersistenceMapper.ToDomain(persistedExtraRatedCurrent, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Current, 0, 99, false);

        var persistedExtraPeakCurrent = ReadOnlyConverterPersistence.GetExtraPeakCurrentFor24V(SizerFrequencyConverter);
        extraPeakCurrent = ConverterPersistenceMapper.ToDomain(persistedExtraPeakCurrent, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Current, 0, 99, false);
        return true;
    }

    public ValidationState GetValidateAuxCurrentConsumptionValidationState()
    {
        // Reads a separate state entry for the auxiliary current consumption check. Uninitialized
        // when missing.
        if (_storage.TryGetValue(_frequencyConverter, FrequencyConverterStoragePropertyNames.ValidateAuxCurrentConsumptionValidationState, out int state))
            return (ValidationState)state;
        return ValidationState.Uninitialized;
    }

    /// <summary>
    /// True as soon as at least one connected network has type Dc24Volt.
    /// </summary>
    public bool IsConnectedToNetwork24V()
    {
        var count = _frequencyConverter.GetConnectedNetworks(false).Count(y => y.Type == NetworkType.Dc24Volt);
        return 0 < count;
    }

    public double? GetActualPulseFrequency()
    {
        // Null when no pulse frequency entry is stored.
        if (_storage.TryGetValue(_frequencyConverter, FrequencyConverterStoragePropertyNames.ActualPulseFrequency, out double? actualPulseFrequency))
            return actualPulseFrequency;
        return null;
    }

    public int? GetSelectedPulseFrequency()
    {
        // Reads the persisted required pulse frequency that SetRequiredPulseFrequency compares
        // against.
        return ReadOnlyConverterPersistence.GetRequiredPulseFrequency(SizerFrequencyConverter);
    }

    public ValidationResult? GetPulseFrequencyValidationResult()
    {
        // Taken from the stored dimensioning status. Null when no status is stored.
        if (_storage.TryGetValue(_frequencyConverter, FrequencyConverterStoragePropertyNames.ValidateFreqConvDimensioningState, out FreqConvDimensioningStatus dimState))
            return dimState.PulseFrequency.Ok_Applicability;

        return null;
    }

    public IEnumerable<int?> GetAvailablePulseFrequencies()
    {
        // An empty sequence when no list is stored.
        if (_storage.TryGetValue(_frequencyConverter, "AvailablePulseFrequencies_FreqConv", out string availablePulseFrequencies))
            return availablePulseFrequencies.DeserializeData<List<int?>>();
        return Enumerable.Empty<int?>();
    }

    /// <summary>
    /// Returns null when no articles are restored. Otherwise it combines the primary product's
    /// order number, each additional product with its quantity, and the selected base-type order
    /// number. It expects a PrimaryProduct article whenever any article is restored.
    /// </summary>
    public IOrderNumbers GetOrderNumbersForConfiguration()
    {
        IOrderNumbers orderNumbers = null;
        var orderNumbersExceptProducts = ArticleSerializationHelper.RestoreArticles(_frequencyConverter,
                                                                                    new HashSet<string>(CommonNamesInTST.SizerFreqConvNonConfigDQContainerTypes));
        var configOrderNumbers = new List<IOrderNumberWithQuantity>();

        // Accessories and component accessories (listed as ArticleType.AdditionalProduct)
        if (orderNumbersExceptProducts.Any(product => product.Type == ArticleType.AdditionalProduct))
            foreach (var article in orderNumbersExceptProducts.Where(product => product.Type == ArticleType.AdditionalProduct))
                configOrderNumbers.Add(new OrderNumberWithQuantity(null, null, article.OrderNumber, article.Quantity));

        // inverter products order numbers
        var configBaseTypeNumber = GetSelectedBaseTypeOrderNumber();

        // The Any check keeps the method from building order numbers for a device without
        // articles.
        if (orderNumbersExceptProducts.Any())
            orderNumbers = new OrderNumbers(orderNumbersExceptProducts.FirstOrDefault(product => product.Type == ArticleType.PrimaryProduct).OrderNumber,
                                            configOrderNumbers,
                                            configBaseTypeNumber);

        return orderNumbers;
    }

    private bool TryGetConfigEngineResultState(out ResultState state)
    {
        return _storage.TryGetValue(_frequencyConverter, CommonStoragePropertyNames.ConfigurationEngineStatus, out state);
    }

    private bool TryGetConfigEngineResultMessage(out string message)
    {
        return _storage.TryGetValue(_frequencyConverter, CommonStoragePropertyNames.ConfigurationEngineStatusMessage, out message);
    }

    /// <summary>
    /// The out dictionary is set before the lookup. So it is never null and is empty when nothing
    /// is stored, and true is returned only when the entry exists.
    /// </summary>
    private bool TryGetConfigEngineConsequences(out Dictionary<string, object> configConsequences)
    {
        configConsequences = new Dictionary<string, object>();
        if (_storage.TryGetValue(_frequencyConverter, CommonStoragePropertyNames.ConfigurationEngineConsequences, out string configEngConseq))
        {
            configConsequences = ConfigDataSerializationHelper.DeserializeConfigEngineConsequences(configEngConseq);
            return true;
        }
        return false;
    }

    public ResultState GetConfigurationEngineStatus()
    {
        if (TryGetConfigEngineResultState(out var state))
            return state;
        // A missing status reads as Error, so a converter that was never validated reports a
        // failed engine state.
        return ResultState.Error;
    }

    public Dictionary<string, object> GetConfigurationConsequences()
    {
        // The boolean result is ignored. A missing entry yields the empty dictionary.
        TryGetConfigEngineConsequences(out var configConsequences);
        return configConsequences;
    }

    public bool IsCustomBrakingResistorSelected()
    {
        // A missing flag counts as false.
        return ReadOnlyConverterPersistence.GetBrakingResistorCustomSolution(SizerFrequencyConverter) ?? false;
    }

    public FreqConvProductData GetProductData(string orderNumber)
    {
        // A null order number falls back to the selected base type. If that is null too, null is
        // passed to the database adapter.
        return _dbFreqConv.GetConverter(orderNumber ?? GetSelectedBaseTypeOrderNumber());
    }

    #endregion

    #region IReadOnlyConverter, IDriveCliqLogicalConnectable, IBaseConverter

    /// <summary>
    /// Copied from the device at construction and never changed.
    /// </summary>
    public string Id { get; }
    /// <summary>
    /// Read from the device on every access, so renames done through persistence show up
    /// immediately.
    /// </summary>
    public string Name => _frequencyConverter.GetName();

    public IConverterSimpleLoadSettings GetDefineSimpleLoadSettings()
    {
        return _defineSimpleLoadSettings;
    }

    IReadOnlyConverterSimpleLoadSettings IReadOnlyConverter.GetDefineSimpleLoadSettings()
    {
        return GetDefineSimpleLoadSettings();
    }

    /// <summary>
    /// Reads the whole key-to-state dictionary, adds or overwrites one key, and writes the whole
    /// dictionary back. It starts a new dictionary when none is stored. The write goes straight to
    /// the session storage, without a command.
    /// </summary>
    public void StoreExpanderState(string key, bool state)
    {
        if (!_storage.TryGetValue<Dictionary<string, bool>>(_frequencyConverter, CommonStoragePropertyNames.ConfigurationExpanderState,
                                                            out var expanderStates))
            expanderStates = new Dictionary<string, bool>();
        // Save them to persistence
        if (expanderStates.ContainsKey(key)) expanderStates[key] = state;
        else expanderStates.Add(key, state);

        _storage.SetValue(_frequencyConverter, CommonStoragePropertyNames.ConfigurationExpanderState, expanderStates);
    }

    public bool GetExpanderState(string key)
    {
        // Read current state out of persistence
        if (_storage.TryGetValue<Dictionary<string, bool>>(_frequencyConverter, CommonStoragePropertyNames.ConfigurationExpanderState, out var expanderStates))
            if (expanderStates.TryGetValue(key, out var expanderValue))
                return expanderValue;
        // An unknown key, or no stored dictionary, reads as collapsed (false).
        return false;
    }

    public EquipmentIdentifierInfo GetEquipmentIdentifierInfo()
    {
        // Creates a new info object from the device on every call.
        return new EquipmentIdentifierInfo(_frequencyConverter);
    }

    public string GetDeviceId()
    {
        return Id;
    }

    /// <summary>
    /// Applies changes required for migrating the <see cref="IFrequencyConverter"/> to a successor variant article.
    /// </summary>
    /// <remarks>
    /// See <see cref="SetMigratedFrequencyConverterProductInTransaction"/> for more details on changes being applied by this method.
    /// </remarks>
    public void SetMigratedFrequencyConverterProduct(
        string migratedFullArticle, FreqConvProductData successorBaseTypeData, string productFamilyShortDescription,
        IReadOnlyList<UpdatedDeviceArticles> updatedArticles, bool withSeriesSelection)
    {
        // An empty article string ends the call without running a command.
        if (string.IsNullOrEmpty(migratedFullArticle)) return;
        new SizerCommand("Sizer_ID_MigrateFrequencyConverterProduct", graph =>
        {
            // A null writer makes the inner method throw ArgumentNullException before anything is
            // written.
            var writableFrequencyConverter = graph.GetWriter(_frequencyConverter);
            SetMigratedFrequencyConverterProductInTransaction(
                writableFrequencyConverter, migratedFullArticle, successorBaseTypeData, productFamilyShortDescription, updatedArticles, graph);

            // Dispatched after the migration writes, inside the same command. It carries the group
            // id (null without a group), the series selection flag and the successor series id, so
            // successorBaseTypeData must not be null.
            _graphChangeDispatcher.Dispatch(new FreqConvProductMigrated(
                                               graph, _frequencyConverter.GetGroup()?.Id, withSeriesSelection, successorBaseTypeData.GeneralData.SeriesId));
        }).Execute();
    }

    /// <summary>
    /// Applies changes required for migrating the <see cref="IFrequencyConverter"/> to a successor variant article in an existing transaction.
    /// </summary>
    /// <remarks>
    /// This involves the following changes:
    /// <list type="bullet">
    /// <item>
    /// Updating the <paramref name="writableFrequencyConverter"/>'s
    /// <see cref="SizerFrequencyConverter.DataIdBasetype">DataIdBasetype</see> and <see cref="IDevice.Name">Name</see>.
    /// </item>
    /// <item>
    /// Updating articles of the <paramref name="writableFrequencyConverter"/> with the updated articles from
    /// <paramref name="updatedArticles"/> and <paramref name="migratedFullArticle"/>.
    /// </item>
    /// </list>
    /// Must be called within an open transaction.
    /// </remarks>
    private void SetMigratedFrequencyConverterProductInTransaction(
        IDevice writableFrequencyConverter,
        string migratedFullArticle,
        FreqConvProductData successorBaseTypeData,
        string productFamilyShortDescription,
        IReadOnlyList<UpdatedDeviceArticles> updatedArticles,
        IGraph graph)
    {
        ArgumentNullException.ThrowIfNull(writableFrequencyConverter);

        if (string.IsNullOrEmpty(migratedFullArticle)) return;

        // Update articles of the frequency converter with updated articles, if any updated articles are available
        var realMigratedFullArticle = migratedFullArticle;
        // The migrated article list is computed from the read-only device's "Inverter" container
        // before any write in this method.
        var orderNumbersProducts = MigrateFrequencyConverterArticles(realMigratedFullArticle, updatedArticles).ToList();

        // Update name and basetype id
        var persistence = GetConverterPersistence(graph);
        persistence.SetDataIdBasetype(SizerFrequencyConverter, successorBaseTypeData.DataId.DataIdBaseType);
        // RatedCurrent and MaxCurrent must both have values, because .Value is read directly.
        // Example: "FAM" with 20 and 30 yields "FAM 20/30 A".
        var deviceName = DetermineDeviceName(productFamilyShortDescription, successorBaseTypeData.ElectricalData.RatedCurrent.Value, successorBaseTypeData.ElectricalData.MaxCurrent.Value);
        persistence.SetName(SizerFrequencyConverter, deviceName);

        // Update articles
        UpdateArticlesInTransaction(writableFrequencyConverter, "Inverter", orderNumbersProducts);
    }

    /// <summary>
    /// Migrates the articles of the inverter container with <paramref name="migratedFullArticle"/> and <paramref name="updatedArticles"/>.
    /// </summary>
    private IEnumerable<ArticleWithQuantity> MigrateFrequencyConverterArticles(
        string migratedFullArticle, IReadOnlyList<UpdatedDeviceArticles> updatedArticles)
    {
        // Uses the first container of type "Inverter", or null if the device has none, and lets
        // the helper combine it with the migrated article and updated articles.
        return ConverterArticleHelper.MigrateArticlesInContainer(
            _frequencyConverter.GetContainers().FirstOrDefault(x => x.ContainerType == "Inverter"),
            migratedFullArticle, updatedArticles);
    }

    /// <summary>
    /// Replaces the contents of one named container: existing articles are deleted first, then the
    /// new ones are stored. No 24V network interface is created and no networks are passed. Must
    /// run inside a command.
    /// </summary>
    public void UpdateArticlesInTransaction(IDevice device, string containerName, List<ArticleWithQuantity> articles)
    {
        // Delete articles which are still in the container
        ArticleSerializationHelper.DeleteArticlesInContainer(device, containerName);

        // Store new articles in article container
        ArticleSerializationHelper.StoreArticlesInArticleContainer(device, containerName, articles, create24VNetworkInterface: false, null);
    }

    #endregion

    /// <summary>
    /// Builds a new persistence stack bound to the given graph on each call. Writes made in a
    /// command callback therefore go to that command's graph, and an instance must not be reused
    /// with another graph.
    /// </summary>
    private static ConverterPersistence GetConverterPersistence(IGraph graph)
    {
        var tstPersistence = new TstPropertyPersistence(graph);
        var persistenceAccessor = new PersistenceAccessor();
        persistenceAccessor.Set(tstPersistence);
        return new ConverterPersistence(persistenceAccessor);
    }
}
