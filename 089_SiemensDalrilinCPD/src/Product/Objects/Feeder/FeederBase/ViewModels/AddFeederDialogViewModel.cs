/*
 * Backs the dialog for adding a feeder to an infeed. On one tab the user picks a load type for a
 * new load; on the other the user ticks existing unused devices to build feeders from: hybrid
 * starters in station racks, power supplies and frequency converters. The constructor stores its
 * collaborators and builds each option list once. Hybrid starters need an IEC infeed, and the two
 * other lists also need their feature flags. Starter options share station and load-group header
 * objects, so ticking a header ticks its options and each option change is reported back to both
 * headers.
 */
namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.ViewModels
{
    using Siemens.Dalrilin.CPD.Common.Resources.Localization;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Text;
    using System.Windows.Data;
    using System.Windows.Input;

    using Siemens.CPD.LineSideDevices;
    using Siemens.Dalrilin.CPD.Common;
    using Siemens.Dalrilin.CPD.Common.FeatureFlags;
    using Siemens.Dalrilin.CPD.Common.Helpers;
    using Siemens.Dalrilin.CPD.Common.Models;
    using Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Common;
    using Siemens.Dalrilin.CPD.DeviceSelection;
    using Siemens.Dalrilin.CPD.Product.Common;
    using Siemens.Dalrilin.CPD.Product.Objects.Common.ViewModels;
    using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;

    using Cyravex.Plugin;
    using Cyravex.Plugin.Product.LoadFeeder;
    using Cyravex.Shared.Units;

    public class AddFeederDialogViewModel : PropertyChangedBase
    {
        private readonly ICpdInfeed m_Infeed;
        /// <summary>
        /// The infeed group that filters which stations are offered and which of their load groups
        /// count as compatible.
        /// </summary>
        private readonly IReadOnlyGroup m_InfeedGroup;
        private readonly IHybridStarterHelper m_HybridStarterHelper;
        private readonly ISinamicsLoadHelper m_SinamicsLoadHelper;
        private readonly ITextProvider m_TextProvider;
        private readonly IReadOnlyGraph m_Graph;
        /// <summary>
        /// Written directly during construction, with no change notification, to set the default
        /// load type.
        /// </summary>
        private CpdElectricalLoadType m_SelectedLoadType;
        private int m_SelectedTabIndex;
        private readonly ICpdFeatureService m_FeatureService;
        private readonly IDisclaimerService m_DisclaimerService;
        private readonly ICpdServiceContainer m_ServiceContainer;
        private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironment;

        /// <summary>
        /// Only infeed is null-checked; the others are stored as given and used later. The option
        /// lists start out empty, so CanCreate can run before the Create methods fill them.
        /// </summary>
        public AddFeederDialogViewModel(ICpdInfeed infeed, IReadOnlyGroup infeedGroup, IHybridStarterHelper hybridStarterHelper, ISinamicsLoadHelper sinamicsLoadHelper, ITextProvider textProvider, IReadOnlyGraph graph, ICpdFeatureService featureService, IDisclaimerService disclaimerService, ICpdServiceContainer serviceContainer, ICpdMainCircuitEnvironmentIec mainCircuitEnvironment, Action<AddFeederDialogViewModel> createCommandAction)
        {
            ArgumentValidator.AssertNotNull(() => infeed);
            this.m_Infeed = infeed;
            this.m_InfeedGroup = infeedGroup;
            this.Standard = infeed.Standard;
            this.m_TextProvider = textProvider;
            this.m_Graph = graph;
            this.m_FeatureService = featureService;
            this.m_DisclaimerService = disclaimerService;
            this.m_HybridStarterHelper = hybridStarterHelper;
            this.m_SinamicsLoadHelper = sinamicsLoadHelper;
            this.m_ServiceContainer = serviceContainer;
            this.m_MainCircuitEnvironment = mainCircuitEnvironment;

            // The command hands this view model to the caller's action, which reads the user's
            // choices through the GetSelected methods.
            this.CreateCommand = new(() => createCommandAction(this), this.CanCreate);

            this.CreateLoadTypeOptions();
            this.CreateHybridStarterOptions();
            this.CreatePowerSupplyOptions();
            this.CreateFrequencyConverterOptions();
        }

        public DelegateCommand CreateCommand { get; }

        private DelegateCommand? m_SelectionChangedCommand;

        /// <summary>
        /// Made on first read. Option selection flags do not refresh the create command themselves,
        /// so CanCreate is re-queried only through this command or a tab change.
        /// </summary>
        public ICommand SelectionChangedCommand => this.m_SelectionChangedCommand ??= new(this.OnSelectionChanged);

        /// <summary>
        /// CanCreate compares SelectedTabIndex with this index; every other tab value counts as the
        /// existing-device tab.
        /// </summary>
        public int NewLoadTabIndex { get; } = 0;

        public int ExistingLoadTabIndex { get; } = 1;

        public IEnumerable<LoadTypeOptionViewModel> LoadTypeOptions { get; private set; } = null!;

        /// <summary>
        /// Stays null when the hybrid starter options are skipped: a non-IEC infeed, or a 690 V
        /// minimum nominal voltage.
        /// </summary>
        public ICollectionView? HybridStarterOptionsView { get; private set; } = null!;

        public CpdElectricalLoadType SelectedLoadType
        {
            get => this.m_SelectedLoadType;
            set => this.SetAndNotify(ref this.m_SelectedLoadType, value);
        }

        public int SelectedTabIndex
        {
            get => this.m_SelectedTabIndex;
            set
            {
                this.SetAndNotify(ref this.m_SelectedTabIndex, value);
                // CanCreate depends on the tab, so the command must be re-queried whenever the tab
                // changes.
                this.CreateCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Formatted as the localized caption, a '|' and the option count (for example "…|3"). It
        /// stays null when the list is skipped.
        /// </summary>
        public string? HybridOptionsExpanderHeader { get; private set; } = null!;

        public string? PowerSupplyExpanderHeader { get; private set; } = null!;

        public string? FrequencyConvertersExpanderHeader { get; private set; } = null!;

        public ElectricalStandard Standard { get; }

        /// <summary>
        /// True when at least one of the three device lists has an entry, so the existing-device
        /// tab is shown only when there is something to choose.
        /// </summary>
        public bool CreateFeederFromExistingDeviceVisibility
        {
            get
            {
                bool hasHybridStartersAvailable = this.AvailableHybridStartersOptions is not null && this.AvailableHybridStartersOptions.Any();
                bool hasSitopsAvailable = this.AvailablePowerSupplies.Any();
                bool hasFrequencyConvertersAvailable = this.AvailableFrequencyConverters.Any();

                return hasHybridStartersAvailable || hasSitopsAvailable || hasFrequencyConvertersAvailable;
            }
        }

        public IEnumerable<HybridStarterOption> AvailableHybridStartersOptions { get; private set; } = [];

        public IEnumerable<ISitopOption> AvailablePowerSupplies { get; private set; } = [];

        public IEnumerable<LineSideDeviceOption> AvailableFrequencyConverters { get; private set; } = [];

        /// <summary>
        /// Always true on the new-load tab. On the other tab it needs at least one ticked entry
        /// across the three lists; with nothing ticked it returns false.
        /// </summary>
        private bool CanCreate() => this.SelectedTabIndex == this.NewLoadTabIndex || this.GetSelectedHybridStarters().Any() || this.GetSelectedPowerSupplies().Any() || this.GetSelectedFrequencyConverters().Any();

        private void OnSelectionChanged() => this.CreateCommand.RaiseCanExecuteChanged();

        private void CreateLoadTypeOptions()
        {
            this.m_SelectedLoadType = CpdElectricalLoadType.MotorDirectlySwitched;

            LoadTypeOptionsProvider optionsProvider = new LoadTypeOptionsProvider(this.m_FeatureService, this.m_DisclaimerService);
            this.LoadTypeOptions = optionsProvider.GetOptions(this.Standard);
        }

        private void CreateHybridStarterOptions()
        {
            // Exits early, leaving the starter list empty and the view and header null, for
            // non-IEC infeeds or when the minimum nominal voltage is exactly 690 V.
            if (this.Standard != ElectricalStandard.Iec || this.m_Infeed.ElectricalNet.NominalVoltage.Minimum.GetInt(Unit.Volt) == 690)
            {
                return;
            }
             
            List<HybridStarterOption> hybridStarterOptions = [];
            // Keeps stations of the expected device type whose used infeed groups all carry this
            // infeed group's Id. A station with no used groups passes too, because All is true on
            // an empty sequence.
            IEnumerable<IReadOnlyDevice> stationDevices = this.m_Graph.GetDevices().Where(d => d.DeviceType.DeviceTypeId == Constants.ET200SPDeviceTypeId).Where(d => this.m_HybridStarterHelper.GetInfeedGroupsUsedWithStation(d).All(g => g.Id == this.m_InfeedGroup.Id));
            foreach (IReadOnlyDevice stationDevice in stationDevices)
            {
                List<HybridStarterOption> stationOptions = this.GetHybridStarterOptionsOfStation(stationDevice);
                hybridStarterOptions.AddRange(stationOptions);
            }

            this.AvailableHybridStartersOptions = hybridStarterOptions;
            this.OnPropertyChanged(nameof(this.AvailableHybridStartersOptions));
            // The default view wraps the same list the GetSelected methods read. The two group
            // descriptions nest load groups inside stations.
            this.HybridStarterOptionsView = CollectionViewSource.GetDefaultView(this.AvailableHybridStartersOptions);

            this.HybridStarterOptionsView.GroupDescriptions.Add(new PropertyGroupDescription(nameof(HybridStarterOption.StationHeader)));
            this.HybridStarterOptionsView.GroupDescriptions.Add(new PropertyGroupDescription(nameof(HybridStarterOption.LoadGroupHeader)));
            this.OnPropertyChanged(nameof(this.HybridStarterOptionsView));

            this.HybridOptionsExpanderHeader = $"{Strings.AvailableET200SPStarters}|{this.AvailableHybridStartersOptions.Count()}";
        }

        private void CreatePowerSupplyOptions()
        {
            if (this.Standard != ElectricalStandard.Iec || !this.m_FeatureService.IsEnabled<EnablePowerSupplyFeatureFlag>())
            {
                return;
            }

            // Power supplies are matched against the minimum nominal voltage, in volts.
            IecNetVoltage netVoltage = new(this.m_Infeed.ElectricalNet.NominalVoltage.Minimum.GetInt(Unit.Volt));

            // The altitude stays 0 unless the infeed exposes the IEC altitude property.
            int installationAltitude = 0;
            if (this.m_Infeed is IInfeedIec infeedIec)
            {
                installationAltitude = infeedIec.MaximumInstallationAltitude.AsInt();
            }

            this.AvailablePowerSupplies = SitopGetHelpers.GetAllAvailableAndFittingPowerSupplies(this.m_ServiceContainer, this.m_MainCircuitEnvironment, netVoltage, installationAltitude);
            this.PowerSupplyExpanderHeader = $"{Strings.AvailableSitops}|{this.AvailablePowerSupplies.Count()}";
        }

        private void CreateFrequencyConverterOptions()
        {
            if (this.Standard != ElectricalStandard.Iec || !this.m_FeatureService.IsEnabled<EnableSizerIntegrationFeatureFlag>())
            {
                return;
            }

            // Each fitting converter becomes a selectable option whose name comes from the text
            // provider.
            IEnumerable<ILineSideDevice> availableLineSideDevices = this.m_SinamicsLoadHelper.GetFittingFrequencyConverters(this.m_Infeed);

            List<LineSideDeviceOption> lineSideDevicesOption = [];
            foreach (ILineSideDevice lineSideDevice in availableLineSideDevices)
            {
                lineSideDevicesOption.Add(new(lineSideDevice, this.m_TextProvider));
            }

            this.AvailableFrequencyConverters = lineSideDevicesOption;
            this.FrequencyConvertersExpanderHeader = $"{Strings.AvailableFrequencyConverters}|{this.AvailableFrequencyConverters.Count()}";
        }

        /// <summary>
        /// Builds the options for one station. One StationHeader is shared by every option of the
        /// station. Each load group gets one header up front, so options in the same group share
        /// it. A slot becomes an option only when it holds an unused starter and lies in a load
        /// group that is compatible with the infeed; slots outside every load group are skipped.
        /// </summary>
        private List<HybridStarterOption> GetHybridStarterOptionsOfStation(IReadOnlyDevice stationDevice)
        {
            List<HybridStarterOption> stationOptions = [];

            List<LoadGroupHeader> loadGroups = [.. this.m_HybridStarterHelper.GetLoadGroupsFromStationDevice(stationDevice).Select(loadGroup => new LoadGroupHeader(this.m_TextProvider, loadGroup))];

            // Only the first rack article of the station is read. With no rack, slots is null and
            // the loop runs zero times.
            IEnumerable<IReadOnlySlot>? slots = stationDevice.GetArticles().OfType<IReadOnlyRack>().FirstOrDefault()?.GetSlots();
            StationHeader stationHeader = new(stationDevice);
            foreach (IReadOnlySlot slot in slots.EmptyIfNull())
            {
                if (this.HasUnusedHybridStarterArticle(slot, out IReadOnlyArticle? pluggedArticle))
                {
                    // A slot is tied to its load group by matching slot Id.
                    LoadGroupHeader? loadGroupHeader = loadGroups.FirstOrDefault(l => l.LoadGroup.Slots.Any(s => s.Id == slot.Id));
                    if (loadGroupHeader?.LoadGroup is not null && this.m_HybridStarterHelper.IsLoadGroupCompatibleWithInfeed(loadGroupHeader.LoadGroup, this.m_InfeedGroup))
                    {
                        // pluggedArticle is non-null here because HasUnusedHybridStarterArticle
                        // returned true.
                        HybridStarterOption hybridStarterOption = new(this.m_TextProvider, pluggedArticle!, slot, loadGroupHeader, stationHeader);
                        
                        stationOptions.Add(hybridStarterOption);

                        // Registering the option in both headers lets their IsSelected setters
                        // cascade down to it.
                        stationHeader.Options.Add(hybridStarterOption);
                        loadGroupHeader.Options.Add(hybridStarterOption);
                    }
                }
            }

            return stationOptions;
        }

        /// <summary>
        /// Returns true, and sets the out value, only for a plugged article that passes the
        /// motor-starter check and has no feeder built from it yet; otherwise the out value is
        /// null.
        /// </summary>
        private bool HasUnusedHybridStarterArticle(IReadOnlySlot slot, out IReadOnlyArticle? pluggedArticle)
        {
            IReadOnlyArticle? article = slot.GetPluggedArticle();
            if (article is not null && article.Is3RKMotorStarter() && !this.DoesLoadFeederExistForArticle(article))
            {
                pluggedArticle = article;
                return true;
            }

            pluggedArticle = null;
            return false;
        }

        private bool DoesLoadFeederExistForArticle(IReadOnlyArticle pluggedArticle) => this.m_HybridStarterHelper.GetFeederFromHybridStarter(pluggedArticle) is not null;

        /// <summary>
        /// Returns a new list of the ticked options, in the order the options were built.
        /// </summary>
        public IReadOnlyList<IReadOnlyArticle> GetSelectedHybridStarters() => this.AvailableHybridStartersOptions.Where(o => o.IsSelected).Select(o => o.HybridStarterArticle).ToList();

        public IReadOnlyList<IReadOnlyArticle> GetSelectedPowerSupplies() => this.AvailablePowerSupplies.Where(o => o.IsSelected).Select(o => o.Article).ToList();

        public IReadOnlyList<ILineSideDevice> GetSelectedFrequencyConverters() => [.. this.AvailableFrequencyConverters.Where(o => o.IsSelected).Select(o => o.LineSideDevice)];

        /// <summary>
        /// One selectable starter. On each real change of IsSelected it reports to its station
        /// header and its load-group header.
        /// </summary>
        public class HybridStarterOption : PropertyChangedBase
        {
            private bool m_IsSelected;

            public HybridStarterOption(
                ITextProvider textProvider,
                IReadOnlyArticle hybridStarterArticle,
                IReadOnlySlot slot,
                LoadGroupHeader loadGroupHeader,
                StationHeader stationHeader)
            {
                ArgumentValidator.AssertNotNull(() => hybridStarterArticle);
                this.Mlfb = hybridStarterArticle.Mlfb;
                this.HybridStarterArticle = hybridStarterArticle;
                this.Slot = slot;
                this.StationHeader = stationHeader;
                this.LoadGroupHeader = loadGroupHeader;
                // A null text provider or slot gives an empty segment, because interpolating null
                // yields an empty string.
                this.SlotInfo = $"{textProvider?.GetText(Strings.Slot)} {slot?.GetName()}";
            }

            public IReadOnlySlot Slot { get; set; }

            public string SlotInfo { get; }

            public string LoadGroupInfo { get; set; } = null!;

            public string Mlfb { get; set; }

            public bool IsSelected
            {
                get => this.m_IsSelected;
                set
                {
                    // The headers are told only when SetAndNotify reports a change, so setting the
                    // same value again causes no callbacks.
                    if (this.SetAndNotify(ref this.m_IsSelected, value))
                    {
                        this.StationHeader.OnOptionIsSelectedChanged(value);
                        this.LoadGroupHeader.OnOptionIsSelectedChanged(value);
                    }
                }
            }

            public IReadOnlyArticle HybridStarterArticle { get; }

            public StationHeader StationHeader { get; set; }

            public LoadGroupHeader LoadGroupHeader { get; set; }
        }

        /// <summary>
        /// The group header for the starter options of one load group; its IsSelected mirrors
        /// whether all of them are ticked.
        /// </summary>
        public class LoadGroupHeader : PropertyChangedBase
        { 
            private bool m_IsSelected;

            public LoadGroupHeader(ITextProvider textProvider, LoadGroupDataModel loadGroup)
            {
                this.LoadGroup = loadGroup;

                // With a null load group, DisplayName stays null.
                if (loadGroup is not null)
                {
                    string? slot = textProvider?.GetText(Strings.Slot);
                    string? loadGroupText = textProvider?.GetText(nameof(Strings.ET200Selection_LoadGroupName));
                    // Indexing assumes the load group has at least one slot. Example display:
                    // "<load group text> 2 (<slot text> 3-6)".
                    IReadOnlySlot firstSlot = loadGroup.Slots[0];
                    IReadOnlySlot lastSlot = loadGroup.Slots[^1];
                    this.DisplayName = $"{loadGroupText} {loadGroup.LoadGroupNumber} ({slot} {firstSlot.GetName()}-{lastSlot.GetName()})";
                }
            }

            public bool IsSelected
            {
                get => this.m_IsSelected;
                set
                {
                    if (this.SetAndNotify(ref this.m_IsSelected, value))
                    {
                        // Each option's setter calls back into OnOptionIsSelectedChanged. When
                        // ticking, the field can drop to false partway through the loop and ends
                        // true once the last option is set.
                        foreach (HybridStarterOption option in this.Options)
                        {
                            option.IsSelected = value;
                        }
                    }
                }
            }

            public LoadGroupDataModel LoadGroup { get; }

            public string DisplayName { get; } = null!;

            public ICollection<HybridStarterOption> Options { get; } = [];

            /// <summary>
            /// The load group turns unchecked as soon as any option is unchecked, and checked only
            /// once every option is checked. Sibling options are left untouched. The field is set
            /// directly, so the IsSelected setter's cascade is bypassed and the notification is
            /// raised by hand.
            /// </summary>
            internal void OnOptionIsSelectedChanged(bool isSelected)
            {
                this.m_IsSelected = isSelected && this.Options.All(option => option.IsSelected);

                this.OnPropertyChanged(nameof(this.IsSelected));
            }
        }

        /// <summary>
        /// The group header for all starter options of one station. Its tooltip shows the station's
        /// place in the group hierarchy.
        /// </summary>
        public class StationHeader : PropertyChangedBase
        {
            private bool m_IsSelected;

            public StationHeader(IReadOnlyDevice stationDevice)
            {
                ArgumentValidator.AssertNotNull(() => stationDevice);
                this.StationDevice = stationDevice;
                // The group path is used both in the display name and split into levels for the
                // tooltip.
                string groupPath = stationDevice.GetGroup().GetFullGroupPath(true);
                this.DisplayName = $"{stationDevice.GetName()} ({groupPath})";
                this.ToolTip = BuildTooltip(stationDevice, groupPath);
            }

            public bool IsSelected
            {
                get => this.m_IsSelected;
                set
                {
                    if (this.SetAndNotify(ref this.m_IsSelected, value))
                    {
                        foreach (HybridStarterOption option in this.Options)
                        {
                            option.IsSelected = value;
                            // The load-group header is set as well so its checkbox follows the
                            // station. Its own setter then cascades to its options.
                            option.LoadGroupHeader.IsSelected = value;
                        }
                    }
                }
            }

            public IReadOnlyDevice StationDevice { get; }

            public string DisplayName { get; }

            public string ToolTip { get; }

            public ICollection<HybridStarterOption> Options { get; } = [];

            /// <summary>
            /// Example: "/A/B" gives the lines "A", " └ B" and "   └ &lt;station name&gt;". The
            /// first level is not indented, and each later line is indented by 2·level+1 spaces. An
            /// empty path yields an empty first line, then the station name at one space.
            /// </summary>
            private static string BuildTooltip(IReadOnlyDevice stationDevice, string groupPath)
            {
                StringBuilder strnig = new();
                string[] groupLevels = groupPath.TrimStart('/').Split('/');

                int indentLevel = -1;
                foreach (string level in groupLevels)
                {
                    if (indentLevel >= 0)
                    {
                        strnig.AppendLine($"{new string(' ', indentLevel * 2 + 1)}└ {level}");
                    }
                    else
                    {
                        strnig.AppendLine(level);
                    }

                    indentLevel++;
                }

                strnig.Append($"{new string(' ', indentLevel * 2 + 1)}└ {stationDevice.GetName()}");

                return strnig.ToString();
            }

            /// <summary>
            /// Unticking any option clears the station. Ticking sets it only once every option is
            /// ticked; otherwise the field is left as it was and nothing is raised. The field is
            /// set directly so the setter's cascade does not run.
            /// </summary>
            internal void OnOptionIsSelectedChanged(bool isSelected)
            {
                if (!isSelected)
                {
                    this.m_IsSelected = false;
                    this.OnPropertyChanged(nameof(this.IsSelected));
                }

                else if (this.Options.All(option => option.IsSelected))
                {
                    this.m_IsSelected = true;
                    this.OnPropertyChanged(nameof(this.IsSelected));
                }
            }
        }

        /// <summary>
        /// A selectable frequency converter. IsSelected raises no change notification, so selection
        /// reaches the create command only through SelectionChangedCommand.
        /// </summary>
        public class LineSideDeviceOption
        {
            public LineSideDeviceOption(ILineSideDevice lineSideDevice, ITextProvider textProvider)
            {
                // Both arguments must be non-null; the name is resolved once here through the text
                // provider.
                ArgumentValidator.AssertNotNull(textProvider, nameof(textProvider));
                this.LineSideDevice = lineSideDevice ?? throw new ArgumentNullException(nameof(lineSideDevice));

                this.Name = lineSideDevice.GetDisplayName(textProvider);
                this.Mlfb = lineSideDevice.Mlfb;
            }

            public string Mlfb { get; }

            public bool IsSelected { get; set; }

            public string Name { get; }

            public ILineSideDevice LineSideDevice { get; }
        }
    }
}
