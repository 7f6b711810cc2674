/*
 * Lets the user place an IEC feeder on an ET200SP station and a load group within it, and saves
 * both choices as properties on the feeder. ReadData builds the station options first and picks
 * the initial station from the saved station id, which also sets IsLocked. It then builds the load
 * group options for that station and picks the initial group. The selection setters write changes
 * back through a "FeederChanged" plugin command. The option classes compare by value, so a rebuilt
 * list still matches the current selection. A static class holds custom validators used by other
 * feeder view models.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared;
using Siemens.CPD.LineSideDevices;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.Resources;
using Siemens.Dalrilin.CPD.Common.Validation;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Feeder.FeederIec.ViewModels;
using Siemens.Dalrilin.CPD.DeviceSelection;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.ViewModels
{
    public class ET200SPSelectionViewModel : ConfigPageViewModel
    {
        /// <summary>
        /// True when the initially chosen station has the feeder's hybrid starter article plugged
        /// in. While it is true, the load group list shrinks to the one group that holds that
        /// article.
        /// </summary>
        public bool IsLocked
        {
            get { return m_IsLocked; }
            set { SetAndNotify(ref m_IsLocked, value); }
        }

        private readonly ICpdServiceContainer m_Services;
        private readonly IPluginCommandFactory m_PluginCommandFactory;
        private readonly ITextProvider m_TextProvider;
        private readonly IInfeedIecHelper m_InfeedIecHelper;
        private readonly IHybridStarterHelper m_HybridStarterHelper;

        public IFeederIec Feeder { get; }
        public IElectricalLoadIec ElectricalLoad { get; }
        /// <summary>
        /// Recomputed on every read from the associated load, so it is never cached.
        /// </summary>
        public double EffectiveMotorCurrent => GetEffectiveMotorCurrent();

        public IEnumerable<IStationOption> AvailableStations { get; set; }
        public IEnumerable<ILoadGroupOption> AvailableLoadGroups { get; set; }

        private IStationOption m_SelectedStation;
        private ILoadGroupOption m_SelectedLoadGroup;

        [OneOf(nameof(AvailableStations), "SelectValueRequest")]
        public IStationOption SelectedStation
        {
            get { return m_SelectedStation; }
            set
            {
                // Null is ignored, and the command runs only when SetAndNotify returns true. The
                // backing field already holds the new value when the command lambda is built.
                if (value != null && SetAndNotify(ref m_SelectedStation, value))
                {
                    m_PluginCommandFactory.Execute(graph => OnStationSelected(value, graph), "FeederChanged");
                }
            }
        }

        [OneOf(nameof(AvailableLoadGroups), "SelectValueRequest")]
        public ILoadGroupOption SelectedLoadGroup
        {
            get { return m_SelectedLoadGroup; }
            set
            {
                if (value != null && SetAndNotify(ref m_SelectedLoadGroup, value))
                {
                    m_PluginCommandFactory.Execute(graph => OnLoadGroupSelected(value, graph), "FeederChanged");
                }
            }
        }

        public ET200SPSelectionViewModel(IFeederIec feeder, ICpdServiceContainer services, IPluginCommandFactory pluginCommandFactory, 
            ITextProvider textProvider, IInfeedIecHelper infeedIecHelper, IHybridStarterHelper hybridStarterHelper)
            : base(services?.Backend.CultureProvider.GetCurrentCulture(), services?.Backend.SessionStorage)
        {
            // Feeder must not be null. The services, command factory and helpers are stored
            // without checks, but ReadData uses several of them right away.
            ArgumentValidator.AssertNotNull(() => feeder);

            Feeder = feeder;
            ElectricalLoad = Feeder.AssociatedLoad;
            m_Services = services;
            m_PluginCommandFactory = pluginCommandFactory;
            m_TextProvider = textProvider;
            m_InfeedIecHelper = infeedIecHelper;
            m_HybridStarterHelper = hybridStarterHelper;

            // ReadData writes the backing fields directly, so building the initial state runs no
            // "FeederChanged" command.
            ReadData();

            OnPropertyChanged(nameof(SelectedLoadGroup));
        }

        /// <summary>
        /// If no station id is saved, or the graph no longer has that device, the create-new entry
        /// is used. Otherwise the matching StationDevice is used, which is null when that station
        /// was filtered out of AvailableStations.
        /// </summary>
        private IStationOption GetInitialSelectedStation()
        {
            var stationDeviceId = Feeder.GetProperty(Constants.ET200SPStationIdKey);
            IStationOption option = null;

            if (stationDeviceId == null || m_Services.Backend.Graph.GetDevice(stationDeviceId) == null)
            {
                option = AvailableStations.OfType<CreateNewOption>().FirstOrDefault();
            }
            else
            {
                option = AvailableStations.OfType<StationDevice>().FirstOrDefault(x => x.Device.Id == stationDeviceId);
            }

            var stationDevice = option as StationDevice;
            // Side effect: IsLocked must be set here, before GetAvailableLoadGroups runs, because
            // the load group list depends on it.
            IsLocked = stationDevice != null
                && stationDevice.GetPluggedArticles().Any(a => a.Id == Feeder.GetProperty(Constants.HybridStarterArticleId));

            return option;
        }

        /// <summary>
        /// Keys look like "2:3-6": group 2, first slot position 3, last slot position 6. With no
        /// saved key, the first entry is returned. A saved key that matches an unusable group gives
        /// null. When locked and the key matches nothing, the first entry is taken, which is the
        /// locked group after the create-new entry has been removed.
        /// </summary>
        private ILoadGroupOption GetInitialSelectedLoadGroup()
        {
            var optionString = Feeder.GetProperty(Constants.StarterLoadGroupInfo);

            if (optionString == null)
            {
                return AvailableLoadGroups.FirstOrDefault();
            }

            var initialOption = AvailableLoadGroups.OfType<LoadGroupOption>().FirstOrDefault(x => x.Key == optionString);

            if (initialOption != null && !initialOption.IsUsable)
            {
                return null;
            }

            if (initialOption == null && IsLocked)
            {
                return AvailableLoadGroups.FirstOrDefault();
            }

            return initialOption;
        }

        /// <summary>
        /// Choosing create-new only clears the saved station id and leaves AvailableLoadGroups
        /// unchanged. Choosing a station saves its id and rebuilds the load group list against the
        /// newly selected station.
        /// </summary>
        private void OnStationSelected(IStationOption value, IGraph graph)
        {
            switch (value)
            {
                case CreateNewOption _:
                    Feeder.RemoveProperty(Constants.ET200SPStationIdKey, graph);
                    break;

                case StationDevice stationDevice when value != null:
                    Feeder.SetProperty(Constants.ET200SPStationIdKey, stationDevice.Device.Id, graph);
                    AvailableLoadGroups = GetAvailableLoadGroups();
                    OnPropertyChanged(nameof(AvailableLoadGroups));
                    break;
            }
        }

        /// <summary>
        /// A group selection saves two properties: its key and the next free slot's position,
        /// formatted with the invariant culture. Create-new removes both.
        /// </summary>
        private void OnLoadGroupSelected(ILoadGroupOption value, IGraph graph)
        {
            switch (value)
            {
                case CreateNewOption _:
                    Feeder.RemoveProperty(Constants.StarterLoadGroupInfo, graph);
                    Feeder.RemoveProperty(Constants.HybridStarterSlot, graph);
                    break;

                case LoadGroupOption loadGroup:
                    Feeder.SetProperty(Constants.StarterLoadGroupInfo, loadGroup.Key, graph);
                    Feeder.SetProperty(Constants.HybridStarterSlot, loadGroup.NextAvailableSlot.Position.ToString(CultureInfo.InvariantCulture), graph);
                    break;
            }
        }

        /// <summary>
        /// The create-new entry comes first. A new one is made when nothing is selected, and an
        /// existing create-new selection is reused. A current StationDevice selection gets no
        /// create-new entry.
        /// </summary>
        private IEnumerable<IStationOption> GetAvailableStations()
        {
            var result = new List<IStationOption>();

            if (m_SelectedStation is null)
            {
                var newStationName = m_TextProvider.GetText("ET200Selection_CreateNewStation");
                result.Add(new CreateNewOption(newStationName));
            }
            else if (m_SelectedStation is CreateNewOption createNewOption)
            {
                result.Add(createNewOption);
            }

            var infeedGroup = m_InfeedIecHelper.GetInfeedParentGroup(Feeder.LoadFeederGroup);
            // Only ET200SP devices qualify whose used infeed groups are all the feeder's own
            // infeed group. A station with no infeed groups passes, because All returns true on an
            // empty set.
            var devices = m_Services.Backend.Graph
                .GetDevices()
                .Where(d => d.DeviceType.DeviceTypeId == Constants.ET200SPDeviceTypeId)
                .Where(d => m_HybridStarterHelper.GetInfeedGroupsUsedWithStation(d).All(g => g.Id == infeedGroup.Id));

            foreach (var device in devices)
            {
                // The value is a nullable bool that is null when the device has no rack. Because
                // of that, `is true` drops stations without a rack as well as those with no empty
                // slot above position 1.
                var firstFreeSlot = device.GetArticles().OfType<IReadOnlyRack>().FirstOrDefault()?.GetSlots().Any(slot => slot.Position > 1 && slot.GetPluggedArticle() is null);
                if (firstFreeSlot is true)
                {
                    result.Add(new StationDevice(device, true));
                }
            }

            // The create-new entry gets a null sort key. The default string comparer sorts null
            // first, so create-new leads, followed by the stations ordered by group path and then
            // by name.
            return result
                .OrderBy(o => o is StationDevice s ? s.Device.GetGroup().GetFullGroupPath(true) : null)
                .ThenBy(d => d.Name);
        }

        /// <summary>
        /// The create-new handling mirrors GetAvailableStations. When the selected station is not a
        /// StationDevice, only that entry, or an empty list, comes back.
        /// </summary>
        private IEnumerable<ILoadGroupOption> GetAvailableLoadGroups()
        {
            var result = new List<ILoadGroupOption>();

            if (m_SelectedLoadGroup is null)
            {
                var newLoadGroup = m_TextProvider.GetText("ET200Selection_StartNewLoadGroup");
                result.Add(new CreateNewOption(newLoadGroup));
            }
            else if (m_SelectedLoadGroup is CreateNewOption createNewOption)
            {
                result.Add(createNewOption);
            }

            if (SelectedStation is not StationDevice stationDevice)
            {
                return result;
            }

            var device = stationDevice.Device;
            var articleId = Feeder.GetProperty(Constants.HybridStarterArticleId);
            var infeedGroup = m_InfeedIecHelper.GetInfeedParentGroup(Feeder.LoadFeederGroup);
            var baseName = m_TextProvider.GetText("ET200Selection_LoadGroupName");
            var slot = m_TextProvider.GetText("Slot");

            foreach (var loadGroup in m_HybridStarterHelper.GetLoadGroupsFromStationDevice(device))
            {
                var firstSlot = loadGroup.Slots[0];
                var lastSlot = loadGroup.Slots[^1];
                // Given base text B, slot text S, group 2 and slot names 3 and 6, this gives "B 2
                // (S 3-6)".
                var name = $"{baseName} {loadGroup.LoadGroupNumber} ({slot} {firstSlot.GetName()}-{lastSlot.GetName()})";

                // When locked, groups without the hybrid starter are skipped, and the first group
                // that has it is added as usable. The loop then stops, so at most one group is
                // listed.
                if (IsLocked)
                {
                    if (!HybridStarerExistsInLoadGroup(articleId, loadGroup))
                    {
                        continue;
                    }

                    result.Add(new LoadGroupOption(loadGroup.LoadGroupNumber, firstSlot, lastSlot, loadGroup.NextAvailableSlot, name, true));
                    break;
                }

                // Groups that cannot be extended or that do not suit the infeed are still listed,
                // but marked unusable.
                var isUsable = loadGroup.IsExtensible && m_HybridStarterHelper.IsLoadGroupCompatibleWithInfeed(loadGroup, infeedGroup);
                result.Add(new LoadGroupOption(loadGroup.LoadGroupNumber, firstSlot, lastSlot, loadGroup.NextAvailableSlot, name, isUsable));
            }

            // This runs only when a create-new entry was added and a locked group was found, so
            // index 0 is the create-new entry. Removing it leaves the locked group as the only
            // choice.
            if (IsLocked && result.Count > 1)
            {
                result.RemoveAt(0);
            }

            return result;
        }

        /// <summary>
        /// An empty or null article id never matches, so such a group is never treated as holding
        /// the starter.
        /// </summary>
        private static bool HybridStarerExistsInLoadGroup(string hybridStarterArticleId, LoadGroupDataModel loadGroup)
            => !string.IsNullOrEmpty(hybridStarterArticleId) && loadGroup.Slots.Any(s => s.GetPluggedArticle()?.Id == hybridStarterArticleId);

        private double GetEffectiveMotorCurrent()
        {
            // Rounds to two decimals, so for example 12.3456 A becomes 12.35.
            return Math.Round(LoadGroupHelper.GetRmsMotorCurrent(ElectricalLoad), 2);
        }

        /// <summary>
        /// Rebuilds all lists and selections and announces SelectedLoadGroup before the base
        /// refresh runs.
        /// </summary>
        public override void Refresh()
        {
            ReadData();

            OnPropertyChanged(nameof(SelectedLoadGroup));
            base.Refresh();
        }

        /// <summary>
        /// Each selection is reset to null before its list is built, so a fresh create-new entry is
        /// always present. The station must be resolved before the load groups, because
        /// GetAvailableLoadGroups reads SelectedStation and IsLocked.
        /// </summary>
        void ReadData()
        {
            m_SelectedStation = null;
            AvailableStations = GetAvailableStations();
            m_SelectedStation = GetInitialSelectedStation();
            m_SelectedLoadGroup = null;
            AvailableLoadGroups = GetAvailableLoadGroups();
            m_SelectedLoadGroup = GetInitialSelectedLoadGroup();
        }

        private bool m_IsLocked;

        public interface IStationOption
        {
            string Name { get; }
        }

        /// <summary>
        /// Equality uses only the device id, so a StationDevice from a rebuilt list equals the old
        /// selection. ShowPath decides whether ToString adds the group path.
        /// </summary>
        public sealed class StationDevice : IStationOption, IEquatable<StationDevice>
        {
            public string Name => Device.GetName();

            public StationDevice(IReadOnlyDevice device, bool showPath)
            {
                Device = device;
                ShowPath = showPath;
            }

            public IReadOnlyDevice Device { get; }
            public bool ShowPath { get; }

            /// <summary>
            /// Gathers the article plugged into each slot of each rack on the device, skipping
            /// empty slots.
            /// </summary>
            public IEnumerable<IReadOnlyArticle> GetPluggedArticles()
            {
                return Device.GetArticles()
                    .OfType<IReadOnlyRack>()
                    .SelectMany(a => a.GetSlots())
                    .Select(x => x.GetPluggedArticle())
                    .Where(x => x != null);
            }

            public override string ToString()
            {
                return ShowPath ? $"{Name} ({Device.GetGroup().GetFullGroupPath(true)})" : Name;
            }

            #region equality comparison

            public override bool Equals(object obj)
            {
                return Equals(obj as StationDevice);
            }

            public bool Equals(StationDevice other)
            {
                return other != null && Device.Id == other.Device.Id;
            }

            public override int GetHashCode()
            {
                return Device.Id.GetHashCode();
            }

            #endregion equality comparison
        }

        public interface ILoadGroupOption
        {
            string Name { get; }
        }

        /// <summary>
        /// Key is the form saved on the feeder. Equality and the hash use the group number and the
        /// first and last slot positions, and ignore Name, IsUsable and NextAvailableSlot.
        /// </summary>
        public sealed class LoadGroupOption : ILoadGroupOption, IEquatable<LoadGroupOption>
        {
            public int LoadGroupNumber { get; }
            public IReadOnlySlot FirstSlot { get; }
            public IReadOnlySlot LastSlot { get; }
            public IReadOnlySlot NextAvailableSlot { get; }
            public string Name { get; }
            public bool IsUsable { get; }
            public string Key { get; }

            public LoadGroupOption(int loadGroupNumber, IReadOnlySlot firstSlot, IReadOnlySlot lastSlot, IReadOnlySlot nextAvailableSlot, string name, bool isUsable)
            {
                LoadGroupNumber = loadGroupNumber;
                FirstSlot = firstSlot;
                LastSlot = lastSlot;
                NextAvailableSlot = nextAvailableSlot;
                Name = name;
                IsUsable = isUsable;

                Key = $"{loadGroupNumber}:{FirstSlot.Position}-{LastSlot.Position}";
            }

            public override string ToString()
            {
                return Name;
            }

            #region equality comparison

            public override bool Equals(object obj)
            {
                return Equals(obj as LoadGroupOption);
            }

            public bool Equals(LoadGroupOption other)
            {
                return other != null
                    && LoadGroupNumber == other.LoadGroupNumber
                    && FirstSlot.Position == other.FirstSlot.Position
                    && LastSlot.Position == other.LastSlot.Position;
            }

            public override int GetHashCode()
            {
                return HashCode.Combine(LoadGroupNumber, FirstSlot.Position, LastSlot.Position);
            }

            #endregion equality comparison
        }

        /// <summary>
        /// All instances are equal and share hash 1 whatever their Name, so the station list and
        /// the load group list each hold at most one distinct create-new entry.
        /// </summary>
        public sealed class CreateNewOption : IStationOption, ILoadGroupOption, IEquatable<CreateNewOption>
        {
            public string Name { get; set; }

            public CreateNewOption(string name)
            {
                Name = name;
            }

            public override string ToString()
            {
                return Name;
            }

            #region equality comparison

            public override bool Equals(object obj)
            {
                return Equals(obj as CreateNewOption);
            }

            public bool Equals(CreateNewOption other)
            {
                return other != null;
            }

            public override int GetHashCode()
            {
                return 1;
            }

            #endregion equality comparison
        }
    }

    /// <summary>
    /// Custom validators that take an object and a ValidationContext. Each one casts
    /// context.ObjectInstance to a specific view model, so passing any other instance throws
    /// InvalidCastException.
    /// </summary>
    public static class FeederIecConfigureViewModelValidator
    {
        /// <summary>
        /// Valid only when the start type is among those available and is not None. Side effect:
        /// enables calculation on success and disables it on failure.
        /// </summary>
        public static ValidationResult ValidatedSelectedStartType(object obj, ValidationContext context)
        {
            ArgumentValidator.AssertNotNull(() => context);
            var vm = (FeederIecMotorDirectOnlineConfigureViewModel)context.ObjectInstance;
            if (vm.AvailableStartTypes.Contains(vm.SelectedStartType) && vm.SelectedStartType != StartType.None)
            {
                vm.CalculationAndResultsViewModel.IsCalculateEnabled = true;
                return ValidationResult.Success;
            }
            vm.CalculationAndResultsViewModel.IsCalculateEnabled = false;
            return new ValidationResult("SelectValueRequest", new[] { nameof(FeederIecMotorDirectOnlineConfigureViewModel.SelectedStartType) });
        }

        /// <summary>
        /// Any rated current above 16 fails with a warning key. Exactly 16 passes.
        /// </summary>
        public static ValidationResult ValidateRatedCurrent(object obj, ValidationContext context)
        {
            ArgumentValidator.AssertNotNull(() => context);
            var vm = (FeederIecPowerSocketConfigureViewModel)context.ObjectInstance;
            string errorKey = null;
            if (vm.SelectedRatedCurrentofRcbo > 16)
            {
                errorKey = "WarningMessageForRatedCurrentOfRCBO";
            }
            if (errorKey != null)
            {
                return new ValidationResult(errorKey, new[] { nameof(vm.SelectedRatedCurrentofRcbo) });
            }
            return ValidationResult.Success;
        }

        /// <summary>
        /// Hybrid-started feeders skip this check. Otherwise a temperature above 40 fails, and
        /// exactly 40 passes.
        /// </summary>
        public static ValidationResult ValidateSelectedTemperature(object obj, ValidationContext context)
        {
            ArgumentValidator.AssertNotNull(() => context);
            var vm = (FeederIecMotorDirectOnlineConfigureViewModel)context.ObjectInstance;
            if (vm.IsHybridStarted)
            {
                return ValidationResult.Success;
            }
            string errorKey = null;
            if (vm.SelectedTemperature > 40)
            {
                errorKey = "CPD_FeederTemperatureWarningDOLText";
            }
            if (errorKey != null)
            {
                return new ValidationResult(errorKey, new[] { nameof(vm.SelectedTemperature) });
            }
            return ValidationResult.Success;
        }
    }
}
