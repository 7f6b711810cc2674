/*
 * Builds the user-selection graph for the battery selector page of one selector mode, and supplies
 * the actions, clearing rules and list-element view models the selection engine uses with it.
 * CreateRootGraph adds a root and then a page, both named by the mode's page name, and
 * CreateUps8600SelectionPage fills that page with its options, the BatteryConfigurations list and
 * a SelectedBatteryConfiguration composition. The ranges of the buffer-time options come from the
 * battery calculation service at build time. Every battery-configuration composition, whether it
 * is the selected one or a list element, gets the same four BatteryUnit options from one shared
 * initializer.
 */
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.Ups8600BatterySelector.ViewModels;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Base.Text;
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.Ups8600BatterySelector
{
    /// <summary>
    /// Factory for creating the <see cref="UserSelectionConfiguratorComposition"/> typed <see cref="IGraph"/> and
    /// the corresponding <see cref="ListElementViewModel"/> creation.
    /// </summary>
    public class Ups8600BatterySelectorFactory : ModelInitializer, IUserSelectionConfiguratorFactory
    {
        /// <summary>
        /// Both properties hold iterator objects, not lists, so each enumeration runs the yield
        /// bodies again and creates fresh action instances.
        /// </summary>
        public IEnumerable<IArticleAction> ArticleActions { get; }
        public IEnumerable<ITriggeredAction> TriggeredActions { get; }

        private readonly IBatteryCalculationService _batteryCalculationService;
        private readonly ITextAppComponent _textAppComponent;
        private readonly Psu8600PowerFailureBridgingSelectorMode _selectorMode;

        public Ups8600BatterySelectorFactory(IBatteryCalculationService batteryCalculationService, ITextAppComponent textAppComponent,
            Psu8600PowerFailureBridgingSelectorMode selectorMode)
        {
            _batteryCalculationService = batteryCalculationService;
            _textAppComponent = textAppComponent;
            _selectorMode = selectorMode;

            // Runs after the three fields are assigned, and the iterators read _selectorMode only
            // when they are enumerated.
            TriggeredActions = GetTriggeredActions(batteryCalculationService);
            ArticleActions = GetArticleActions();
        }

        private IEnumerable<ITriggeredAction> GetTriggeredActions(IBatteryCalculationService batteryCalculationService)
        {
            // Actions are yielded in this order. SetBatteryConfigurationsList also receives this
            // factory, which builds and initializes the list elements.
            yield return new TriggeredActions.PopulateRootModel(batteryCalculationService, _selectorMode);
            yield return new TriggeredActions.SetMaxBufferTime(batteryCalculationService, _selectorMode);
            yield return new TriggeredActions.SetBatteryConfigurationsList(batteryCalculationService, this, _selectorMode);
        }

        private IEnumerable<IArticleAction> GetArticleActions()
        {
            yield return new ArticleActions.SelectedBatteryConfigurationArticleAction(_selectorMode);
        }

        public IGraph CreateRootGraph()
        {
            var model = new GraphFactory().CreateGraph();
            // Switched on before the root and page nodes are added.
            model.RaiseAggregatesObjectChanged = true;
            // The root and the page added under it in CreateUps8600SelectionPage share the mode's
            // page name, which is the root-then-child path StructureHelper.GetPage follows.
            var root = UserSelectionConfiguratorCompositionHelper.AddRoot(model, _selectorMode.GetPageName());

            CreateUps8600SelectionPage(model, root);

            return model;
        }

        /// <summary>
        /// Clearing sets the minimum instead of leaving the value empty. For example,
        /// BufferTimeInSeconds resets to 0.1, BatteryUnit.Count to 0 and BufferTimeSum to
        /// double.MinValue.
        /// </summary>
        public override void ClearOptionalDouble(UserSelectionConfiguratorOptionalDouble element)
        {
            element.Value = element.MinValue;
        }

        protected override void ClearOptionalInt(UserSelectionConfiguratorOptionalInt option)
        {
            option.Value = option.MinValue;
        }

        protected override void ClearOptionalString(UserSelectionConfiguratorOptionalString option)
        {
            // LongServiceLifeBatteries falls back to the text key for the any-batteries choice,
            // while every other string option is emptied.
            if (option.Name == "LongServiceLifeBatteries")
            {
                option.Value = "PsuAssistant.Ups8600Page.AnyBatteries";
                return;
            }

            option.ClearValue();
        }

        public override ListElementViewModel CreateNewListElementViewModel(IUserSelectionConfiguratorCore core, 
            UserSelectionConfiguratorListElement listElementModel)
        {
            var parentList = core.GetParentList(listElementModel);

            if (parentList.Name == "BatteryConfigurations")
            {
                // Only the Buf mode gets the BufConfigurationViewModel, and every other mode
                // shares BatteryConfigurationViewModel.
                if (_selectorMode == Psu8600PowerFailureBridgingSelectorMode.Buf)
                    return new BufConfigurationViewModel(core, listElementModel, _textAppComponent);

                return new BatteryConfigurationViewModel(core, listElementModel, _textAppComponent);
            }

            // A list with any other name has no view model here, so it raises this exception
            // instead of returning null.
            throw new Ups8600BatterySelectorException("Tried to create ViewModel for unknown list type.");
        }

        public override void InitializeListElement(IGraph model, UserSelectionConfiguratorList list, UserSelectionConfiguratorListElement element)
        {
            if (list.Name == "BatteryConfigurations")
            {
                // The list element is passed where a composition is expected, so it gets the same
                // BatteryUnit options as SelectedBatteryConfiguration.
                InitializeBatteryConfigurationComposition(model, element);
                return;
            }

            throw new Ups8600BatterySelectorException("Tried to create list element for unknown list type.");
        }

        public void CreateUps8600SelectionPage(IGraph model, UserSelectionConfiguratorComposition root)
        {
            var composition = UserSelectionConfiguratorCompositionHelper.AddComposition(model, _selectorMode.GetPageName(), root);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "BufferingLoad", composition, this, false);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "BatteryConfigurations", composition, this);
            // One service maximum bounds both the seconds options and, after truncation, the
            // minute options.
            var maxBufferTime = _batteryCalculationService.GetMaxBufferTime().AsDouble();
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "BufferTimeInSeconds", composition, this,
                0.1, maxBufferTime, 2, false, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "BufferTimeInSecondsMax", composition, this,
                0.1, maxBufferTime, 2, false, true);
            // The cast truncates toward zero, so a maximum of 7.9 gives an int range of 1 to 7. A
            // maximum below 1 makes the int maximum fall under the minimum of 1.
            var maxBufferTimeInMinutes = (int) _batteryCalculationService.GetMaxBufferTime().AsDouble();
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "BufferTimeInMinutes", composition, this,
                1, maxBufferTimeInMinutes, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "BufferTimeInMinutesMax", composition, this,
                1, maxBufferTimeInMinutes, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AmbientTemperature", composition, this, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "LongServiceLifeBatteries", composition, this, false);
            // BufferTimeSum is bounded only by the full double range, and clearing sets it to
            // double.MinValue.
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "BufferTimeSum", composition, this, double.MinValue, double.MaxValue, 0, false, true);
            var batteryConfiguration = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "SelectedBatteryConfiguration", composition);
            // Gives the selected configuration the same option set that list elements get, so
            // values can be copied between them under matching names.
            InitializeBatteryConfigurationComposition(model, batteryConfiguration);
        }

        private void InitializeBatteryConfigurationComposition(IGraph model, UserSelectionConfiguratorComposition batteryConfiguration)
        {
            // The service is asked again for each composition, so a page with n list elements
            // makes n + 1 pairs of calls.
            var minBuffetTime = _batteryCalculationService.GetMinBufferTime().AsDouble();
            var maxBufferTime = _batteryCalculationService.GetMaxBufferTime().AsDouble();

            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "BatteryUnit.Mlfb", batteryConfiguration, this, false);
            // Count may be zero, which matches the value ClearOptionalInt restores.
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "BatteryUnit.Count", batteryConfiguration, this, 0, int.MaxValue, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "BatteryUnit.BufferTime", batteryConfiguration, this,
                minBuffetTime, maxBufferTime, 2, false, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "BatteryUnit.BufferTimeVisible", batteryConfiguration, this, false);
        }
    }
}
