/*
 * Represents one line module device in a DC link and keeps its selected base type, its article
 * containers, its parallel connection count and its validation results, plus, in Combi mode, the
 * assignment of axes to Combi slots. Reads go straight to the read-only graph device or to session
 * storage. Writes to the graph are wrapped in a SizerCommand whose lambda gets a writer for the
 * device, stores the change and then dispatches graph-change events for other listeners. Public
 * methods named ...InTransaction take an IGraph and expect to run inside a command already started
 * by the caller. Combi slot data, snapshots of replaced motor modules and internal motor module
 * order numbers live on logical connections from this device to each assigned axis.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.Article;
using Desktop.Converter.PlugIn.Types.Common;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Cyravex.Collections.Generic;
using Cyravex.Plugin;
using Cyravex.Plugin.UI;
using Newtonsoft.Json;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tools;
using Shared.Common.PlugIn.Article;
using Shared.Common.PlugIn.SerializationHelper;
using ISizerNameService = Desktop.Common.PlugIn.Types.ISizerNameService;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.LineModule;
using Shared.Converter.ApplicationServices.LineModule.VS_ValidateLineModule;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainModel.LineModule;
using Shared.Converter.DomainModel.LineModule.Combi;
using Shared.Converter.DomainModel.LineModule.ProductData;
using Shared.Converter.DomainModel.LineModule.ProductData.Combi;
using Shared.Converter.DomainModel.LineModule.Validation;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;
using Shared.Common.Infrastructure.PropertyNames;
using Shared.Common.Infrastructure.PropertyNames.Converter;
using Siemens.Sizer.Significance;
using LogicalConnectionGuids = Shared.Common.Infrastructure.Commons.LogicalConnectionGuids;
using LogicalConnectionWrapper = Shared.Common.PlugIn.LogicalConnectionWrapper;
using LineModuleKind = Shared.Common.DomainModel.Commons.Enums.LineModule;

namespace Desktop.Converter.PlugIn.Types.LineModule
{
    /// <summary>
    /// Holds no data of its own beyond injected services; all state lives in the graph device, in
    /// session storage or on the Combi axis assignment connections, so two instances over the same
    /// device see the same values.
    /// </summary>
    public class LineModule : ILineModule, IEquipmentInfoProvider, IExpanderStateStoreDevice, IConverterDataChecker
    {
        /// <summary>
        /// Source for every read; writes always go through graph.GetWriter(_readOnlyDevice) inside
        /// a command.
        /// </summary>
        private readonly IReadOnlyDevice _readOnlyDevice;
        private readonly IReadOnlyDCLink _dcLink;
        /// <summary>
        /// Also supplies the name service used when a replaced motor module is rebuilt.
        /// </summary>
        private readonly IBackendServiceContainer _tstServices;
        /// <summary>
        /// Session storage for validation state, validation results, per-axis Combi pulse frequency
        /// data and expander states; these values are kept outside the graph device properties.
        /// </summary>
        private readonly IPersistentStorage _storage;
        /// <summary>
        /// Registers article container ids with the DC link group so the arrangement knows their
        /// order.
        /// </summary>
        private readonly IDcLinkArrangementAdapter _arrangementAdapter;
        private readonly IGraphChangeDispatcher _graphChangeDispatcher;
        private readonly ISizerNameService _nameService;
        private readonly ISizerLogger _logger;
        /// <summary>
        /// Called after article changes so the 24 V ports match the current type of construction.
        /// </summary>
        private readonly ILineModule24VAdapter _24VAdapter;

        /// <summary>
        /// Connections from this device to axes; each connection stores the serialized slot, an
        /// optional snapshot of the motor module it replaced and an optional internal motor module
        /// order number.
        /// </summary>
        internal readonly LogicalConnectionWrapper CombiAxisAssignments;

        public string Id { get; }
        /// <summary>
        /// Read from the device on each access, so renames done by this class show up at once.
        /// </summary>
        public string Name => _readOnlyDevice.GetName();

        public LineModule(IReadOnlyDCLink dcLink, IReadOnlyDevice readOnlyDevice, IBackendServiceContainer serviceContainer,
            IDcLinkArrangementAdapter arrangementAdapter, IGraphChangeDispatcher graphChangeDispatcher, ISizerNameService nameService, ISizerLogger logger, ILineModule24VAdapter lineModule24VAdapter)
        {
            _dcLink = dcLink;
            _readOnlyDevice = readOnlyDevice;
            _tstServices = serviceContainer;
            // Taken once at construction; every later storage call goes through this reference.
            _storage = _tstServices.SessionStorage;
            _arrangementAdapter = arrangementAdapter;
            _graphChangeDispatcher = graphChangeDispatcher;
            _nameService = nameService;
            _logger = logger;
            _24VAdapter = lineModule24VAdapter;

            // Id stays null when no device is given, and the connection wrapper below is still
            // built over that same value.
            if (readOnlyDevice != null)
            {
                Id = readOnlyDevice.Id;
            }

            CombiAxisAssignments = new LogicalConnectionWrapper(_readOnlyDevice, LogicalConnectionGuids.LineModuleCombiAxisAssignmentConnection);
        }

        public EquipmentIdentifierInfo GetEquipmentIdentifierInfo()
        {
            return new EquipmentIdentifierInfo(_readOnlyDevice);
        }

        public string GetDeviceId()
        {
            return Id;
        }

        /// <summary>
        /// Computes both change checks before any command runs and against the current device
        /// state; if neither the base type order number nor the article configuration differs, no
        /// command is executed at all.
        /// </summary>
        public void SetSelectedBaseTypeAndOptions(LineModuleBaseTypeData baseTypeData, IConfiguration configuration)
        {
            var updateNeeded4BaseTypeInformation = IsUpdateNeeded4LineModuleBaseTypeInformation(baseTypeData);

            // The desired configuration is the primary "LineModule" container plus one extra
            // primary container per additional parallel connection, e.g. 3 parallel connections
            // give 1 + 2 stores.
            var primaryArticleConfig = ArticleSerializationHelper.CreateArticleConfig(configuration, "LineModule", baseTypeData.LineModuleType);
            var additionalPrimaryArticles = CreateAdditionalPrimaryContainersForParallelLineModule(configuration, baseTypeData.LineModuleType);
            primaryArticleConfig.AddRange(additionalPrimaryArticles);

            // Restore loads the persisted containers and CreateChanges diffs them against the
            // desired ones; HasChanges and Config then reflect that diff and are reused inside the
            // command.
            var lmConfig = new LineModuleConfig();
            lmConfig.Restore(_readOnlyDevice);
            lmConfig.CreateChanges(primaryArticleConfig);

            if (!updateNeeded4BaseTypeInformation && !lmConfig.HasChanges)
            {
                return;
            }

            // The lambda captures the flags and lmConfig computed above, so it applies exactly the
            // diff that was found before the command started.
            var sizerCommand = new SizerCommand("ID_SetLineModuleSelectionAndOptions", graphAccessor =>
            {
                var writableDevice = graphAccessor.GetWriter(_readOnlyDevice);
                if (writableDevice == null)
                {
                    // Without a writer nothing is changed, and the CPD connection refresh below is
                    // skipped too.
                    return;
                }

                // CPD connection data is captured before any property or article is touched and
                // written back at the end, after base type and articles have been replaced.
                var cpdConnectionRefresher = new CpdConnectionRefresher(writableDevice);
                var cpdConnectionsData = cpdConnectionRefresher.GetCpdConnectionsData();

                if (updateNeeded4BaseTypeInformation)
                {
                    UpdateDeviceNameInTransaction(writableDevice, baseTypeData);
                    // Read before the new value is stored on the next line, so the event below
                    // carries the previous type of construction.
                    var oldTypeOfConstruction = GetTypeOfConstruction();
                    writableDevice.StoreEnum(LineModuleGraphPropertyNames.TypeOfConstruction, baseTypeData.TypeOfConstruction);
                    SetBaseTypeInformationInTransaction(writableDevice, baseTypeData);

                    // Null when the DC link group is not found; arrangement data is then skipped
                    // but the event is still dispatched with a null group.
                    var writableExtensibleGroup = graphAccessor.GetExtensibleGroup(_dcLink.Id);

                    if (writableExtensibleGroup != null)
                    {
                        foreach (var lineModuleArticle in lmConfig.Config.GetPrimaryStores())
                        {
                            _arrangementAdapter.AddArrangementOrderInformation(writableExtensibleGroup, lineModuleArticle.Id);
                        }
                    }

                    // Dispatched after name, type of construction and base type keys are written,
                    // so handlers read the new base type from the device.
                    _graphChangeDispatcher.Dispatch<LineModuleBaseTypeChanged>(new LineModuleBaseTypeChanged(graphAccessor,
                                                                                                          writableExtensibleGroup,
                                                                                                          baseTypeData,
                                                                                                          oldTypeOfConstruction,
                                                                                                          _readOnlyDevice.Id));
                }

                if (lmConfig.HasChanges)
                {
                    // Articles are written first, then the 24 V ports are set and only then the
                    // config change event is sent.
                    UpdateArticlesInTransaction(lmConfig, writableDevice);
                    _24VAdapter.Set24VPortsInTransaction(graphAccessor, writableDevice.Id, GetTypeOfConstruction());
                    _graphChangeDispatcher.Dispatch<LineModuleConfigChanged>(new LineModuleConfigChanged(graphAccessor, writableDevice));
                }

                // Reapplies the CPD data captured at the start of the command.
                cpdConnectionRefresher.RefreshConnectionsData(graphAccessor, cpdConnectionsData);
            });

            sizerCommand.Execute();
        }

        /// <summary>
        /// Updates only the options of the current selection and keeps the base type; the command
        /// runs only when the article diff is not empty.
        /// </summary>
        public void SaveConfiguration(IConfiguration configuration)
        {
            var lmConfig = new LineModuleConfig();
            lmConfig.Restore(_readOnlyDevice);

            // The line module type comes from the SubType of the stored primary container; with no
            // primary container or no SubType the enum default is used.
            var lineModuleType = lmConfig.GetPrimaryStore()?.Properties.SubType?.As<LineModuleKind>() ?? default(LineModuleKind);
            var primaryArticleConfig = ArticleSerializationHelper.CreateArticleConfig(configuration, "LineModule", lineModuleType);
            var additionalPrimaryArticleStores = CreateAdditionalPrimaryContainersForParallelLineModule(configuration, lineModuleType);
            primaryArticleConfig.AddRange(additionalPrimaryArticleStores);
            lmConfig.CreateChanges(primaryArticleConfig);

            if (lmConfig.HasChanges)
            {
                var sizerCommand = new SizerCommand("ID_ChangedLineModuleOptions", graphAccessor =>
                {
                    var writableDevice = graphAccessor.GetWriter(_readOnlyDevice);
                    if (writableDevice != null)
                    {
                        UpdateArticlesInTransaction(lmConfig, writableDevice);
                        _24VAdapter.Set24VPortsInTransaction(graphAccessor, writableDevice.Id, GetTypeOfConstruction());
                        _graphChangeDispatcher.Dispatch<LineModuleConfigChanged>(new LineModuleConfigChanged(graphAccessor, writableDevice));
                    }
                });

                sizerCommand.Execute();
            }
        }

        /// <summary>
        /// Must run inside a command; it returns at once when the requested count equals the stored
        /// one, which defaults to 1.
        /// </summary>
        public void UpdateNumberOfParallelConnectionsInTransaction(IGraph graph, IEnumerable<UpdatedDeviceArticles> updatedArticles, int numberOfParallelConnections)
        {
            var currentNumberOfParallelConnections = GetNumberOfParallelConnections();
            if (numberOfParallelConnections.Equals(currentNumberOfParallelConnections))
            {
                return;
            }

            // No null check on the writer here, unlike the command-based setters.
            var writableLineModule = graph.GetWriter(_readOnlyDevice);
            var lmConfig = new LineModuleConfig();
            lmConfig.Restore(_readOnlyDevice);

            // Stores the count and resizes the additional primary containers to count - 1 before
            // the event, so handlers see the new container layout.
            SetNumberOfParallelConnectionsInTransaction(writableLineModule, numberOfParallelConnections, lmConfig);
            _graphChangeDispatcher.Dispatch<ParallelLineModuleSet>(new ParallelLineModuleSet(graph, graph.GetExtensibleGroup(_dcLink.Id), Id));

            // Article updates and the 24 V refresh only happen when updated articles were passed;
            // a count change alone sends only ParallelLineModuleSet.
            if (updatedArticles != null && updatedArticles.Any())
            {
                // FirstOrDefault can yield null when no entry matches this device.
                // SetUpdatedArticlesInTransaction then changes no articles.
                SetUpdatedArticlesInTransaction(updatedArticles.FirstOrDefault(x => x.DeviceId == Id), writableLineModule, lmConfig);
                _24VAdapter.Set24VPortsInTransaction(graph, writableLineModule.Id, GetTypeOfConstruction());
                _graphChangeDispatcher.Dispatch<LineModuleConfigChanged>(new LineModuleConfigChanged(graph, writableLineModule));
            }
        }

        /// <summary>
        /// Repeats the equality check so no command is executed when nothing would change; the
        /// inner method checks again inside the transaction.
        /// </summary>
        public void SetNumberOfParallelConnectionsWithUpdateArticles(IEnumerable<UpdatedDeviceArticles> updatedArticles, int numberOfParallelConnections)
        {
            var currentNumberOfParallelConnections = GetNumberOfParallelConnections();
            if (numberOfParallelConnections.Equals(currentNumberOfParallelConnections))
            {
                return;
            }

            var sizerCommand = new SizerCommand("Sizer_ID_Command_SetConverterDimSpecs", delegate(IGraph graph)
            {
                UpdateNumberOfParallelConnectionsInTransaction(graph, updatedArticles, numberOfParallelConnections);
            });

            sizerCommand.Execute();
        }

        /// <summary>
        /// The command is executed even when updatedArticles is null or empty; its lambda then
        /// changes nothing.
        /// </summary>
        public void SetUpdatedArticles(IEnumerable<UpdatedDeviceArticles> updatedArticles)
        {
            var lmConfig = new LineModuleConfig();
            lmConfig.Restore(_readOnlyDevice);

            var sizerCommand = new SizerCommand("Sizer_ID_Command_RepairConfiguration", graphAccessor =>
            {
                //update article refreshement
                if (updatedArticles?.Any() ?? false)
                {
                    var writableDevice = graphAccessor.GetWriter(_readOnlyDevice);
                    SetUpdatedArticlesInTransaction(updatedArticles.FirstOrDefault(x => x.DeviceId == Id), writableDevice, lmConfig);
                }
            });

            sizerCommand.Execute();
        }

        /// <summary>
        /// The primary, AIM and VSM order numbers are kept out of the generic remove and renew
        /// steps; AIM and VSM are instead handled by the container-count updates below.
        /// </summary>
        private void SetUpdatedArticlesInTransaction(UpdatedDeviceArticles updatedDeviceArticles, IDevice writableDevice, LineModuleConfig lmConfig)
        {
            if (updatedDeviceArticles == null) return;
            var primaryOrderNumber = lmConfig.GetPrimaryOrderNumber();
            var aimOrderNumber = lmConfig.GetAimOrderNumber();
            var vsmOrderNumber = lmConfig.GetVsmOrderNumber();
            var orderNumbersToExclude = new List<string>
            {
                primaryOrderNumber,
                aimOrderNumber,
                vsmOrderNumber
            };

            // Obsolete articles are removed once before the loop, and every entry of
            // MergedNewOrderNumbers is then applied on top.
            ParallelLineModuleArticleHelper.RemoveObsoleteArticles(writableDevice, orderNumbersToExclude);

            updatedDeviceArticles.MergedNewOrderNumbers.ForEach(article =>
            {
                // Converts the entry's articles into ArticleWithQuantity values so the same array
                // feeds the count updates and the renewal.
                var articles = article.Value.Select(x => new ArticleWithQuantity(x.OrderNumber, x.Type, x.Quantity, x.ManufacturerName))
                    .ToArray();

                // Container counts are updated before RenewArticles so the AIM and VSM containers
                // are sized before the remaining articles are written.
                UpdateAimContainerCount(writableDevice, articles, aimOrderNumber, lmConfig);
                UpdateVsmContainerCount(writableDevice, articles, vsmOrderNumber, lmConfig, updatedDeviceArticles.ConfigurationConsequences);

                ParallelLineModuleArticleHelper.RenewArticles(writableDevice, articles, orderNumbersToExclude);
            });
        }

        /// <summary>
        /// Counts how many additional AIM containers the new article list asks for under the given
        /// order number and resizes the AIM configuration containers to match.
        /// </summary>
        private void UpdateAimContainerCount(IDevice writableDevice, IEnumerable<ArticleWithQuantity> articles, string orderNumber,
            LineModuleConfig lmConfig)
        {
            var articlesCount = ParallelLineModuleArticleHelper.GetAdditionalContainerCount(articles, orderNumber);
            lmConfig.UpdateAimAdditionalConfigurationContainerCount(writableDevice, articlesCount);
        }

        /// <summary>
        /// VSM containers get two counts: additional ones from the article list and integrated ones
        /// from the configuration consequences for ConfigItemType.VSM10.
        /// </summary>
        private void UpdateVsmContainerCount(IDevice writableDevice, IEnumerable<ArticleWithQuantity> articles, string orderNumber,
            LineModuleConfig lmConfig, IConfigurationConsequence configConsequence)
        {
            var additionalArticlesCount = ParallelLineModuleArticleHelper.GetAdditionalContainerCount(articles, orderNumber);
            lmConfig.UpdateVsmAdditionalConfigurationContainerCount(writableDevice, additionalArticlesCount);

            var integratedArticlesCount = ParallelLineModuleArticleHelper.GetIntegratedContainerCount(
                orderNumber, configConsequence, ConfigItemType.VSM10);
            lmConfig.UpdateVsmIntegratedConfigurationContainerCount(writableDevice, integratedArticlesCount);
        }

        /// <summary>
        /// Compares the stored base type order number with the new one; a null baseTypeData
        /// compares against null, so it returns true whenever some base type is stored, and false
        /// when both are null.
        /// </summary>
        public bool IsUpdateNeeded4LineModuleBaseTypeInformation(LineModuleBaseTypeData baseTypeData)
        {
            var orderNumberChanged = !string.Equals(GetSelectedBaseTypeOrderNumber(), baseTypeData?.OrderNumber);
            return orderNumberChanged;
        }

        public string GetSelectedBaseTypeOrderNumber()
        {
            // Null when no base type was ever stored or it was deleted; IsBaseTypeSelected relies
            // on that.
            return SerializationHelperCommons.RestoreString(_readOnlyDevice, "OrdNmb_Basetype");
        }

        /// <summary>
        /// Writes the diff held by the ArticleConfig, so Restore and CreateChanges must have been
        /// called on it first.
        /// </summary>
        private void UpdateArticlesInTransaction(ArticleConfig articles, IDevice device)
        {
            articles.StoreChanges(device);
        }

        /// <summary>
        /// Without base type data the device gets a generic name from the name service for its
        /// group; otherwise the name is built from series and power values.
        /// </summary>
        private void UpdateDeviceNameInTransaction(IDevice device, LineModuleBaseTypeData baseTypeData)
        {
            string name;
            if (baseTypeData == null)
            {
                name = _nameService.CreateName(device.GetGroup(), "ID_LineModule");
            }
            else
            {
                name = GetDeviceNameCommon(baseTypeData.SeriesNameShort, baseTypeData.RatedPower.Value, baseTypeData.MaxPower.Value);
            }

            device.StoreString(CommonGraphPropertyNames.Name, name);
        }

        /// <summary>
        /// Same naming rule as the overload above, fed from migrated product data.
        /// </summary>
        private void UpdateDeviceNameInTransaction(IDevice device, BaseLineModuleProductData baseLineModuleProductData)
        {
            string name;
            if (baseLineModuleProductData == null)
            {
                name = _nameService.CreateName(device.GetGroup(), "ID_LineModule");
            }
            else
            {
                name = GetDeviceNameCommon(baseLineModuleProductData.GeneralData.SeriesNameShort, baseLineModuleProductData.ElectricalData.RatedPower.Value,
                    baseLineModuleProductData.ElectricalData.MaxPower.Value);
            }

            device.StoreString(CommonGraphPropertyNames.Name, name);
        }

        /// <summary>
        /// Powers are formatted with up to two decimals in the current culture, e.g. series "ABC",
        /// rated 16 and max 35.5 give "ABC 16/35.5 kW"; 7.125 would print as 7.13.
        /// </summary>
        private string GetDeviceNameCommon(string seriesNameShort, double ratedPower, double maxPower)
        {
            var powerString = $"{ratedPower:0.##}/{maxPower:0.##} kW";
            return seriesNameShort + " " + powerString;
        }

        /// <summary>
        /// These three keys are read back by GetSelectedBaseTypeOrderNumber,
        /// GetSelectedBaseTypeProductFamily and GetSelectedBaseTypeSeriesId, and are deleted
        /// together in DeleteSelectedProductAndOptions.
        /// </summary>
        private void SetBaseTypeInformationInTransaction(IDevice device, LineModuleBaseTypeData baseTypeData)
        {
            SerializationHelperCommons.StoreString(device, "OrdNmb_Basetype", baseTypeData.OrderNumber);
            SerializationHelperCommons.StoreString(device, "ProdFam_Basetype", baseTypeData.Series);
            SerializationHelperCommons.StoreInt(device, "Series_Basetype", baseTypeData.SeriesId);
        }

        /// <summary>
        /// Clears the selection in one command: event first, then name, base type keys, type of
        /// construction, article containers and Combi slots.
        /// </summary>
        public void DeleteSelectedProductAndOptions()
        {
            var sizerCommand = new SizerCommand("ID_RemoveLineModuleSelection", graphAccessor =>
            {
                var writableDevice = graphAccessor.GetWriter(_readOnlyDevice);
                if (writableDevice != null)
                {
                    // The removal event is dispatched before the type of construction key is
                    // deleted, so it carries the value that is about to go.
                    var oldTypeOfConstruction = GetTypeOfConstruction();
                    _graphChangeDispatcher.Dispatch<LineModuleBaseTypeRemoved>(new LineModuleBaseTypeRemoved
                    (
                        graphAccessor,
                        graphAccessor.GetExtensibleGroup(_dcLink.Id),
                        oldTypeOfConstruction)
                    );

                    // The cast selects the overload that takes LineModuleBaseTypeData; null makes
                    // it assign the generic name.
                    UpdateDeviceNameInTransaction(writableDevice, (LineModuleBaseTypeData)null);

                    SerializationHelperCommons.DeleteString(writableDevice, "OrdNmb_Basetype");
                    SerializationHelperCommons.DeleteString(writableDevice, "ProdFam_Basetype");
                    SerializationHelperCommons.DeleteInt(writableDevice, "Series_Basetype");
                    SerializationHelperCommons.DeleteEnum(writableDevice, LineModuleGraphPropertyNames.TypeOfConstruction);

                    new LineModuleConfig().Delete(writableDevice);

                    // Any Combi assignments are undone here, putting the original motor modules
                    // back on their axes before the connections are dropped.
                    RemovePersistedCombiAssignmentSlotsInTransaction(graphAccessor);
                }
            });

            sizerCommand.Execute();
        }

        /// <summary>
        /// Returns the enum default when no type of construction is stored.
        /// </summary>
        public TypeOfConstruction GetTypeOfConstruction()
        {
            return SerializationHelperCommons.RestoreEnum<TypeOfConstruction>(_readOnlyDevice, LineModuleGraphPropertyNames.TypeOfConstruction)
                                             .GetValueOrDefault();
        }

        /// <summary>
        /// Uninitialized is rejected because GetValidationState returns it to mean "nothing
        /// stored"; an equal state causes no storage write.
        /// </summary>
        public void SetValidationState(ValidationState validationState)
        {
            if (validationState == ValidationState.Uninitialized)
            {
                throw new ArgumentException("Setting an uninitialized validation state is not allowed", nameof (validationState));
            }

            var currentValidationState = GetValidationState();
            if (!validationState.Equals(currentValidationState))
            {
                _storage.SetValue(_readOnlyDevice, "ValidationState_LM", (int) validationState);
            }
        }

        public ValidationState GetValidationState()
        {
            if (_storage.TryGetValue(_readOnlyDevice, "ValidationState_LM", out int state))
            {
                return (ValidationState) state;
            }

            return ValidationState.Uninitialized;
        }

        /// <summary>
        /// Any result that is not a line module result, including null, clears the stored result
        /// instead of storing it.
        /// </summary>
        public void SetValidationResult(IConverterValidationResult converterValidationResult)
        {
            if (converterValidationResult is not ValidateLineModuleResult validationResult)
            {
                DeleteValidationResult();
                return;
            }

            // Compared with the stored result first, so an unchanged result causes no storage
            // write.
            var persistedValidationResult = GetValidationResult() as ValidateLineModuleResult;
            if (!converterValidationResult.Equals(persistedValidationResult))
            {
                // All nine values go into one batch; the axis id list is stored as JSON under the
                // key named ValidationAssignedAxisIds_LM and holds the unassigned axis ids.
                var changes = new List<PersistentStorageChange>
                {
                    PersistentStorageChange.SetValue(_readOnlyDevice, "ValidationDimensioningState_LM", validationResult.DimensioningStatus),
                    PersistentStorageChange.SetValue(_readOnlyDevice, "ValidationEffectivePowerCableLength_LM", validationResult.EffectivePowerCableLength),
                    PersistentStorageChange.SetValue(_readOnlyDevice, "ConfigurationEngineStatus", (int) validationResult.ConfigurationEngineResult.State),
                    PersistentStorageChange.SetValue(_readOnlyDevice, "ConfigurationEngineStatusMessage", validationResult.ConfigurationEngineResult.Message),
                    PersistentStorageChange.SetValue(_readOnlyDevice, "ConfigurationEngineConsequences", ConfigDataSerializationHelper.SerializeConfigEngineConsequences(validationResult.ConfigurationEngineResult.PrimaryConsequenceDictionary)),
                    PersistentStorageChange.SetValue(_readOnlyDevice, "ValidationAssignedAxisIds_LM", JsonConvert.SerializeObject(validationResult.UnassignedAxisIds)),
                    PersistentStorageChange.SetValue(_readOnlyDevice, "ExpansionMotorModuleMaxAxesCount_LM", validationResult.ExpansionMotorModuleMaxAxesCount),
                    PersistentStorageChange.SetValue(_readOnlyDevice, "ValidationMaxParallelConnection_LM", validationResult.MaxParallel),
                    PersistentStorageChange.SetValue(_readOnlyDevice, "IsNumberOfParallelConnectionSupported", validationResult.IsNumberOfParallelLineModulesSupported)
                };

                _storage.MakeBatchChanges(changes);
            }
        }

        /// <summary>
        /// Only the first five values decide presence: dimensioning status, cable length, engine
        /// message, engine state and consequences; any one missing makes the result null.
        /// </summary>
        public IConverterValidationResult GetValidationResult()
        {
            var keysPresent = true;
            // The &= operator does not short-circuit, so every TryGetValue runs and every out
            // variable is assigned even after a key is missing.
            keysPresent &= _storage.TryGetValue(_readOnlyDevice, "ValidationDimensioningState_LM", out LineModuleDimensioningStatus dimensioningStatus);
            keysPresent &= _storage.TryGetValue(_readOnlyDevice, "ValidationEffectivePowerCableLength_LM", out double effectivePowerCableLength);
            keysPresent &= TryGetConfigEngineResultMessage(out var message);
            keysPresent &= TryGetConfigEngineResultState(out var state);
            keysPresent &= TryGetConfigEngineConsequences(out var configConsequences);
            var configEngineResult = new ConfigurationEngineServiceResult(message, state, configConsequences);
            // These four are optional; a missing value falls back to an empty id list, 0, 0 and
            // false.
            _storage.TryGetValue(_readOnlyDevice, "ValidationAssignedAxisIds_LM", out string axisIds);
            _storage.TryGetValue(_readOnlyDevice, "ExpansionMotorModuleMaxAxesCount_LM", out int maxAxesPerExpansionMotorModule);
            _storage.TryGetValue(_readOnlyDevice, "ValidationMaxParallelConnection_LM", out int maxParallelConnection);
            _storage.TryGetValue(_readOnlyDevice, "IsNumberOfParallelConnectionSupported", out bool numberOfParallelLineModulesSupported);
            var unassignedAxisIds = axisIds != null ? JsonConvert.DeserializeObject<List<string>>(axisIds) : new List<string>();
            if (keysPresent)
            {
                return new ValidateLineModuleResult(dimensioningStatus, configEngineResult, effectivePowerCableLength, unassignedAxisIds, maxAxesPerExpansionMotorModule, maxParallelConnection, numberOfParallelLineModulesSupported);
            }

            return null;
        }

        public void DeleteValidationState()
        {
            _storage.Remove(_readOnlyDevice, "ValidationState_LM");
        }

        /// <summary>
        /// Removes the same nine keys that SetValidationResult writes, in one batch.
        /// </summary>
        public void DeleteValidationResult()
        {
            var removeChanges = new[]
            {
                PersistentStorageChange.Remove(_readOnlyDevice, "ValidationDimensioningState_LM"),
                PersistentStorageChange.Remove(_readOnlyDevice, "ValidationEffectivePowerCableLength_LM"),
                PersistentStorageChange.Remove(_readOnlyDevice, "ConfigurationEngineStatus"),
                PersistentStorageChange.Remove(_readOnlyDevice, "ConfigurationEngineStatusMessage"),
                PersistentStorageChange.Remove(_readOnlyDevice, "ConfigurationEngineConsequences"),
                PersistentStorageChange.Remove(_readOnlyDevice, "ValidationAssignedAxisIds_LM"),
                PersistentStorageChange.Remove(_readOnlyDevice, "ExpansionMotorModuleMaxAxesCount_LM"),
                PersistentStorageChange.Remove(_readOnlyDevice, "ValidationMaxParallelConnection_LM"),
                PersistentStorageChange.Remove(_readOnlyDevice, "IsNumberOfParallelConnectionSupported")
            };

            _storage.MakeBatchChanges(removeChanges);
        }

        /// <summary>
        /// Same rules as SetValidationState, under a separate key for the axis validation.
        /// </summary>
        public void SetAxisValidationState(ValidationState validationState)
        {
            if (validationState == ValidationState.Uninitialized)
            {
                throw new ArgumentException("Setting an uninitialized validation state is not allowed", nameof (validationState));
            }

            var currentValidationState = GetAxisValidationState();
            if (!validationState.Equals(currentValidationState))
            {
                _storage.SetValue(_readOnlyDevice, "AxisValidationValidationState_LM", (int) validationState);
            }
        }

        /// <summary>
        /// Actual pulse frequencies are collected for every axis; when the overall status is
        /// unchanged only those changes are written and everything else is skipped.
        /// </summary>
        public void SetAxisValidationResult(AxisValidationResult result, IEnumerable<string> axesToCleanOut)
        {
            var persistedResult = GetAxisValidationResult();
            var newResult = AxisValidationHelper.GetAxisValidationStatus(result);

            var changes = new List<PersistentStorageChange>();
            UpdateActualPulseFrequency(result, changes);

            if (newResult.Equals(persistedResult))
            {
                if (changes.Any())
                {
                    _storage.MakeBatchChanges(changes);
                }

                return;
            }

            // On a status change, per-axis data is collected only for internal slots; expansion
            // slots keep just their actual pulse frequency.
            foreach (var (slot, motorModule) in result.Axes)
            {
                // only internal axes are examined
                if (slot.Type.IsExpansion())
                {
                    continue;
                }

                changes.AddRange(CollectChangesForAxis(slot.AxisId, motorModule));
            }

            // The clean-out removals, the new status and the axis changes are stored in one batch.
            changes.AddRange(CollectCleanOutChangesForAxes(axesToCleanOut));
            changes.Add(PersistentStorageChange.SetValue(_readOnlyDevice, "AxisValidationValidationResult_LM", newResult));
            _storage.MakeBatchChanges(changes);
        }

        /// <summary>
        /// Storage yields 0 for a missing value, so 0 is treated as "not stored"; it removes the
        /// key when a stored value exists but the new frequency is null, and writes when the new
        /// frequency exists and differs or nothing was stored.
        /// </summary>
        private void UpdateActualPulseFrequency(AxisValidationResult result, List<PersistentStorageChange> changes)
        {
            foreach (var (slot, motorModule) in result.Axes)
            {
                _storage.TryGetValue(slot.AxisId, "CombiActualPulseFrequency", out double persistedPulseFrequency);
                var pulseFrequency = motorModule?.ConverterPulseFrequencyData?.PulseFrequencyCatalogData?.PulseFrequency.Value;
                if (persistedPulseFrequency != default && pulseFrequency == default)
                {
                    changes.Add(PersistentStorageChange.Remove(slot.AxisId, "CombiActualPulseFrequency"));
                }

                if (pulseFrequency != default)
                {
                    // For example, stored 0 and new 4 writes 4; stored 4 and new 4 writes nothing;
                    // stored 4 and new null removes the key.
                    if (persistedPulseFrequency == default || !pulseFrequency.IsEqual(persistedPulseFrequency))
                    {
                        changes.Add(PersistentStorageChange.SetValue(slot.AxisId, "CombiActualPulseFrequency", pulseFrequency.Value));
                    }
                }
            }
        }

        /// <summary>
        /// Builds the storage changes for one axis for five values with one pattern each: remove
        /// when stored but now absent, write when present and not yet stored or different,
        /// otherwise leave it alone.
        /// </summary>
        private IReadOnlyList<PersistentStorageChange> CollectChangesForAxis(string axisId, GetCombiMotorModuleDetailsResult result)
        {
            var changes = new List<PersistentStorageChange>();

            var availablePulseFrequenciesPersisted = _storage.TryGetValue(axisId, "CombiAvailablePulseFrequencies", out string persistedAvailableFrequencies);
            // A null result or missing pulse frequency data makes every value absent, so all five
            // stored keys are removed.
            var availablePulseFrequencies = result?.ConverterPulseFrequencyData?.AvailablePulseFrequencies.ToList();
            if (availablePulseFrequenciesPersisted && availablePulseFrequencies == null)
            {
                changes.Add(PersistentStorageChange.Remove(axisId, "CombiAvailablePulseFrequencies"));
            }

            if (availablePulseFrequencies != null)
            {
                // The stored list is JSON; it is deserialized to List<int?> and compared in order,
                // so the same frequencies in another order count as a change.
                if (!availablePulseFrequenciesPersisted || !availablePulseFrequencies.SequenceEqual(persistedAvailableFrequencies.DeserializeData<List<int?>>()))
                {
                    changes.Add(PersistentStorageChange.SetValue(axisId, "CombiAvailablePulseFrequencies", availablePulseFrequencies.SerializeData()));
                }
            }

            var minPulseFrequencyPersisted = _storage.TryGetValue(axisId, "CombiMinPulseFrequency", out double persistedMinPulseFrequency);
            var minPulseFrequency = result?.ConverterPulseFrequencyData?.PulseFrequencyLimits.MinPulseFrequency?.Value;
            if (minPulseFrequencyPersisted && !minPulseFrequency.HasValue)
            {
                changes.Add(PersistentStorageChange.Remove(axisId, "CombiMinPulseFrequency"));
            }

            if (minPulseFrequency.HasValue)
            {
                if (!minPulseFrequencyPersisted || !minPulseFrequency.Value.IsEqual(persistedMinPulseFrequency))
                {
                    changes.Add(PersistentStorageChange.SetValue(axisId, "CombiMinPulseFrequency", minPulseFrequency.Value));
                }
            }

            var maxPulseFrequencyPersisted = _storage.TryGetValue(axisId, "CombiMaxPulseFrequency", out double persistedMaxPulseFrequency);
            var maxPulseFrequency = result?.ConverterPulseFrequencyData?.PulseFrequencyLimits.MaxPulseFrequency?.Value;
            if (maxPulseFrequencyPersisted && !maxPulseFrequency.HasValue)
            {
                changes.Add(PersistentStorageChange.Remove(axisId, "CombiMaxPulseFrequency"));
            }

            if (maxPulseFrequency.HasValue)
            {
                if (!maxPulseFrequencyPersisted || !maxPulseFrequency.Value.IsEqual(persistedMaxPulseFrequency))
                {
                    changes.Add(PersistentStorageChange.SetValue(axisId, "CombiMaxPulseFrequency", maxPulseFrequency.Value));
                }
            }

            var adjustedRatedPowerPersisted = _storage.TryGetValue(axisId, "CombiAdjustedRatedPower", out double persistedAdjustedRatedPower);
            var adjustedRatedPower = result?.AdjustedData?.AdjustedRatedPower;
            if (adjustedRatedPowerPersisted && !adjustedRatedPower.HasValue)
            {
                changes.Add(PersistentStorageChange.Remove(axisId, "CombiAdjustedRatedPower"));
            }

            if (adjustedRatedPower.HasValue)
            {
                if (!adjustedRatedPowerPersisted || !adjustedRatedPower.Value.IsEqual(persistedAdjustedRatedPower))
                {
                    changes.Add(PersistentStorageChange.SetValue(axisId, "CombiAdjustedRatedPower", adjustedRatedPower.Value));
                }
            }

            // This value is compared with ObjectsEqual rather than IsEqual because it is an
            // object, not a number.
            var pulseFrequencyValidationResultPersisted = _storage.TryGetValue(axisId, "CombiPulseFrequencyValidationResult", out DimensioningStatusPulseFrequency persistedPulseFrequencyValidationResult);
            var pulseFrequencyValidationResult = result?.BaseTypeData?.DimensioningStatus?.PulseFrequency;
            if (pulseFrequencyValidationResultPersisted && pulseFrequencyValidationResult == null)
            {
                changes.Add(PersistentStorageChange.Remove(axisId, "CombiPulseFrequencyValidationResult"));
            }

            if (pulseFrequencyValidationResult != null)
            {
                if (!pulseFrequencyValidationResultPersisted || !pulseFrequencyValidationResult.ObjectsEqual(persistedPulseFrequencyValidationResult))
                {
                    changes.Add(PersistentStorageChange.SetValue(axisId, "CombiPulseFrequencyValidationResult", result.BaseTypeData.DimensioningStatus.PulseFrequency));
                }
            }

            return changes;
        }

        /// <summary>
        /// Produces removals of all six per-axis Combi keys for each given axis; the sequence must
        /// not be null, since foreach over null throws.
        /// </summary>
        private IReadOnlyList<PersistentStorageChange> CollectCleanOutChangesForAxes(IEnumerable<string> axesToCleanOut)
        {
            var changes = new List<PersistentStorageChange>();

            foreach (var axisId in axesToCleanOut)
            {
                changes.Add(PersistentStorageChange.Remove(axisId, "CombiActualPulseFrequency"));
                changes.Add(PersistentStorageChange.Remove(axisId, "CombiAdjustedRatedPower"));
                changes.Add(PersistentStorageChange.Remove(axisId, "CombiAvailablePulseFrequencies"));
                changes.Add(PersistentStorageChange.Remove(axisId, "CombiPulseFrequencyValidationResult"));
                changes.Add(PersistentStorageChange.Remove(axisId, "CombiMinPulseFrequency"));
                changes.Add(PersistentStorageChange.Remove(axisId, "CombiMaxPulseFrequency"));
            }
            return changes;
        }

        /// <summary>
        /// Does nothing when either migrated string is null or empty; otherwise base type, name and
        /// articles are replaced in one command.
        /// </summary>
        public void SetMigratedLineModuleProduct(string migratedFullBaseType, string migratedFullArticle,
            BaseLineModuleProductData successorProductData, IReadOnlyList<UpdatedDeviceArticles> updatedArticles)
        {
            if (string.IsNullOrEmpty(migratedFullBaseType) || string.IsNullOrEmpty(migratedFullArticle))
            {
                return;
            }

            var sizerCommand = new SizerCommand("Sizer_ID_MigrateLineModuleProduct", graphAccessor =>
            {
                var writableLineModule = graphAccessor.GetWriter(_readOnlyDevice);
                SetMigratedLineModuleProductInTransaction(writableLineModule, migratedFullBaseType, migratedFullArticle, successorProductData, updatedArticles);

                // For a Combi successor the persisted slots are passed as the desired slots, so
                // the slot sync compares the stored slots with themselves, and the next call
                // rewrites each internal slot's motor module order number from the successor's
                // combination data.
                if (successorProductData is CombiProductData combiProductData)
                {
                    UpdateCombiAssignmentSlotsInTransaction(graphAccessor, combiProductData.CombiCombinationsData, GetPersistedCombiAssignmentSlots());
                    UpdateInternalSlotOrderNumbers(GetPersistedCombiAssignmentSlots(), combiProductData.CombiCombinationsData);
                }
            });

            sizerCommand.Execute();
        }

        private void SetMigratedLineModuleProductInTransaction(IDevice writableLineModule, string migratedFullBaseType, string migratedFullArticle,
            BaseLineModuleProductData successorProductData, IReadOnlyList<UpdatedDeviceArticles> updatedArticles)
        {
            // Throws when no writer was obtained for the device.
            ArgumentNullException.ThrowIfNull(writableLineModule, nameof (writableLineModule));

            if (string.IsNullOrEmpty(migratedFullBaseType) || string.IsNullOrEmpty(migratedFullArticle))
            {
                return;
            }

            var migratedBaseTypeOrderNumber = new OrderNumberOperations(migratedFullBaseType);
            var migratedLineModuleArticles = MigrateLineModuleArticles(migratedFullArticle, updatedArticles).ToList();

            // Only the base type order number is replaced here; product family and series keys are
            // not touched.
            SerializationHelperCommons.StoreString(writableLineModule, "OrdNmb_Basetype", migratedBaseTypeOrderNumber.GetOrderNumberWithShortOptionsAsString());
            UpdateDeviceNameInTransaction(writableLineModule, successorProductData);
            // The "LineModule" container is emptied and refilled with the migrated articles.
            UpdateArticlesInTransaction(writableLineModule, "LineModule", migratedLineModuleArticles);
        }

        private IEnumerable<ArticleWithQuantity> MigrateLineModuleArticles(string migratedFullArticle, IReadOnlyList<UpdatedDeviceArticles> updatedArticles)
        {
            // Null when the device has no "LineModule" container; the helper then gets no source
            // container.
            var primaryArticles = _readOnlyDevice.GetContainers().FirstOrDefault(x => x.ContainerType == "LineModule");
            var migratedLineModuleArticles = ConverterArticleHelper.MigrateArticlesInContainer(primaryArticles, migratedFullArticle, updatedArticles);
            return migratedLineModuleArticles;
        }

        /// <summary>
        /// Replaces the whole container: every existing article is deleted before the new list is
        /// stored.
        /// </summary>
        public void UpdateArticlesInTransaction(IDevice device, string containerName, List<ArticleWithQuantity> articles)
        {
            ArticleSerializationHelper.DeleteArticlesInContainer(device, containerName);
            ArticleSerializationHelper.StoreArticlesInArticleContainer(device, containerName, articles);
        }

        public void DeleteAxisValidationState()
        {
            _storage.Remove(_readOnlyDevice, "AxisValidationValidationState_LM");
        }

        /// <summary>
        /// Removes the per-axis keys of the given axes and the overall result key in one batch.
        /// </summary>
        public void DeleteAxisValidationResult(IEnumerable<string> axesToCleanOut)
        {
            var removeChanges = new List<PersistentStorageChange>(CollectCleanOutChangesForAxes(axesToCleanOut))
            {
                PersistentStorageChange.Remove(_readOnlyDevice.Id, "AxisValidationValidationResult_LM")
            };

            _storage.MakeBatchChanges(removeChanges);
        }

        public ValidationState GetAxisValidationState()
        {
            if (_storage.TryGetValue(_readOnlyDevice, "AxisValidationValidationState_LM", out int state))
            {
                return (ValidationState)state;
            }

            return ValidationState.Uninitialized;
        }

        /// <summary>
        /// Returns an empty status instead of null, so SetAxisValidationResult can call Equals
        /// against it.
        /// </summary>
        public AxisValidationStatus GetAxisValidationResult()
        {
            if (!_storage.TryGetValue(_readOnlyDevice, "AxisValidationValidationResult_LM", out AxisValidationStatus validationResult))
            {
                return new AxisValidationStatus();
            }

            return validationResult;
        }

        public string GetSelectedBaseTypeProductFamily()
        {
            return SerializationHelperCommons.RestoreString(_readOnlyDevice, "ProdFam_Basetype");
        }

        public int? GetSelectedBaseTypeSeriesId()
        {
            return SerializationHelperCommons.RestoreInt(_readOnlyDevice, "Series_Basetype");
        }

        /// <summary>
        /// Always returns null.
        /// </summary>
        public BaseProductDataId GetSelectedBaseTypeDataId()
        {
            return null;
        }

        /// <summary>
        /// Uses the first control unit connection only; the control unit sits on its source side,
        /// and an empty string is returned when none exists.
        /// </summary>
        public string GetAssignedControlUnitId()
        {
            var controlUnitLineModuleConnection = new LogicalConnectionWrapper(_readOnlyDevice, LogicalConnectionGuids.ControlUnitLineModuleConnection);
            var logicalConnection = controlUnitLineModuleConnection.GetConnections().FirstOrDefault();
            if (logicalConnection == null)
            {
                return string.Empty;
            }

            return logicalConnection.Source.Id;
        }

        /// <summary>
        /// Reads the articles of every line module container stored on the device.
        /// </summary>
        public IEnumerable<ArticleWithQuantity> GetArticles()
        {
            ArticleConfigBase articleConfigBase = new LineModuleConfig();
            articleConfigBase.Restore(_readOnlyDevice);
            return articleConfigBase.GetArticles();
        }

        /// <summary>
        /// An iterator: the config is restored when enumeration starts, not when the method is
        /// called, so the values reflect the device state at that moment.
        /// </summary>
        public IEnumerable<ConfigItem> GetConfigItemCandidates()
        {
            var lmConfig = new LineModuleConfig();
            lmConfig.Restore(_readOnlyDevice);

            // First yields every additional-product article found in primary containers, i.e. the
            // parallel line modules.
            var parallelLineModules = lmConfig.Config
                                              .Where(x => ParallelLineModuleArticleHelper.IsPrimaryContainer(x.ContainerType))
                                              .SelectMany(c => c.Articles
                                                                .Where(a => a.Type == ArticleType.AdditionalProduct))
                                              .ToArray();

            foreach (var parallelLineModule in parallelLineModules)
            {
                yield return new ConfigItem
                {
                    Id = parallelLineModule.Id,
                    OrderNumber = parallelLineModule.OrderNumber
                };
            }

            // Then yields one item per "AdditionalConfiguration" container, named by the container
            // and typed from its SubType, with the order number of its first article or null if it
            // has none.
            var voltageSensingModules = lmConfig.Config
                                                .Where(x => x.ContainerType == "AdditionalConfiguration")
                                                .ToArray();

            foreach (var voltageSensingModule in voltageSensingModules)
            {
                yield return new ConfigItem
                {
                    Id = voltageSensingModule.Id,
                    OrderNumber = voltageSensingModule.Articles.FirstOrDefault()?.OrderNumber,
                    Name = voltageSensingModule.Properties.Name,
                    ConfigItemType = voltageSensingModule.Properties.SubType.As<ConfigItemType>().Value
                };
            }
        }

        /// <summary>
        /// The whole dictionary is read, changed and written back, so keys set earlier for other
        /// expanders are kept.
        /// </summary>
        public void StoreExpanderState(string key, bool state)
        {
            if (!_storage.TryGetValue(_readOnlyDevice, "ConfigurationExpandedState", out Dictionary<string, bool> expanderStates))
            {
                expanderStates = new Dictionary<string, bool>();
            }

            expanderStates[key] = state;
            _storage.SetValue(_readOnlyDevice, "ConfigurationExpandedState", expanderStates);
        }

        /// <summary>
        /// Unknown keys and a missing dictionary both read as collapsed (false).
        /// </summary>
        public bool GetExpanderState(string key)
        {
            if (_storage.TryGetValue(_readOnlyDevice, "ConfigurationExpandedState", out Dictionary<string, bool> expanderStates) &&
                expanderStates.TryGetValue(key, out bool state))
            {
                return state;
            }

            return false;
        }

        /// <summary>
        /// Returns null when there is no container or the first container has no articles.
        /// </summary>
        public IOrderNumbers GetOrderNumbersForConfiguration()
        {
            var lmConfig = new LineModuleConfig();
            lmConfig.Restore(_readOnlyDevice);
            if (!lmConfig.Config.Any() || !lmConfig.Config.FirstOrDefault().Articles.Any())
            {
                return null;
            }

            var articleOrderNumbers = new List<IOrderNumberWithQuantity>();
            string aimOrderNumber = null;
            foreach (var article in lmConfig.GetArticles())
            {
                // A primary product sets the main order number, the last one seen winning;
                // additional products are collected with their quantities and other article types
                // are ignored.
                if (article.Type == ArticleType.PrimaryProduct)
                {
                    aimOrderNumber = article.OrderNumber;
                }
                else if (article.Type == ArticleType.AdditionalProduct)
                {
                    articleOrderNumbers.Add(new OrderNumberWithQuantity(null,
                                                                       null,
                                                                       article.OrderNumber,
                                                                       article.Quantity));
                }
            }

            var baseTypeOrderNumber = GetSelectedBaseTypeOrderNumber();
            var orderNumbers = new OrderNumbers(aimOrderNumber, articleOrderNumbers, baseTypeOrderNumber);

            return orderNumbers;
        }

        /// <summary>
        /// Only null means "not selected"; a stored empty string still counts as selected.
        /// </summary>
        public bool IsBaseTypeSelected()
        {
            return GetSelectedBaseTypeOrderNumber() != default;
        }

        /// <summary>
        /// Returns false only when a stored result marks the database check as Error; with no
        /// stored result the null-conditional gives null, which is not Error, so true.
        /// </summary>
        public bool IsAvailableInDatabase()
        {
            var validationResult = GetValidationResult() as ValidateLineModuleResult;
            return validationResult?.DimensioningStatus.Ok_ProductAvailableInDatabase != ValidationResult.Error;
        }

        /// <summary>
        /// Only starts a command when the stored filters differ; pure text filters are always
        /// stored as an empty list.
        /// </summary>
        public void SetProductFilterSettings(List<SelectionFilterCriteria> selectionFilterCriterias, List<RangeFilterCriteria> rangeFilterCriterias)
        {
            var updateNeeded = FilterSerializationHelper.IsUpdateNeeded4ProductFilterSettings(_readOnlyDevice, selectionFilterCriterias, rangeFilterCriterias, new List<PureTextFilterCriteria>());

            if (updateNeeded)
            {
                var sizerCommand = new SizerCommand("ID_ChangedProductFilter", graphAccessor =>
                {
                    var writableDevice = graphAccessor.GetWriter(_readOnlyDevice);
                    if (writableDevice != null)
                    {
                        FilterSerializationHelper.StoreFilters(writableDevice, selectionFilterCriterias, rangeFilterCriterias,
                            new List<PureTextFilterCriteria>());
                    }
                });

                sizerCommand.Execute();
            }
        }

        public ProductFilterSettings GetProductFilterSettings()
        {
            return FilterSerializationHelper.RestoreFilters(_readOnlyDevice);
        }

        /// <summary>
        /// Falls back to specs with both flags false when nothing is stored.
        /// </summary>
        public ConverterDimSpecs GetDimensioningSpecifications()
        {
            var convDimSpecsSerialized = SerializationHelperCommons.RestoreString(_readOnlyDevice, ConverterGraphPropertyNames.DimensioningSpecifications);
            return  string.IsNullOrEmpty(convDimSpecsSerialized) ? new ConverterDimSpecs(false, false) : convDimSpecsSerialized.DeserializeData<ConverterDimSpecs>();
        }
        
        /// <summary>
        /// Always returns true.
        /// </summary>
        public bool GetIsLowVoltageSupplySystem()
        {
            return true;
        }

        private bool TryGetConfigEngineResultState(out ResultState state)
        {
            return _storage.TryGetValue(_readOnlyDevice, "ConfigurationEngineStatus", out state);
        }

        private bool TryGetConfigEngineResultMessage(out string message)
        {
            return _storage.TryGetValue(_readOnlyDevice, "ConfigurationEngineStatusMessage", out message);
        }

        /// <summary>
        /// The dictionary starts empty so the out value is never null, even when the key is missing
        /// and false is returned.
        /// </summary>
        private bool TryGetConfigEngineConsequences(out Dictionary<string, object> configConsequences)
        {
            configConsequences = new Dictionary<string, object>();
            if (_storage.TryGetValue(_readOnlyDevice, "ConfigurationEngineConsequences", out string persistortageString))
            {
                configConsequences = (Dictionary<string, object>)ConfigDataSerializationHelper.DeserializeConfigEngineConsequences(persistortageString);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Defaults to 2 windings when nothing is stored.
        /// </summary>
        public int GetNumberOfTransformerWinding()
        {
            return SerializationHelperCommons.RestoreInt(_readOnlyDevice, LineModuleGraphPropertyNames.NumberOfTransformerWinding) ?? 2;
        }

        /// <summary>
        /// Skips the command when the value equals the stored or default value, e.g. setting 2 on a
        /// device with nothing stored does nothing.
        /// </summary>
        public void SetNumberOfTransformerWinding(int numberOfTransformerWinding)
        {
            if (numberOfTransformerWinding.Equals(GetNumberOfTransformerWinding()))
            {
                return;
            }

            var sizerCommand = new SizerCommand("Sizer_ID_Command_SetConverterDimSpecs", delegate(IGraph graphAccessor)
            {
                var writableDevice = graphAccessor.GetWriter(_readOnlyDevice);
                writableDevice.StoreInt(LineModuleGraphPropertyNames.NumberOfTransformerWinding, numberOfTransformerWinding);
            });

            sizerCommand.Execute();
        }

        /// <summary>
        /// Stores the count and keeps count - 1 additional primary containers, e.g. 1 connection
        /// gives 0 and 4 give 3.
        /// </summary>
        private void SetNumberOfParallelConnectionsInTransaction(IDevice writableLineModule, int numberOfParallelConnections, LineModuleConfig lmConfig)
        {
            writableLineModule.StoreInt(LineModuleGraphPropertyNames.NumberOfParallelConnections, numberOfParallelConnections);

            var additionalContainerCount = numberOfParallelConnections - 1;
            lmConfig.UpdateAdditionalPrimaryContainersCount(writableLineModule, additionalContainerCount);
        }

        /// <summary>
        /// Defaults to 1, a single line module without parallel connections.
        /// </summary>
        public int GetNumberOfParallelConnections()
        {
            return SerializationHelperCommons.RestoreInt(_readOnlyDevice, LineModuleGraphPropertyNames.NumberOfParallelConnections) ?? 1;
        }

        /// <summary>
        /// Builds the extra primary containers for the current count; with 1 or fewer connections
        /// none are added.
        /// </summary>
        private IEnumerable<ArticleStore> CreateAdditionalPrimaryContainersForParallelLineModule(IConfiguration configuration, LineModuleKind lineModuleType)
        {
            var numberOfParallelConnections = GetNumberOfParallelConnections();
            if (numberOfParallelConnections > 1)
            {
                var numberOfAdditionalStores = numberOfParallelConnections - 1;
                return ParallelLineModuleArticleHelper.CreateAdditionalPrimaryContainers(configuration, numberOfAdditionalStores, lineModuleType);
            }

            return Enumerable.Empty<ArticleStore>();
        }

        /// <summary>
        /// Restores both the primary container and the additional primary containers and yields
        /// their ids lazily, in the order they were restored.
        /// </summary>
        public IEnumerable<string> GetPrimaryArticleContainerIds()
        {
            var articleConfig =
                new ArticleConfig("LineModule", new List<string> { "AdditionalPrimaryContainer" });
            articleConfig.Restore(_readOnlyDevice);

            foreach (var store in articleConfig.Config)
            {
                yield return store.Id;
            }
        }

        /// <summary>
        /// Reads the JSON snapshot stored on this axis's connection; returns null when the
        /// connection holds no snapshot.
        /// </summary>
        public OriginalMotorModule GetOriginalMotorModule(IGraph graph, string axisId)
        {
            return CombiAxisAssignments.ReadFromTarget(axisId, lc =>
            {
                var momoString = lc.RestoreString("CombiAssignmentSlotMomo");
                if (!string.IsNullOrEmpty(momoString))
                {
                    return JsonConvert.DeserializeObject<OriginalMotorModule>(momoString);
                }

                return null;
            });
        }

        /// <summary>
        /// Unlike the non-Combi setter there is no early return, so a command always runs: slots,
        /// axes, DC link, filters and dimensioning specs are applied even when base type and
        /// articles are unchanged.
        /// </summary>
        public void SetSelectedBaseTypeAndOptions4Combi(CombiBaseTypeData baseTypeData, CombiBaseTypeData currentBaseTypeData, IConfiguration configuration,
            IEnumerable<CombiAssignmentSlot> tempSlots, double dcLinkVoltage, ProductFilterSettings productFilterSettings,
            IReadOnlyList<AxisTransformResult> axisTransformResults, bool considerLowOutputFrequency)
        {
            var updateNeeded4BaseTypeInformation = IsUpdateNeeded4LineModuleBaseTypeInformation(baseTypeData);

            // No parallel line module containers are added here; only the primary article
            // configuration is diffed.
            var articleStores = ArticleSerializationHelper.CreateArticleConfig(configuration, "LineModule", baseTypeData.LineModuleType);

            var lmConfig = new LineModuleConfig();
            lmConfig.Restore(_readOnlyDevice);
            lmConfig.CreateChanges(articleStores);

            var sizerCommand = new SizerCommand("ID_SetLineModuleSelectionAndOptions", graphAccessor =>
            {
                var writableDevice = graphAccessor.GetWriter(_readOnlyDevice);
                if (writableDevice != null)
                {
                    if (updateNeeded4BaseTypeInformation)
                    {
                        var writableExtensibleGroup = graphAccessor.GetExtensibleGroup(_dcLink.Id);
                        // Axis types and master flags are read before slots are updated and motor
                        // modules removed, so the event sees the axes as they were.
                        var combiAxes = GetCombiConnectedAxes(tempSlots, graphAccessor);
                        _graphChangeDispatcher.Dispatch<CombiBaseTypeChanged>(new CombiBaseTypeChanged(graphAccessor,
                            writableExtensibleGroup, baseTypeData, currentBaseTypeData, combiAxes));

                        UpdateDeviceNameInTransaction(writableDevice, baseTypeData);
                        writableDevice.StoreEnum(LineModuleGraphPropertyNames.TypeOfConstruction, baseTypeData.TypeOfConstruction);
                        SetBaseTypeInformationInTransaction(writableDevice, baseTypeData);

                        if (writableExtensibleGroup != null)
                        {
                            foreach (var lineModuleArticle in lmConfig.Config.GetPrimaryStores())
                            {
                                _arrangementAdapter.AddArrangementOrderInformation(writableExtensibleGroup, lineModuleArticle.Id);
                            }
                        }
                    }

                    // This dispatches CombiBaseTypeChanged as well, so when both the base type and
                    // the articles changed the event is sent twice within the same command.
                    if (lmConfig.HasChanges)
                    {
                        var writableExtensibleGroup = graphAccessor.GetExtensibleGroup(_dcLink.Id);
                        var combiAxes = GetCombiConnectedAxes(tempSlots, graphAccessor);
                        _graphChangeDispatcher.Dispatch<CombiBaseTypeChanged>(new CombiBaseTypeChanged(graphAccessor,
                            writableExtensibleGroup, baseTypeData, currentBaseTypeData, combiAxes));
                        UpdateArticlesInTransaction(lmConfig, writableDevice);
                    }

                    // Materialized once so the four calls below walk the same slot list.
                    var tempSlotsArray = tempSlots.ToArray();

                    // Slots are synced before UpdateAxesInTransaction because creating an internal
                    // slot snapshots the axis's current motor module, which the axis update then
                    // removes from the graph.
                    UpdateCombiAssignmentSlotsInTransaction(graphAccessor, baseTypeData.CombinationsData, tempSlotsArray);
                    UpdateInternalSlotOrderNumbers(tempSlotsArray, baseTypeData.CombinationsData);

                    UpdateAxesInTransaction(graphAccessor, tempSlotsArray, axisTransformResults);
                    // The DC link is switched to Combi and given the converter's DC link voltage
                    // after the axes are updated.
                    UpdateDcLinkInTransaction(graphAccessor, dcLinkVoltage);
                    SetCombiFilterSettingsInTransaction(graphAccessor, productFilterSettings.SelectionFilter, productFilterSettings.RangeFilter);
                    SetDimensioningSpecificationsInTransaction(graphAccessor, considerLowOutputFrequency);
                }
            });

            sizerCommand.Execute();
        }

        /// <summary>
        /// Applies the slot diff in a fixed order: update existing slots, then remove dropped ones
        /// (restoring their motor modules), then create new ones.
        /// </summary>
        private void UpdateCombiAssignmentSlotsInTransaction(IGraph graph, CombiCombinationsData combiCombinationsData, IEnumerable<CombiAssignmentSlot> tempSlots)
        {
            var persistedSlots = GetPersistedCombiAssignmentSlots();

            var slotChangeSet = GetSlotChanges(persistedSlots, tempSlots);

            foreach (var updatedAxisId in slotChangeSet.UpdateSlotAxisIds)
            {
                var persistedSlot = persistedSlots.FirstOrDefault(x => x.SelectedAxisId == updatedAxisId);
                var tempSlot = tempSlots.FirstOrDefault(x => x.SelectedAxisId == updatedAxisId);
                UpdateSlotInTransaction(graph, persistedSlot, tempSlot);
            }

            foreach (var removedAxisId in slotChangeSet.RemoveSlotAxisIds)
            {
                RemoveSlotAndRestoreMotorModuleInTransaction(graph, removedAxisId);
            }

            foreach (var createdAxisId in slotChangeSet.CreateSlotAxisIds)
            {
                // First cannot fail here, since created ids are taken from tempSlots.
                var tempSlot = tempSlots.First(x => x.SelectedAxisId == createdAxisId);
                CreateSlotAndStoreMotorModuleInTransaction(graph, tempSlot, GetInternalMotorModuleOrderNumber(tempSlot.Type, combiCombinationsData));
            }
        }

        /// <summary>
        /// Diffs by axis id, e.g. persisted {A, B} and desired {B changed, C, empty} give remove A,
        /// update B, create C; desired slots without an axis id are ignored.
        /// </summary>
        private SlotChangeSet GetSlotChanges(IEnumerable<CombiAssignmentSlot> persistedSlots, IEnumerable<CombiAssignmentSlot> tempSlots)
        {
            var slotChangeSet = new SlotChangeSet();

            foreach (var persistedSlot in persistedSlots)
            {
                var tempSlot = tempSlots.FirstOrDefault(tempSlot => persistedSlot.SelectedAxisId == tempSlot.SelectedAxisId);
                if (tempSlot == null)
                {
                    slotChangeSet.AddToRemove(persistedSlot.SelectedAxisId);
                    continue;
                }

                // Both slots are mapped to their persistence form before comparing, so only
                // persisted fields decide whether B needs an update.
                if (!persistedSlot.Map().ObjectsEqual(tempSlot.Map()))
                {
                    slotChangeSet.AddToUpdate(persistedSlot.SelectedAxisId);
                }
            }

            var tempSlotAxisIds = tempSlots.Select(x => x.SelectedAxisId).Where(x => !string.IsNullOrWhiteSpace(x));
            var persistedSlotAxisIds = persistedSlots.Select(x => x.SelectedAxisId);
            var createdSlotAxisIds = tempSlotAxisIds.Except(persistedSlotAxisIds);

            slotChangeSet.AddRangeToCreate(createdSlotAxisIds);

            return slotChangeSet;
        }

        /// <summary>
        /// Restoring first matters because the snapshot is read from the connection that Disconnect
        /// removes.
        /// </summary>
        private void RemoveSlotAndRestoreMotorModuleInTransaction(IGraph graph, string axisId)
        {
            RestoreMotorModule(graph, axisId);

            CombiAxisAssignments.Disconnect(axisId);
        }

        /// <summary>
        /// Rebuilds the motor module from the snapshot and then deletes the snapshot, so a second
        /// restore of the same axis does nothing.
        /// </summary>
        private void RestoreMotorModule(IGraph graph, string axisId)
        {
            var originalMotorModule = GetOriginalMotorModule(graph, axisId);

            if (originalMotorModule == null)
            {
                return;
            }

            OriginalMotorModuleHelper.RestoreMotorModule(graph, _tstServices.NameService, originalMotorModule, axisId);

            CombiAxisAssignments.WriteInto(axisId, lc =>
            {
                lc.DeleteString("CombiAssignmentSlotMomo");
            });
        }

        /// <summary>
        /// Handles type changes of a kept slot: internal to expansion puts back the original motor
        /// module, expansion to internal takes a snapshot; the slot JSON is overwritten in every
        /// case.
        /// </summary>
        private void UpdateSlotInTransaction(IGraph graph, CombiAssignmentSlot persistedSlot, CombiAssignmentSlot tempSlot)
        {
            if (persistedSlot == null || tempSlot == null)
            {
                return;
            }

            if (persistedSlot.Type.IsInternal() && tempSlot.Type.IsExpansion())
            {
                RestoreMotorModule(graph, persistedSlot.SelectedAxisId);
            }

            if (persistedSlot.Type.IsExpansion() && tempSlot.Type.IsInternal())
            {
                StoreOriginalMotorModuleInTransaction(graph, tempSlot);
            }

            CombiAxisAssignments.WriteInto(persistedSlot.SelectedAxisId, lc =>
            {
                var tempSlotStr = JsonConvert.SerializeObject(tempSlot.Map());
                lc.StoreString("CombiAssignmentSlot", tempSlotStr);
            });
        }

        /// <summary>
        /// The connection must exist before the snapshot is taken, since
        /// StoreOriginalMotorModuleInTransaction writes into it; the order number is only stored
        /// when not blank.
        /// </summary>
        private void CreateSlotAndStoreMotorModuleInTransaction(IGraph graph, CombiAssignmentSlot tempSlot, string motorModuleOrderNumber)
        {
            CombiAxisAssignments.Connect(graph, tempSlot.SelectedAxisId, lc =>
            {
                var tempSlotStr = JsonConvert.SerializeObject(tempSlot.Map());
                lc.StoreString("CombiAssignmentSlot", tempSlotStr);

                if (!string.IsNullOrWhiteSpace(motorModuleOrderNumber))
                {
                    lc.StoreString("CombiInternalMotorModuleOrderNumber", motorModuleOrderNumber);
                }
            });
            StoreOriginalMotorModuleInTransaction(graph, tempSlot);
        }

        /// <summary>
        /// Expansion slots keep their motor module, so no snapshot is taken for them.
        /// </summary>
        private void StoreOriginalMotorModuleInTransaction(IGraph graph, CombiAssignmentSlot tempSlot)
        {
            if (tempSlot.Type.IsExpansion())
            {
                return;
            }

            var axis = graph.GetExtensibleGroup(tempSlot.SelectedAxisId);
            var motorModule = axis?.GetDevices().FirstOrDefault(x => x.DeviceType.DeviceTypeId == Converter.PlugIn.Types.MotorModule.MotorModuleDeviceType.SizerDeviceTypeId.ToString());

            if (motorModule == null)
            {
                return;
            }

            // An axis whose motor module has no base type order number gets no snapshot, so
            // nothing will be restored for it later.
            var descriptivelyOrderNumber = motorModule.RestoreString("OrdNmb_Basetype");

            if (string.IsNullOrEmpty(descriptivelyOrderNumber))
            {
                return;
            }

            var motorModuleConfig = new ArticleConfig("MotorModule");
            // A master keeps its full configuration; a non-master reads the primary articles from
            // the master found over the double motor module connection and the additional ones
            // from itself, and without a master the config stays empty.
            if (MotorModuleArticleHelper.IsMaster(motorModule))
            {
                motorModuleConfig.Restore(motorModule);
            }
            else
            {
                var masterMotorModuleId = motorModule.GetLogicalConnections(LogicalConnectionGuids.DoubleMotorModuleConnection).FirstOrDefault()?.Target.Id;
                if (!string.IsNullOrWhiteSpace(masterMotorModuleId))
                {
                    var masterMotorModule = graph.GetDevice(masterMotorModuleId);
                    motorModuleConfig.RestorePrimary(masterMotorModule);
                    motorModuleConfig.RestoreAdditional(motorModule);
                }
            }

            var productFamily = motorModule.RestoreString("ProdFam_Basetype");
            var productSeries = motorModule.RestoreInt("Series_Basetype");
            // The type of construction is read from the DC link connection that targets this axis,
            // with the enum default when none is stored.
            var typeOfConstruction = axis.GetLogicalConnections(LogicalConnectionGuids.DcLinkAxisConnection)
                                         .FirstOrDefault(x => x.Target.Id == tempSlot.SelectedAxisId)
                                         .RestoreEnum<TypeOfConstruction>("DCLinkTypeOfConstruction")
                                         .GetValueOrDefault();
            var motorModuleName = motorModule.RestoreString(CommonGraphPropertyNames.Name);

            var motorModule2store = new OriginalMotorModule
            {
                OrderNumber = descriptivelyOrderNumber,
                Series = productFamily,
                SeriesId = productSeries,
                Config = motorModuleConfig.Config,
                TypeOfConstruction = typeOfConstruction,
                MotorModuleType = MotorModuleArticleHelper.GetMotorModuleType(motorModuleConfig),
                Name = motorModuleName
            };

            CombiAxisAssignments.WriteInto(tempSlot.SelectedAxisId, lc =>
            {
                var momoString = JsonConvert.SerializeObject(motorModule2store);
                lc.StoreString("CombiAssignmentSlotMomo", momoString);
            });
        }

        /// <summary>
        /// Maps slot to combination data: Spindle uses module 1, Feed1 module 2, Feed2 module 3,
        /// Feed3 module 4 (null if that module is absent); any other slot type gives null.
        /// </summary>
        private string GetInternalMotorModuleOrderNumber(CombiSlotType combiSlotType, CombiCombinationsData combinationsData)
        {
            var result = combiSlotType switch
            {
                CombiSlotType.Spindle => combinationsData.CombiMotorModule1.OrderNumber,
                CombiSlotType.Feed1 => combinationsData.CombiMotorModule2.OrderNumber,
                CombiSlotType.Feed2 => combinationsData.CombiMotorModule3.OrderNumber,
                CombiSlotType.Feed3 => combinationsData.CombiMotorModule4?.OrderNumber,
                _ => null
            };

            return result;
        }

        /// <summary>
        /// Internal slots get the order number for their slot type and expansion slots have it
        /// deleted; slots without an axis id are skipped.
        /// </summary>
        private void UpdateInternalSlotOrderNumbers(IEnumerable<CombiAssignmentSlot> tempSlots, CombiCombinationsData combiCombinationsData)
        {
            foreach (var slot in tempSlots)
            {
                if (string.IsNullOrEmpty(slot.SelectedAxisId))
                {
                    continue;
                }

                if (slot.Type.IsInternal())
                {
                    CombiAxisAssignments.WriteInto(slot.SelectedAxisId, lc =>
                    {
                        lc.StoreString("CombiInternalMotorModuleOrderNumber", GetInternalMotorModuleOrderNumber(slot.Type, combiCombinationsData));
                    });
                }
                else
                {
                    CombiAxisAssignments.WriteInto(slot.SelectedAxisId, lc =>
                    {
                        lc.DeleteString("CombiInternalMotorModuleOrderNumber");
                    });
                }
            }
        }

        /// <summary>
        /// Removes the motor module device from each axis assigned to an internal slot, then sends
        /// one AxisTransformChange for all transform results.
        /// </summary>
        private void UpdateAxesInTransaction(IGraph graph, CombiAssignmentSlot[] tempSlots, IReadOnlyList<AxisTransformResult> axisTransformResults)
        {
            foreach (var tempSlot in tempSlots)
            {
                if (string.IsNullOrEmpty(tempSlot.SelectedAxisId))
                {
                    continue;
                }

                var axis = graph.GetGroup(tempSlot.SelectedAxisId);
                if (tempSlot.Type.IsInternal())
                {
                    RemoveMotorModuleInTransaction(graph, axis);
                }
            }

            _graphChangeDispatcher.Dispatch<AxisTransformChange>(new AxisTransformChange(graph, axisTransformResults));
        }

        /// <summary>
        /// The line module type is only written when it is not already Combi, while the voltage is
        /// written on every call.
        /// </summary>
        private void UpdateDcLinkInTransaction(IGraph graph, double dcLinkVoltage)
        {
            var dcLink = graph.GetGroup(_dcLink.Id);

            var dclinkLineModuleType = dcLink.RestoreEnum<LineModuleKind>("DCLinkLineModuleType").GetValueOrDefault();
            if (dclinkLineModuleType != LineModuleKind.Combi)
            {
                dcLink.StoreEnum("DCLinkLineModuleType", LineModuleKind.Combi);
            }

            dcLink.StoreDouble("DCLinkVoltageFromConverter", dcLinkVoltage);
        }

        /// <summary>
        /// Removes only the first motor module device found on the axis; a missing axis or module
        /// leaves the graph as it is.
        /// </summary>
        private void RemoveMotorModuleInTransaction(IGraph graph, IGroup axisGroup)
        {
            var motorModule = axisGroup?.GetDevices().FirstOrDefault(x => x.DeviceType.DeviceTypeId == Converter.PlugIn.Types.MotorModule.MotorModuleDeviceType.SizerDeviceTypeId.ToString());

            if (motorModule == null)
            {
                return;
            }

            graph.Remove(motorModule);
        }

        /// <summary>
        /// All original motor modules are put back before every connection is dropped, since the
        /// snapshots live on those connections.
        /// </summary>
        private void RemovePersistedCombiAssignmentSlotsInTransaction(IGraph graph)
        {
            if (CombiAxisAssignments.HasConnections())
            {
                RestoreOriginalMotorModules(graph);
                CombiAxisAssignments.DisconnectAll();
            }
        }

        private void RestoreOriginalMotorModules(IGraph graph)
        {
            var axisIds = CombiAxisAssignments.GetConnections().Select(lc => lc.Target.Id);
            foreach (var axisId in axisIds)
            {
                RestoreMotorModule(graph, axisId);
            }
        }

        /// <summary>
        /// The axis id of each slot comes from the connection target, not from the stored JSON.
        /// </summary>
        public IEnumerable<CombiAssignmentSlot> GetPersistedCombiAssignmentSlots()
        {
            return CombiAxisAssignments.ReadFromAllConnections(connections => connections.Select(lc =>
            {
                var persistedSlotStr = lc.RestoreString("CombiAssignmentSlot");
                var persistedSlot = JsonConvert.DeserializeObject<CombiAssignmentSlotPersistence>(persistedSlotStr);
                return persistedSlot.Map(lc.Target.Id);
            }));
        }

        /// <summary>
        /// Null when this device has no assignment connection to the axis.
        /// </summary>
        public CombiAssignmentSlot GetPersistedCombiAssignmentSlot(string axisId)
        {
            if (!CombiAxisAssignments.IsExists(axisId))
            {
                return null;
            }

            return CombiAxisAssignments.ReadFromTarget(axisId, lc =>
            {
                var persistedSlotStr = lc.RestoreString("CombiAssignmentSlot");
                var persistedSlot = JsonConvert.DeserializeObject<CombiAssignmentSlotPersistence>(persistedSlotStr);
                return persistedSlot.Map(lc.Target.Id);
            });
        }

        public bool HasPersistedCombiAssignmentSlots()
        {
            return CombiAxisAssignments.HasConnections();
        }

        /// <summary>
        /// Reads the slot again for each connection; a second connection to the same axis would
        /// make ToDictionary throw on the duplicate key.
        /// </summary>
        public Dictionary<string, CombiSlotType> GetAssignedAxes()
        {
            return CombiAxisAssignments.GetConnections().ToDictionary(x => x.Target.Id, 
                y => GetPersistedCombiAssignmentSlot(y.Target.Id).Type);
        }

        public ProductFilterSettings GetCombiFilterSettings()
        {
            // Combi filters are kept under their own key, apart from the filters handled by
            // GetProductFilterSettings.
            return FilterSerializationHelper.RestoreFilters(_readOnlyDevice, "CombiFilterSettings");
        }

        /// <summary>
        /// Axes without a motor module are reported as not master.
        /// </summary>
        private static CombiAxisType[] GetCombiConnectedAxes(IEnumerable<CombiAssignmentSlot> tempSlots, IGraph graph)
        {
            return tempSlots.Where(x => !string.IsNullOrEmpty(x.SelectedAxisId))
                            .Select(x =>
                            {
                                var axis = graph.GetExtensibleGroup(x.SelectedAxisId);
                                var motorModule = axis?.GetDevices().FirstOrDefault(m => m.DeviceType.DeviceTypeId == Converter.PlugIn.Types.MotorModule.MotorModuleDeviceType.SizerDeviceTypeId.ToString());

                                if (motorModule == null)
                                {
                                    return new CombiAxisType(x.SelectedAxisId, x.Type, false);
                                }

                                var isMaster = MotorModuleArticleHelper.IsMaster(motorModule);
                                return new CombiAxisType(x.SelectedAxisId, x.Type, isMaster);
                            }).ToArray();
        }

        /// <summary>
        /// Writes only when the stored Combi filters differ; pure text filters are always stored
        /// empty.
        /// </summary>
        private void SetCombiFilterSettingsInTransaction(IGraph graph, List<SelectionFilterCriteria> selectionFilterCriterias, List<RangeFilterCriteria> rangeFilterCriterias)
        {
            var updateNeeded = FilterSerializationHelper.IsUpdateNeeded4ProductFilterSettings(_readOnlyDevice, selectionFilterCriterias,
                rangeFilterCriterias, new List<PureTextFilterCriteria>(), "CombiFilterSettings");

            if (!updateNeeded)
            {
                return;
            }

            var writableDevice = graph.GetWriter(_readOnlyDevice);
            if (writableDevice != null) FilterSerializationHelper.StoreFilters(writableDevice,
                selectionFilterCriterias,
                rangeFilterCriterias,
                new List<PureTextFilterCriteria>(),
                "CombiFilterSettings");
        }

        private void SetDimensioningSpecificationsInTransaction(IGraph graph, bool considerLowOutputFrequency)
        {
            // The second flag is always false here; the specs are written only when they differ
            // from the stored or default specs.
            var convDimSpecs = new ConverterDimSpecs(considerLowOutputFrequency, false);
            if (convDimSpecs.Equals(GetDimensioningSpecifications()))
            {
                return;
            }

            var convDimSpecsSerialized = convDimSpecs.SerializeData();
            var writableDevice = graph.GetWriter(_readOnlyDevice);
            writableDevice?.StoreString(ConverterGraphPropertyNames.DimensioningSpecifications, convDimSpecsSerialized);
        }
    }
}
