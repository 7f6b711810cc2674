// Missing class written from its callers (DcLink24VViewModel, 190's DcLink24VModule): the 24 V rack view of a DC link,
// built with DcLink24VRackItemViewModelFactory from the controller's consumers.
using System.ComponentModel;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.DCLink.UI.Backend.DcLink24V;
using Desktop.DCLink.UI.Frontend.ViewModels.Arrangement.RackItems;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.DomainModel.DcLink24V;

namespace Desktop.DCLink.UI.Frontend.ViewModels.DcLink24V
{
    /// <summary>
    /// Raised when the user selects another rack item; carries the consumer behind it.
    /// </summary>
    public sealed class Selected24VItemChanged(DcLink24VConsumer consumer) : EventArgs
    {
        /// <summary>
        /// Presents the 24 V consumers of a DC link as rows of rack items, and lets the user select
        /// a consumer, toggle twin bridges and generate or delete groups through the 24 V
        /// controller. Initialize subscribes to ConsumersChanged and builds the rows once. Each
        /// later change feeds the bridge infos to the rack item factory and rebuilds Items from the
        /// consumers' arrangement items. Selecting a rack item looks up the consumer with the same
        /// arrangement item id and reports it through SelectedItemChanged.
        /// </summary>
        public DcLink24VConsumer Consumer { get; } = consumer;
    }

    public sealed class DimensionViewModel : BindableBase, IViewModel
    {
        private readonly IDcLink24VController _controller;
        private readonly ISizerPluginPopUpService _popUpService;
        private readonly DcLink24VRackItemViewModelFactory _factory;
        /// <summary>
        /// Starts empty so bindings read an empty list before Initialize; OnConsumersChanged
        /// replaces the whole list and never changes it in place.
        /// </summary>
        private IReadOnlyList<BindingList<RackItemViewModel>> _items = [];
        private RackItemViewModel? _selectedItem;

        public DimensionViewModel(ISizerGlobalization globalization, IDcLink24VController controller, ISizerPluginPopUpService popUpService)
        {
            _controller = controller;
            _popUpService = popUpService;
            // The bridge command has to exist before the factory is built, because the factory
            // receives it for the rack items.
            ToggleBridgeCommand = new DelegateCommand<TwinBridgeId>(ToggleBridge);
            GenerateGroupsCommand = new DelegateCommand(GenerateGroups);
            // Delete calls the controller directly, without the input blocking used for group
            // generation.
            DeleteGroupsCommand = new DelegateCommand(_controller.DeleteGroups);
            _factory = new DcLink24VRackItemViewModelFactory(globalization, ToggleBridgeCommand);
        }

        public event EventHandler<Selected24VItemChanged>? SelectedItemChanged;

        public DelegateCommand<TwinBridgeId> ToggleBridgeCommand { get; }

        public DelegateCommand GenerateGroupsCommand { get; }

        public DelegateCommand DeleteGroupsCommand { get; }

        public IReadOnlyList<BindingList<RackItemViewModel>> Items
        {
            get => _items;
            private set => SetProperty(ref _items, value);
        }

        /// <summary>
        /// Setting an item that stands for a consumer tells the listeners which consumer is selected.
        /// </summary>
        public RackItemViewModel? SelectedItem
        {
            get => _selectedItem;
            set
            {
                // Nothing is reported when the same item is set again or the selection is cleared
                // to null.
                if (!SetProperty(ref _selectedItem, value) || value == null)
                {
                    return;
                }

                // A consumer without an arrangement item gives a null id and never matches; when
                // no consumer matches, the selection still changes but no event is raised.
                var consumer = _controller.Items.SelectMany(row => row)
                                          .FirstOrDefault(c => c.ArrangementItem?.Id == value.Item.Id);
                if (consumer != null)
                {
                    SelectedItemChanged?.Invoke(this, new Selected24VItemChanged(consumer));
                }
            }
        }

        public void Initialize()
        {
            // Subscribing before the controller initializes catches changes it raises during
            // initialization, and the direct call afterwards builds the rows even if no event was
            // raised.
            _controller.ConsumersChanged += OnConsumersChanged;
            _controller.Initialize();
            OnConsumersChanged(this, EventArgs.Empty);
        }

        public void Deinitialize()
        {
            _controller.ConsumersChanged -= OnConsumersChanged;
            _controller.Deinitialize();
        }

        private void OnConsumersChanged(object? sender, EventArgs e)
        {
            // The factory gets the bridge infos before the rack items are created from it.
            _factory.Update24VInfos(_controller.ConsumerBridgeInfos);
            // Each controller row keeps only the consumers that have an arrangement item; a row
            // with none becomes an empty array but still counts as a row.
            var rows = _controller.Items
                                  .Select(row => (IReadOnlyCollection<Shared.DCLink.DomainModel.Arrangement.ArrangementItem>)row
                                                 .Where(c => c.ArrangementItem != null)
                                                 .Select(c => c.ArrangementItem!)
                                                 .ToArray());
            Items = _factory.CreateRackItemViewModels(rows).ToList();
        }

        /// <summary>
        /// A bridge that is in a group is split off it; any other is merged into one.
        /// </summary>
        private void ToggleBridge(TwinBridgeId bridgeId)
        {
            // Example: if some consumer's right bridge has this id and is in a group, isInGroup is
            // true and the controller is called with false, which splits it off. If no bridge with
            // this id is in a group, the controller is called with true.
            var isInGroup = _controller.ConsumerBridgeInfos.Values
                                       .SelectMany(info => new[] { info.LeftBridge, info.RightBridge })
                                       .Any(bridge => bridge != null && bridge.BridgeId == bridgeId && bridge.IsInGroup);
            _controller.Manage24VBridge(bridgeId, !isInGroup);
        }

        /// <summary>
        /// Blocks user input while the groups are generated.
        /// </summary>
        private void GenerateGroups()
        {
            _popUpService.BlockUserInput();
            try
            {
                _controller.GenerateGroups();
            }
            finally
            {
                // Runs even when generation throws, so user input is never left blocked.
                _popUpService.ReleaseUserInput();
            }
        }
    }
}
