/*
 * Runs the drive overview toolbar. It keeps the group selector, sort mode and filter checkbox
 * state, and turns toolbar commands into calls on a DriveOverviewToolbarController that it builds
 * from the injected project and services. Initialize must run before the group list is usable, and
 * Deinitialize undoes what it set up. Group and sort choices flow back to the controller through
 * property setters. The filter popup edits settings through an AxisGroupFilterViewModel, and the
 * checkbox is then read again from the controller.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.DriveOverview.UI.Backend;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure.ProjectExport.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Desktop.DriveOverview.UI.Frontend.ViewModels
{
    public class DriveOverviewToolbarViewModel : BindableBase, IViewModel
    {

        #region Fields

        private readonly DriveOverviewToolbarController _toolbarController;
        private readonly IProject _project;
        private readonly ISizerPluginPopUpService _popupService;
        /// <summary>
        /// Not readonly because OnFilterAxisExecute replaces it each time the popup opens. The OK
        /// command therefore writes through the instance shown in the latest popup.
        /// </summary>
        private AxisGroupFilterViewModel _selectFilterViewModel;
        private readonly ISizerDesktopGlobalization _globalization;
        private readonly IStatisticService _statisticService;
        private readonly ISizerNavigationService _navigationService;
        private readonly ISizerModuleNameResolver _moduleNameResolver;
        #endregion

        // ==========================================================

        #region Constructor

        public DriveOverviewToolbarViewModel(IProject project, ISizerDesktopGlobalization globalization,
            ISizerPluginPopUpService popupService, IStatisticService statisticService, ISizerNavigationService navigationService,
            ISizerModuleNameResolver moduleNameResolver, IChangeObserver changeObserver, IProjectExporterFactory projectExporterFactory)
        {
            _globalization = globalization;
            _statisticService = statisticService;
            _navigationService = navigationService;
            _moduleNameResolver = moduleNameResolver;

            NewAxisCommand = new DelegateCommand(OnNewAxisExecute);
            ProjectExportCommand = new DelegateCommand(OnProjectExportExecute);
            FilterAxisCommand = new DelegateCommand(OnFilterAxisExecute);
            // Both popup commands can always execute, so the popup's buttons are never disabled by
            // them.
            SelectFilterOkCommand = new DelegateCommand(OnSelectFilterOkExecute, () => true);
            SelectFilterCancelCommand = new DelegateCommand(OnSelectFilterCancelExecute, () => true);
            NavigateToDcLinkCommand = new DelegateCommand<object>(OnNavigateToDcLink);
            DeleteDcLinkCommand = new DelegateCommand<object>(OnDeleteDcLink);

            _project = project;
            _popupService = popupService;

            _toolbarController = new DriveOverviewToolbarController(_project, navigationService, moduleNameResolver, changeObserver, projectExporterFactory);

            _selectFilterViewModel = new AxisGroupFilterViewModel(_project, globalization);
            // Runs after the controller exists, so the setter takes the controller's
            // IsFilterActive and ignores the value passed here.
            FilterIsChecked = _toolbarController.IsFilterActive;

            // These are text IDs rather than display text. SelectedSortMode is a separate int that
            // goes straight to the controller, and nothing here checks it against these four
            // entries.
            SortModes = new ObservableCollection<string> { "ID_DriveOverview_Sort_Standard", "ID_DriveOverview_Sort_Groups", "ID_DriveOverview_Sort_Dclink", "ID_DriveOverview_Sort_Controller" };
        }

        #endregion

        #region Properties

        public bool FilterIsChecked
        {
            get => _filterIsChecked;
            // While a controller exists, the incoming value is discarded and the controller's
            // IsFilterActive is stored instead. A user toggle therefore snaps back to the real
            // filter state, and a change is raised only if that state differs.
            set
            {
                if (_toolbarController != null)
                {
                    SetProperty(ref _filterIsChecked, _toolbarController.IsFilterActive);
                }
                else
                {
                    SetProperty(ref _filterIsChecked, value);
                }
            }
        }
        private bool _filterIsChecked;

        public int SelectedGroupIndex
        {
            get => _selectedGroupIndex;
            // The index is stored even when negative, but only a non-negative index is pushed to
            // the controller. An index at or past the end of GroupSelectorItems makes ElementAt
            // throw.
            set
            {
                SetProperty(ref _selectedGroupIndex, value);
                if (value < 0)
                {
                    return;
                }

                _toolbarController.SelectedGroupId = GroupSelectorItems.ElementAt(value).GroupId;
                OnPropertyChanged(nameof(SelectedGroup));
            }
        }
        private int _selectedGroupIndex;

        /// <summary>
        /// Only valid once GroupSelectorItems is filled and SelectedGroupIndex is non-negative; a
        /// null list or an index of -1 makes ElementAt throw.
        /// </summary>
        public GroupSelectorItemViewModel SelectedGroup => GroupSelectorItems.ElementAt(SelectedGroupIndex);

        public ObservableCollection<GroupSelectorItemViewModel> GroupSelectorItems
        {
            get => _groupSelectorItems;
            set => SetProperty(ref _groupSelectorItems, value);
        }
        private ObservableCollection<GroupSelectorItemViewModel> _groupSelectorItems;

        private void FillGroupSelectorItems()
        {
            // A new collection replaces the old one, so the binding receives a fresh item source
            // before any index is set.
            GroupSelectorItems = new ObservableCollection<GroupSelectorItemViewModel>();
            foreach (var group in _toolbarController.GetGroups())
            {
                // Each pair's Value and Key go to the item view model in that order, and the Key
                // is later matched against GroupId.
                GroupSelectorItems.Add(new GroupSelectorItemViewModel(group.Value, group.Key));
            }

            // SelectedIndex can only be changed after list itself has been assigned to ComboBox.ItemSource
            var selectedGroup = GroupSelectorItems.FirstOrDefault(group => group.GroupId == _toolbarController.SelectedGroupId);
            if (selectedGroup == null)
            {
                // With no matching group, index 1 is chosen when the list has at least two
                // entries, else index 0. An empty list yields -1, which is stored but not pushed
                // to the controller.
                SelectedGroupIndex = GroupSelectorItems.Count > 1 ? 1 : GroupSelectorItems.Count - 1;
            }
            else
            {
                // Setting the index writes the matching group's id back to the controller, which
                // it already holds.
                SelectedGroupIndex = GroupSelectorItems.IndexOf(selectedGroup);
            }
        }


        public int SelectedSortMode
        {
            get => _selectedSortMode;
            set
            {
                // SetProperty returns true only on a real change, so the controller is told only
                // about new values. During Initialize, a controller mode equal to the current
                // value (0 at first) is not written back.
                if (SetProperty(ref _selectedSortMode, value))
                {
                    _toolbarController.SelectedSortMode = value;
                }
            }
        }
        private int _selectedSortMode;

        public ObservableCollection<string> SortModes { get; }

        public ICommand NewAxisCommand { get; }
        public ICommand ProjectExportCommand { get; }
        public ICommand FilterAxisCommand { get; }
        public ICommand SelectFilterOkCommand { get; }
        public ICommand SelectFilterCancelCommand { get; }

        public ICommand NavigateToDcLinkCommand { get; }
        public ICommand DeleteDcLinkCommand { get; }

        #endregion

        // ==========================================================

        #region Private Methods

        private void OnSelectFilterCancelExecute()
        {
            // Cancel, No and the header close button all land here, so the checkbox is simply
            // resynced from the controller.
            FilterIsChecked = _toolbarController.IsFilterActive; // set checkbox state to latest available state
        }

        private void OnSelectFilterOkExecute()
        {
            // Settings are written first so that the following read of IsFilterActive reflects the
            // user's choice.
            _selectFilterViewModel.WriteFilterSettings();
            FilterIsChecked = _toolbarController.IsFilterActive; // update checkbox state to changed settings
        }

        private void OnFilterAxisExecute()
        {
            // A fresh view model is built on every open, so edits left in a cancelled popup are
            // not carried into the next one.
            _selectFilterViewModel = new AxisGroupFilterViewModel(_project, _globalization);
            var groupFilterPopUpDefinition = new SizerPopupDefinition()
            {
                Content = _selectFilterViewModel,
                TitleTextId = "ID_DriveOverview_FilterPopupTitle",
                OkCommand = SelectFilterOkCommand,
                CancelCommand = SelectFilterCancelCommand,
                NoCommand = SelectFilterCancelCommand,
                Buttons = SizerPopupFooterButtons.OkCancel,
                Size = SizerPopUpSize.Default,
                HeaderButtons = SizerPopupHeaderButtons.Close,
                CloseCommand = SelectFilterCancelCommand,
            };

            // With no popup service, the command does nothing.
            _popupService?.ShowModal(groupFilterPopUpDefinition);
        }

        private void OnNewAxisExecute()
        {
            // Without a selected group, no axis is created and no statistic is recorded.
            if (_toolbarController?.SelectedGroupId == null)
                return;

            _statisticService.Record(StatisticEventId.AxisCreatedViaDriveOverview);
            _toolbarController.CreateAxisInGroupWithId(_toolbarController.SelectedGroupId);
        }

        private void OnProjectExportExecute()
        {
            _toolbarController.ProjectExport();
        }

        /// <summary>
        /// Handler for the controller's GroupListChanged event; it rebuilds the selector and
        /// reselects the controller's group when that group is still present.
        /// </summary>
        private void OnGroupPathListRefreshed(object sender, EventArgs e)
        {
            FillGroupSelectorItems();
        }

        private void OnDeleteDcLink(object obj)
        {
            // The command parameter is untyped; anything other than a string path is ignored.
            if (obj is string path)
            {
                _toolbarController.DeleteDcLink(path);
            }
        }

        private void OnNavigateToDcLink(object obj)
        {
            if (obj is string path)
            {
                // Opens the given path in the DC link properties module, using its full module
                // name.
                _navigationService.Navigate(path, _moduleNameResolver.ResolveFullName(Shared.Common.PlugIn.Factories.ProgramModuleFactories.SizerModule.DcLinkProperties));
            }
        }
        #endregion

        // ==========================================================

        #region IViewModel

        public void Initialize()
        {
            // Subscribing before the controller initializes means a group list change raised
            // during Initialize still reaches the selector.
            _toolbarController.GroupListChanged += OnGroupPathListRefreshed;
            _toolbarController.Initialize();

            FillGroupSelectorItems();
            // Read after the groups are filled; the setter only writes back if the value differs.
            SelectedSortMode = _toolbarController.SelectedSortMode;
        }

        public void Deinitialize()
        {
            // Unsubscribing keeps the controller from holding and calling this view model after
            // teardown.
            _toolbarController.GroupListChanged -= OnGroupPathListRefreshed;
            _toolbarController.Deinitialize();
        }
        #endregion
    }
}
