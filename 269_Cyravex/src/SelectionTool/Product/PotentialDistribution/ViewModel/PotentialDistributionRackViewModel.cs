/*
 * Presents one rack in the potential distribution view. The constructor creates the clipboard
 * command and one SlotViewModel for each visible slot of the rack, ordered by position. The rack
 * must have a parent device; without one, the list stays empty. The view supplies SelectorControl
 * for the whole rack and SelectedItemControl for a single slot, and the command copies one of them
 * as an image. Dispose releases the slots and clears every reference.
 */
namespace Cyravex.SelectionTool.Product.PotentialDistribution.ViewModel
{
    using System.Linq;
    using Cyravex.Business.SelectionTool.Model;
    using Collections.ObjectModel;
    using Model;
    using Windows.Clipboard;
    using Windows.Prism;
    using Cyravex.Business.SelectionTool.Model.Extensions;

    public class PotentialDistributionRackViewModel : ViewModelBase
    {

        private readonly PotentialDistributionModel _potentialDistributionModel;
        private readonly IClipboard _clipboard;
        private readonly Rack _rack;
        private object _selectedItemControl;
        private object _selectorControl;
        private UpdatableObservableCollection<SlotViewModel> _slots;

        /// <summary>
        /// The command is created before the slots, so it exists even when CreateSlotItems returns
        /// early.
        /// </summary>
        public PotentialDistributionRackViewModel(Rack rack, PotentialDistributionModel potentialDistributionModel, IClipboard clipboard)
        {
            _rack = rack;
            _potentialDistributionModel = potentialDistributionModel;
            _clipboard = clipboard;
            CreateCommands();
            CreateSlotItems();
        }

        public string RackName => _rack.Name;

        public object SelectedItemControl
        {
            get => _selectedItemControl;
            set
            {
                _selectedItemControl = value;
                RaisePropertyChanged(nameof(SelectedItemControl));
            }
        }

        public object SelectorControl
        {
            get => _selectorControl;
            set
            {
                _selectorControl = value;
                RaisePropertyChanged(nameof(SelectorControl));
            }
        }

        /// <summary>
        /// Created lazily, so reading Slots never yields null, even after Dispose has set the field
        /// to null.
        /// </summary>
        public UpdatableObservableCollection<SlotViewModel> Slots => _slots ??= new UpdatableObservableCollection<SlotViewModel>();

        public DelegateCommand<string> ToClipboardCommand { get; set; }

        private void CreateCommands()
        {
            ToClipboardCommand = new DelegateCommand<string>(
                                                             OnToClipboardCommandExecute,
                                                             OnToClipboardCommandCanExecute);
        }

        private void CreateSlotItems()
        {
            var device = _potentialDistributionModel.SolutionGraph.GetParent<Device>(_rack);
            // A rack without a parent device gets no slots, and the view shows it empty.
            if (device == null)
            {
                return;
            }

            // Hidden slots are skipped entirely; no view model is created for them.
            var slotsAsEnumerable = _rack.GetSlots(_potentialDistributionModel.SolutionGraph).Where(s => s.Visible);

            // Sorted by SlotPositionInRack, so positions 4, 1 and 2 are added in the order 1, 2,
            // 4.
            foreach (var slot in slotsAsEnumerable.OrderBy(slot => slot.SlotPositionInRack))
            {
                var slotViewModel = new SlotViewModel(_potentialDistributionModel,
                                                      device,
                                                      _rack,
                                                      slot);
                Slots.Add(slotViewModel);
            }
        }

        /// <summary>
        /// The Slots getter makes sure the collection exists before the loop, so the _slots.Clear
        /// call that follows does not hit null.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            foreach (var slot in Slots)
            {
                slot.Dispose();
            }

            _slots.Clear();
            _slots = null;
            SelectedItemControl = null;
            SelectorControl = null;
            ToClipboardCommand = null;
        }

        /// <summary>
        /// Only the two known parameters can execute, and only while their matching control is set.
        /// For example, "AllClipboard" with a null SelectorControl falls through to the last check
        /// and yields false.
        /// </summary>
        private bool OnToClipboardCommandCanExecute(string parameter)
        {
            if (string.IsNullOrEmpty(parameter))
            {
                return false;
            }

            if (parameter == "AllClipboard" && SelectorControl != null)
            {
                return true;
            }

            return parameter == "SingleClipboard" && SelectedItemControl != null;
        }

        /// <summary>
        /// Copies the whole rack for "AllClipboard" or the selected slot for "SingleClipboard"; any
        /// other non-empty text copies nothing.
        /// </summary>
        private void OnToClipboardCommandExecute(string parameter)
        {
            if (string.IsNullOrEmpty(parameter))
            {
                return;
            }

            switch (parameter)
            {
                case "AllClipboard":
                    _clipboard.SetImage(SelectorControl);
                    break;
                case "SingleClipboard":
                    _clipboard.SetImage(SelectedItemControl);
                    break;
            }
            // Runs after every non-empty parameter, including one that matched no case.
            Slots.Update();
        }
    }
}
