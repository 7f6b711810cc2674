/*
 * Presents the transformer-winding and parallel-connection choices for a line module and passes
 * the user's picks to the controller. Initialize subscribes to the controller's DimSpecsChanged
 * event and then starts the controller. Each event rebuilds both option lists from the
 * dimensioning result and re-selects the entries that match the controller's current values. It
 * also enables combination selection only when exactly one line module runs in parallel. Setting a
 * selected index sends the chosen value back to the controller. The combination command opens a
 * modal popup with a fresh content view model, which is initialized before showing and
 * deinitialized once ShowModal returns.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.UI.Backend.LineModule.Controllers;
using Desktop.Converter.UI.Backend.LineModule.ControllerStrategies;
using Desktop.Converter.UI.Frontend.LineModule.ViewModels.Combi;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Converter.DomainModel.LineModule;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Converter.UI.Frontend.LineModule.ViewModels
{
    public class LineModuleDimSpecsViewModel : BindableBase, IViewModel
    {
        #region Fields

        /// <summary>
        /// Fallback options used when the dimensioning result has no parallel-module info: a single
        /// winding option of 2 and one to four parallel connections.
        /// </summary>
        private readonly int[] _defaultTransformerWindings = [2];
        private readonly int[] _defaultParallelConnections = [1, 2, 3, 4];

        private readonly LineModuleDimSpecsController _controller;
        /// <summary>
        /// This and the DC link are only passed on to the popup content created by the combination
        /// command.
        /// </summary>
        private readonly DetailsControllerStrategyParameters _detailsControllerStrategyParameters;
        private readonly IDCLink _dcLink;

        #endregion

        #region Constructors

        public LineModuleDimSpecsViewModel(
            LineModuleDimSpecsController controller,
            DetailsControllerStrategyParameters detailsControllerStrategyParameters,
            IDCLink dcLink,
            ServiceContainerForCombi services,
            ISizerLogger logger)
        {
            _controller = controller;
            _detailsControllerStrategyParameters = detailsControllerStrategyParameters;
            _dcLink = dcLink;
            _services = services;
            _popupService = services.PluginPopupService;

            Logger = logger;

            // The can-execute delegate always returns true, so the command itself never reports
            // itself disabled.
            OpenCombiCommand = new DelegateCommand(OnOpenCombiCommandExecute, () => true);
        }

        #endregion

        #region Properties
        private ISizerLogger Logger { get; }

        public ICommand OpenCombiCommand { get; }

        private ObservableCollection<int> _transformerWindings;
        public ObservableCollection<int> TransformerWindings
        {
            get => _transformerWindings;
            private set => SetProperty(ref _transformerWindings, value);
        }

        private ObservableCollection<int> _parallelConnections;
        private readonly ServiceContainerForCombi _services;
        private readonly ISizerPluginPopUpService _popupService;

        public ObservableCollection<int> ParallelConnections
        {
            get => _parallelConnections;
            private set => SetProperty(ref _parallelConnections, value);
        }

        private bool _isSelectCombiEnabled = true;
        public bool IsSelectCombiEnabled
        {
            get => _isSelectCombiEnabled;
            set => SetProperty(ref _isSelectCombiEnabled, value);
        }

        private bool _showTransformerWindings = true;
        public bool ShowTransformerWindings
        {
            get => _showTransformerWindings;
            set => SetProperty(ref _showTransformerWindings, value);
        }
        private bool _showConnectedInParallel = true;
        public bool ShowConnectedInParallel
        {
            get => _showConnectedInParallel;
            set => SetProperty(ref _showConnectedInParallel, value);
        }

        private int _selectedTransformerWindingIndex;
        public int SelectedTransformerWindingIndex
        {
            get => _selectedTransformerWindingIndex;
            set
            {
                if (!_selectedTransformerWindingIndex.Equals(value))
                {
                    // A negative index, such as -1 for no selection, is stored but not forwarded.
                    // A non-negative index is looked up in the current TransformerWindings, so it
                    // must lie within that collection.
                    if (SetProperty(ref _selectedTransformerWindingIndex, value) && value >= 0)
                    {
                        UpdateNumberOfTransformerWinding(TransformerWindings[_selectedTransformerWindingIndex]);
                    }
                }
            }
        }

        private int _selectedParallelConnectionIndex;
        public int SelectedParallelConnectionIndex
        {
            get => _selectedParallelConnectionIndex;
            set
            {
                if (!_selectedParallelConnectionIndex.Equals(value))
                {
                    // Same rule as the winding index: only non-negative indices are forwarded, and
                    // they must lie within the current ParallelConnections.
                    if (SetProperty(ref _selectedParallelConnectionIndex, value) && value >= 0)
                    {
                        UpdateNumberOfParallelConnections(ParallelConnections[_selectedParallelConnectionIndex]);
                    }
                }
            }
        }

        private bool _isNumberOfParallelLineModulesSupported = true;
        public bool IsNumberOfParallelLineModulesSupported
        {
            get => _isNumberOfParallelLineModulesSupported;
            set => SetProperty(ref _isNumberOfParallelLineModulesSupported, value);
        }

        #endregion

        #region IViewModel methods

        public void Initialize()
        {
            // The handler is attached before the controller is initialized, so a DimSpecsChanged
            // raised during initialization already triggers a refresh.
            _controller.DimSpecsChanged += OnDimSpecsChanged;

            _controller.Initialize();
        }

        private void OnDimSpecsChanged(object sender, EventArgs e)
        {
            RefreshSpecs();
        }

        public void Deinitialize()
        {
            // Teardown runs in reverse order: detach first, then deinitialize the controller.
            _controller.DimSpecsChanged -= OnDimSpecsChanged;

            _controller.Deinitialize();
        }

        #endregion

        #region Command handler methods

        private void OnOpenCombiCommandExecute()
        {
            // A new content view model is built on every execution, so no state is kept between
            // two openings of the popup.
            var popUpContent = new PopupViewModel(
                _detailsControllerStrategyParameters,
                _dcLink,
                _services,
                Logger);
            popUpContent.Initialize();
            var popup = new SizerPopupDefinition
            {
                Content = popUpContent,
                Size = SizerPopUpSize.Default,
                Position = SizerPopUpPosition.Center,
                TitleTextId = "Sizer_ID_LineModule_Combi_Selection",
                Buttons = SizerPopupFooterButtons.Ok | SizerPopupFooterButtons.Cancel,
                HeaderButtons = SizerPopupHeaderButtons.Close,
                OkCommand = popUpContent.OkCommand,
                CancelCommand = popUpContent.CancelCommand,
                CloseCommand = popUpContent.CancelCommand
            };
            _popupService.ShowModal(popup);
            // Runs after ShowModal returns; Cancel and Close share the content's CancelCommand.
            popUpContent.Deinitialize();
        }

        #endregion

        private void UpdateNumberOfTransformerWinding(int transformerWinding)
        {
            _controller.SetNumberOfTransformerWinding(transformerWinding);
        }

        private void UpdateNumberOfParallelConnections(int numberOfParallelConnections)
        {
            _controller.SetNumberOfParallelConnections(numberOfParallelConnections);
        }

        private void RefreshSpecs()
        {
            // The lists are rebuilt first because RefreshSelection looks up the controller's
            // values in the new collections.
            RefreshAvailableDimSpecs();
            RefreshSelection();
            // For example, with 2 modules in parallel the combination selection is disabled, and
            // with 1 module it is enabled.
            IsSelectCombiEnabled = _controller.NumberOfParallelLineModules == 1;
        }

        private void RefreshAvailableDimSpecs()
        {
            var info = _controller.GetDimensioningSpecificationsResult?.ParallelLineModuleInfo;

            // A missing result or empty info hides both selectors and restores the default lists.
            if (info == null || info.Length == 0)
            {
                ShowTransformerWindings = false;
                ShowConnectedInParallel = false;
                TransformerWindings = new ObservableCollection<int>(_defaultTransformerWindings);
                ParallelConnections = new ObservableCollection<int>(_defaultParallelConnections);
                return;
            }
            // Duplicates are removed and the counts sorted ascending. For example, windings 4, 2,
            // 4 give [2, 4], and the selector is shown because there are two options.
            var transformerWindings = info.Select(x => x.TransformerWindings).Distinct().ToArray();
            TransformerWindings = new ObservableCollection<int>(transformerWindings.OrderBy(x => x));

            var max = info.Max(x => x.MaxParallel);
            // The largest MaxParallel across all entries sets the range. For example, a maximum of
            // 3 gives [1, 2, 3].
            ParallelConnections = new ObservableCollection<int>(Enumerable.Range(1,max));

            ShowTransformerWindings = transformerWindings.Length > 1;
            ShowConnectedInParallel = true;
        }

        private void RefreshSelection()
        {
            // IndexOf returns -1 for a value not in the list. A -1 winding index leaves the
            // current selection as it is.
            int tWinIndex = TransformerWindings.IndexOf(_controller.NumberOfTransformerWinding);
            int pConsIndex = ParallelConnections.IndexOf(_controller.NumberOfParallelLineModules);

            if (tWinIndex != SelectedTransformerWindingIndex && tWinIndex >= 0)
            {
                SelectedTransformerWindingIndex = tWinIndex;
            }

            // A positive controller count that the list lacks is appended. For example, [1, 2, 3]
            // with 5 parallel modules becomes [1, 2, 3, 5] with index 3.
            if (pConsIndex == -1 && _controller.NumberOfParallelLineModules > 0)
            {
                ParallelConnections.Add(_controller.NumberOfParallelLineModules);
                pConsIndex = ParallelConnections.IndexOf(_controller.NumberOfParallelLineModules);
            }

            if (pConsIndex != SelectedParallelConnectionIndex && pConsIndex >= 0)
            {
                // Going through the property setter also sends the selected value back to the
                // controller.
                SelectedParallelConnectionIndex = pConsIndex;
            }

            // A missing result counts as supported.
            IsNumberOfParallelLineModulesSupported =
                _controller.GetDimensioningSpecificationsResult?.IsNumberOfParallelLineModulesSupported ?? true;
        }
    }
}
