/*
 * Builds a popup tree of consumers that the user can tick to assign to the selective hedging of
 * one PSU module. It checks the ticked set against that module's article data and writes the
 * assignments back on accept. The constructor builds the tree from the core's graph, through
 * GetConsumer in WPF mode and GetAllConsumer otherwise, and only then computes each item's enabled
 * state from its whole subtree. Every tick change is reported through the shared
 * ConsumerChooserModel, which reruns the plausibility check, refreshes the commands and re-raises
 * SelectAll. Only enabled items take part in SelectAll, the check and the final write.
 */
using Cyravex.Business.App;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Shared;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using static Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.Constants;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.Consumers;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.Popups
{
    internal class ConsumersChooserViewModel : BasePopupViewModel
    {
        private const string TooManyConsumers = "PsuAssistant.ConsumersChooser.TooManyConsumer";
        private const string SelectiveHedgingExceeded = "PsuAssistant.ConsumersChooser.SelectiveHedgingExceeded";

        private readonly IUserSelectionConfiguratorCore _core;
        private readonly ConsumerChooserModel _model;
        private readonly TextOptionViewModel _module;
        private readonly IProductService _productService;

        private ObservableCollection<ConsumersChooserItemViewModel>? _consumers;
        private string? _plausibilityCheckError;
        private readonly string _moduleId;
        private readonly IApplicationMode _applicationMode;

        public ConsumersChooserViewModel(IUserSelectionConfiguratorCore core, TextOptionViewModel module,
            IProductService productService, IApplicationMode applicationMode, string? moduleOverrideId = null)
        {
            _core = core;
            _module = module;
            // When an override id is given, assignments are compared to it and written as it,
            // while article property lookups still use _module.SelectedValue.
            _moduleId = moduleOverrideId ?? _module.Option.Id;
            _productService = productService;
            _applicationMode = applicationMode;
            _model = new ConsumerChooserModel();
            // Every item gets this same model, so one handler sees tick changes anywhere in the
            // tree; Dispose detaches it again.
            _model.AssignToSelectiveHedgingChanged += OnAssignToSelectiveHedgingChanged;
            InitializeConsumers();
        }

        public ObservableCollection<ConsumersChooserItemViewModel> Consumers => _consumers ??= new();

        public bool ConsumersEmpty => !Consumers.Any();

        public string? PlausibilityCheckError
        {
            get => _plausibilityCheckError;
            set
            {
                _plausibilityCheckError = value;
                OnPropertyChanged(nameof(PlausibilityCheckError));
            }
        }

        /// <summary>
        /// Reads as true only when every enabled item at any depth is ticked, and so also when no
        /// item is enabled. Setting it ticks or unticks only enabled leaves; parent items are not
        /// set directly.
        /// </summary>
        public bool SelectAll
        {
            get => GetAllConsumers().All(item => item.AssignToSelectiveHedging);
            set => GetAllConsumers().Where(item => !item.Children.Any()).ForEach(item => item.AssignToSelectiveHedging = value);
        }

        private void CheckConsumersSelection()
        {
            // A set, so an identical message text appears only once. The texts are joined with
            // newlines, and null means the selection is plausible, which OnAcceptCommandCanExecute
            // relies on.
            var errors = new HashSet<string>();
            var selectedConsumers = GetAllConsumers().Where(item => item.AssignToSelectiveHedging).ToList();
            // Example: with an OutputsCount of 4 and 5 ticked enabled items, 5 > 4 adds the
            // too-many message.
            if (IsSelectiveHedgingExceededByConsumerCount(selectedConsumers.Count))
            {
                errors.Add(_core.TextAppComponent.GetText(TooManyConsumers));
            }

            if (IsSelectiveHedgingExceededByOutputCurrent(selectedConsumers, _module, out var maxOutputCurrent))
            {
                var errorText = _core.TextAppComponent.GetText(SelectiveHedgingExceeded);
                // The message gets the per-channel maximum current filled in as a display value.
                errorText = errorText.SimpleFormat(maxOutputCurrent.AsDisplayValue(null, true));
                errors.Add(errorText);
            }

            PlausibilityCheckError = errors.Any() ? string.Join(Environment.NewLine, errors) : null;
        }

        private static ConsumersChooserItemViewModel? CreateConsumersChooserItemViewModel(UserSelectionConfiguratorListElement consumer, IUserSelectionConfiguratorCore core, ConsumerChooserModel model, string moduleId)
        {
            // The core's initializer decides the element's view model; anything other than a
            // ConsumerViewModel yields null instead of an item.
            if (core.ModelInitializer.CreateNewListElementViewModel(core, consumer) is not ConsumerViewModel consumerViewModel)
            {
                return null;
            }

            consumerViewModel.Refresh();
            var consumerItemViewModel = new ConsumersChooserItemViewModel(model, consumerViewModel);

            // An item starts ticked only when its consumer is already assigned to this module id.
            consumerItemViewModel.AssignToSelectiveHedging = consumerItemViewModel.Consumer.SelectiveHedgingAssignment.SelectedValue == moduleId;
            return consumerItemViewModel;
        }

        public override void Dispose()
        {
            base.Dispose();
            _model.AssignToSelectiveHedgingChanged -= OnAssignToSelectiveHedgingChanged;
        }

        /// <summary>
        /// Breadth-first over the whole tree, then filtered. A parent is enabled whenever any item
        /// in its subtree is, so a disabled item never has enabled descendants.
        /// </summary>
        private IEnumerable<ConsumersChooserItemViewModel> GetAllConsumers() => Consumers.BreadthFlatten(item => item.Children).Where(item => item.IsEnabled);

        private void InitializeConsumers()
        {
            List<ConsumersChooserItemViewModel> consumers;
            // WPF mode lists only the consumers that StructureHelper returns as assignable to a
            // PSU; otherwise all consumers are listed.
            if (_applicationMode.IsWpfApplication)
            {
                consumers = GetConsumer(_core.Model, _core, _model, _moduleId);
            }
            else
            {
                consumers = GetAllConsumer(_core.Model, _core, _model, _moduleId);
            }
            Consumers.AddRange(consumers);
            // Runs the check once on the initial ticks, so an existing over-assignment shows its
            // error and blocks accept right away.
            OnAssignToSelectiveHedgingChanged(null);
        }

        public static List<ConsumersChooserItemViewModel> GetConsumer(IGraph graph, IUserSelectionConfiguratorCore core, ConsumerChooserModel model, string moduleId)
        {
            // MapTree maps the root elements (null source) into items, asks StructureHelper for
            // each source's children, and attaches the mapped children to their parent item.
            var consumers = StructureHelper.GetAllAssignToPsuConsumers(graph, null).MapTree(
                d => CreateConsumersChooserItemViewModel(d, core, model, moduleId),
                source => StructureHelper.GetAllAssignToPsuConsumers(graph, source),
                (target, newChildren) => target.Children.AddRange(newChildren)).ToList();

            // Enabled state is set only after the full tree exists, because SetEnableState reads
            // each item's descendants.
            consumers.BreadthFlatten(item => item.Children).ForEach(x => SetEnableState(x, moduleId));
            return consumers;
        }

        public static List<ConsumersChooserItemViewModel> GetAllConsumer(IGraph graph, IUserSelectionConfiguratorCore core, ConsumerChooserModel model, string moduleId)
        {
            // Same tree building as GetConsumer, but over every consumer in the graph.
            var consumers = StructureHelper.GetAllConsumers(graph, null).MapTree(
                d => CreateConsumersChooserItemViewModel(d, core, model, moduleId),
                source => StructureHelper.GetAllConsumers(graph, source),
                (target, newChildren) => target.Children.AddRange(newChildren)).ToList();

            consumers.BreadthFlatten(item => item.Children).ForEach(x => SetEnableState(x, moduleId));
            return consumers;
        }

        private bool IsSelectiveHedgingExceededByConsumerCount(int consumersCount)
        {
            // The limit is the OutputsCount property of the selected module article, read again on
            // every check.
            int outputsCount = _productService.GetArticlePropertyValue(_module.SelectedValue, "OutputsCount").AsInt();
            return consumersCount > outputsCount;
        }

        private bool IsSelectiveHedgingExceededByOutputCurrent(IEnumerable<ConsumersChooserItemViewModel> selectedConsumers, TextOptionViewModel module,
            out ValueWithUnit maxOutputCurrent)
        {
            // A consumer with no consumption value counts as 0 and so never exceeds the limit.
            var currentConsumptions = selectedConsumers.Select(item => item?.Consumer?.CurrentConsumption?.SelectedValue ?? 0).ToList();
            if (currentConsumptions.Any())
            {
                return IsSelectiveHedgingExceededByOutputCurrent(currentConsumptions, module.SelectedValue, out maxOutputCurrent);
            }
            // With nothing ticked there is no current to compare, so the maximum is an ampere null
            // value and no error is raised.
            maxOutputCurrent = ValueWithUnit.CreateNull(Unit.Ampere);
            return false;
        }

        private bool IsSelectiveHedgingExceededByOutputCurrent(IEnumerable<double> currentConsumptions, string baseOnModule, out ValueWithUnit maxOutputCurrent)
        {
            var outputCurrent = _productService.GetArticlePropertyValue(baseOnModule, "OutputCurrentPerChannel");
            maxOutputCurrent = outputCurrent;
            // Each consumer is compared on its own, not summed. With 10 A per channel,
            // consumptions of 3 and 12 exceed because 12 > 10, while 6 and 6 do not.
            return currentConsumptions.Any(item => item > outputCurrent.AsDouble());
        }

        protected override bool OnAcceptCommandCanExecute()
        {
            if (!ConsumersEmpty)
            {
                // Only root items are checked here; under the subtree rule in SetEnableState, a
                // root is enabled whenever anything below it is.
                if (Consumers.Any(item => item.IsEnabled))
                {
                    return string.IsNullOrEmpty(PlausibilityCheckError);
                }
            }
            return false;
        }

        protected override void OnAcceptCommandExecute()
        {
            // All writes go in one transaction. Ticked enabled items get the module id, unticked
            // enabled items get null, which clears an earlier assignment, and disabled items keep
            // theirs.
            _core.OpenTransaction();
            GetAllConsumers().ForEach(item => item.SetSelectiveHedgingAssignment(item.AssignToSelectiveHedging ? _moduleId : null));
            _core.CloseTransaction();
            base.OnAcceptCommandExecute();
        }

        private void OnAssignToSelectiveHedgingChanged(ConsumersChooserItemViewModel? consumers)
        {
            CheckConsumersSelection();
            RefreshCommands();
            // SelectAll is derived from the items, so its change is raised by hand.
            OnPropertyChanged(nameof(SelectAll));
        }

        private static void SetEnableState(ConsumersChooserItemViewModel consumer, string moduleId)
        {
            // Collects all descendant consumers together with the item's own consumer.
            var consumers = consumer.Children.BreadthFlatten(item => item.Children).Select(item => item.Consumer)
                .Union(consumer.Consumer.Yield());

            // Enabled when any of them is unassigned or already assigned to this module; a subtree
            // assigned entirely to other modules is disabled.
            consumer.IsEnabled = consumers.Any(item => item.SelectiveHedgingAssignment.SelectedValue == moduleId || string.IsNullOrEmpty(item.SelectiveHedgingAssignment.SelectedValue));
        }
    }
}
