/*
 * Base view model for an editable, reorderable grid of equipment tags of one TagType. Refresh,
 * also run when change tracking notifies ObserverSubjectUpdated, loads tags from GetItems and
 * syncs the rows in place through RefreshTags. Cell edits, moves and removals all end in SaveTags,
 * which drops duplicate generated tags, gives tags without a Guid a new one, replaces the
 * service's list for TagType and resyncs the rows. The remove and move commands depend on row
 * selection, so each row's PropertyChanged is hooked when the row is created and unhooked when it
 * is dropped or on Reset.
 */
using Cyravex.DesignPatterns;
using Cyravex.Windows.Prism;
using System.Collections.ObjectModel;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Product.DeviceTag.ViewModel
{
    public abstract class TagsViewModel : ViewModelBase, IObserver
    {
        private readonly ComponentModel.IChangeTrackingService _changeTrackingService;
        private readonly ITextAppComponent _textAppComponent;

        protected TagsViewModel(IEquipmentIdentifierService equipmentIdentifierService, ComponentModel.IChangeTrackingService changeTrackingService, ITextAppComponent textAppComponent)
        {
            EquipmentIdentifierService = equipmentIdentifierService;
            _changeTrackingService = changeTrackingService;
            _textAppComponent = textAppComponent;
            ItemsList = new ObservableCollection<EquipmentTagViewModel>();
            AddEquipmentCommand = new DelegateCommand(OnAddEquipmentExecute);
            // Remove is enabled only while at least one row is selected.
            RemoveEquipmentCommand = new DelegateCommand(OnRemoveEquipmentExecute, () => (CountSelected() > 0));
            CellEditEndingCommand = new DelegateCommand(OnCellEditEndingExecute);
            MoveItemsDownCommand = new DelegateCommand(OnMoveDownExecute, CanMoveDown);
            MoveItemsUpCommand = new DelegateCommand(OnMoveUpExecute, CanMoveUp);
        }

        public DelegateCommand AddEquipmentCommand { get; }

        public DelegateCommand CellEditEndingCommand { get; }

        protected IEquipmentIdentifierService EquipmentIdentifierService { get; }

        public ObservableCollection<EquipmentTagViewModel> ItemsList { get; }

        public DelegateCommand MoveItemsDownCommand { get; }

        public DelegateCommand MoveItemsUpCommand { get; }

        public DelegateCommand RemoveEquipmentCommand { get; }

        /// <summary>
        /// Passed to the service when the list is replaced and to every row's Refresh.
        /// </summary>
        protected abstract Cyravex.Business.SelectionTool.Services.EquipmentTypeEnum TagType { get; }

        public abstract string Prefix { get; }

        /// <summary>
        /// May return null; Refresh treats that as an empty list and clears all rows.
        /// </summary>
        protected abstract IEnumerable<Cyravex.Business.SelectionTool.Model.ValueObjects.EquipmentTag> GetItems();

        private bool CanMoveDown()
        {
            var countSelected = CountSelected();
            // Nothing can move with no selection, a single row, or every row selected.
            if (countSelected < 1 || ItemsList.Count < 2 || countSelected == ItemsList.Count)
                return false;

            // False only when the selected rows already form one block at the bottom. Example:
            // rows a,b,c with b and c selected gives a bottom run of 2, equal to the count, so
            // false; with a and c selected the run is 1, so true even though c itself cannot move.
            return ItemsList.Reverse().TakeWhile(i => i.IsSelected).Count() != countSelected;
        }

        private bool CanMoveUp()
        {
            var countSelected = CountSelected();
            if (countSelected < 1 || ItemsList.Count < 2 || countSelected == ItemsList.Count)
                return false;

            // Mirror of CanMoveDown: false only when the selection is already one block at the
            // top.
            return ItemsList.TakeWhile(i => i.IsSelected).Count() != countSelected;
        }

        private int CountSelected()
        {
            return ItemsList.Count(i => i.IsSelected);
        }

        private void MoveItems(IEnumerable<Cyravex.Business.SelectionTool.Model.ValueObjects.EquipmentTag> itemsToMove, MoveDirection moveDirection)
        {
            var itemsToMoveList = itemsToMove.ToList();

            if (moveDirection == MoveDirection.Up)
            {
                // Walking top to bottom lets a selected row at index 0 stay put, and a selected row
                // never swaps with a selected neighbour, so a selected block keeps its order.
                for (var i = 0; i < ItemsList.Count; i++)
                {
                    var item = ItemsList[i];
                    if (itemsToMoveList.Any(t => t.Guid == item.Tag.Guid) && i > 0 && itemsToMoveList.All(t => t.Guid != ItemsList[i - 1].Tag.Guid))
                        SwapItems(i, i - 1);
                }
            }
            else
            {
                // Walking bottom to top mirrors the up case. Example: rows a,b,c,d with b and c
                // selected: c swaps with d giving a,b,d,c, then b swaps with d giving a,d,b,c, so
                // the block moves down one row and keeps its order.
                for (var i = ItemsList.Count - 1; i >= 0; i--)
                {
                    var item = ItemsList[i];
                    if (itemsToMoveList.Any(t => t.Guid == item.Tag.Guid) && i < ItemsList.Count - 1 && itemsToMoveList.All(t => t.Guid != ItemsList[i + 1].Tag.Guid))
                        SwapItems(i, i + 1);
                }
            }

            // Persists the new order; SaveTags then reassigns each row's Tag by index.
            SaveTags(ItemsList.Select(t => t.Tag));
        }

        private void OnAddEquipmentExecute()
        {
            // A new row is added only when the list is empty or the top row already has an
            // identifier, so at most one blank row waits at the top; it is not saved until a cell
            // edit ends.
            if (ItemsList.Any())
            {
                if (string.IsNullOrEmpty(ItemsList.FirstOrDefault()?.Tag.Identifier))
                    return;
            }

            var item = new EquipmentTagViewModel(new Cyravex.Business.SelectionTool.Model.ValueObjects.EquipmentTag(), _textAppComponent);
            item.PropertyChanged += OnSelectionChanged;
            ItemsList.Insert(0, item);
        }

        private void OnCellEditEndingExecute()
        {
            var tags = ItemsList.Select(t => t.Tag).ToList();

            // Strips '=', '+' and '-' from every identifier before saving, e.g. "=A1-2" becomes
            // "A12".
            SanitizeTags(tags);
            SaveTags(tags);

            Refresh();
        }

        private void SanitizeTags(IEnumerable<Cyravex.Business.SelectionTool.Model.ValueObjects.EquipmentTag> equipmentTags)
        {
            foreach (var t in equipmentTags)
            {
                t.Identifier = t.Identifier.Replace("=", "");
                t.Identifier = t.Identifier.Replace("+", "");
                t.Identifier = t.Identifier.Replace("-", "");
            }
        }

        private void OnMoveDownExecute()
        {
            var itemsToMove = ItemsList.Where(t => t.IsSelected).Select(t => t.Tag);
            MoveItems(itemsToMove, MoveDirection.Down);

            MoveItemsDownCommand.RaiseCanExecuteChanged();
            MoveItemsUpCommand.RaiseCanExecuteChanged();
        }

        private void OnMoveUpExecute()
        {
            var itemsToMove = ItemsList.Where(t => t.IsSelected).Select(t => t.Tag);
            MoveItems(itemsToMove, MoveDirection.Up);

            MoveItemsDownCommand.RaiseCanExecuteChanged();
            MoveItemsUpCommand.RaiseCanExecuteChanged();
        }

        private void OnRemoveEquipmentExecute()
        {
            // Saving only the unselected tags as the full list drops the selected ones from the
            // service.
            var tags = ItemsList.Where(x => !x.IsSelected).Select(x => x.Tag);
            SaveTags(tags);

            Refresh();
        }

        private void OnSelectionChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only selection changes affect the commands' CanExecute.
            if (e.PropertyName != nameof(EquipmentTagViewModel.IsSelected))
                return;

            RemoveEquipmentCommand.RaiseCanExecuteChanged();
            MoveItemsDownCommand.RaiseCanExecuteChanged();
            MoveItemsUpCommand.RaiseCanExecuteChanged();
        }

        public override void Refresh()
        {
            base.Refresh();

            // Registers this view model with the change tracking manager; Reset detaches it.
            _changeTrackingService.Manager.Attach(this);

            var equipmentTags = GetItems()?.ToList() ?? new List<Cyravex.Business.SelectionTool.Model.ValueObjects.EquipmentTag>();
            RefreshTags(equipmentTags);
        }

        /// <summary>
        /// Rows are reused by index: existing rows get the new Tag, extra tags get new hooked rows,
        /// and surplus rows are unhooked and removed from the end. Example: 3 rows and 2 new tags
        /// reassign rows 0 and 1 and remove row 2. A reused row keeps its IsSelected, so selection
        /// stays with the position, not the tag.
        /// </summary>
        private void RefreshTags(IReadOnlyList<Cyravex.Business.SelectionTool.Model.ValueObjects.EquipmentTag> newTags)
        {
            for (var i = 0; i < newTags.Count; i++)
            {
                var item = newTags[i];

                if (i < ItemsList.Count)
                {
                    ItemsList[i].Tag = item;
                }
                else
                {
                    var vm = new EquipmentTagViewModel(item, _textAppComponent);
                    vm.PropertyChanged += OnSelectionChanged;
                    ItemsList.Add(vm);
                }
            }

            while (ItemsList.Count > newTags.Count)
            {
                ItemsList[ItemsList.Count - 1].PropertyChanged -= OnSelectionChanged;
                ItemsList.RemoveAt(ItemsList.Count - 1);
            }

            foreach (var item in ItemsList)
            {
                item.Refresh(TagType);
            }

            RemoveEquipmentCommand.RaiseCanExecuteChanged();
            MoveItemsDownCommand.RaiseCanExecuteChanged();
            MoveItemsUpCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Groups by Identifier and, in each group with more than one member, removes only the
        /// first tag with an empty Guid; tags that already have a Guid are always kept. Example: X
        /// with a Guid and X without one leaves just the first.
        /// </summary>
        private static void RemoveDuplicateTags(List<Cyravex.Business.SelectionTool.Model.ValueObjects.EquipmentTag> tagList)
        {
            // remove the invalid duplicates in case the user clicked onto a
            // generated tag and set a used name
            var duplicateGroups = tagList
                .GroupBy(t => t.Identifier)
                .Where(g => g.Count() > 1);

            var invalidGroupMembers = new List<Cyravex.Business.SelectionTool.Model.ValueObjects.EquipmentTag>();
            foreach (var dupGroup in duplicateGroups)
            {
                var generatedTag = dupGroup.FirstOrDefault(t => string.IsNullOrEmpty(t.Guid));
                if (generatedTag != null)
                    invalidGroupMembers.Add(generatedTag);
            }

            foreach (var invalidTag in invalidGroupMembers)
            {
                tagList.Remove(invalidTag);
            }
        }

        public override void Reset()
        {
            base.Reset();

            // Handlers are unhooked before clearing so removed rows no longer reach this view
            // model.
            foreach (var t in ItemsList)
                t.PropertyChanged -= OnSelectionChanged;

            ItemsList.Clear();
            _changeTrackingService.Manager.Detach(this);
        }

        private void SaveTags(IEnumerable<Cyravex.Business.SelectionTool.Model.ValueObjects.EquipmentTag> tags)
        {
            var tagList = tags.ToList();

            // Duplicates must be removed before SetTagIds, because afterwards every tag has a Guid
            // and generated tags can no longer be told apart.
            RemoveDuplicateTags(tagList);
            SetTagIds(tagList);

            // The given list replaces the service's whole list for TagType; tags left out of it
            // are dropped there.
            EquipmentIdentifierService.ReplaceList(tagList, TagType);

            RefreshTags(tagList);
        }

        private static void SetTagIds(IEnumerable<Cyravex.Business.SelectionTool.Model.ValueObjects.EquipmentTag> tagList)
        {
            foreach (var t in tagList)
            {
                // Null, empty or whitespace Guids get a fresh one; existing ones are kept.
                if (string.IsNullOrWhiteSpace(t.Guid))
                    t.Guid = Guid.NewGuid().ToString();
            }
        }

        /// <summary>
        /// Assigning through the indexer makes the collection raise a replace notification for each
        /// of the two positions.
        /// </summary>
        private void SwapItems(int indexA, int indexB)
        {
            var tmpItem = ItemsList[indexA];
            ItemsList[indexA] = ItemsList[indexB];
            ItemsList[indexB] = tmpItem;
        }

        public void ObserverSubjectUpdated(object sender, object arg)
        {
            // Selection is captured by Id because RefreshTags keeps selection by row index, which
            // would point at the wrong tags if the list changed elsewhere.
            var selectedItems = ItemsList.Where(it => it.IsSelected).Select(it => it.Id).ToList();

            Refresh();

            foreach (var item in ItemsList)
                item.IsSelected = selectedItems.Contains(item.Id);
        }

        private enum MoveDirection
        {
            Up,
            Down
        }
    }
}
