/*
 * Serves the CPU assistant for one device held in CurrentDevice, which nearly every method reads
 * and which callers must set first. It lists catalog articles that qualify as central modules for
 * the device's CPU slot, plugs or removes the CPU through module commands, builds safety or
 * motion-control property providers, and reads or resets device properties. For each queried
 * catalog item it creates a fresh load calculator and turns its results into summary values or
 * display items grouped as communication, motion control, failsafe and CPU. Initialize attaches to
 * change tracking with a filter that keeps only device records. Changes that touch CurrentDevice
 * are then raised through DeviceChangedAsync until Dispose detaches and cancels the shared token.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.ObjectModel;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Logging;
using Cyravex.PropertyGrid;
using Cyravex.SelectionTool.Business.Calculation.MotionControl;
using Cyravex.Shared.Units;
using Cyravex.Text;
using Cyravex.Transaction;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.CpuAssistant.Base.ViewModels.Popups;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Properties;
using Cyravex.Talnedor.Product.CpuAssistant.Core.ValueObjects;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core
{
    /// <summary>
    /// Core Stuff
    /// </summary>
    internal class CpuAssistantCore : ICpuAssistantCore, IDisposable, ICpuAssistantPropertyServiceWrapper, IObserver
    {
        /// <summary>
        /// Set only by the full constructor; with the unit-test constructor it stays null, which
        /// Dispose tolerates through the null-conditional calls but Initialize does not.
        /// </summary>
        private readonly IChangeTrackingService _changeTrackingService;
        /// <summary>
        /// An article whose group names include either of these is excluded from GetCatalog,
        /// whatever other groups it has.
        /// </summary>
        private static readonly HashSet<string> InvalidArticleGroups = new HashSet<string>() { "HighlyAvailable", "Redundant" };
        /// <summary>
        /// An article must belong to at least one of these groups to count as a central module in
        /// GetCatalog.
        /// </summary>
        private static readonly HashSet<string> CentralModuleGroups = new HashSet<string>() { "Cpu", "OpenController", "ImWithCpu" };
        /// <summary>
        /// Passed to every Task.Run in GetProperties. Cancelling it in Dispose stops queued work
        /// that has not started yet, but not a delegate already running. Initialize replaces it
        /// with a new source, so an assistant can be initialised again after Dispose.
        /// </summary>
        private CancellationTokenSource _token;
        /// <summary>
        /// Text id whose text fills a load item before its asynchronous value is set.
        /// </summary>
        private const string AsyncCalculationTempTextId = "PlantConfigurator.Result.CalculationInProgress";
        /// <summary>
        /// Text id passed as the fallback to the value setters, and written directly by
        /// SetValueOnObAsFactor when the factor value is null.
        /// </summary>
        private const string InvalidCalculationText = "PlantConfigurator.Result.InvalidCalculation";
        /// <summary>
        /// Holds the same instance as DialogService; ShowInformation reads this field.
        /// </summary>
        private readonly IDialogService _dialogService;

        /// <summary>
        /// Null when the unit-test constructor is used, so GetSchedule, GetLoadsSummary and
        /// GetLoadDetailsItems need the full constructor.
        /// </summary>
        public ICpuLoadCalculatorFactory CpuLoadCalculatorFactory { get; }

        /// <summary>
        /// Chains to the unit-test constructor for the product service, graph, motion accessor
        /// provider and text provider, then stores the remaining services. The dialog and popup
        /// services are optional and may be null, which only affects ShowInformation.
        /// </summary>
        public CpuAssistantCore(IProductService productService, IStateMachineClientBusiness businessStateMachineClient,
                                ISolutionGraph solutionGraph, IChangeTrackingService changeTrackingService, ITextProvider<string> textProvider,
                                ILocaleAppComponent cultureService, IAccessoryTypeService accessoryTypeService,
                                IConfigurationWizardService configurationWizardService, IMlfbSearchService mlfbSearchService, IUserSelectionService userSelectionService,
                                ICpuLoadCalculatorFactory cpuLoadCalculatorFactory, IInfoWaitingPopUpService infoWaitingPopUpService, IPrintManager printManager, IConfiguration configuration,
                                IMotionControlAccessorProvider motionControlAccessorProvider, IDialogService dialogService = null, IPopupService popupService = null) :
            this(productService, solutionGraph, motionControlAccessorProvider, textProvider)
        {
            // events 
            _changeTrackingService = changeTrackingService;

            // msc Services
            CpuLoadCalculatorFactory = cpuLoadCalculatorFactory;
            InfoWaitingPopUpService = infoWaitingPopUpService;
            _dialogService = dialogService;

            DialogService = dialogService;
            PrintManager = printManager;
            Configuration = configuration;
            BusinessStateMachineClient = businessStateMachineClient;
            PopupService = popupService;
            CultureService = cultureService;
            AccessoryTypeService = accessoryTypeService;
            ConfigurationWizardService = configurationWizardService;
            MlfbSearchService = mlfbSearchService;
            UserSelectionService = userSelectionService;
            MotionControlAccessorProvider = motionControlAccessorProvider;
        }

        /// <summary>
        /// Used for unit tests!
        /// </summary>
        public CpuAssistantCore(IProductService productService, ISolutionGraph solutionGraph,
            IMotionControlAccessorProvider motionControlAccessorProvider, ITextProvider<string> textProvider = null)
        {
            // Only these four services and the token are set here; every other service property
            // stays null when this constructor is called directly.
            ProgramTextProvider = textProvider;
            ProductService = productService;
            SolutionGraph = solutionGraph;
            MotionControlAccessorProvider = motionControlAccessorProvider;
            // Creating the source here lets GetProperties run even if Initialize is never called.
            _token = new();
        }

        public IProductService ProductService { get; }

        public ILocaleAppComponent CultureService { get; }

        public IAccessoryTypeService AccessoryTypeService { get; }

        public IStateMachineClientBusiness BusinessStateMachineClient { get; }

        public IConfigurationWizardService ConfigurationWizardService { get; }

        public ISolutionGraph SolutionGraph { get; }

        public IUserSelectionService UserSelectionService { get; }
        
        public IInfoWaitingPopUpService InfoWaitingPopUpService { get; }

        public IDialogService DialogService { get; }


        public IPrintManager PrintManager { get; }


        public IConfiguration Configuration { get; }

        public ITextProvider<string> ProgramTextProvider { get; }

        public IMotionControlAccessorProvider MotionControlAccessorProvider { get; }

        public IMlfbSearchService MlfbSearchService { get; }

        public IPopupService PopupService { get; }

        /// <summary>
        /// Not validated anywhere; most members dereference it directly and throw if it is null.
        /// </summary>
        public Device CurrentDevice { get; set; }


        /// <summary>
        /// Raised by TryPublishDeviceChanges with all notifications of one change batch. Because it
        /// is a Func event, invoking it with several handlers runs them all but returns only the
        /// last handler's Task, so only that one is awaited.
        /// </summary>
        public event Func<IEnumerable<AssistantChangedNotification<Device>>, Task> DeviceChangedAsync;

        /// <summary>
        /// Clears event bindings and device.
        /// </summary>
        public void Dispose()
        {
            // Cancelling first keeps pending property tasks from starting, and detaching stops
            // further change callbacks before the device reference is dropped.
            _token?.Cancel();
            _changeTrackingService?.Manager?.Detach(this);
            CurrentDevice = null;
        }

        public Task<IEnumerable<IPropertyItem>> GetProperties(string propertiesTarget)
        {
            // Work runs on the thread pool, so an unknown target's exception surfaces when the
            // returned task is awaited, not at the call. CurrentDevice is read when the delegate
            // runs, not when GetProperties is called.
            return Task.Run(() =>
            {
                BaseProperties provider;
                // Exactly two targets are known, and each provider receives the device and this
                // instance. Any other string, including null, ends in ArgumentOutOfRangeException.
                switch (propertiesTarget)
                {
                    case "SafetyCpuAssistant":
                        provider = new SafetyProperties(CurrentDevice, this);
                        break;
                    case "MotionControlCpuAssistant":
                        provider = new MotionControlProperties(CurrentDevice, this);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(propertiesTarget), propertiesTarget,
                            $"Unknown value of properties target (value:'{propertiesTarget}')");
                }

                return provider.GetProperties();
            }, _token.Token);
        }

        public async Task<ISchedule> GetSchedule(ICatalogItem catalogItem)
        {
            // A new calculator is created per call from the item's Mlfb, the current device and
            // the graph; nothing is cached between calls.
            var cpuCalculator = CpuLoadCalculatorFactory.CreateLoadCalculator(catalogItem.Mlfb, CurrentDevice, SolutionGraph);
            return await cpuCalculator.LoadSchedule();
        }

        /// <summary>
        /// Returns the combined CPU load under a title id that depends on which features are
        /// active, plus the failsafe load when failsafe is active. Both values are rounded to whole
        /// numbers. With motion control and failsafe active the keys are
        /// "CpuAssistant.Catalog.LoadByFMC" and "CpuAssistant.Catalog.RuntimeFlowGroup". With
        /// neither active only one entry is added, under the empty string key.
        /// </summary>
        public ObservableDictionary<string, double> GetLoadsSummary(ICatalogItem catalogItem)
        {
            ArgumentNullException.ThrowIfNull(catalogItem, nameof(catalogItem));

            var cpuCalculator = CpuLoadCalculatorFactory.CreateLoadCalculator(catalogItem.Mlfb, CurrentDevice, SolutionGraph);
            var loads = new ObservableDictionary<string, double>();
            var helper = new CpuAssistantHelper();

            TryAddCpuLoad(loads, cpuCalculator, helper);
            TryAddFailsafeLoad(loads, cpuCalculator, helper);
            return loads;
        }

        /// <summary>
        /// The manager must be a ChangeTrackingManager over TransactionContext, or the cast throws
        /// InvalidCastException. FilterChangeTracking is handed over as the filter for records sent
        /// to ObserverSubjectUpdated.
        /// </summary>
        public void Initialize()
        {
            ((ChangeTrackingManager<TransactionContext, IEnumerable<object>>)_changeTrackingService.Manager).Attach(this, FilterChangeTracking);
            _token = new CancellationTokenSource();
        }

        /// <summary>
        /// Matches by Mlfb only, so any plugged module of the same article in any rack counts,
        /// whichever slot it occupies.
        /// </summary>
        public bool IsPlacedInRack(ICatalogItem cpu)
        {
            ArgumentNullException.ThrowIfNull(cpu, nameof(cpu));
            return CurrentDevice.GetArticlesPluggedInRacks<Module>(SolutionGraph).Any(module => cpu.Mlfb == module.Mlfb);
        }

        /// <summary>
        /// Builds a single create-module command with one article at the CPU slot and executes it
        /// at once. A null accessories selection is replaced by an empty one. The slot can be null
        /// when the device has no rack or no slot at the computed position.
        /// </summary>
        public void PlacedInRack(ICatalogItem cpu, AccessoriesSelection accessoriesSelection)
        {
            Slot selectedSlot;
            var cpuCommand = new CreateModuleCommand();
            var articleMetaInfo = CreateArticleMetaInfo(cpu, accessoriesSelection ?? new AccessoriesSelection());
            cpuCommand.ArticleMetaInfos.Add(articleMetaInfo);
            selectedSlot = GetCpuSlot();
            cpuCommand.Slot = selectedSlot;
            cpuCommand.Execute(null);
        }

        public void RemovePluggedCpu()
        {
            // GetCpuSlot is evaluated again for every module inspected. Only the first module
            // whose incoming slot equals the CPU slot is removed.
            var pluggedToRemove = CurrentDevice.GetArticlesPluggedInRacks<Module>(SolutionGraph).FirstOrDefault(mod => mod.GetSlotIncoming(SolutionGraph) == GetCpuSlot());
            if (pluggedToRemove is null) return;
            var cpuCommand = new RemoveArticlesCommand
            {
                Articles = { pluggedToRemove }
            };
            cpuCommand.Execute(null);
        }

        public void ShowInformation(ICatalogItem catalogItem)
        {
            // A null item is ignored silently instead of opening an empty popup.
            if (catalogItem is null) return;
            InformationHelper.ShowCatalogItemPopup(catalogItem, _dialogService, PopupService);
        }

        public string TryGetLocalizedDisableText(ICatalogItem catalogItem)
        {
            // Only the concrete CatalogItem carries IsEnabledTextIds. Other implementations, and
            // null, both end in ArgumentException.
            var item = catalogItem as CatalogItem;
            if (item == null)
            {
                throw new ArgumentException("The parameter is not of the appropriate type 'CatalogItem'.", nameof(catalogItem));
            }

            return InformationHelper.GetTextFromTextIds(item.IsEnabledTextIds, ProductService, CultureService.CurrentCulture);
        }

        /// <summary>
        /// Items come in a fixed order: communication, then motion control and failsafe when each
        /// is active, then the CPU items. waitForResults chooses between the blocking and the
        /// awaited value setters for the asynchronously calculated items.
        /// </summary>
        public async Task<IEnumerable<ILoadDetailItem>> GetLoadDetailsItems(ICatalogItem catalogItem, bool waitForResults = false)
        {
            var loads = new List<ILoadDetailItem>();
            var calculator = CpuLoadCalculatorFactory.CreateLoadCalculator(catalogItem.Mlfb, CurrentDevice, SolutionGraph);
            var helper = new CpuAssistantHelper();

            loads.AddRange(GetLoadsCommunication(calculator));
            if (helper.IsMotionControlActive(CurrentDevice))
            {
                loads.AddRange(GetLoadsDetailsMotionControl(calculator));
            }

            if (helper.IsFailsafeActive(CurrentDevice))
            {
                await foreach (var item in GetLoadsDetailsFailsafe(calculator, helper, waitForResults))
                {
                    loads.Add(item);
                }
            }

            await foreach (var item in GetLoadsDetailsCpu(calculator, helper, waitForResults))
            {
                loads.Add(item);
            }

            return loads;
        }

        /// <summary>
        /// Runs as async void, so every exception is caught and logged here; otherwise it would
        /// escape to the synchronization context.
        /// </summary>
        public async void ObserverSubjectUpdated(object sender, object arg)
        {
            try
            {
                // The batch arrives as the list built by FilterChangeTracking; any other sender
                // type is ignored.
                if (!(sender is List<IEnumerable<object>> recordedList)) return;

                // Each record is copied to a list so GetObserverSubjects can index its object and
                // event args.
                var recordedObjects = recordedList.Select(recordedObject => recordedObject.ToList()).ToList();
                await TryPublishDeviceChanges(recordedObjects);
            }
            catch (Exception ex)
            {
                GLog.Error(ex);
            }
        }

        /// <summary>
        /// Uses only the first rack of the device and picks the slot whose position matches the
        /// product type. For an S7_1500 device that is the slot at position 2. With no rack or no
        /// matching slot it returns null.
        /// </summary>
        public Slot GetCpuSlot()
        {
            var rack = CurrentDevice.GetArticlesAll<Rack>(SolutionGraph).FirstOrDefault();
            if (rack == null) return null;

            var cpuSlotPosition = GetCpuSlotPosition();
            return rack.GetSlots(SolutionGraph, false).FirstOrDefault(slot => slot.SlotPositionInRack == cpuSlotPosition);
        }

        public void ChangeProperty(string propertyName, object value)
        {
            // An empty name is rejected as well, still with ArgumentNullException.
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException(nameof(propertyName));
            }

            SetPropertyOnDeviceIfChanged(propertyName, value);
        }

        public IEnumerable<ICatalogItem> GetCatalog()
        {
            // The catalog is looked up by device type, then walked recursively for articles that
            // fit the CPU slot and that pass the central-module checks.
            var catalog = ProductService.GetCatalog(CurrentDevice?.DeviceTypeId);
            return GetAllArticlesFrom(catalog, GetCpuSlot()).Where(IsCentralModule);
        }

        /// <summary>
        /// Writes null to every property the chosen provider lists. Because
        /// SetPropertyOnDeviceIfChanged never finds null equal to a current value, each of these
        /// properties is written.
        /// </summary>
        public async Task ResetProperties(string propertiesTarget)
        {
            foreach (var property in await GetProperties(propertiesTarget))
            {
                SetPropertyOnDeviceIfChanged(property.PropertyInternal.SettingName, null);
            }
        }

        /// <summary>
        /// Appends a suffix for the active features: both active gives "FMC", motion control only
        /// gives "MC", failsafe only gives "F". For example "CpuAssistant.Catalog.LoadBy" becomes
        /// "CpuAssistant.Catalog.LoadByFMC". With neither active the result is the empty string
        /// rather than the unchanged id.
        /// </summary>
        private string AffixTextId(string textId, CpuAssistantHelper helper)
        {
            if (helper.IsMotionControlActive(CurrentDevice) && helper.IsFailsafeActive(CurrentDevice))
            {
                textId += "FMC";
            }
            else if (helper.IsMotionControlActive(CurrentDevice) && !helper.IsFailsafeActive(CurrentDevice))
            {
                textId += "MC";
            }
            else if (!helper.IsMotionControlActive(CurrentDevice) && helper.IsFailsafeActive(CurrentDevice))
            {
                textId += "F";
            }
            else
            {
                textId = string.Empty;
            }

            return textId;
        }


        /// <summary>
        /// Properties from the catalog item come first, then accessory properties. Dictionary.Add
        /// throws ArgumentException if an accessory property repeats a key the item already has.
        /// The multiplier is fixed at one article.
        /// </summary>
        private static ArticleMetaInfo CreateArticleMetaInfo(ICatalogItem cpu, AccessoriesSelection accessoriesSelection)
        {
            var properties = new Dictionary<string, object>();
            foreach (var item in cpu.Item.GetPropertyDictionary())
            {
                properties.Add(item.Key, item.Value);
            }

            foreach (var item in accessoriesSelection.Properties)
            {
                properties.Add(item.Key, item.Value);
            }

            var articleMetaInfo = new ArticleMetaInfo
            {
                Mlfb = cpu.Mlfb,
                Multiplier = 1,
                Properties = properties,
                Accessories = accessoriesSelection.Accessories,
            };
            return articleMetaInfo;
        }

        /// <summary>
        /// Keeps only records whose first element is a Device. It returns null instead of an empty
        /// list when nothing matches or when the subject is not a sequence of records.
        /// </summary>
        private IEnumerable<IEnumerable<object>> FilterChangeTracking(object subject, object args)
        {
            var recordedDoList = subject as IEnumerable<IEnumerable<object>>;
            var filteredTrackedObjects = recordedDoList?
                .Select(recordedObject => recordedObject.ToList())
                .Where(objects => objects[0] is Device)
                .Cast<IEnumerable<object>>()
                .ToList();
            return filteredTrackedObjects?.Count > 0 ? new List<IEnumerable<object>>(filteredTrackedObjects) : null;
        }

        /// <summary>
        /// ET200_SP and ET200_PRO use slot position 1 and S7_1500 uses 2. Any other product type,
        /// or a null device, yields 0.
        /// </summary>
        private int GetCpuSlotPosition()
        {
            switch (CurrentDevice?.ProductType)
            {
                case "ET200_SP":
                case "ET200_PRO":
                    return 1;
                case "S7_1500":
                    return 2;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Wraps each standard per-technology credit entry in a view model that keeps a reference
        /// to this assistant; used as the standard credits row's additional values.
        /// </summary>
        private IEnumerable<CreditViewModel> GetCreditsValues(ICpuLoadCalculator calculator)
        {
            var allItems = new ObservableCollection<CreditViewModel>();
            var all = calculator.MotionControlCreditsStandardPerTechnology()
                .Select(item => new CreditViewModel(item, this));
            allItems.AddRange(all);

            return allItems;
        }

        /// <summary>
        /// Same as GetCreditsValues but for the extended per-technology credits, used as the
        /// extended credits row's additional values.
        /// </summary>
        private IEnumerable<CreditViewModel> GetKinematicsValues(ICpuLoadCalculator calculator)
        {
            var allItems = new ObservableCollection<CreditViewModel>();
            var all = calculator.MotionControlCreditsExtendedPerTechnology()
                .Select(item => new CreditViewModel(item, this));
            allItems.AddRange(all);

            return allItems;
        }

        /// <summary>
        /// A lazy iterator: the calculator and CultureService are read only when the caller
        /// enumerates it.
        /// </summary>
        private IEnumerable<ILoadDetailItem> GetLoadsCommunication(ICpuLoadCalculator calculator)
        {
            yield return new LoadItemViewModel("CpuAssistant.Loads.Title.Communication.CycleLoad", "Communication")
            {
                Value =
                    calculator.CommunicationLoadPercentage()
                        .AsDisplayValue(CultureService.CurrentCulture),
                Description = "CpuAssistant.Loads.Title.Communication.CycleLoad.Description"
            };
        }

        /// <summary>
        /// The first two rows come straight from text and calculator values. The remaining titles
        /// and descriptions depend on the active features and are empty strings when neither is
        /// active.
        /// </summary>
        private async IAsyncEnumerable<ILoadDetailItem> GetLoadsDetailsCpu(ICpuLoadCalculator calculator, CpuAssistantHelper helper, bool waitForResults)
        {
            yield return new LoadItemViewModel("CycleTimes.SelectionCriteria.Title", "CpuLoad")
            {
                Value = ProgramTextProvider.GetText("CycleTimes.SelectionCriteria.Value")
            };

            // The combined load of motion control and failsafe is shown rounded to a whole number.
            var mainTuple = GetCpuLoad(calculator, helper);
            var cpuLoadDescription = AffixTextId("CpuAssistant.Catalog.LoadByMotionControlAndFailsafe.Description", helper);
            yield return new LoadItemViewModel(mainTuple.Key, "CpuLoad")
            {
                Value = mainTuple.Value.Round(0).AsDisplayValue(CultureService.CurrentCulture),
                Description = cpuLoadDescription
            };

            var baseRuntimeTitle = AffixTextId("CpuAssistant.Loads.Title.CPUCycleTime.Without", helper);
            var baseRuntimeDescription = TryAddCycleTimeWithoutMotionControlDescription(helper);
            yield return new LoadItemViewModel(baseRuntimeTitle, "CpuLoad")
            {
                Value =
                    calculator.MainObBaseRuntime()
                        .AsUnit(Unit.MilliSecond)
                        .Round(2)
                        .AsDisplayValue(CultureService.CurrentCulture),
                Description = baseRuntimeDescription
            };

            var extendedRuntimeTitle = AffixTextId("CpuAssistant.Loads.Title.CPUCycleTime.With", helper);
            var extendedRuntimeDescription = TryAddCycleTimeWithMotionControlDescription(helper);
            // Created with the in-progress text, then yielded only after SetValueOnLoadItem has
            // completed.
            var extendedLoadItem = new LoadItemViewModel(extendedRuntimeTitle, "CpuLoad")
            {
                Value = ProgramTextProvider.GetText(AsyncCalculationTempTextId),
                Description = extendedRuntimeDescription
            };

            var extendedFallBackText = ProgramTextProvider.GetText(InvalidCalculationText);
            await SetValueOnLoadItem(extendedLoadItem, calculator.MainObExtendedRuntime(), extendedFallBackText, waitForResults);

            yield return extendedLoadItem;

            // Optional properties
            if (helper.IsMotionControlActive(CurrentDevice) || helper.IsFailsafeActive(CurrentDevice))
            {
                var factorTitle = AffixTextId("CpuAssistant.Catalog.ExtensionCpuOn", helper);
                var factorDescription = TryAddMainObExtensionDescription(helper);
                var factorItem = new LoadItemViewModel(factorTitle, "CpuLoad")
                {
                    Value = ProgramTextProvider.GetText(AsyncCalculationTempTextId),
                    Description = factorDescription
                };

                // Unlike the runtime rows, the factor is set synchronously with one decimal place;
                // a null value shows the invalid-calculation text.
                SetValueOnObAsFactor(factorItem, calculator.MainObAsFactor(), extendedFallBackText, 1);

                yield return factorItem;
            }
        }

        /// <summary>
        /// Called only when failsafe is active, so the group title from TryAddFailsafeTitle always
        /// ends in "F" or "FMC", never empty. Motion-control-dependent items are collected in full
        /// first, but yielded last as that group's value.
        /// </summary>
        private async IAsyncEnumerable<ILoadDetailItem> GetLoadsDetailsFailsafe(ICpuLoadCalculator calculator, CpuAssistantHelper helper, bool waitForResults)
        {
            // The model's text id is read once here; the same property drives IsIoConfiguration.
            var calculationModel = ((Device)CurrentDevice).GetProperty("CalculationModel").ToString();
            var loadItems = new List<LoadItemViewModel>();
            await foreach (var item in GetLoadsDetailsFailsafeWithMotionControl(calculator, waitForResults))
            {
                loadItems.Add(item);
            }
            yield return new LoadItemViewModel("CpuAssistant.Loads.Title.Failsafe.CalculationModel", "Failsafe")
            {
                Value = ProgramTextProvider.GetText(calculationModel),
                Description = "CpuAssistant.Loads.Title.Failsafe.CalculationModel.Description"
            };

            yield return new LoadItemViewModel("CpuAssistant.Loads.Title.Failsafe.CycleRuntime", "Failsafe")
            {
                Value = calculator.FailsafeCycleTime()
                    .AsUnit(Unit.MilliSecond)
                    .Round(2)
                    .AsDisplayValue(CultureService.CurrentCulture),
                Description = "CpuAssistant.Loads.Title.Failsafe.CycleRuntime.Description"
            };

            // Value holds a lazy sequence, so these rows are calculated whenever the consumer
            // enumerates them, using CurrentDevice at that time.
            yield return new LoadItemViewModel("CpuAssistant.Loads.Title.Failsafe.WithoutInterruptions", "Failsafe")
            {
                Value = GetLoadsDetailsFailsafeWithoutInterruptions(calculator)
            };

            var titleText = TryAddFailsafeTitle(helper);
            yield return new LoadItemViewModel(titleText, "Failsafe")
            {
                Value = loadItems
            };
        }

        /// <summary>
        /// The maximum reaction time row exists only for the IO configuration calculation model.
        /// The runtime row is always produced, and each value is set before its row is yielded.
        /// </summary>
        private async IAsyncEnumerable<LoadItemViewModel> GetLoadsDetailsFailsafeWithMotionControl(ICpuLoadCalculator calculator, bool waitForResults)
        {
            var fallBackText = ProgramTextProvider.GetText(InvalidCalculationText);
            if (IsIoConfiguration())
            {
                var reactionTimeItem = new LoadItemViewModel("CpuAssistant.Loads.Title.Failsafe.MaxReactionTime", "Failsafe")
                {
                    Value = ProgramTextProvider.GetText(AsyncCalculationTempTextId),
                    Description = "CpuAssistant.Loads.Title.Failsafe.WithMotionControl.Description",
                };
                await SetValueOnLoadItem(reactionTimeItem, calculator.FailsafeExtendedReactionTimeMax(), fallBackText, waitForResults);
                yield return reactionTimeItem;
            }

            var runtimeItem = new LoadItemViewModel("CpuAssistant.Loads.Title.Failsafe.Runtime", "Failsafe")
            {
                Value = ProgramTextProvider.GetText(AsyncCalculationTempTextId),
                Description = "CpuAssistant.Loads.Title.Failsafe.RuntimeWithMotionControl.Description",
            };
            await SetValueOnLoadItem(runtimeItem, calculator.FailsafeExtendedRuntime(), fallBackText, waitForResults);
            yield return runtimeItem;
        }

        /// <summary>
        /// blocking selects the synchronous setter, used when the caller asked to wait for results.
        /// Otherwise the asynchronous setter is awaited. Both get the fallback text, the precision
        /// (two decimals by default) and the current culture.
        /// </summary>
        private async Task SetValueOnLoadItem(LoadItemViewModel loadItem, LoadCalculatorTaskWrapper<ValueWithUnit> valueProvider, string fallbackText,
                                     bool blocking, int precision = 2)
        {
            if (blocking)
            {
                loadItem.SetValueFromTaskBlocking(valueProvider, fallbackText, precision, CultureService.CurrentCulture);
            }
            else
            {
                await loadItem.SetValueFromTask(valueProvider, fallbackText, precision, CultureService.CurrentCulture);
            }
        }

        /// <summary>
        /// A null value shows the fallback text. Otherwise it rounds with midpoints away from zero,
        /// so 1.25 at one decimal becomes 1.3 rather than 1.2.
        /// </summary>
        private void SetValueOnObAsFactor(LoadItemViewModel loadItem, ValueWithUnit value, string fallBackText, int precision)
        {
            if (value.IsNull)
            {
                loadItem.Value = fallBackText;
                return;
            }
            loadItem.Value = value.Round(precision, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// The reaction time row again depends on the IO configuration model, so this sequence has
        /// one or two rows.
        /// </summary>
        private IEnumerable<LoadItemViewModel> GetLoadsDetailsFailsafeWithoutInterruptions(ICpuLoadCalculator calculator)
        {
            if (IsIoConfiguration())
            {
                yield return new LoadItemViewModel("CpuAssistant.Loads.Title.Failsafe.MaxReactionTime", "Failsafe")
                {
                    Value =
                        calculator.FailsafeReactionTimeMax()
                            .AsUnit(Unit.MilliSecond)
                            .Round(2)
                            .AsDisplayValue(CultureService.CurrentCulture),
                    Description = "CpuAssistant.Loads.Title.Failsafe.WithoutInterruptions.Description"
                };
            }

            yield return new LoadItemViewModel("CpuAssistant.Loads.Title.Failsafe.Runtime", "Failsafe")
            {
                Value =
                    calculator.FailsafeRuntime()
                        .AsUnit(Unit.MilliSecond)
                        .Round(2)
                        .AsDisplayValue(CultureService.CurrentCulture),
                Description = "CpuAssistant.Loads.Title.Failsafe.Runtime.Description"
            };
        }

        private IEnumerable<ILoadDetailItem> GetLoadsDetailsMotionControl(ICpuLoadCalculator calculator)
        {
            // Used and maximum credits are joined with an interpolated string, which formats with
            // the thread culture rather than CultureService.
            yield return new LoadItemViewModel("CpuAssistant.Loads.Title.MotionControl.CreditsStandard", "MotionControl")
            {
                Value =
                    $"{calculator.MotionControlCreditsStandardUsed()} / {calculator.MotionControlCreditsStandardMax()}",
                Description = "CpuAssistant.Loads.Title.MotionControl.CreditsStandard.Description",
                AdditionalValues = GetCreditsValues(calculator)
            };
            // The extended credits row is left out when the synchronization functionality is set
            // to relative.
            if (!IsSynchronisationRelative())
            {
                yield return new LoadItemViewModel("CpuAssistant.Loads.Title.MotionControl.CreditsExtended",
                                                   "MotionControl")
                {
                    Value =
                        $"{calculator.MotionControlCreditsExtendedUsed()} / {calculator.MotionControlCreditsExtendedMax()}",
                    Description = "CpuAssistant.Loads.Title.MotionControl.CreditsExtended.Description",
                    AdditionalValues = GetKinematicsValues(calculator)
                };
            }

            yield return new LoadItemViewModel("CpuAssistant.Loads.Title.MotionControl.MotionControlCycleTime", "MotionControl")
            {
                Value =
                    calculator.MotionControlCycleTime()
                        .AsUnit(Unit.MilliSecond)
                        .Round(2)
                        .AsDisplayValue(CultureService.CurrentCulture),
                Description = "CpuAssistant.Loads.Title.MotionControl.MotionControlCycleTime.Description"
            };

            yield return new LoadItemViewModel("CpuAssistant.Loads.Title.MotionControl.Runtime", "MotionControl")
            {
                Value =
                    calculator.MotionControlRuntime()
                        .AsUnit(Unit.MilliSecond)
                        .Round(2)
                        .AsDisplayValue(CultureService.CurrentCulture),
                Description = "CpuAssistant.Loads.Title.MotionControl.Runtime.Description"
            };

            yield return new LoadItemViewModel("CpuAssistant.Loads.Title.MotionControl.CpuLoad", "MotionControl")
            {
                Value =
                    calculator.MotionControlLoadPercentage()
                        .Round(2)
                        .AsDisplayValue(CultureService.CurrentCulture),
                Description = "CpuAssistant.Loads.Title.MotionControl.CpuLoad.Description"
            };
        }

        /// <summary>
        /// Each record holds the changed object at index 0 and its event args at index 1. A
        /// notification is kept only when the args are collection-change or object-change args
        /// whose action name parses into the matching enum. Records with any other kind of args are
        /// dropped.
        /// </summary>
        private IEnumerable<AssistantChangedNotification<T>> GetObserverSubjects<T>(IEnumerable<IList<object>> recordedObjects)
            where T : IIdentifiable<string>
        {

            List<AssistantChangedNotification<T>> assistantChangedList = new();
            foreach (var recordedObject in recordedObjects)
            {

                if (recordedObject[0] is T)
                {
                    var assistantChangedNotificationDevice = new AssistantChangedNotification<T>((T)recordedObject[0]);

                    // Parsing goes through the action's name, so the enum names of the event args
                    // and the parsed enum must stay alike. Null args give a null string and
                    // TryParse fails.
                    if (Enum.TryParse<System.Collections.Specialized.NotifyCollectionChangedAction>((recordedObject[1] as System.Collections.Specialized.NotifyCollectionChangedEventArgs)?.Action.ToString(), out var notificationAction)){
                        assistantChangedNotificationDevice.SetChangedObject(notificationAction);
                        assistantChangedList.Add(assistantChangedNotificationDevice);
                    }
                    if (Enum.TryParse<ObjectChangedAction>((recordedObject[1] as ObjectChangedEventArgs)?.Action.ToString(), out var objectChanged))
                    {
                        assistantChangedNotificationDevice.SetChangedObject(objectChanged);
                        assistantChangedList.Add(assistantChangedNotificationDevice);
                    }
                }
            }

            return assistantChangedList;
        }

        /// <summary>
        /// Compares the string form of the CalculationModel property with the IO configuration
        /// value.
        /// </summary>
        private bool IsIoConfiguration()
        {
            return ((Device)CurrentDevice).GetProperty("CalculationModel").ToString() ==
                   "CalculationModel.IOConfiguration";
        }

        /// <summary>
        /// Compares the string form of the SynchronizationFunctionality property with the relative
        /// value.
        /// </summary>
        private bool IsSynchronisationRelative()
        {
            return ((Device)CurrentDevice).GetProperty("SynchronizationFunctionality")
                       .ToString() ==
                   "SynchronizationFunctionality.Relative";
        }

        /// <summary>
        /// Sums the motion control and failsafe load percentages and pairs the sum with the affixed
        /// "LoadBy" title id. GetLoadsSummary and the CPU detail rows share it.
        /// </summary>
        public KeyValuePair<string, ValueWithUnit> GetCpuLoad(ICpuLoadCalculator calculator, CpuAssistantHelper helper)
        {
            var result = calculator.MotionControlLoadPercentage() + calculator.FailsafeLoadPercentage();
            var loadTitleText = AffixTextId("CpuAssistant.Catalog.LoadBy", helper);
            return new KeyValuePair<string, ValueWithUnit>(loadTitleText, result);
        }

        /// <summary>
        /// Always adds an entry, even when the title id is empty. The value is rounded to a whole
        /// number and converted to double.
        /// </summary>
        private void TryAddCpuLoad(IDictionary<string, double> loads, ICpuLoadCalculator calculator, CpuAssistantHelper helper)
        {
            var tuple = GetCpuLoad(calculator, helper);
            loads.Add(tuple.Key, tuple.Value.Round(0).AsDouble());
        }

        /// <summary>
        /// Picks the description for the cycle time that includes the active features, in the same
        /// four cases as AffixTextId. It returns an empty string when neither feature is active.
        /// </summary>
        private string TryAddCycleTimeWithMotionControlDescription(CpuAssistantHelper helper)
        {
            string result;
            if (helper.IsMotionControlActive(CurrentDevice) && helper.IsFailsafeActive(CurrentDevice))
            {
                result = "CpuAssistant.Loads.Title.CPUCycleTime.WithMotionControlAndFailsafe.Description";
            }
            else if (helper.IsMotionControlActive(CurrentDevice) && !helper.IsFailsafeActive(CurrentDevice))
            {
                result = "CpuAssistant.Loads.Title.CPUCycleTime.WithMotionControl.Description";
            }
            else if (!helper.IsMotionControlActive(CurrentDevice) && helper.IsFailsafeActive(CurrentDevice))
            {
                result = "CpuAssistant.Loads.Title.CPUCycleTime.WithFailsafe.Description";
            }
            else
            {
                result = string.Empty;
            }
            return result;
        }
        /// <summary>
        /// Counterpart for the cycle time without the active features, in the same four cases and
        /// with an empty string when neither is active.
        /// </summary>
        private string TryAddCycleTimeWithoutMotionControlDescription(CpuAssistantHelper helper)
        {
            string result;
            if (helper.IsMotionControlActive(CurrentDevice) && helper.IsFailsafeActive(CurrentDevice))
            {
                result = "CpuAssistant.Loads.Title.CPUCycleTime.WithoutMotionControlAndFailsafe.Description";
            }
            else if (helper.IsMotionControlActive(CurrentDevice) && !helper.IsFailsafeActive(CurrentDevice))
            {
                result = "CpuAssistant.Loads.Title.CPUCycleTime.WithoutMotionControl.Description";
            }
            else if (!helper.IsMotionControlActive(CurrentDevice) && helper.IsFailsafeActive(CurrentDevice))
            {
                result = "CpuAssistant.Loads.Title.CPUCycleTime.WithoutFailsafe.Description";
            }
            else
            {
                result = string.Empty;
            }
            return result;
        }

        /// <summary>
        /// Returns null when failsafe is inactive, so callers can skip the entry; otherwise it
        /// returns the failsafe load under a fixed title id.
        /// </summary>
        public KeyValuePair<string, ValueWithUnit>? GetFailsafeLoad(ICpuLoadCalculator calculator, CpuAssistantHelper helper)
        {
            if (!helper.IsFailsafeActive(CurrentDevice)) return null;
            
            var value = calculator.FailsafeLoadPercentage();
            return new KeyValuePair<string, ValueWithUnit>("CpuAssistant.Catalog.RuntimeFlowGroup", value);
        }

        private void TryAddFailsafeLoad(IDictionary<string, double> loads, ICpuLoadCalculator calculator, CpuAssistantHelper helper)
        {
            // The empty property pattern unwraps the nullable pair only when a value exists.
            if (GetFailsafeLoad(calculator, helper) is { } failsafeLoad)
            {
                loads.Add(failsafeLoad.Key, failsafeLoad.Value.Round(0).AsDouble());
            }
        }

        private string TryAddFailsafeTitle(CpuAssistantHelper helper)
        {
            return AffixTextId("CpuAssistant.Loads.Title.Failsafe.With", helper);
        }

        /// <summary>
        /// Description for the OB extension factor row, chosen in the same four cases; the empty
        /// branch is unreachable from GetLoadsDetailsCpu.
        /// </summary>
        private string TryAddMainObExtensionDescription(CpuAssistantHelper helper)
        {
            string result;
            if (helper.IsMotionControlActive(CurrentDevice) && helper.IsFailsafeActive(CurrentDevice))
            {
                result = "CpuAssistant.Catalog.ExtensionCpuOnMcAndComAndFail.Description";
            }
            else if (helper.IsMotionControlActive(CurrentDevice) && !helper.IsFailsafeActive(CurrentDevice))
            {
                result = "CpuAssistant.Catalog.ExtensionCpuOnMcAndCom.Description";
            }
            else if (!helper.IsMotionControlActive(CurrentDevice) && helper.IsFailsafeActive(CurrentDevice))
            {
                result = "CpuAssistant.Catalog.ExtensionCpuOnFailAndCom.Description";
            }
            else
            {
                result = string.Empty;
            }

            return result;
        }

        private async Task TryPublishDeviceChanges(IEnumerable<List<object>> recordedObjects)
        {

            // The records are passed as lists, which the interface covariance lets
            // GetObserverSubjects take as IList sequences.
            var changedObjects = GetObserverSubjects<Device>(recordedObjects).ToList();

            // Nothing is raised unless at least one notification refers to the current device,
            // compared with !=. When it does, the whole list is passed on, including any
            // notifications for other devices.
            if (!changedObjects.Any() || changedObjects.All(item => item.ChangedObject != CurrentDevice)) return;

            if (DeviceChangedAsync != null)
            {
                await DeviceChangedAsync(changedObjects);
            }
        }

        /// <summary>
        /// Walks the catalog depth first: articles at this level come first, then the results of
        /// each sub-catalog built from a folder. Items that are neither articles nor folders are
        /// dropped. The recursion over sub-catalogs is deferred until the result is enumerated.
        /// </summary>
        private IEnumerable<ICatalogItem> GetAllArticlesFrom(ICatalog catalog, Slot suitableForSlot)
        {
            var allItems = catalog.GetChildren(SolutionGraph, CurrentDevice, suitableForSlot, catalog.Root).ToList();
            var children = allItems.Where(c => c.CatalogItemType == nameof(Article)).ToList();
            var subCatalogs = allItems.Where(c => c.IsFolder).Select(f => catalog.GetSubCatalog(f.Id));

            return children.Concat(subCatalogs.SelectMany(sc => GetAllArticlesFrom(sc, suitableForSlot)));
        }

        private bool IsCentralModule(ICatalogItem catalogItem)
        {
            // Folders, disabled items and items without an Mlfb are rejected before the product
            // service is asked for article groups.
            return !catalogItem.IsFolder && catalogItem.IsEnabled && !string.IsNullOrEmpty(catalogItem.Mlfb) && HasValidArticleGroups(catalogItem.Mlfb);
        }

        /// <summary>
        /// For example, groups {"Cpu"} pass; {"Cpu", "Redundant"} fail because of the excluded
        /// group; an empty set fails because no central group is present.
        /// </summary>
        private bool HasValidArticleGroups(string mlfb)
        {
            var articleGroupSet = ProductService.GetArticleGroupNames(mlfb).ToHashSet();
            return !InvalidArticleGroups.Intersect(articleGroupSet).Any()
                && CentralModuleGroups.Intersect(articleGroupSet).Any();
        }

        /// <summary>
        /// The current value is compared as a string against the raw object. The write is skipped
        /// only when value is a string equal to the current value's text; null and non-string
        /// values are always written.
        /// </summary>
        private void SetPropertyOnDeviceIfChanged(string propertyName, object value)
        {
            var propValue = PropertiesHelper.GetValue(CurrentDevice, propertyName)?.ToString();
            if (propValue == null || !propValue.Equals(value))
            {
                PropertiesHelper.SetValue(CurrentDevice, propertyName, value);
            }
        }
    }
}
