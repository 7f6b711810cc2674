/*
 * Popup view model for one catalog item that shows its load details and its time slices with
 * non-zero duration, both fetched from the core, and exports them as a PDF. InitializeAsync must
 * be awaited after construction, since TimeSlices stays null until it runs. ExportCommand is
 * created only in RegistCommands. The accept and create commands depend on whether the item is
 * placed in the rack.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Cyravex.Annotations;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.Talnedor.Product.CpuAssistant.Core;
using Cyravex.Talnedor.Product.CpuAssistant.data.Printing;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Talnedor.Product.CpuAssistant.Base.ViewModels.Popups
{
    internal class LoadsViewModel : BasePopupViewModel
    {
        private readonly ICpuAssistantCore _core;
        private readonly ICatalogItem _catalogItem;
        private FastObservableCollection<ILoadDetailItem> _loadItems;
        private bool _showDescription;
        private FastObservableCollection<TimeSliceViewModel> _timeSlices;
        private bool _isBusy;

        public LoadsViewModel(ICatalogItem catalogItem, ICpuAssistantCore core)
        {
            _catalogItem = catalogItem;
            _core = core;
        }

        public async Task InitializeAsync()
        {
            // Load details are fetched in blocking mode first, and only then is the schedule read
            // for the time slices.
            await RefreshLoadDetailsAsync(true);
            await CreateTimeSlicesAsync();
        }

        public DelegateCommand ExportCommand { get; set; }
        /// <summary>
        /// Created lazily, so RefreshLoadDetailsAsync can clear and fill it before anything binds
        /// to it.
        /// </summary>
        public FastObservableCollection<ILoadDetailItem> LoadItems => _loadItems ?? (_loadItems = new FastObservableCollection<ILoadDetailItem>());

        [UsedImplicitly]
        public bool ShowDescription
        {
            get { return _showDescription; }
            set
            {
                _showDescription = value;
                RaisePropertyChanged(() => ShowDescription);
            }
        }

        public FastObservableCollection<TimeSliceViewModel> TimeSlices
        {
            get { return _timeSlices; }
            private set
            {
                _timeSlices = value;
                RaisePropertyChanged(() => TimeSlices);
            }
        }
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                RaisePropertyChanged(() => IsBusy);
                // IsNotBusy is derived from IsBusy and has no setter of its own, so its change
                // must be raised here too.
                RaisePropertyChanged(() => IsNotBusy);
            }
        }
        public bool IsNotBusy => !IsBusy;


        public async Task RefreshLoadDetailsAsync(bool blocking = false)
        {
            // The list is cleared before the await, so it shows empty while the core fetches the
            // new items.
            LoadItems.Clear();
            var result = await _core.GetLoadDetailsItems(_catalogItem, blocking);
            LoadItems.AddRange(result);
        }

        private async Task CreateTimeSlicesAsync()
        {
            IsBusy = true;

            var schedule = await _core.GetSchedule(_catalogItem);
            // Slices whose duration is zero or less are dropped, so a slice with duration 0 never
            // gets a view model.
            var timeSlices = schedule.TimeSlicesAggregate.Where(ts => ts.Duration.AsDouble() > 0.0d).Select(item => new TimeSliceViewModel(item, _core.ProgramTextProvider));
            // Sorted by descending index, so slices with indices 1, 2 and 3 appear as 3, 2, 1.
            var result = timeSlices.OrderByDescending(load => load.Index);

            // Assigning a new collection through the setter raises TimeSlices once, rather than
            // adding items one at a time.
            TimeSlices = new FastObservableCollection<TimeSliceViewModel>(result);

            IsBusy = false;
        }

        /// <summary>
        /// Accept and create are mutually exclusive: accept only for an item already in the rack,
        /// create only for one that is not.
        /// </summary>
        protected override bool OnAcceptCommandCanExecute() => _core.IsPlacedInRack(_catalogItem);

        protected override bool OnCreateCommandCanExecute() => !_core.IsPlacedInRack(_catalogItem);

        /// <summary>
        /// Declared async void so it can be passed to DelegateCommand as a plain action.
        /// </summary>
        private async void OnExportCommandExecute()
        {
            // With no dialog service or no dialog, the export silently does nothing.
            var fileDialog = _core.DialogService?.CreateSaveFileDialog("pdf", string.Empty);
            if (fileDialog == null)
            {
                return;
            }

            // Dokumentations-PrintProvider erstellen
            var motionControlPrintProvider = new MotionControlDetailsPopupPrintProvider(this, _core.Configuration, _core.ProgramTextProvider);
            // Builds a name like: report text, a space, then the item text in quotes, as in Loads
            // "Drive 2".
            var name = _core.ProgramTextProvider.GetText(motionControlPrintProvider.DefaultReportNameTextId) + " \"" + _catalogItem.Text + "\"";
            fileDialog.FileName = MakeValidFileName(name);
            var result = fileDialog.ShowDialog();
            // Any result other than OK, such as Cancel, ends the export before the waiting popup
            // is shown.
            if (result != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            _core.InfoWaitingPopUpService.StartWaitingPopUp("DokumentationInPreparation", "DokumentationInPreparation",
                _core.ProgramTextProvider, null);

            var printOptions = new Cyravex.Base.SelectionTool.Printing.PrintOptions(false, true)
            {
                TargetPath = fileDialog.FileName,
                TargetFormat = Cyravex.Base.SelectionTool.Printing.PrintFormats.Pdf,
                AutoOpenTargetPath = true,
                CurrentCulture = _core.ProgramTextProvider.CurrentCulture,
                //Details
                ReportName = name,
                PageName = name,
                AddHeaderNumbers = false,
                AddExportDate = true,
                PrintPageNumbers = true
            };

            // The finally block closes the waiting popup even when printing throws.
            try
            {
                await _core.PrintManager.PrintAsync(printOptions, new[] { motionControlPrintProvider }, new System.Threading.CancellationToken());
            }
            finally
            {
                _core.InfoWaitingPopUpService.StopWaitingPopUp();
            }
        }

        /// <summary>
        /// Removes every run of characters outside the allowed set, so Loads "Drive 2.1" becomes
        /// Loads Drive 21. Quotes, dots and uppercase umlauts are all dropped.
        /// </summary>
        private string MakeValidFileName(string fileName) => Regex.Replace(fileName, "[^-_0-9a-zA-Zäöü ]+", string.Empty);

        protected override void RegistCommands()
        {
            base.RegistCommands();
            ExportCommand = new DelegateCommand(OnExportCommandExecute);
        }
    }
}
