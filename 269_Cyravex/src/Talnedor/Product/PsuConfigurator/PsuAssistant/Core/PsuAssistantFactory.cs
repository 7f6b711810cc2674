/*
 * Builds the PSU assistant's configuration graph and the ordered set of triggered actions that act
 * on it, as an IUserSelectionConfiguratorFactory built on PsuAssistantModelInitializer.
 * CreateRootGraph creates a graph with a "PsuAssistant" root and adds the consumer, power supply,
 * redundancy, selectivity, extension module, power failure bridging and buffer module pages under
 * it. It can then add the 8600 UPS and buffer selector pages, and it always finishes with the
 * result page. Each selector page comes from its own Ups8600BatterySelectorFactory, whose
 * triggered actions are collected in _subPageActions. The lazily enumerated TriggeredActions
 * sequence yields those collected actions last, after its built-in ones. The list-element
 * overrides send "BatteryConfigurations" and "BufferModuleItems" lists to their own field setup
 * and view models and leave every other list to the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.Ups8600BatterySelector;
using Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.Ups8600BatterySelector.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.ViewModels;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Text;
using Cyravex.Business.App;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using Cyravex.Messaging;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.Popups;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.Consumers;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.PowerFailureBridging;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.PowerSupplies;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.Redundancy;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.Rules;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.SelectiveHedging;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core
{
    internal class PsuAssistantFactory : PsuAssistantModelInitializer, IUserSelectionConfiguratorFactory
    {
        /// <summary>
        /// One of two conditions for adding the 8600 selector pages in CreateRootGraph;
        /// _maxBufModules must also be nonzero.
        /// </summary>
        private readonly bool _integrateBatterySelector;
        private readonly ITextAppComponent _textComponent;
        /// <summary>
        /// Filled only by Create8600SelectorPage and never cleared. GetTriggeredActions yields its
        /// contents after all built-in actions.
        /// </summary>
        private readonly List<ITriggeredAction> _subPageActions = [];
        private readonly IApplicationMode _applicationMode;
        /// <summary>
        /// Module count handed to the buffer calculation service. The constructor default of 0
        /// turns the selector pages off even when _integrateBatterySelector is true.
        /// </summary>
        private readonly int _maxBufModules;

        /// <summary>
        /// Assigned by CreateRootGraph and used by Create8600SelectorPage as the parent of the
        /// selector pages, so AddBatterySelectors relies on CreateRootGraph having run first.
        /// </summary>
        private UserSelectionConfiguratorComposition _root;

        /// <summary>
        /// restore adds the device-restore actions to TriggeredActions.
        /// useSelectiveHedgingWebBehaviour goes to the three selective-hedging reset actions.
        /// integrateBatterySelector and maxBufModules together decide whether CreateRootGraph adds
        /// the 8600 selector pages.
        /// </summary>
        public PsuAssistantFactory(ServiceWrapper serviceWrapper,
                                   IAppSettings appSettings,
                                   ICommercialService commercialService,
                                   ITechnicalCompareService technicalCompareService,
                                   IMessenger messenger,
                                   Cyravex.Business.SelectionTool.Model.ISolutionGraph solutionGraph,
                                   IStateMachineClientBusiness stateMachineClientBusiness,
                                   ICatalogInfosService catalogInfosService,
                                   IAccessoryTypeService accessoryTypeService,
                                   IStatisticsService statisticsService,
                                   IUserSelectionService userSelectionService,
                                   IChangeTrackingService changeTrackingService,
                                   IApplicationMode applicationMode,
                                   bool restore = false,
                                   bool useSelectiveHedgingWebBehaviour = false,
                                   bool integrateBatterySelector = false,
                                   int maxBufModules = 0) :
            base(serviceWrapper, appSettings, commercialService, technicalCompareService, messenger,
                 solutionGraph, stateMachineClientBusiness, catalogInfosService, accessoryTypeService,
                 statisticsService, userSelectionService, changeTrackingService, applicationMode)
        {
            _integrateBatterySelector = integrateBatterySelector;
            // Kept for the Ups8600BatterySelectorFactory instances created per selector page.
            _textComponent = serviceWrapper.TextAppComponent;
            // GetTriggeredActions is an iterator, so this call runs none of its body.
            // _applicationMode, assigned further down, is read only once TriggeredActions is
            // enumerated. Each enumeration also constructs a fresh set of action objects.
            TriggeredActions = GetTriggeredActions(serviceWrapper, restore, useSelectiveHedgingWebBehaviour);
            _maxBufModules = maxBufModules;
            _applicationMode = applicationMode;
        }

        private void CreateCnxExtensionModulesPage(IGraph model, UserSelectionConfiguratorComposition root)
        {
            // Options are addressed by dotted names. "SelectivityError" is also registered on both
            // selectivity module pages, each time under that page's own composition.
            var filterExtensionModulesPage = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "CnxExtensionModules", root);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "CnxExtensionModules.Units", filterExtensionModulesPage, this);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "CnxExtensionModules.PsuConsumersUnits", filterExtensionModulesPage, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "CnxExtensionModules.MaxExtensionModules", filterExtensionModulesPage, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "SelectivityError", filterExtensionModulesPage, this);
        }

        private void CreateConsumersPage(IGraph model, UserSelectionConfiguratorComposition parent)
        {
            var consumers = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "Consumers", parent);
            // Every option and list here hangs under the "Consumers" composition, not under the
            // root.
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Dc24VoltConcurrencyFactor", consumers, this);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "ConsumerList", consumers, this);
            // This option and CurrentConsumptionMaxSum are created hidden, so they carry values in
            // the model without being shown. Their 0 and 500 sit in the positions that
            // InitializeBatteryConfigurationComposition fills with the minimum and maximum buffer
            // time.
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "CurrentConsumptionSum", consumers, this, 0, 500).Visible = false;
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "CurrentConsumptionMaxSum", consumers, this, 0, 500).Visible = false;
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "InformationDisclaimer", consumers, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ConcurrencyFactorText", consumers, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "CurrentConsumptionWithConcurrencyFactorSum", consumers, this, 0, 500);
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "Reserve", consumers, this, 0, 40, 2);
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "TotalConsumptionPlusReserve", consumers, this, 0, 400);
            // The same option name is added again on the PowerSupplies page. TriggeredActions
            // holds one SetTotalConsumptionPlusReserveString action from the Consumers namespace
            // and one from the PowerSupplies namespace.
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "TotalConsumptionPlusReserveString", consumers, this);
            // ConsumptionError, ShowPsuUpgrade and MaxConsumptionReachedError start hidden;
            // ProposedPsuUpgrade between them does not.
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ConsumptionError", consumers, this).Visible = false;
            UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "ShowPsuUpgrade", consumers, this).Visible = false;
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ProposedPsuUpgrade", consumers, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "MaxConsumptionReachedError", consumers, this).Visible = false;
        }

        private void CreateBufferModulePageViewModel(IGraph model, UserSelectionConfiguratorComposition parent)
        {
            // The composition is named "BufferModulesName", while its list "BufferModuleItems" is
            // the one CreateNewListElementViewModel maps to BufferModuleListItemViewModel.
            var options = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "BufferModulesName", parent);

            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "BufferLoad", options, this);
            // The range for this option starts at 0.1 rather than 0, unlike the other numeric
            // options on these pages.
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "BufferTimeInSeconds", options, this, 0.1, 10, 1);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "BufferModuleItems", options, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "HighCostDisclaimer", options, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "BufferTimeSumText", options, this);
        }

        private void CreatePowerFailureBridging8600PageViewModelPage(IGraph model, UserSelectionConfiguratorComposition parent)
        {
            // This page is a separate composition from the generic "PowerFailureBridging" page,
            // and CreateRootGraph creates both pages unconditionally.
            var powerFailureBridgingPsu8600 = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "PowerFailureBridgingPsu8600", parent);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "PowerFailureBridging.Buf860Articles.Units", powerFailureBridgingPsu8600, this);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "PowerFailureBridging.Ups8600Articles.Units", powerFailureBridgingPsu8600, this);
        }

        private void CreatePowerFailureBridgingPageViewModelPage(IGraph model, UserSelectionConfiguratorComposition parent)
        {
            // Holds the buffer module and UPS article lists, the DcUsvRequested flag with its
            // error text, and a set of properties stored as strings.
            var powerFailureBridgingPsuConfigurator = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "PowerFailureBridging", parent);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "BufferModulesUnits", powerFailureBridgingPsuConfigurator, this);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "PowerFailureBridging.UpsArticles.Units", powerFailureBridgingPsuConfigurator, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "DcUsvRequested", powerFailureBridgingPsuConfigurator, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "DcUsvError", powerFailureBridgingPsuConfigurator, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "PowerFailureBridging.Properties.AmbientTemperature", powerFailureBridgingPsuConfigurator, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "PowerFailureBridging.Properties.BufferTime", powerFailureBridgingPsuConfigurator, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "PowerFailureBridging.Properties.Communication", powerFailureBridgingPsuConfigurator, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "PowerFailureBridging.Properties.ConfigurationType", powerFailureBridgingPsuConfigurator, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "PowerFailureBridging.Properties.ConfiguredBufferTime", powerFailureBridgingPsuConfigurator, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "PowerFailureBridging.Properties.ConfiguredRechargeTime", powerFailureBridgingPsuConfigurator, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "PowerFailureBridging.Properties.LoadCurrent", powerFailureBridgingPsuConfigurator, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "PowerFailureBridging.Properties.MinimalBufferVoltage", powerFailureBridgingPsuConfigurator, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "PowerFailureBridging.Properties.TargetLifetime", powerFailureBridgingPsuConfigurator, this);
        }

        private void CreatePowerSuppliesPage(IGraph model, UserSelectionConfiguratorComposition parent)
        {
            // Reuses "TotalConsumptionPlusReserveString" from the consumers page under its own
            // composition.
            var powerSupplies = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "PowerSupplies", parent);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "NoValidPowerSupplyWarning", powerSupplies, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "TotalConsumptionPlusReserveString", powerSupplies, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "SelectedPowerSupply", powerSupplies, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AvailablePowerSupplies", powerSupplies, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "InformationDisclaimer48V", powerSupplies, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "AnyChangedThatTriggersWarningWhenChangingPowerSupply", powerSupplies, this);
        }

        private void CreateRedundancyPage(IGraph model, UserSelectionConfiguratorComposition parent)
        {
            // Combines a unit list with a yes/no request, a module identifier, a count, an article
            // option and images with descriptions.
            var redundancy = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "Redundancy", parent);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "Redundancy.Units", redundancy, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "Redundancy.RedundancyRequested", redundancy, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "RedundancyModuleMlfb", redundancy, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "RedundancyModuleCount", redundancy, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionArticle(model, "Redundancy.RedundancyModuleList", redundancy, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionImagesWithDescription(model, "Redundancy.ImagesWithDescription", redundancy, this);
        }

        private void CreateResultPage(IGraph model, UserSelectionConfiguratorComposition parent)
        {
            // An empty composition. CreateRootGraph adds it last, after any selector pages.
            UserSelectionConfiguratorCompositionHelper.AddComposition(model, "Result", parent);
        }

        private void CreateSelectivityModulesPage(IGraph model, UserSelectionConfiguratorComposition root)
        {
            var selectivityModulesPage = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "SelectivityModules", root);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "SelectivityModules.Units", selectivityModulesPage, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "SelectivityModules.State.NotSelectivelyHedged", selectivityModulesPage, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "SelectivityModules.State.NonSelectiveProtection", selectivityModulesPage, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "SelectivityError", selectivityModulesPage, this);
            // Marked IsInternal. The 48V page registers this same non-48V option name under its
            // own composition.
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "SelectivityModules.SelectivityModulesFilter", selectivityModulesPage, this).IsInternal = true;
        }

        private void CreateSelectivityModules48VPage(IGraph model, UserSelectionConfiguratorComposition root)
        {
            // Mirrors CreateSelectivityModulesPage with "SelectivityModules48V" names for the
            // page, units and states.
            var selectivityModulesPage = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "SelectivityModules48V", root);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "SelectivityModules48V.Units", selectivityModulesPage, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "SelectivityModules48V.State.NotSelectivelyHedged", selectivityModulesPage, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "SelectivityModules48V.State.NonSelectiveProtection", selectivityModulesPage, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "SelectivityError", selectivityModulesPage, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "SelectivityModules.SelectivityModulesFilter", selectivityModulesPage, this).IsInternal = true;
        }

        /// <summary>
        /// Yield order is the order in which actions appear in TriggeredActions. With restore set,
        /// RestoreUserSelectionFromDevice and the per-page restore actions come first. The rest is
        /// yielded in both modes and ends with ShowResultPage and FinalRuleTrigger, followed by the
        /// selector-page actions.
        /// </summary>
        private IEnumerable<ITriggeredAction> GetTriggeredActions(ServiceWrapper serviceWrapper, bool restore, bool useSelectiveHedgingWebBehaviour)
        {
            if (restore)
            {
                // Only this action receives _applicationMode. Because this runs at enumeration
                // time, the field has already been assigned by the constructor.
                yield return new RestoreUserSelectionFromDevice(serviceWrapper, _applicationMode);

                // Restore objects from device
                yield return new RestoreConsumers(serviceWrapper, this);
                yield return new RestoreRedundancy(serviceWrapper);
                yield return new RestoreCnxExtensionModules(serviceWrapper, this);
                yield return new RestoreSelectivityModules(serviceWrapper, this);
                yield return new RestoreSelectivityModules48V(serviceWrapper, this);
                yield return new RestoreSimpleUpsModules(serviceWrapper, this);
                yield return new Restore8600UpsModules(serviceWrapper, this);
                yield return new Restore8600BufModules(serviceWrapper, this);
                yield return new RestoreBufferModules(serviceWrapper, this);
            }

            // First action of the part yielded in both modes.
            yield return new EnsureReserveOptionNotNull(serviceWrapper);
            yield return new ShowDisclaimer48V(serviceWrapper);
            yield return new ResetReserveOnPsuSwitched(serviceWrapper);
            yield return new UpdateSumCurrentValues(serviceWrapper);
            yield return new UpdateSelectiveHedgingAssignment(serviceWrapper);
            yield return new SetTotalConsumptionPlusReserve(serviceWrapper);
            // Qualified with its namespace because the PowerSupplies namespace, also imported, has
            // a class of the same name, which is yielded further down.
            yield return new Core.TriggeredActions.Consumers.SetTotalConsumptionPlusReserveString(serviceWrapper);
            yield return new SetPowerSupplies(serviceWrapper);
            yield return new SetPowerSupplyInfoVisibility(serviceWrapper);
            yield return new ShowConsumersPage(serviceWrapper);
            yield return new ShowBufferModuleConfigurationPage(serviceWrapper, serviceWrapper.ProductService, this);
            yield return new ResetRedundancyOnPsuSwitched(serviceWrapper);
            yield return new RefreshRedundancyOnYesNoChanged(serviceWrapper);
            yield return new ShowRedundancyPage(serviceWrapper);
            yield return new ShowSelectivityModulesPage(serviceWrapper);
            yield return new ShowSelectivityModules48VPage(serviceWrapper);
            yield return new ShowCnxExtensionModulesPage(serviceWrapper);
            // These three reset actions take useSelectiveHedgingWebBehaviour;
            // ResetSelectiveHedgingOnPsuSwitched takes this factory instead.
            yield return new ResetSelectiveHedgingAssignmentByUnitRemoved(serviceWrapper, useSelectiveHedgingWebBehaviour);
            yield return new ResetSelectiveHedgingAssignmentByAssignToPsuChanged(serviceWrapper, useSelectiveHedgingWebBehaviour);
            yield return new ResetSelectiveHedgingAssignmentByArticleChanged(serviceWrapper, useSelectiveHedgingWebBehaviour);
            yield return new ResetSelectiveHedgingOnPsuSwitched(serviceWrapper, this);
            yield return new NotSelectivelyHedgedState(serviceWrapper);
            yield return new NonSelectiveProtectionState(serviceWrapper);
            yield return new TooManyPsu8600ExtensionModules(serviceWrapper);
            // Receives this factory, as do several restore, reset and page actions.
            yield return new CreateUnitByOutputsCount(serviceWrapper, this);
            yield return new Core.TriggeredActions.PowerSupplies.SetTotalConsumptionPlusReserveString(serviceWrapper);
            yield return new ShowPowerFailureBridgingPage(serviceWrapper);
            yield return new ShowPowerFailureBridging8600Page(serviceWrapper);
            yield return new ResetPowerFailureBridgingOnPsuSwitched(serviceWrapper, this);
            yield return new InitRuleTrigger(serviceWrapper);
            yield return new PopulateRootModel(serviceWrapper);
            yield return new MaxCurrentConsumptionExceeded(serviceWrapper);
            yield return new TooManyConsumersToSelectivelyHedgeWith8600(serviceWrapper);
            yield return new AllConsumersOfPsu8600WithMultipleOutputsMustBeSelectivelyHedged(serviceWrapper);
            yield return new CannotExtendDcUpsWithPsu(serviceWrapper);
            yield return new NotEnoughOutputCurrent(serviceWrapper);
            // Yielded only when restoring, so in that mode it falls between NotEnoughOutputCurrent
            // and SetProposedPowerSupplyUpgrade.
            if (restore)
            {
                yield return new CheckAssignedConsumerToPsu(serviceWrapper);
            }
            yield return new SetProposedPowerSupplyUpgrade(serviceWrapper);
            yield return new ShowResultPage(serviceWrapper);
            yield return new FinalRuleTrigger(serviceWrapper);

            // _subPageActions is read only when enumeration reaches this loop. Selector-page
            // actions therefore appear only if CreateRootGraph created those pages before the
            // enumeration got here.
            foreach (var item in _subPageActions)
            {
                yield return item;
            }
        }

        /// <summary>
        /// No article actions; the sequence is always empty.
        /// </summary>
        public IEnumerable<IArticleAction> ArticleActions => Enumerable.Empty<IArticleAction>();
        public IEnumerable<ITriggeredAction> TriggeredActions { get; }

        /// <summary>
        /// Returns a new graph on each call. _root is overwritten with that graph's root.
        /// </summary>
        public IGraph CreateRootGraph()
        {
            var model = new GraphFactory().CreateGraph();
            // Set on the new graph before any composition or option is added to it.
            model.RaiseAggregatesObjectChanged = true;

            // create "root" model that contains all data
            _root = UserSelectionConfiguratorCompositionHelper.AddRoot(model, "PsuAssistant");

            // Create the pages
            CreateConsumersPage(model, _root);
            // The pages are created in a fixed sequence under _root, with consumers first.
            CreatePowerSuppliesPage(model, _root);
            CreateRedundancyPage(model, _root);
            CreateSelectivityModulesPage(model, _root);
            CreateSelectivityModules48VPage(model, _root);
            CreateCnxExtensionModulesPage(model, _root);
            CreatePowerFailureBridgingPageViewModelPage(model, _root);
            CreatePowerFailureBridging8600PageViewModelPage(model, _root);
            CreateBufferModulePageViewModel(model, _root);
            // Example: maxBufModules 3 with integrateBatterySelector true adds the UPS selector
            // and a buffer selector whose calculation service is built for 3 modules. The default
            // 0 skips both pages whatever the flag. Only 0 is excluded, so a negative count also
            // passes this test.
            if (_maxBufModules is not 0 && _integrateBatterySelector)
            {
                AddBatterySelectors(model, _maxBufModules);
            }
            // Result comes after the optional selector pages.
            CreateResultPage(model, _root);
            return model;
        }

        /// <summary>
        /// The UPS page is created before the buffer page, so _subPageActions receives the UPS
        /// factory's actions first. Each call adds both pages under _root and appends their actions
        /// again.
        /// </summary>
        public void AddBatterySelectors(IGraph model, int maxCreateAbleBufs)
        {
            Create8600BatterySelectorPage(model);
            Create8600BufferSelectorPage(model, maxCreateAbleBufs);
        }

        private void Create8600BufferSelectorPage(IGraph model, int maxCreateAbleBufs)
        {
            // The buffer mode uses a calculation service built for maxCreateAbleBufs modules.
            Create8600SelectorPage(model, Psu8600PowerFailureBridgingSelectorMode.Buf, GetBufCalculationService(maxCreateAbleBufs));
        }

        private void Create8600BatterySelectorPage(IGraph model)
        {
            // The UPS mode needs no module count.
            var batteryCalculationService = GetUpsCalculator();
            Create8600SelectorPage(model, Psu8600PowerFailureBridgingSelectorMode.Ups, batteryCalculationService);
        }

        private static IBatteryCalculationService GetUpsCalculator()
        {
            // Looks up the calculation service locator through ServiceLocator.Current on every
            // call.
            return ServiceLocator.Current.GetInstance<ICalculationServiceLocator>().GetBatteryCalculationServiceForUps();
        }

        public static IBatteryCalculationService GetBufCalculationService(int maxModuleAmount)
        {
            // Passes maxModuleAmount on unchanged. CreateRootGraph reaches this method with
            // _maxBufModules.
            return ServiceLocator.Current.GetInstance<ICalculationServiceLocator>().GetBatteryCalculationServiceForBuf(maxModuleAmount);
        }

        /// <summary>
        /// selectorMode picks the Ups or Buf variant. The TreeIds that
        /// CreateNewListElementViewModel checks carry Ups or Buf after Ups8600BatterySelector,
        /// matching these two modes.
        /// </summary>
        private void Create8600SelectorPage(IGraph model, Psu8600PowerFailureBridgingSelectorMode selectorMode, IBatteryCalculationService batteryCalculationService)
        {
            var factory = new Ups8600BatterySelectorFactory(batteryCalculationService, _textComponent, selectorMode);
            // The factory's actions are collected before its page is created, so they are already
            // in _subPageActions when the page exists.
            _subPageActions.AddRange(factory.TriggeredActions);
            // The page is placed under _root, so _root must already be set.
            factory.CreateUps8600SelectionPage(model, _root);
        }

        public override void InitializeListElement(IGraph model, UserSelectionConfiguratorList list, UserSelectionConfiguratorListElement element)
        {
            // Matched by Name only, so every BatteryConfigurations list gets its fields from
            // InitializeBatteryConfigurationComposition, whichever selector page it belongs to.
            // The early return skips the base initialization for these lists.
            if (list.Name == "BatteryConfigurations")
            {
                InitializeBatteryConfigurationComposition(model, element);
                return;
            }

            // Every other list falls through to PsuAssistantModelInitializer's initialization.
            base.InitializeListElement(model, list, element);
        }

        public override ListElementViewModel CreateNewListElementViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement listElementModel)
        {
            // The parent list's Name selects the branch. For battery configurations the full
            // TreeId then decides which view model is built.
            var list = core.GetParentList(listElementModel);

            if (list.Name == "BatteryConfigurations")
            {
                if (list.TreeId == "PsuAssistant.Ups8600BatterySelector.Ups.BatteryConfigurations")
                {
                    // The third constructor argument is passed as null for both the battery and
                    // the buffer view models.
                    return new BatteryConfigurationViewModel(core, listElementModel, null);
                }
                if (list.TreeId == "PsuAssistant.Ups8600BatterySelector.Buf.BatteryConfigurations")
                {
                    return new BufConfigurationViewModel(core, listElementModel, null);
                }
                // A BatteryConfigurations list under any other TreeId throws, with the parameter
                // name as the exception message.
                throw new ArgumentException(nameof(listElementModel));
            }

            if (list.Name == "BufferModuleItems")
            {
                // BufferModuleItems elements get their own item view model; they are not matched
                // by TreeId.
                return new BufferModuleListItemViewModel(core, listElementModel);
            }

            // Every other list uses the base class's view model.
            return base.CreateNewListElementViewModel(core, listElementModel);
        }

        /// <summary>
        /// The list element is passed in as the composition to fill with the four BatteryUnit
        /// options.
        /// </summary>
        private void InitializeBatteryConfigurationComposition(IGraph model, UserSelectionConfiguratorComposition batteryConfiguration)
        {
            // Uses the UPS calculation service for every BatteryConfigurations element, including
            // those on the buffer selector page. The bounds are read again each time an element is
            // initialized.
            var batteryCalculationService = GetUpsCalculator();
            var bufferTimeMin = batteryCalculationService.GetMinBufferTime().AsDouble();
            var bufferTimeMax = batteryCalculationService.GetMaxBufferTime().AsDouble();

            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "BatteryUnit.Mlfb", batteryConfiguration, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "BatteryUnit.Count", batteryConfiguration, this);
            // The service's minimum and maximum, converted with AsDouble, take the same positions
            // as the fixed numbers on the consumer and buffer pages.
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "BatteryUnit.BufferTime", batteryConfiguration, this, bufferTimeMin, bufferTimeMax, 2);
            UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "BatteryUnit.BufferTimeVisible", batteryConfiguration, this);
        }
    }
}
