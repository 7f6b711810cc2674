/*
 * Drives the cable overview's filter toolbar button through a modal filter popup. FilterCommand
 * builds a new AxisGroupFilterViewModel and shows it with OK, Cancel, No and Close wired to two
 * commands. OK writes the popup's settings and Cancel discards them. Both then re-read
 * FilterIsChecked from the toolbar controller, so the button reflects the stored filter state
 * rather than the user's click.
 */
using System.Windows.Input;
using Desktop.Cable.UI.Backend;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend.ViewModels;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Cable.UI.Frontend.ViewModels
{
    public class CableOverviewToolbarViewModel : BindableBase
    {
        /// <summary>
        /// Built in the constructor from the project adapter, so it is non-null for every instance.
        /// </summary>
        private readonly CableOverviewToolbarController _toolbarController;
        private AxisGroupFilterViewModel _axisGroupFilterViewModel;
        private readonly ISizerPluginPopUpService _popupService;
        private readonly IProject _adapter;
        private readonly ISizerDesktopGlobalization _globalization;
        private bool _filterIsChecked;
        public ICommand FilterCommand { get; }
        public ICommand SelectFilterOkCommand { get; }
        public ICommand SelectFilterCancelCommand { get; }

        public bool FilterIsChecked
        {
            get { return _filterIsChecked; }
            set
            {
                // The incoming value is discarded whenever a controller exists; the field takes
                // IsFilterActive instead, so a toggle click cannot change the state by itself.
                if (_toolbarController != null)
                {
                    SetProperty(ref _filterIsChecked, _toolbarController.IsFilterActive, "FilterIsChecked");
                }
                else
                {
                    SetProperty(ref _filterIsChecked, value, "FilterIsChecked");
                }
            }
        }


        public CableOverviewToolbarViewModel(ISizerPluginPopUpService popupService, ISizerDesktopGlobalization globalization, IProject adapter)
        {
            _globalization = globalization;
            FilterCommand = new DelegateCommand(OnFilterExecute);
            SelectFilterOkCommand = new DelegateCommand(OnSelectFilterOkExecute, OnSelectFilterOkCanExecute);
            SelectFilterCancelCommand = new DelegateCommand(OnSelectFilterCancelExecute, OnSelectFilterCancelCanExecute);
            _popupService = popupService;
            _adapter = adapter;
            _toolbarController = new CableOverviewToolbarController(_adapter);
            FilterIsChecked = _toolbarController.IsFilterActive;
        }

        private void OnFilterExecute()
        {
            // A fresh instance on each opening; the OK handler uses the one from the latest
            // opening.
            _axisGroupFilterViewModel = new AxisGroupFilterViewModel(_adapter, _globalization);

            var popupDefinition = new SizerPopupDefinition
            {
                Content = _axisGroupFilterViewModel,
                TitleTextId = "ID_FilterSelection",
                OkCommand = SelectFilterOkCommand,
                CancelCommand = SelectFilterCancelCommand,
                NoCommand = SelectFilterCancelCommand,

                Buttons = SizerPopupFooterButtons.Ok | SizerPopupFooterButtons.Cancel,
                Size = SizerPopUpSize.Default,
                HeaderButtons = SizerPopupHeaderButtons.Close,
                CloseCommand = SelectFilterCancelCommand
            };

            // With no popup service nothing is shown and no filter command ever fires.
            _popupService?.ShowModal(popupDefinition);
        }

        private bool OnSelectFilterCancelCanExecute()
        {
            return true;
        }

        private void OnSelectFilterCancelExecute()
        {
            FilterIsChecked = _toolbarController.IsFilterActive;
        }

        private bool OnSelectFilterOkCanExecute()
        {
            return true;
        }

        private void OnSelectFilterOkExecute()
        {
            // Relies on OnFilterExecute having run, since the filter view model is only created
            // there.
            _axisGroupFilterViewModel.WriteFilterSettings();
            // Re-read after writing so the button reflects whether the saved settings now activate
            // a filter.
            FilterIsChecked = _toolbarController.IsFilterActive;
        }
    }
}
