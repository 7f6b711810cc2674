/*
 * Builds and drives the data model for an Asi system configurator in the user-selection engine.
 * CreateRootGraph creates a graph, adds a root named by the host, and fills it with string options
 * and a Slaves list. For each new row the engine calls InitializeListElement and
 * CreateNewListElementViewModel, and both dispatch on the list name. Slave rows get a SlaveCount,
 * a SlaveMlfb string and a nested SlaveAccessoryList, while accessory rows get a single string
 * option. The triggered actions share the host and the product service, and no article actions are
 * supplied.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.TriggeredActions;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.ViewModels;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.Core
{
    public class AsiSystemConfiguratorFactory : ModelInitializer, IUserSelectionConfiguratorFactory
    {
        private readonly IAsiConfiguratorHost _host;
        private readonly IProductService _productService;

        public AsiSystemConfiguratorFactory(IProductService productService, IAsiConfiguratorHost host)
        {
            _host = host;
            _productService = productService;
            // GetTriggeredActions is an iterator, so this stores a lazy sequence. The action
            // objects are created anew each time TriggeredActions is enumerated, not once here.
            TriggeredActions = GetTriggeredActions();
            ArticleActions = Enumerable.Empty<IArticleAction>();
        }

        /// <summary>
        /// Clearing an optional integer resets it to its minimum, except SlaveCount, which resets
        /// to 1. For a SlaveCount added by InitializeSlaveRow with range 0 to 999, clearing
        /// therefore gives 1 rather than 0.
        /// </summary>
        protected override void ClearOptionalInt(UserSelectionConfiguratorOptionalInt option)
        {
            option.Value = option.Name == "SlaveCount" ? 1 : option.MinValue;
        }

        /// <summary>
        /// The actions are yielded in this fixed order. The ones that set Mlfb values also take the
        /// product service, and the rest need only the host.
        /// </summary>
        public IEnumerable<ITriggeredAction> GetTriggeredActions()
        {
            yield return new SetAsiMasterDeviceTypes(_host);
            yield return new SetAsiMasterMlfbs(_productService, _host);
            yield return new SetAvailablePowerSupplyTypes(_host);
            yield return new DataDecouplingTypesVisibility(_host);
            yield return new DataCouplingMlfbsVisibility(_host);
            yield return new PowerSupplyVisibility(_host);
            yield return new SetDataCouplingMlfbs(_productService, _host);
            yield return new SetPowerSupplyMlfbs(_productService, _host);
            yield return new SetAvailableAsiDataCouplingTypes(_host);
            yield return new SetErrorMessageVisibility(_host);
        }

        private void InitializeSlaveRow(IGraph model, UserSelectionConfiguratorListElement element)
        {
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "SlaveCount", element, this, 0, 999, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "SlaveMlfb", element, this, false);
            // This list name must match the SlaveAccessoryList case in both InitializeListElement
            // and CreateNewListElementViewModel, or adding a row to the nested list throws.
            UserSelectionConfiguratorCompositionHelper.AddList(model, "SlaveAccessoryList", element, this);
        }

        private void InitializeSlaveAccessoryRow(IGraph model, UserSelectionConfiguratorListElement element)
        {
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "SlaveAccessoryMlfb", element, this, false);
        }

        public void InitializeUnit(IGraph model, UserSelectionConfiguratorComposition unit)
        {
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AsiMasterDeviceType", unit, this, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AsiMasterMlfb", unit, this, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AsiPowerSupplyType", unit, this, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AsiDataDecouplingMlfb", unit, this, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AsiPowerSupplyMlfb", unit, this, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ErrorMessage", unit, this, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AsiDataCouplingType", unit, this, false);
            // Only the Slaves list is added at unit level; its rows get their options later
            // through InitializeListElement.
            UserSelectionConfiguratorCompositionHelper.AddList(model, "Slaves", unit, this);
        }

        public IEnumerable<IArticleAction> ArticleActions { get; }

        /// <summary>
        /// The factory serves as its own model initializer, which is why every helper call passes
        /// this.
        /// </summary>
        public IModelInitializer ModelInitializer => this;

        public IEnumerable<ITriggeredAction> TriggeredActions { get; }

        public override ListElementViewModel CreateNewListElementViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement listElementModel)
        {
            // The view model type is chosen from the name of the list that owns the element. For
            // example, an element of SlaveAccessoryList gets a SlaveAccessoryRowViewModel, and any
            // other name throws.
            switch (core.GetParentList(listElementModel).Name)
            {
                case "Slaves":
                    return new SlaveRowViewModel(core, listElementModel);
                case "SlaveAccessoryList":
                    return new SlaveAccessoryRowViewModel(core, listElementModel);
                default:
                    throw new AsiSystemConfiguratorException("Tried to create ViewModel for unknown list type.");
            }
        }

        public IGraph CreateRootGraph()
        {
            var graph = new GraphFactory().CreateGraph();
            graph.RaiseAggregatesObjectChanged = true;
            // The root is named by the host and then receives the same options as any unit,
            // through InitializeUnit.
            var newRoot = UserSelectionConfiguratorCompositionHelper.AddRoot(graph, _host.RootName);
            InitializeUnit(graph, newRoot);
            return graph;
        }

        public override void InitializeListElement(IGraph model, UserSelectionConfiguratorList list, UserSelectionConfiguratorListElement element)
        {
            // This dispatch mirrors CreateNewListElementViewModel, so a new list name needs a case
            // in both switches.
            switch (list.Name)
            {
                case "Slaves":
                    InitializeSlaveRow(model, element);
                    return;
                case "SlaveAccessoryList":
                    InitializeSlaveAccessoryRow(model, element);
                    return;
                default:
                    throw new AsiSystemConfiguratorException("Tried to create list element for unknown list type.");
            }
        }
    }
}
