using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Filter;
using Microsoft.Practices.Prism.Mvvm;
using FilterEnumSelect = Desktop.Common.UI.Backend.Filter.FilterEnumSelect;

namespace Desktop.Common.UI.Frontend.ViewModels.Filter
{
    /// <summary>
    /// ViewModel class for one entry of a static filter (enum) SELECT (e.g. <Select>.
    /// </summary>
    public class FilterEnumSelectEntryViewModel : BindableBase
    {
        /// <summary>
        /// This entry is identified by a text id. Value stays null.
        /// </summary>
        public FilterEnumSelectEntryViewModel(IControllerUpdateContextHandler controllerUpdateContextHandler, string nameId, bool initialSelected)
        {
            ControllerUpdateContextHandler = controllerUpdateContextHandler;
            NameId = nameId;
            Value = null;
            _isSelected = initialSelected;
        }

        /// <summary>
        /// This entry is identified by a number. NameId stays null, so the name-based matching in
        /// FilterEnumSelectViewModel never finds it.
        /// </summary>
        public FilterEnumSelectEntryViewModel(IControllerUpdateContextHandler controllerUpdateContextHandler, double? value, bool initialSelected)
        {
            ControllerUpdateContextHandler = controllerUpdateContextHandler;
            Value = value;
            NameId = null;
            _isSelected = initialSelected;
        }

        public IControllerUpdateContextHandler ControllerUpdateContextHandler { get; }

        private bool _isSelected;
        public string? NameId { get; }
        public double? Value { get; }

        public event FilterBaseViewModel.ItemChangedCommandHandler? ChangedEvent;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;

            set
            {
                // A change is reported only when the selection actually flips, so repeated clicks
                // on the same state stay silent.
                if (SetProperty(ref _isSelected, value))
                {
                    ControllerUpdateContextHandler.HandleViewModelPropertySetter(null, () => HandlePropertyChanged());
                }
            }
        }

        /// <summary>
        /// The name id wins over the value. With neither set, the default type name is returned.
        /// </summary>
        public override string? ToString()
        {
            if (NameId != null)
            {
                return NameId;
            }
            if (Value != null)
            {
                return Value.ToString();
            }

            return base.ToString();
        }

        /// <summary>
        ///   Handles PropertyChanged events in properties of FilterEnumSelectEntryViewModel
        /// </summary>
        /// <param name="changedItem">name of the property which has changed</param>
        public void HandlePropertyChanged([CallerMemberName] string? changedItem = null)
        {
            // The event is raised only if a parent has subscribed. AddEntry wires it to the parent
            // filter's handler.
            ChangedEvent?.Invoke(changedItem);
        }
    }

    /// <summary>
    /// ViewModel class for one static filter (enum) SELECT (e.g. <Select>.
    /// The <Entry> entries are managed in the FilterEnumSelectEntryViewModel.
    /// </summary>
    public class FilterEnumSelectViewModel : FilterBaseViewModel
    {
        private ObservableCollection<FilterEnumSelectEntryViewModel> _filterEntries = new ();
        public ObservableCollection<FilterEnumSelectEntryViewModel> FilterEntries
        {
            get => _filterEntries;
            set => SetProperty(ref _filterEntries, value);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterEnumSelectViewModel" /> class.
        /// </summary>
        /// <param name="nameId">The nameId of the filter to create.</param>
        /// <param name="infoTextId">The infoTextId of the filter to create.</param>
        /// <param name="controllerUpdateContextHandler">The controllerUpdateContextHandler.</param>
        public FilterEnumSelectViewModel(string nameId, string infoTextId, IControllerUpdateContextHandler controllerUpdateContextHandler)
            : base(nameId, infoTextId, controllerUpdateContextHandler)
        {
        }

        /// <summary>
        /// Activates all filter items.
        /// </summary>
        public void ActivateAllFilterItems()
        {
            // Each entry that changes raises its own notification, so selecting n entries can
            // raise n notifications.
            foreach (FilterEnumSelectEntryViewModel entry in FilterEntries)
            {
                entry.IsSelected = true;
            }
        }

        /// <summary>
        /// Deactivates all filter items.
        /// </summary>
        public override void DeactivateAllFilterItems()
        {
            foreach (FilterEnumSelectEntryViewModel entry in FilterEntries)
            {
                entry.IsSelected = false;
            }
        }

        /// <summary>
        /// Adds an filter entry.
        /// </summary>
        /// <param name="nameId">The nameId of the filter to add.</param>
        /// <param name="isSelected">if set to <c>true</c> the filter is selected.</param>
        public void AddEntry(string nameId, bool isSelected)
        {
            // The entry shares the parent's controller handler, so its changes go through the same
            // update path as the filter's own properties.
            var filterEnumSelectEntryViewModel = new FilterEnumSelectEntryViewModel(Cuc4AllFilters, nameId, isSelected);
            // Subscribing here is what makes a change to a single entry count as a change of the
            // whole filter.
            filterEnumSelectEntryViewModel.ChangedEvent += ChangedItemCommandHandler;
            FilterEntries.Add(filterEnumSelectEntryViewModel);
        }

        /// <summary>
        /// Adds an filter entry.
        /// </summary>
        /// <param name="value">The nameId of the filter to add.</param>
        /// <param name="isSelected">if set to <c>true</c> the filter is selected.</param>
        public void AddEntry(double? value, bool isSelected)
        {
            var filterEnumSelectEntryViewModel = new FilterEnumSelectEntryViewModel(Cuc4AllFilters, value, isSelected);
            filterEnumSelectEntryViewModel.ChangedEvent += ChangedItemCommandHandler;
            FilterEntries.Add(filterEnumSelectEntryViewModel);
        }

        /// <summary>
        /// Updates the filter view model from filter.
        /// </summary>
        /// <param name="filterBase">The filter base.</param>
        /// <exception cref="ArgumentException"></exception>
        public override void UpdateFilterViewModelFromFilter(FilterBase filterBase)
        {
            if (filterBase is not FilterEnumSelect filterUsing)
            {
                throw new ArgumentException(GetType().Namespace + "." + GetType().Name + ": argument must be of type FilterEnumSelect");
            }
            foreach (FilterEntry filterEntry in filterUsing.FilterEntries)
            {
                string nameId = filterEntry.FilterEntryId;
                // The backend entry id is mapped to a text id when a mapping exists. Entries are
                // then matched on the resulting name.
                if (FilterTextIDs.ContainsKey(filterEntry.FilterEntryId))
                {
                    nameId = FilterTextIDs[filterEntry.FilterEntryId];
                }
                // If several entries share a name, only the first is updated.
                var filterEnumSelectEntryViewModel = FilterEntries.FirstOrDefault(x => x.NameId == nameId);
                // treat unknown entries too!
                if (filterEnumSelectEntryViewModel == null)
                {
                    // Entries the view model does not know yet are appended, so the list grows to
                    // cover the backend filter.
                    AddEntry(nameId, filterEntry.IsSelected);
                }
                else
                {
                    var filterEntryViewModel = FilterEntries.First(x => x.NameId == nameId);
                    filterEntryViewModel.IsSelected = filterEntry.IsSelected;
                }
            }
        }

        /// <summary>
        /// Updates the filter from filter view model.
        /// </summary>
        /// <param name="filterBase">The filter base.</param>
        /// <exception cref="ArgumentException"></exception>
        /// <exception cref="InvalidOperationException"></exception>
        public override void UpdateFilterFromFilterViewModel(FilterBase filterBase)
        {
            if (filterBase is not FilterEnumSelect filter)
            {
                throw new ArgumentException(GetType().Namespace + "." + GetType().Name + ": argument must be of type FilterEnumSelect");
            }
            foreach (FilterEntry filterEntry in filter.FilterEntries)
            {
                string nameId = filterEntry.FilterEntryId;
                if (FilterTextIDs.ContainsKey(filterEntry.FilterEntryId))
                {
                    nameId = FilterTextIDs[filterEntry.FilterEntryId];
                }
                // Unlike the opposite direction, an unknown entry is an error here, because there
                // is no view-model state to copy back.
                if (FilterEntries.All(x => x.NameId != nameId))
                {
                    throw new InvalidOperationException(GetType().Namespace + "." + GetType().Name + ": missing filter enumSelectEntry in filter view model");
                }
                var filterEnumSelectEntryViewModel = FilterEntries.First(x => x.NameId == nameId);
                filterEntry.IsSelected = filterEnumSelectEntryViewModel.IsSelected;
            }
        }
    }
}
