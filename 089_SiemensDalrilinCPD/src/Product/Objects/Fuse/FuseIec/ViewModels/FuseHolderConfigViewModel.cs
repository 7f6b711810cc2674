/*
 * Drives fuse-holder selection for a chosen fuse. It holds every holder from the creator and a
 * shared set of filters, and FilteredMlfbs yields the holders that pass all of them. Most filters
 * call Refresh on change; Refresh notifies all bindings and restores a selection the view cleared
 * once that holder passes the filters again. OnFuseSelected fixes the fuse details and may lock
 * the size filter, while SetFilters restores saved choices with refreshing held off until the end.
 * A changed selection is reported through MlfbSelected with the holder's Mlfb.
 */
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;
using Siemens.Dalrilin.CPD.Product.Objects.Accessories;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse.ViewModels;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec.ViewModels
{
    public class FuseHolderConfigViewModel : ViewModelBase, IFuseHolderConfigurator
    {
        private readonly IEnumerable<IFuseHolder> m_AllFuseHolders;
        /// <summary>
        /// Every added filter, including FitsFuseFilter. The same set is handed to filters such as
        /// FuseHolderTypeFilter so they can see their peers.
        /// </summary>
        private readonly HashSet<IFilter<IFuseHolder>> m_FilterList;
        private readonly IIecFuseSelector m_IecFuseSelector;

        /// <summary>
        /// True while SetFilters applies saved values, so the per-filter Refresh calls return
        /// early.
        /// </summary>
        private bool m_DisableRefresh = false;
        private IReadOnlyArticle m_FuseArticle;
        private IFuseHolder m_SelectedFuseHolder;
        /// <summary>
        /// Holder the view set to null, kept so Refresh can restore it. It is null when no restore
        /// is pending.
        /// </summary>
        private IFuseHolder m_SelectedFuseHolderBackup;
        private ValueWithUnit m_Voltage;

        /// <summary>
        /// Evaluated again on each enumeration, so it always reflects the current filter state.
        /// </summary>
        public IEnumerable<IFuseHolder> FilteredMlfbs => m_AllFuseHolders.Where(mlfb => m_FilterList.All(filter => filter.Matches(mlfb)));
        /// <summary>
        /// Applies only the fit-to-fuse check and ignores the user-facing filters.
        /// </summary>
        public IEnumerable<IFuseHolder> PossibleFuseHolders => m_AllFuseHolders.Where(FitsFuseFilter.Matches);
        public FilterViewModel<string, IFuseHolder> TypeFilter { get; }
        public FilterViewModel<int?, IFuseHolder> NumberOfPolesFilter { get; }
        public FilterViewModel<FuseHolderConnectionType?, IFuseHolder> ConnectionTypeFilter { get; }
        public FilterViewModel<FuseHolderMounting?, IFuseHolder> MountingTypeFilter { get; }
        public FuseSizeFilterViewModel FuseSizeFilter { get; }
        public FuseHolderSearchFilter SearchFilter { get; }
        public FitsFuseFilter FitsFuseFilter { get; }

        public IFuseDetails Fuse { get; private set; }
        public IFuseHolder SelectedFuseHolder
        {
            get => m_SelectedFuseHolder;
            set
            {
                // A null from the view does not clear the selection. The current holder is parked
                // in the backup, and the field keeps its value.
                if (value == null)
                {
                    m_SelectedFuseHolderBackup = m_SelectedFuseHolder;
                    return;
                }

                m_SelectedFuseHolderBackup = null;

                // MlfbSelected fires only when the stored holder actually changes.
                if (SetAndNotify(ref m_SelectedFuseHolder, value) && value != m_SelectedFuseHolderBackup)
                {
                    MlfbSelected?.Invoke(this, new(value.Mlfb));
                }
            }
        }

        public FuseHolderConfigViewModel(IFuseHolderCreator fuseHolderCreator, IIecFuseSelector iecFuseSelector)
        {
            m_FilterList = new HashSet<IFilter<IFuseHolder>>();
            m_IecFuseSelector = iecFuseSelector;
            m_AllFuseHolders = fuseHolderCreator?.GetAllFuseHolders();

            // The type filter receives OnFuseHolderTypeChanged instead of Refresh, so choosing a
            // type can first clear the other filters.
            TypeFilter = AddFilter<FuseHolderTypeFilter>(
                new FuseHolderTypeFilter(
                    e => e.Type,
                    m_AllFuseHolders,
                    m_FilterList,
                    OnFuseHolderTypeChanged));
            NumberOfPolesFilter = AddFilter<int?>(e => e.NumberOfPoles);
            ConnectionTypeFilter = AddFilter<FuseHolderConnectionType?>(e => e.ConnectionType);
            MountingTypeFilter = AddFilter<FuseHolderMounting?>(e => e.MountingType);
            FuseSizeFilter = AddFilter(
                new FuseSizeFilterViewModel(
                    e => e.SupportedFuseSizes,
                    m_AllFuseHolders,
                    m_FilterList,
                    Refresh));
            SearchFilter = AddFilter(new FuseHolderSearchFilter(Refresh));
            // The lambdas are read each time a holder is matched. They supply the current fuse,
            // the explicit voltage or else the fuse's supply voltage, and the fuse article count.
            FitsFuseFilter = AddFilter(
                new FitsFuseFilter(
                    () => Fuse,
                    () => m_Voltage ?? Fuse?.SupplyVoltage,
                    () => m_FuseArticle?.Count));
        }

        /// <summary>
        /// These keys must match the ones SetFilters reads. A filter with no selection is stored as
        /// null. Poles use the invariant culture, and the enums use their names, so each value
        /// parses back unchanged.
        /// </summary>
        public IReadOnlyDictionary<string, string> GetAllFilters()
        {
            return new Dictionary<string, string>()
            {
                ["Type"] = TypeFilter.SelectedValue,
                ["PolesCount"] = NumberOfPolesFilter.SelectedValue?.ToString(CultureInfo.InvariantCulture),
                ["Connection"] = ConnectionTypeFilter.SelectedValue?.ToString(),
                ["Mounting"] = MountingTypeFilter.SelectedValue?.ToString(),
                ["FuseSize"] = FuseSizeFilter.SelectedValue,
            };
        }

        public void SelectFuseHolderFromArticle(IReadOnlyArticle fuseHolderArticle)
        {
            // Matching uses ordinal string equality on Mlfb, so a null article matches only a
            // holder whose Mlfb is null.
            IFuseHolder fuseHolder = m_AllFuseHolders.FirstOrDefault(x => x.Mlfb == fuseHolderArticle?.Mlfb);

            if (fuseHolder == null)
            {
                // No match: the field is cleared directly, bypassing the setter, so neither the
                // backup nor MlfbSelected is touched.
                m_SelectedFuseHolder = null;
                OnPropertyChanged(nameof(SelectedFuseHolder));
            }
            else
            {
                SelectedFuseHolder = fuseHolder;
            }
        }

        public void OnFuseHolderRemoved()
        {
            // Clears the selection without raising MlfbSelected and leaves any pending backup in
            // place.
            m_SelectedFuseHolder = null;
            OnPropertyChanged(nameof(SelectedFuseHolder));
        }

        public event EventHandler<ElementSelectedEventArgs<string>> MlfbSelected;

        private void OnFuseHolderTypeChanged()
        {
            // Only a non-null type clears the other clearable filters. Clearing the type leaves
            // them as they are.
            if (TypeFilter.SelectedValue != null)
            {
                foreach (var filter in m_FilterList.OfType<IClearable>().ExceptItem(TypeFilter))
                {
                    filter.ClearFilterCommand.Execute(null);
                }
            }

            // A fuse article count of 1 forces the poles filter to 1.
            if (m_FuseArticle?.Count == 1)
            {
                NumberOfPolesFilter.SelectedValue = 1;
            }

            Refresh();
        }

        public override void Refresh()
        {
            if (m_DisableRefresh)
            {
                return;
            }

            // An empty property name signals that all properties changed, so bindings read every
            // filter and FilteredMlfbs again.
            OnPropertyChanged(string.Empty);

            if (m_SelectedFuseHolderBackup != null &&
                FilteredMlfbs.Contains(m_SelectedFuseHolderBackup))
            {
                // The field is nulled and notified first, so the setter sees a real change: the
                // view rebinds, the backup is dropped, and MlfbSelected fires for the restored
                // holder.
                m_SelectedFuseHolder = null;
                OnPropertyChanged(nameof(SelectedFuseHolder));
                SelectedFuseHolder = m_SelectedFuseHolderBackup;
            }
        }

        public void OnFuseSelected(IReadOnlyArticle fuseArticle)
        {
            m_FuseArticle = fuseArticle;

            if (fuseArticle != null)
            {
                if (m_IecFuseSelector.GetFuseDetails(fuseArticle.Mlfb) is { } iecFuseTableElement)
                {
                    Fuse = iecFuseTableElement;
                    FuseSizeFilter.SelectedValue = Fuse.Size;
                    // A known fuse fixes the size filter to that fuse's size and locks it.
                    FuseSizeFilter.IsEnabled = false;
                }
                else
                {
                    // Unknown Mlfb: a NotFittingDummyFuse is used instead of null, and the size
                    // choice is reopened.
                    Fuse = new NotFittingDummyFuse();
                    FuseSizeFilter.SelectedValue = null;
                    FuseSizeFilter.IsEnabled = true;
                }
            }
            else
            {
                // No fuse: the size filter is unlocked, but its last value is kept.
                Fuse = null;
                FuseSizeFilter.IsEnabled = true;
            }

            Refresh();
        }

        /// <summary>
        /// Restores the filter choices saved with the device; the view refreshes once, after all of them are set.
        /// </summary>
        public void SetFilters(IReadOnlyDictionary<string, string> savedFilters, ICpdFeeder feeder, ValueWithUnit infeedIkmax)
        {
            if (savedFilters == null)
            {
                return;
            }

            m_DisableRefresh = true;
            // Type is restored before the filters that a type change can clear.
            SetFilterFromSaved("Type", savedFilters, v => TypeFilter.SelectedValue = v);
            // Null or non-integer text clears the filter. For example, "4" gives 4 and "x" gives
            // null.
            SetFilterFromSaved("PolesCount", savedFilters, v => NumberOfPolesFilter.SelectedValue = int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var poles) ? poles : null);
            // Enum.TryParse here is case-sensitive and also accepts numeric text. Null or
            // unparsable text sets the filter to null.
            SetFilterFromSaved("Connection", savedFilters, v => ConnectionTypeFilter.SelectedValue = Enum.TryParse(v, out FuseHolderConnectionType connection) ? connection : null);
            SetFilterFromSaved("Mounting", savedFilters, v => MountingTypeFilter.SelectedValue = Enum.TryParse(v, out FuseHolderMounting mounting) ? mounting : null);
            // A size locked by the selected fuse is not overwritten. A saved size is applied only
            // if OnFuseSelected has left the filter enabled.
            if (FuseSizeFilter.IsEnabled)
            {
                SetFilterFromSaved("FuseSize", savedFilters, v => FuseSizeFilter.SelectedValue = v);
            }

            m_DisableRefresh = false;
            Refresh();
        }

        private FilterViewModel<T, IFuseHolder> AddFilter<T>(Func<IFuseHolder, T> selector)
        {
            // The generic filter gets the shared set and Refresh as its update action.
            FilterViewModel<T, IFuseHolder> filter = new FilterViewModel<T, IFuseHolder>(selector, m_AllFuseHolders, m_FilterList, Refresh);
            m_FilterList.Add(filter);
            return filter;
        }

        /// <summary>
        /// Registers a filter that is already built and returns it with its concrete type, so the
        /// properties keep that type.
        /// </summary>
        private TFilter AddFilter<TFilter>(TFilter filter)
            where TFilter : IFilter<IFuseHolder>
        {
            m_FilterList.Add(filter);
            return filter;
        }

        private static void SetFilterFromSaved(string name, IReadOnlyDictionary<string, string> savedValues, Action<string> filterParser)
        {
            // A missing key leaves the filter untouched. A present key with a null value is still
            // passed to the parser.
            if (savedValues.TryGetValue(name, out var value))
            {
                filterParser(value);
            }
        }
    }
}
