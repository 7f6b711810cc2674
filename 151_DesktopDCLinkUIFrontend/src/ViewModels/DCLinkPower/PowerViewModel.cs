/*
 * Manages the power group view models of one DC link and the commands that add or delete groups
 * and move axes between groups. Initialize starts the controllers, subscribes to
 * PowerGroupingChanged and builds one PowerGroupViewModel per entry of the grouping controller's
 * grouping. Deinitialize tears the groups down and drops the collection. Adds and deletes made
 * through the commands update Groups directly and set a flag, so the next grouping-changed event
 * is skipped once. Changes from elsewhere rebuild all groups when the count differs. An
 * AdditionalPowersViewModel is created here and is initialized and deinitialized along with the
 * rest.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Desktop.DCLink.UI.Backend.DCLinkPower;
using Shared.DCLink.DomainModel;

namespace Desktop.DCLink.UI.Frontend.ViewModels.DCLinkPower
{
    public sealed class PowerViewModel : BindableBase
    {
        #region privates

        private ObservableCollection<PowerGroupViewModel> _groups;
        private readonly string _dcLinkId;

        private readonly Shared.Common.Infrastructure.Globalization.ISizerGlobalization
            _sizerGlobalization;

        private AdditionalPowersViewModel _additionalPowersViewModel;

        #endregion privates

        #region controllers

        private readonly Backend.DCLinkPower.PowerActionsController _controller;
        private readonly IPowerGroupingController _powerGroupingController;
        private readonly IPowerGroupServiceController _powerGroupServiceController;

        #endregion controllers

        #region Helper

        /// <summary>
        /// Set by the add and delete commands before they call the grouping controller. The next
        /// PowerGroupingChanged clears it and returns, because the command has already adjusted
        /// Groups itself.
        /// </summary>
        private bool _groupChangedByUser = false;

        #endregion Helper

        #region properties

        public ObservableCollection<PowerGroupViewModel> Groups
        {
            get => _groups;
            set => SetProperty(ref _groups, value);
        }

        public AdditionalPowersViewModel AdditionalPowersViewModel
        {
            get => _additionalPowersViewModel;
            set => SetProperty(ref _additionalPowersViewModel, value);
        }

        public ICommand NewPowerGroupCommand { get; set; }

        public ICommand DeleteGroupCommand { get; set; }

        public ICommand MoveAxisCommand { get; set; }

        #endregion properties

        public PowerViewModel(string dcLinkId,
            Backend.DCLinkPower.PowerActionsController controller,
            IPowerGroupingController powerGroupingController,
            IAdditionalPowerController additionalPowerController,
            IPowerGroupServiceController powerGroupServiceController,
            Shared.Common.Infrastructure.Globalization.ISizerGlobalization sizerGlobalization)
        {
            _dcLinkId = dcLinkId;
            _controller = controller;
            _powerGroupingController = powerGroupingController;
            _powerGroupServiceController = powerGroupServiceController;
            _sizerGlobalization = sizerGlobalization;
            _groups = new ObservableCollection<PowerGroupViewModel>();

            NewPowerGroupCommand = new DelegateCommand<object>(OnNewPowerGroupCommandExecute);
            DeleteGroupCommand = new DelegateCommand<object>(OnDeleteGroupCommandExecute);
            MoveAxisCommand = new DelegateCommand<object>(OnMoveAxisCommandExecute);

            // Created in the constructor, so AdditionalPowersViewModel is non-null even before
            // Initialize runs.
            _additionalPowersViewModel = new AdditionalPowersViewModel(additionalPowerController, sizerGlobalization);
        }

        public void Initialize()
        {
            _controller.Initialize();
            // Subscribed before the grouping controller initializes, so grouping changes raised
            // during its initialization are handled.
            _powerGroupingController.PowerGroupingChanged += OnPowerGroupingChanged;
            _powerGroupingController.Initialize();
            _additionalPowersViewModel.Initialize();
            _powerGroupServiceController.Initialize();

            // Deinitialize sets the collection to null, so a repeated Initialize recreates it
            // through the setter, which also raises a property change.
            Groups ??= new ObservableCollection<PowerGroupViewModel>();
            InitGroups();
        }

        public void Deinitialize()
        {
            _controller.Deinitialize();
            _powerGroupingController.PowerGroupingChanged -= OnPowerGroupingChanged;

            if (_groups is not null)
            {
                foreach (var group in _groups)
                {
                    group.Deinitialize();
                }

                // Dropped only after each group is deinitialized. A later Initialize builds a new
                // collection.
                this._groups = null;
            }

            _powerGroupingController?.Deinitialize();
            _additionalPowersViewModel?.Deinitialize();
            _powerGroupServiceController?.Deinitialize();
        }

        /// <summary>
        /// Creates one view model per grouping entry and uses the position i (0, 1, 2, …) as its
        /// group id, not the entry's own GroupId. Each group's selector is filled with the
        /// grouping's GroupIds. Groups are appended, not replaced, so callers must remove existing
        /// groups first.
        /// </summary>
        public void InitGroups()
        {
            var grouping = _powerGroupingController.GetGrouping();
            for (var i = 0; i < grouping.Count(); i++)
            {
                var groupViewModel = new PowerGroupViewModel(_dcLinkId, i, _controller, _powerGroupServiceController,
                    _sizerGlobalization);
                groupViewModel.Initialize();

                groupViewModel.RefreshGroupSelectorItems(grouping.Select(x => x.GroupId));
                Groups.Add(groupViewModel);
            }

            // Raised in addition to the collection's own change events so bindings to the Groups
            // property refresh as well.
            OnPropertyChanged(nameof(Groups));
        }

        internal void OnPowerGroupingChanged(object sender, EventArgs e)
        {
            if (_groupChangedByUser)
            {
                _groupChangedByUser = false;
                return;
            }

            // Only the counts are compared. A change that keeps the same number of groups leaves
            // the existing group view models in place.
            var currentGroupCount = Groups.Count;
            var newGroupCount = _powerGroupingController.GetGrouping().Count();

            if (currentGroupCount == newGroupCount)
            {
                return;
            }

            // Rebuilds completely: removes one group from the end for each existing one, then
            // recreates them all. For example, with 3 groups and a new grouping of 2, three
            // removals empty Groups and InitGroups adds groups 0 and 1.
            var oldIds = Groups.Select(x => x.GroupId).ToArray();
            for (var i = 0; i < oldIds.Length; i++)
            {
                RemoveGroup();
            }

            InitGroups();
        }

        void OnNewPowerGroupCommandExecute(object param)
        {
            // The flag is set before AddNewGroup, so the grouping event that call raises is
            // ignored.
            _groupChangedByUser = true;

            _powerGroupingController.AddNewGroup();
            // The new id is the current count: with groups 0 and 1, the new group gets id 2.
            // InitNewGroup skips the add if that id already exists.
            InitNewGroup(_groups.Count);

            // Every group gets the updated id list so its selector offers the changed set of
            // groups.
            UpdateGroupSelectorItems();
        }

        void OnDeleteGroupCommandExecute(object param)
        {
            int valueParam;

            // A non-int parameter ends the command without touching the flag or the groups.
            if (param is int)
            {
                valueParam = (int) param;
            }
            else
            {
                return;
            }

            _groupChangedByUser = true;

            // Always removes the last view model, whichever index is deleted, because view models
            // are numbered by position. For example, deleting group 0 of 0, 1, 2 removes view
            // model 2 and leaves ids 0 and 1 contiguous.
            RemoveGroup();
            _powerGroupingController.DeleteGroup(valueParam);

            UpdateGroupSelectorItems();
        }

        void OnMoveAxisCommandExecute(object parameter)
        {
            // Expects a two-element tuple of an int axis id and a string group internal id;
            // anything else is ignored. The flag is not set, so the resulting grouping change goes
            // through OnPowerGroupingChanged.
            if (parameter is not ITuple {Length: 2} ituple)
            {
                return;
            }

            if (ituple[0] is not int axisid)
            {
                return;
            }

            if (ituple[1] is not string groupInternalId)
            {
                return;
            }

            _powerGroupingController.MoveAxis(axisid, groupInternalId);
        }

        internal void InitNewGroup(int groupId)
        {
            // Guards against adding a second view model with the same group id.
            if (Groups.Select(x => x.GroupId).Contains(groupId))
            {
                return;
            }

            var newGroup = new PowerGroupViewModel(_dcLinkId, groupId, _controller, _powerGroupServiceController,
                _sizerGlobalization);
            newGroup.Initialize();

            Groups.Add(newGroup);
        }

        internal void RemoveGroup()
        {
            // Groups must not be empty, or Last throws InvalidOperationException. The group is
            // deinitialized before it leaves the collection.
            var groupToRemove = Groups.Last();
            groupToRemove.Deinitialize();
            Groups.Remove(groupToRemove);
        }

        private void UpdateGroupSelectorItems()
        {
            foreach (var group in Groups)
            {
                group.RefreshGroupSelectorItems(Groups.Select(x => x.GroupId));
            }
        }
    }
}
