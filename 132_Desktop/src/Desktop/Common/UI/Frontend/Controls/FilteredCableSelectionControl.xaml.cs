/*
 * Lets the user pick one cable from a full list of ISelectableCableFilter items by narrowing it
 * through three cascading filters (trailable flag, connector, pre-assembly type) and then choosing
 * among the cables that match all three. The selection is held twice: SelectedIndex points into
 * ItemsSource and SelectedIndex4FilteredCables into the filtered list, and OrderNumber maps one to
 * the other. Changes arriving from outside, such as bindings, run the property callbacks. These
 * either derive the filters from the selected cable, rebuild the filters after one of them
 * changed, or map a filtered choice back to the full list. Writes made by the control itself go
 * through the CLR setters, which raise InternalUpdateCounter so the callbacks return early instead
 * of re-entering this logic.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Desktop.Common.UI.Frontend.Models;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.DomainModel.Commons.Annotations;
using JetBrains.Annotations;

namespace Desktop.Common.UI.Frontend.Controls
{
    public partial class FilteredCableSelectionControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Index properties default to -1, meaning nothing is selected, and list properties default
        /// to null. Code that reads an index must check for -1 first or rely on an earlier step
        /// having set the index.
        /// </summary>
        public static readonly DependencyProperty CaptionTextIdProperty = DependencyProperty.Register(nameof (CaptionTextId), typeof (string), typeof (FilteredCableSelectionControl), new PropertyMetadata((object) string.Empty, new PropertyChangedCallback(CaptionTextIdPropertyChangedCallback)));
        public static readonly DependencyProperty CableMinLengthProperty = DependencyProperty.Register(nameof (CableMinLength), typeof (NumericInputValue), typeof (FilteredCableSelectionControl), new PropertyMetadata((object) null, new PropertyChangedCallback(CableMinLengthPropertyChangedCallback)));
        public static readonly DependencyProperty UseCustomCableProperty = DependencyProperty.Register(nameof (UseCustomCable), typeof (bool), typeof (FilteredCableSelectionControl), new PropertyMetadata((object) false, new PropertyChangedCallback(UseCustomCablePropertyChangedCallback)));
        public static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.Register(nameof (SelectedIndex), typeof (int), typeof (FilteredCableSelectionControl), new PropertyMetadata((object) -1, new PropertyChangedCallback(SelectedIndexPropertyChangedCallback)));
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(nameof (ItemsSource), typeof (object), typeof (FilteredCableSelectionControl), new PropertyMetadata((object) null, new PropertyChangedCallback(ItemsSourcePropertyChangedCallback)));
        public static readonly DependencyProperty IsTrailableProperty = DependencyProperty.Register(nameof (IsTrailable), typeof (bool), typeof (FilteredCableSelectionControl), new PropertyMetadata((object) false, new PropertyChangedCallback(IsTrailablePropertyChangedCallback)));
        /// <summary>
        /// The "4Connectors", "4Assemblies" and "4FilteredCables" pairs hold the choices and the
        /// current selection of each filter stage. The control rebuilds the lists itself from
        /// ItemsSource, so outside code normally only changes the selected indexes.
        /// </summary>
        public static readonly DependencyProperty SelectedIndex4ConnectorsProperty = DependencyProperty.Register("SelectedIndex4Connectors", typeof (int), typeof (FilteredCableSelectionControl), new PropertyMetadata((object) -1, new PropertyChangedCallback(SelectedIndex4ConnectorsPropertyChangedCallback)));
        public static readonly DependencyProperty ItemsSource4ConnectorsProperty = DependencyProperty.Register("ItemsSource4Connectors", typeof (object), typeof (FilteredCableSelectionControl), new PropertyMetadata((object) null, new PropertyChangedCallback(ItemsSource4ConnectorsPropertyChangedCallback)));
        public static readonly DependencyProperty SelectedIndex4AssembliesProperty = DependencyProperty.Register("SelectedIndex4Assemblies", typeof (int), typeof (FilteredCableSelectionControl), new PropertyMetadata((object) -1, new PropertyChangedCallback(SelectedIndex4AssembliesPropertyChangedCallback)));
        public static readonly DependencyProperty ItemsSource4AssembliesProperty = DependencyProperty.Register("ItemsSource4Assemblies", typeof (object), typeof (FilteredCableSelectionControl), new PropertyMetadata((object) null, new PropertyChangedCallback(ItemsSource4AssembliesPropertyChangedCallback)));
        public static readonly DependencyProperty SelectedIndex4FilteredCablesProperty = DependencyProperty.Register("SelectedIndex4FilteredCables", typeof (int), typeof (FilteredCableSelectionControl), new PropertyMetadata((object) -1, new PropertyChangedCallback(SelectedIndex4FilteredCablesPropertyChangedCallback)));
        public static readonly DependencyProperty ItemsSource4FilteredCablesProperty = DependencyProperty.Register("ItemsSource4FilteredCables", typeof (object), typeof (FilteredCableSelectionControl), new PropertyMetadata((object) null, new PropertyChangedCallback(ItemsSource4FilteredCablesPropertyChangedCallback)));
        /// <summary>
        /// Becomes true once the filters have been derived from the selected cable. It is reset to
        /// false by an outside change of SelectedIndex and on Unloaded, so the next cable update
        /// derives the filters again instead of keeping the user's filter choices.
        /// </summary>
        public bool FiltersAreInitialized;
        /// <summary>
        /// Nesting depth of the control's own property writes. While it is above zero, the change
        /// callbacks ignore the change, because the write came from the control and not from a
        /// binding or the user.
        /// </summary>
        private int _internalUpdateCounter;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the handler to a local before the null check, so a subscriber that leaves between
        /// the check and the call cannot cause a null invocation.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged == null)
                return;
            propertyChanged((object) this, new PropertyChangedEventArgs(propertyName));
        }

        public FilteredCableSelectionControl()
        {
            this.InitializeComponent();
            // Unloading clears the initialized flag and the suppression depth, so a reloaded
            // control starts from the selected cable and no leftover count can block its
            // callbacks.
            this.Unloaded += (RoutedEventHandler) ((_, __) =>
            {
                this.FiltersAreInitialized = false;
                this.InternalUpdateCounter = 0;
            });
        }

        public string CaptionTextId
        {
            get => (string) this.GetValue(FilteredCableSelectionControl.CaptionTextIdProperty);
            set => this.SetValue(FilteredCableSelectionControl.CaptionTextIdProperty, (object) value);
        }

        private static void CaptionTextIdPropertyChangedCallback(
          DependencyObject d,
          DependencyPropertyChangedEventArgs e)
        {
        }

        public NumericInputValue CableMinLength
        {
            get => (NumericInputValue) this.GetValue(FilteredCableSelectionControl.CableMinLengthProperty);
            set => this.SetValue(FilteredCableSelectionControl.CableMinLengthProperty, (object) value);
        }

        private static void CableMinLengthPropertyChangedCallback(
          DependencyObject d,
          DependencyPropertyChangedEventArgs e)
        {
        }

        public bool UseCustomCable
        {
            get => (bool) this.GetValue(FilteredCableSelectionControl.UseCustomCableProperty);
            set => this.SetValue(FilteredCableSelectionControl.UseCustomCableProperty, (object) value);
        }

        /// <summary>
        /// Only the hint depends on this property, so the callback does nothing but re-announce
        /// HintNoCableProductsAvailableIsVisible.
        /// </summary>
        private static void UseCustomCablePropertyChangedCallback(
          DependencyObject d,
          DependencyPropertyChangedEventArgs e)
        {
            FilteredCableSelectionControl selectionControl = d as FilteredCableSelectionControl;
            if (selectionControl == null)
                return;
            selectionControl.OnPropertyChanged("HintNoCableProductsAvailableIsVisible");
        }

        public int SelectedIndex
        {
            get => (int) this.GetValue(FilteredCableSelectionControl.SelectedIndexProperty);
            // The counter is raised around SetValue so the change callback sees a value above zero
            // and skips its work. Bindings and XAML call SetValue directly without this setter, so
            // their changes are still handled.
            set
            {
                ++this.InternalUpdateCounter;
                this.SetValue(FilteredCableSelectionControl.SelectedIndexProperty, (object) value);
                --this.InternalUpdateCounter;
            }
        }

        /// <summary>
        /// Handles a SelectedIndex chosen from outside. The hint may change, and the old filter
        /// choices no longer fit the new cable, so the flag is cleared and OnAvailableCablesChanged
        /// derives the filters from the new cable.
        /// </summary>
        private static void SelectedIndexPropertyChangedCallback(
          DependencyObject d,
          DependencyPropertyChangedEventArgs e)
        {
            FilteredCableSelectionControl selectionControl = d as FilteredCableSelectionControl;
            if (selectionControl == null)
                return;
            if (selectionControl.InternalUpdateCounter > 0)
                return;
            selectionControl.OnPropertyChanged("HintNoCableProductsAvailableIsVisible");
            selectionControl.FiltersAreInitialized = false;
            selectionControl.OnAvailableCablesChanged();
        }

        public object ItemsSource
        {
            get => this.GetValue(FilteredCableSelectionControl.ItemsSourceProperty);
            set
            {
                ++this.InternalUpdateCounter;
                this.SetValue(FilteredCableSelectionControl.ItemsSourceProperty, value);
                --this.InternalUpdateCounter;
            }
        }

        /// <summary>
        /// A new cable list from outside keeps the current filters if they were already
        /// initialized, and otherwise derives them from SelectedIndex. See
        /// OnAvailableCablesChanged.
        /// </summary>
        private static void ItemsSourcePropertyChangedCallback(
          DependencyObject d,
          DependencyPropertyChangedEventArgs e)
        {
            FilteredCableSelectionControl selectionControl = d as FilteredCableSelectionControl;
            if (selectionControl == null)
                return;
            if (selectionControl.InternalUpdateCounter > 0)
                return;
            selectionControl.OnAvailableCablesChanged();
        }

        public bool IsTrailable
        {
            get => (bool) this.GetValue(FilteredCableSelectionControl.IsTrailableProperty);
            set
            {
                ++this.InternalUpdateCounter;
                this.SetValue(FilteredCableSelectionControl.IsTrailableProperty, (object) value);
                --this.InternalUpdateCounter;
            }
        }

        /// <summary>
        /// A trailable toggle coming from the checkbox binding re-applies all filters. The
        /// control's own writes during that pass are suppressed by the counter.
        /// </summary>
        private static void IsTrailablePropertyChangedCallback(
          DependencyObject d,
          DependencyPropertyChangedEventArgs e)
        {
            FilteredCableSelectionControl selectionControl = d as FilteredCableSelectionControl;
            if (selectionControl == null || selectionControl.InternalUpdateCounter > 0)
                return;
            selectionControl.OnFilterChanged();
        }

        public int SelectedIndex4Connectors
        {
            get => (int) this.GetValue(FilteredCableSelectionControl.SelectedIndex4ConnectorsProperty);
            set
            {
                ++this.InternalUpdateCounter;
                this.SetValue(FilteredCableSelectionControl.SelectedIndex4ConnectorsProperty, (object) value);
                --this.InternalUpdateCounter;
            }
        }

        /// <summary>
        /// A connector picked by the user narrows the assemblies and the cables that follow it, so
        /// the whole filter chain is rebuilt.
        /// </summary>
        private static void SelectedIndex4ConnectorsPropertyChangedCallback(
          DependencyObject d,
          DependencyPropertyChangedEventArgs e)
        {
            FilteredCableSelectionControl selectionControl = d as FilteredCableSelectionControl;
            if (selectionControl == null || selectionControl.InternalUpdateCounter > 0)
                return;
            selectionControl.OnFilterChanged();
        }

        public object ItemsSource4Connectors
        {
            get => this.GetValue(FilteredCableSelectionControl.ItemsSource4ConnectorsProperty);
            set
            {
                ++this.InternalUpdateCounter;
                this.SetValue(FilteredCableSelectionControl.ItemsSource4ConnectorsProperty, value);
                --this.InternalUpdateCounter;
            }
        }

        private static void ItemsSource4ConnectorsPropertyChangedCallback(
          DependencyObject d,
          DependencyPropertyChangedEventArgs e)
        {
        }

        public int SelectedIndex4Assemblies
        {
            get => (int) this.GetValue(FilteredCableSelectionControl.SelectedIndex4AssembliesProperty);
            set
            {
                ++this.InternalUpdateCounter;
                this.SetValue(FilteredCableSelectionControl.SelectedIndex4AssembliesProperty, (object) value);
                --this.InternalUpdateCounter;
            }
        }

        /// <summary>
        /// A pre-assembly type picked by the user re-runs the filter chain. The connector choice is
        /// kept as long as it still exists.
        /// </summary>
        private static void SelectedIndex4AssembliesPropertyChangedCallback(
          DependencyObject d,
          DependencyPropertyChangedEventArgs e)
        {
            FilteredCableSelectionControl selectionControl = d as FilteredCableSelectionControl;
            if (selectionControl == null || selectionControl.InternalUpdateCounter > 0)
                return;
            selectionControl.OnFilterChanged();
        }

        public object ItemsSource4Assemblies
        {
            get => this.GetValue(FilteredCableSelectionControl.ItemsSource4AssembliesProperty);
            set
            {
                ++this.InternalUpdateCounter;
                this.SetValue(FilteredCableSelectionControl.ItemsSource4AssembliesProperty, value);
                --this.InternalUpdateCounter;
            }
        }

        private static void ItemsSource4AssembliesPropertyChangedCallback(
          DependencyObject d,
          DependencyPropertyChangedEventArgs e)
        {
        }

        public int SelectedIndex4FilteredCables
        {
            get => (int) this.GetValue(FilteredCableSelectionControl.SelectedIndex4FilteredCablesProperty);
            set
            {
                ++this.InternalUpdateCounter;
                this.SetValue(FilteredCableSelectionControl.SelectedIndex4FilteredCablesProperty, (object) value);
                --this.InternalUpdateCounter;
            }
        }

        /// <summary>
        /// Picking a cable in the filtered list changes no filter. The choice is only mapped back
        /// to the index in the full list.
        /// </summary>
        private static void SelectedIndex4FilteredCablesPropertyChangedCallback(
          DependencyObject d,
          DependencyPropertyChangedEventArgs e)
        {
            FilteredCableSelectionControl selectionControl = d as FilteredCableSelectionControl;
            if (selectionControl == null || selectionControl.InternalUpdateCounter > 0)
                return;
            selectionControl.UpdateSelectedIndexFromSelectedFilteredCable();
        }

        public object ItemsSource4FilteredCables
        {
            get => this.GetValue(FilteredCableSelectionControl.ItemsSource4FilteredCablesProperty);
            set
            {
                ++this.InternalUpdateCounter;
                this.SetValue(FilteredCableSelectionControl.ItemsSource4FilteredCablesProperty, value);
                --this.InternalUpdateCounter;
            }
        }

        private static void ItemsSource4FilteredCablesPropertyChangedCallback(
          DependencyObject d,
          DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Visible only when no cable is selected and no custom cable is used. For example,
        /// UseCustomCable false with SelectedIndex -1 gives true.
        /// </summary>
        public bool HintNoCableProductsAvailableIsVisible => !this.UseCustomCable && this.SelectedIndex == -1;

        /// <summary>
        /// A plain wrapper around the field. The callbacks compare it with zero, and each CLR
        /// setter raises it by one and lowers it again after its write.
        /// </summary>
        public int InternalUpdateCounter
        {
            get => this._internalUpdateCounter;
            set => this._internalUpdateCounter = value;
        }

        private void OnFilterChanged() => this.UpdateFiltersAndCableSelection();

        /// <summary>
        /// Hides the four filter controls first and shows them only once a selection and a
        /// non-empty cable list exist. Otherwise they stay hidden and no filter is touched.
        /// </summary>
        private void OnAvailableCablesChanged()
        {
            this.HandleVisibility(false);
            // A selection of -1, a null source or a source that is not a sequence of
            // ISelectableCableFilter all end here with the filters hidden.
            if (this.SelectedIndex == -1 || this.ItemsSource == null || !(this.ItemsSource is IEnumerable<ISelectableCableFilter> itemsSource))
                return;
            ISelectableCableFilter[] array = itemsSource.ToArray<ISelectableCableFilter>();
            if (array.Length == 0)
                return;
            this.HandleVisibility(true);
            // On the first pass the filters follow the selected cable. Later passes keep the
            // user's filter choices and only re-apply them to the new list.
            if (!this.FiltersAreInitialized)
            {
                // Expects SelectedIndex to be a valid index into the new list. The value -1 has
                // already been ruled out above.
                ISelectableCableFilter cable = array[this.SelectedIndex];
                this.SetFilterFromSelectedCable(array, cable);
                this.UpdateFilteredCables();
                // Selects the same cable in the newly built filtered list, so both indexes point
                // to one cable.
                this.UpdateSelectedIndex4FilteredCables(cable);
                this.FiltersAreInitialized = true;
            }
            else
                this.UpdateFiltersAndCableSelection();
        }

        /// <summary>
        /// Re-applies the trailable, connector and assembly choices to the current cable list. It
        /// then keeps the previously chosen cable if it still passes the filters, else the first
        /// match, and finally syncs SelectedIndex.
        /// </summary>
        private void UpdateFiltersAndCableSelection()
        {
            if (!(this.ItemsSource is IEnumerable<ISelectableCableFilter> itemsSource))
                return;
            ISelectableCableFilter[] array = itemsSource.ToArray<ISelectableCableFilter>();
            if (array.Length == 0 || !(this.ItemsSource4FilteredCables is IEnumerable<ISelectableCableFilter> source))
                return;
            // The chosen cable is read before ApplyAvailableCablesToFilter and
            // UpdateFilteredCables replace ItemsSource4FilteredCables. After that the old index
            // would point into a different list. SelectedIndex4FilteredCables must be a valid
            // index here.
            ISelectableCableFilter selectedCable = source.ToArray<ISelectableCableFilter>()[this.SelectedIndex4FilteredCables];
            this.ApplyAvailableCablesToFilter(array);
            this.UpdateFilteredCables();
            this.UpdateSelectedIndex4FilteredCables(selectedCable);
            // Writes the full-list index of the re-selected cable into SelectedIndex, so outside
            // bindings see the cable that the filters now show.
            this.UpdateSelectedIndexFromSelectedFilteredCable();
        }

        /// <summary>
        /// Maps the cable chosen in the filtered list to its position in ItemsSource by
        /// OrderNumber. If no cable has that order number, the result is -1.
        /// </summary>
        private void UpdateSelectedIndexFromSelectedFilteredCable()
        {
            if (!(this.ItemsSource is IEnumerable<ISelectableCableFilter> itemsSource) || !(this.ItemsSource4FilteredCables is IEnumerable<ISelectableCableFilter> source))
                return;
            ISelectableCableFilter[] allCables = itemsSource.ToArray<ISelectableCableFilter>();
            if (allCables.Length == 0)
                return;
            ISelectableCableFilter cable = source.ToArray<ISelectableCableFilter>()[this.SelectedIndex4FilteredCables];
            int indexOf = FilteredCableSelectionControl.GetIndexOf(allCables, cable);
            // Skips a write that would not change anything. A real write goes through the setter,
            // so it does not trigger the reset that an outside SelectedIndex change would.
            if (indexOf == this.SelectedIndex)
                return;
            this.SelectedIndex = indexOf;
        }

        /// <summary>
        /// Linear search that returns the first position whose OrderNumber equals the cable's, or
        /// -1. For example, order numbers [A, B, B] and a cable with B give 1.
        /// </summary>
        private static int GetIndexOf(ISelectableCableFilter[] cableList, ISelectableCableFilter cable)
        {
            for (int index = 0; index < cableList.Length; ++index)
            {
                if (cable.OrderNumber == cableList[index].OrderNumber)
                    return index;
            }
            return -1;
        }

        /// <summary>
        /// Makes the filters fit the available cables before they are rebuilt. If no cable is
        /// trailable, IsTrailable becomes false, and if every cable is trailable it becomes true.
        /// So at least one cable matches the flag, which keeps the connector and assembly lists
        /// non-empty below.
        /// </summary>
        private void ApplyAvailableCablesToFilter(ISelectableCableFilter[] availableCables)
        {
            if (!((IEnumerable<ISelectableCableFilter>) availableCables).Any<ISelectableCableFilter>((
               Func<ISelectableCableFilter, bool>)(x => x.IsTrailable)))
                this.IsTrailable = false;
            if (!((IEnumerable<ISelectableCableFilter>) availableCables).Any<ISelectableCableFilter>((
               Func<ISelectableCableFilter, bool>)(x => !x.IsTrailable)))
                this.IsTrailable = true;
            // The current connector choice is passed as the preferred value. An empty string is
            // used when none is selected, and SetFilterConnector then falls back to the first
            // connector.
            string connector = string.Empty;
            if (this.SelectedIndex4Connectors != -1)
                connector = this.GetSelectedConnector();
            // The connector that was actually selected is returned and used to narrow the
            // assemblies. It can differ from the preferred one when that connector no longer
            // exists.
            string str = this.SetFilterConnector(availableCables, this.IsTrailable, connector);
            string assembly = string.Empty;
            if (this.SelectedIndex4Assemblies != -1)
                assembly = this.GetSelectedAssembly();
            this.SetFilterAssembly(availableCables, this.IsTrailable, str, assembly);
        }

        /// <summary>
        /// Reads the assembly text at SelectedIndex4Assemblies. ElementAt needs a valid index, and
        /// a source that is not a string sequence gives an empty string.
        /// </summary>
        private string GetSelectedAssembly()
        {
            return this.ItemsSource4Assemblies is IEnumerable<string> itemsSource4Assemblies 
                ? itemsSource4Assemblies.ElementAt<string>(this.SelectedIndex4Assemblies) 
                : string.Empty;
        }

        /// <summary>
        /// Same lookup as GetSelectedAssembly, but for the connector list and
        /// SelectedIndex4Connectors.
        /// </summary>
        private string GetSelectedConnector()
        {
            return this.ItemsSource4Connectors is IEnumerable<string> itemsSource4Connectors 
                ? itemsSource4Connectors.ElementAt<string>(this.SelectedIndex4Connectors) 
                : string.Empty;
        }

        /// <summary>
        /// Points SelectedIndex4FilteredCables at the given cable in the current filtered list. A
        /// null cable, or a cable no longer in the list, falls back to index 0.
        /// </summary>
        private void UpdateSelectedIndex4FilteredCables(ISelectableCableFilter selectedCable)
        {
            if (!(this.ItemsSource4FilteredCables is IEnumerable<ISelectableCableFilter> source))
                return;
            ISelectableCableFilter[] array = source.ToArray<ISelectableCableFilter>();
            int selectedIndex = 0;
            if (selectedCable != null)
            {
                selectedIndex = FilteredCableSelectionControl.GetIndexOf(array, selectedCable);
                if (selectedIndex == -1)
                    selectedIndex = 0;
            }
            this.SelectedIndex4FilteredCables = selectedIndex;
        }

        /// <summary>
        /// Rebuilds the filtered list with every cable that matches the trailable flag, the
        /// selected connector and the selected assembly exactly. It then sets which filter controls
        /// are enabled. It relies on the connector and assembly indexes having been set by the
        /// SetFilter methods.
        /// </summary>
        private void UpdateFilteredCables()
        {
            if (!(this.ItemsSource is IEnumerable<ISelectableCableFilter> itemsSource))
                return;
            ISelectableCableFilter[] array = itemsSource.ToArray<ISelectableCableFilter>();
            if (array.Length == 0)
                return;
            bool isTrailable = this.IsTrailable;
            string selectedConnector = this.GetSelectedConnector();
            string selectedAssembly = this.GetSelectedAssembly();
            // Each field must match. For example, a trailable cable with connector "X" is left out
            // while connector "Y" is selected.
            this.ItemsSource4FilteredCables = array.Where<ISelectableCableFilter>((
               Func<ISelectableCableFilter, bool>)(x => x.IsTrailable == isTrailable && x.ConnectorText == selectedConnector && x.PreAssemblingTypeText == selectedAssembly)).ToArray<ISelectableCableFilter>();
            this.HandleDisabled(array);
        }

        /// <summary>
        /// Seeds all three filters from one cable. Because the cable itself is in availableCables,
        /// the connector and assembly lists contain at least its own values and never come out
        /// empty.
        /// </summary>
        private void SetFilterFromSelectedCable(
          ISelectableCableFilter[] availableCables,
          ISelectableCableFilter selectedCable)
        {
            this.IsTrailable = selectedCable.IsTrailable;
            string defaultConnector = this.SetFilterConnector(availableCables, this.IsTrailable, selectedCable.ConnectorText);
            this.SetFilterAssembly(availableCables, this.IsTrailable, defaultConnector, selectedCable.PreAssemblingTypeText);
        }

        /// <summary>
        /// Builds the distinct pre-assembly types of the cables that match the trailable flag and
        /// the connector, and selects defaultAssembly or else the first entry. The selected text is
        /// returned. Callers must make sure at least one cable matches, or list[0] throws.
        /// </summary>
        private string SetFilterAssembly(
          ISelectableCableFilter[] availableCables,
          bool isTrailable,
          string connector,
          string defaultAssembly)
        {
            // The HashSet drops duplicates, so each assembly text appears once in the combo box.
            HashSet<string> source = new HashSet<string>();
            foreach (ISelectableCableFilter availableCable in availableCables)
            {
                if (availableCable.IsTrailable == isTrailable && availableCable.ConnectorText == connector)
                    source.Add(availableCable.PreAssemblingTypeText);
            }
            List<string> list = source.ToList<string>();
            // Writing the list through the setter suppresses its own callback, and setting the
            // index afterwards suppresses the filter callback. So rebuilding the lists does not
            // start another rebuild.
            this.ItemsSource4Assemblies = list;
            int assemblyIndex = list.IndexOf(defaultAssembly);
            if (assemblyIndex == -1)
                assemblyIndex = 0;
            this.SelectedIndex4Assemblies = assemblyIndex;
            return list[assemblyIndex];
        }

        /// <summary>
        /// Builds the distinct connectors of the cables with the given trailable flag and selects
        /// defaultConnector or else index 0. The chosen connector is returned, and the same
        /// non-empty precondition as in SetFilterAssembly holds.
        /// </summary>
        private string SetFilterConnector(
          ISelectableCableFilter[] availableCables,
          bool isTrailable,
          string defaultConnector)
        {
            HashSet<string> source = new HashSet<string>();
            foreach (ISelectableCableFilter availableCable in availableCables)
            {
                if (availableCable.IsTrailable == isTrailable)
                    source.Add(availableCable.ConnectorText);
            }
            List<string> list = source.ToList<string>();
            this.ItemsSource4Connectors = list;
            int connectorIndex = list.IndexOf(defaultConnector);
            if (connectorIndex == -1)
                connectorIndex = 0;
            this.SelectedIndex4Connectors = connectorIndex;
            return list[connectorIndex];
        }

        /// <summary>
        /// Shows or hides the trailable checkbox and the three combo boxes together. Hidden keeps
        /// the space they take up in the layout.
        /// </summary>
        public void HandleVisibility(bool anyCableAvailable)
        {
            Array.ForEach<UIElement>(new UIElement[4]
            {
              (UIElement) this.TheCheckBoxTrailable,
              (UIElement) this.TheComboBoxConnectors,
              (UIElement) this.TheComboBoxAssemblies,
              (UIElement) this.TheComboBoxFilteredCables
            }, (Action<UIElement>)(x => x.Visibility = anyCableAvailable ? Visibility.Visible : Visibility.Hidden));
        }

        /// <summary>
        /// The checkbox can only be changed when both trailable and non-trailable cables exist.
        /// Each combo box can only be changed when it holds more than one item, because a single
        /// choice leaves nothing to pick.
        /// </summary>
        private void HandleDisabled(ISelectableCableFilter[] availableCables)
        {
            this.TheCheckBoxTrailable.IsEnabled = ((IEnumerable<ISelectableCableFilter>) availableCables).Any<ISelectableCableFilter>((
               Func<ISelectableCableFilter, bool>)(x => x.IsTrailable)) && ((IEnumerable<ISelectableCableFilter>) availableCables).Any<ISelectableCableFilter>((
               Func<ISelectableCableFilter, bool>)(x => !x.IsTrailable));
            this.TheComboBoxConnectors.IsEnabled = this.TheComboBoxConnectors.Items.Count > 1;
            this.TheComboBoxAssemblies.IsEnabled = this.TheComboBoxAssemblies.Items.Count > 1;
        }
    }
}
