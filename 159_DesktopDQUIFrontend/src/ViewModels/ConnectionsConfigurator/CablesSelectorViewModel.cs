/*
 * View model for choosing the DriveCliq cables of one connection: a basic cable and, depending on
 * the cable configuration option, a first and a second extension cable, each with a length and
 * connector or wall-crossing types. User edits and restored settings are packed into a
 * CableConfigurationData request that goes to CablesSelectorController. The controller answers
 * through its BasicCablesHaveChanged, FirstExtensionCablesHaveChanged and
 * SecondExtensionCablesHaveChanged events, which rebuild the matching cable lists and reselect an
 * item. A new basic list can trigger a first-extension request, and a new first-extension list can
 * trigger a second-extension request. Initialize must run before any request is sent, because the
 * connector-type lists it fills are what lets requests through; Deinitialize undoes its
 * subscriptions.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.UI.Frontend;
using Desktop.DQ.UI.Backend.Controllers.ConnectionsConfigurator;
using Desktop.DQ.UI.Backend.EnumMappers;
using Desktop.DQ.UI.Backend.Models;
using Desktop.DQ.UI.Frontend.CableConfigurationControls;
using Microsoft.Practices.Prism.Commands;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using static Shared.Common.DomainModel.Commons.Formatting;
using Shared.Common.Infrastructure.Globalization;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainModel.Enums;

namespace Desktop.DQ.UI.Frontend.ViewModels.ConnectionsConfigurator
{
    public class CablesSelectorViewModel : ConnectionConfiguratorViewModelBase, IViewModel
    {
        #region Variables

        /// <summary>
        /// Turns each cable's module-end and motor-end connector enums into the UI text ids shown
        /// in each list item's Connectors.
        /// </summary>
        private readonly DriveCliqConnectorEnumMapper _connectionEnumMapper;

        /// <summary>
        /// Supplies every translated label here: combobox entries, the bundled prefix, the length
        /// unit and the not-available text.
        /// </summary>
        private readonly ISizerGlobalization _sizerGlobalization;

        /// <summary>
        /// Receives configuration requests, computes recommended and default lengths, and owns the
        /// available-cable dictionaries whose change events refill the three lists.
        /// </summary>
        private readonly CablesSelectorController _controller;

        /// <summary>
        /// Backing field for EndpointConfigurationData; its setter also refreshes the recommended
        /// length.
        /// </summary>
        private EndpointConfigurationData _endpointConfigurationData;

        /// <summary>
        /// Recommended basic cable length from the controller; null disables
        /// SetRecommendedLengthCommand.
        /// </summary>
        private double? _recommendedCableLength;

        /// <summary>
        /// Display form of the recommended length, rebuilt whenever RecommendedCableLength is set.
        /// </summary>
        private string _recommendedCableLengthText;

        /// <summary>
        /// While false, RaiseCableConfigurationHasChanged sends nothing to the controller.
        /// </summary>
        private bool _arePortsSelected;
        private ComboboxValue _selectedBushingCableConnectorType;
        private ComboboxValue _selected1StConnectorType;
        private ComboboxValue _selected2NdConnectorType;
        /// <summary>
        /// Order number of the basic cable article already stored on the connection, reselected
        /// once when it shows up in the first matching basic list.
        /// </summary>
        private string _basicCableDefaultOrderNumber;
        /// <summary>
        /// True once the stored basic order number has been applied, or from the start when the
        /// connection stores none, so it is applied at most once.
        /// </summary>
        private bool _isBasicCableInitialized;
        private CableSelectorItemViewModel _selectedBasicCable;
        private double? _basicCableInputLength;
        private string _firstExtensionCableDefaultOrderNumber;
        private bool _isFirstExtensionCableInitialized;
        private CableSelectorItemViewModel _selectedFirstExtensionCable;
        private double? _firstExtensionCableInputLength;
        private string _secondExtensionCableDefaultOrderNumber;
        private bool _isSecondExtensionCableInitialized;
        private CableSelectorItemViewModel _selectedSecondExtensionCable;
        private double? _secondExtensionCableInputLength;

        #endregion

        #region Setter, Getter, Indexer

        /// <summary>
        /// Copies the recommended length into the basic length; only enabled while a recommended
        /// length exists.
        /// </summary>
        public ICommand SetRecommendedLengthCommand { get; }

        /// <summary>
        /// Connection being edited; its articles and saved CableConnectorsConfiguration seed the
        /// lengths, default order numbers and connector selections.
        /// </summary>
        public DriveCliqConnection Connection { get; }

        /// <summary>
        /// Selects which cables and connector boxes are enabled; after changing it, call
        /// CableConfigurationOptionChanged so flags, defaults and the controller request follow.
        /// </summary>
        public CableConfigurationOptions SelectedCableConfigurationOption { get; set; }

        /// <summary>
        /// Endpoint data passed with each controller request and used for recommended and default
        /// lengths.
        /// </summary>
        public EndpointConfigurationData EndpointConfigurationData
        {
            get => _endpointConfigurationData;
            set
            {
                _endpointConfigurationData = value;
                // Asks the controller again on every assignment, so a new endpoint gets a fresh
                // recommendation; the command is then requeried because its CanExecute depends on
                // that value.
                RecommendedCableLength = _controller.GetRecommendedCableLength(value);
                ((DelegateCommand)SetRecommendedLengthCommand).RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Setting this also rebuilds RecommendedCableLengthText, so the two never disagree.
        /// </summary>
        public double? RecommendedCableLength
        {
            get => _recommendedCableLength;
            set
            {
                SetProperty(ref _recommendedCableLength, value);
                // A null value yields the translated not-available text instead of a number.
                RecommendedCableLengthText = GetRecommendedLengthText(value);
            }
        }

        /// <summary>
        /// Text shown for the recommendation: the invariant-culture number plus the translated
        /// unit.
        /// </summary>
        public string RecommendedCableLengthText
        {
            get => _recommendedCableLengthText;
            set => SetProperty(ref _recommendedCableLengthText, value);
        }

        #endregion

        #region c'tor

        /// <summary>
        /// Order matters here: Connection must be set before LoadDefaultOrderNumbers reads its
        /// articles, and the controller and command must exist before the EndpointConfigurationData
        /// setter uses both. The base receives null.
        /// </summary>
        public CablesSelectorViewModel(
            ISizerGlobalization sizerGlobalization, 
            CablesSelectorController controller,
            bool arePortsSelected,
            DriveCliqConnection currentDriveCliqConnection,
            EndpointConfigurationData endpointConfigurationData) : base(null)
        {
            Connection = currentDriveCliqConnection;
            // Reads the stored cable order numbers and marks cables that have none as already
            // initialized.
            LoadDefaultOrderNumbers();
            _sizerGlobalization = sizerGlobalization;
            _controller = controller;
            _connectionEnumMapper = new DriveCliqConnectorEnumMapper();
            _arePortsSelected = arePortsSelected;
            // Built before EndpointConfigurationData is assigned because that setter casts the
            // command to DelegateCommand and raises CanExecuteChanged on it.
            SetRecommendedLengthCommand = new DelegateCommand(OnSetRecommendedLength, CanSetRecommendedLength);
            // Assigned through the property so the recommended length and its text are computed
            // now.
            EndpointConfigurationData = endpointConfigurationData;
            // The length setters called here try to notify the controller, but
            // RaiseCableConfigurationHasChanged returns early because ConnectorTypesCollection is
            // still null until Initialize.
            UpdateBasicCableInputLength();
            UpdateExtensionCablesInputLength();

            // Lists start empty and are filled by the controller's change events once Initialize
            // has subscribed to them.
            BasicCablesCollection = new ObservableCollection<CableSelectorItemViewModel>();
            FirstExtensionCablesCollection = new ObservableCollection<CableSelectorItemViewModel>();
            SecondExtensionCablesCollection = new ObservableCollection<CableSelectorItemViewModel>();
            // Assigned through the properties so the mediator, if present, is notified of the
            // empty selection.
            SelectedBasicCable = null;
            SelectedFirstExtensionCable = null;
            SelectedSecondExtensionCable = null;
        }

        /// <summary>
        /// CanExecute for SetRecommendedLengthCommand; true only while a recommendation exists.
        /// </summary>
        private bool CanSetRecommendedLength()
        {
            return _recommendedCableLength.HasValue;
        }

        /// <summary>
        /// The basic selection is cleared first, so the list refill that follows the new length
        /// starts from no selection and GetSelectedCable picks the first available cable.
        /// </summary>
        private void OnSetRecommendedLength()
        {
            SelectedBasicCable = null;
            UpdateBasicCableInputLength(_recommendedCableLength);
        }

        #endregion

        #region cable length

        /// <summary>
        /// Picks the basic length in priority order: an explicit recommended length, then the
        /// ConfiguratorLength of the connection's stored basic article, then the controller's
        /// default for the current endpoint.
        /// </summary>
        public void UpdateBasicCableInputLength(double? recommendedLength = null)
        {
            // Callers pass a value only from the recommended-length command; null means restore
            // from the connection.
            if (recommendedLength != null)
            {
                BasicCableInputLength = recommendedLength.Value;
                return;
            }

            // Null when there is no connection, no articles, no basic article or no stored length,
            // and in each case the controller default is used.
            var configuratorLength = Connection?.Articles
                ?.FirstOrDefault(x => x.Type.Equals(ArticleAtConnectionType.BasicDriveCliQCable))?.ConfiguratorLength;

            if (configuratorLength.HasValue)
            {
                BasicCableInputLength = configuratorLength.Value.Value;
            }
            else
            {
                // The BasicCableInputLength setter ignores a value equal to 0.0, so a zero default
                // leaves the previous length in place.
                BasicCableInputLength = _controller.GetDefaultCableLength(EndpointConfigurationData);
            }
        }

        /// <summary>
        /// Restores both extension lengths from the connection's stored extension articles, using 5
        /// when an article or its length is missing.
        /// </summary>
        private void UpdateExtensionCablesInputLength()
        {
            var configuratorLength = Connection?.Articles?.FirstOrDefault(x =>
                x.Type.Equals(ArticleAtConnectionType.FirstExtensionDriveCliQCable))?.ConfiguratorLength;
            // The 5 here matches the fallback that DefaultCableLength uses for extension cables.
            FirstExtensionCableInputLength = configuratorLength.HasValue ? configuratorLength.GetValueOrDefault().Value : 5;

            configuratorLength = Connection?.Articles?.FirstOrDefault(x =>
                x.Type.Equals(ArticleAtConnectionType.SecondExtensionDriveCliQCable))?.ConfiguratorLength;
            SecondExtensionCableInputLength = configuratorLength.HasValue ? configuratorLength.GetValueOrDefault().Value : 5;
        }

        #endregion

        #region Overrides of ViewModelBase

        /// <summary>
        /// Sets the default values and subscribes event listener.
        /// </summary>
        public void Initialize()
        {
            // Connector lists are built and the saved option restored before anything else,
            // because RaiseCableConfigurationHasChanged returns early while
            // ConnectorTypesCollection is null.
            FillUpConnectorTypes();

            // The controller is initialized before the handlers are attached, then
            // CableConfigurationOptionChanged applies the enable flags for the restored option and
            // sends the first basic-cable request.
            _controller.Initialize();
            _controller.BasicCablesHaveChanged += OnBasicCablesHaveChanged;
            _controller.FirstExtensionCablesHaveChanged += OnFirstExtensionCablesHaveChanged;
            _controller.SecondExtensionCablesHaveChanged += OnSecondExtensionCablesHaveChanged;
            CableConfigurationOptionChanged();
        }

        /// <summary>
        /// Mirrors Initialize: the controller is shut down and all three list handlers are
        /// detached.
        /// </summary>
        public void Deinitialize()
        {
            _controller.Deinitialize();
            _controller.BasicCablesHaveChanged -= OnBasicCablesHaveChanged;
            _controller.FirstExtensionCablesHaveChanged -= OnFirstExtensionCablesHaveChanged;
            _controller.SecondExtensionCablesHaveChanged -= OnSecondExtensionCablesHaveChanged;
        }

        /// <summary>
        /// Changing this does not resend the configuration; a later edit or
        /// RaiseCableConfigurationsHaveChanged does that.
        /// </summary>
        public bool ArePortsSelected
        {
            get => _arePortsSelected;
            set => SetProperty(ref _arePortsSelected, value);
        }

        /// <summary>
        /// Cabinet wall crossing choices; null until Initialize fills it.
        /// </summary>
        public ObservableCollection<ComboboxValue> CabinetWallCrossingCollection { get; set; }

        /// <summary>
        /// Extension connector choices shared by the first and second extension boxes; null until
        /// Initialize fills it, which is what blocks controller requests until then.
        /// </summary>
        public ObservableCollection<ComboboxValue> ConnectorTypesCollection { get; set; }

        /// <summary>
        /// These enable flags are plain properties, so CableConfigurationOptionChanged raises their
        /// change notifications itself after setting them all.
        /// </summary>
        public bool IsCabinetWallCrossingEnabled { get; set; }

        public bool Is1StExtConnectorTypeEnabled { get; set; }

        public bool Is2NdExtConnectorTypeEnabled { get; set; }

        /// <summary>
        /// A new wall-crossing type recomputes from the basic cable, using the current basic
        /// length.
        /// </summary>
        public ComboboxValue SelectedBushingCableConnectorType
        {
            get => _selectedBushingCableConnectorType;
            set
            {
                _selectedBushingCableConnectorType = value;
                // This setter raises no property change of its own; programmatic changes go to the
                // backing field and notify separately.
                RaiseCableConfigurationHasChanged(ArticleAtConnectionType.BasicCable, _basicCableInputLength);
            }
        }

        public ComboboxValue Selected1StConnectorType
        {
            get => _selected1StConnectorType;
            set
            {
                _selected1StConnectorType = value;
                // A new first connector type also recomputes from the basic cable.
                RaiseCableConfigurationHasChanged(ArticleAtConnectionType.BasicCable, _basicCableInputLength);
            }
        }

        public ComboboxValue Selected2NdConnectorType
        {
            get => _selected2NdConnectorType;
            set
            {
                _selected2NdConnectorType = value;
                // A new second connector type recomputes from the first extension cable with its
                // current length.
                RaiseCableConfigurationHasChanged(ArticleAtConnectionType.FirstExtensionCable,
                    _firstExtensionCableInputLength);
            }
        }

        public ObservableCollection<CableSelectorItemViewModel> BasicCablesCollection { get; set; }

        /// <summary>
        /// Every assignment notifies the mediator, if present, so the cable selection state is
        /// refreshed even when the same item is set again.
        /// </summary>
        public CableSelectorItemViewModel SelectedBasicCable
        {
            get => _selectedBasicCable;
            set
            {
                SetProperty(ref _selectedBasicCable, value);
                _mediator?.Notify(this, ConfigurationSelectionType.CableSelection);
            }
        }

        /// <summary>
        /// A value equal to 0.0 is ignored; anything else is stored and the basic configuration is
        /// resent.
        /// </summary>
        public double? BasicCableInputLength
        {
            get => _basicCableInputLength;
            set
            {
                // A zero length would not be a usable cable, so it neither changes the field nor
                // reaches the controller.
                if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(0.0, value))
                {
                    SetProperty(ref _basicCableInputLength, value);
                    RaiseCableConfigurationHasChanged(ArticleAtConnectionType.BasicCable, _basicCableInputLength);
                }
            }
        }

        public bool IsFirstExtensionCableEnabled { get; set; }

        public ObservableCollection<CableSelectorItemViewModel> FirstExtensionCablesCollection { get; set; }

        public CableSelectorItemViewModel SelectedFirstExtensionCable
        {
            get => _selectedFirstExtensionCable;
            set
            {
                SetProperty(ref _selectedFirstExtensionCable, value);
                _mediator?.Notify(this, ConfigurationSelectionType.CableSelection);
            }
        }

        /// <summary>
        /// A change is applied only when the value differs from the stored one and is not exactly
        /// 0.0; then a first-extension request is sent.
        /// </summary>
        public double? FirstExtensionCableInputLength
        {
            get => _firstExtensionCableInputLength;
            set
            {
                // Equals(0.0, value) compares the boxed values, so null passes this check while
                // 0.0 is rejected.
                if (!_firstExtensionCableInputLength.Equals(value) && !Equals(0.0, value))
                {
                    SetProperty(ref _firstExtensionCableInputLength, value);
                    RaiseCableConfigurationHasChanged(ArticleAtConnectionType.FirstExtensionCable,
                        _firstExtensionCableInputLength);
                }
            }
        }

        public bool IsSecondExtensionCableEnabled { get; set; }

        public ObservableCollection<CableSelectorItemViewModel> SecondExtensionCablesCollection { get; set; }

        public CableSelectorItemViewModel SelectedSecondExtensionCable
        {
            get => _selectedSecondExtensionCable;
            set
            {
                SetProperty(ref _selectedSecondExtensionCable, value);
                _mediator?.Notify(this, ConfigurationSelectionType.CableSelection);
            }
        }

        public double? SecondExtensionCableInputLength
        {
            get => _secondExtensionCableInputLength;
            set
            {
                if (!_secondExtensionCableInputLength.Equals(value) && !Equals(0.0, value))
                {
                    SetProperty(ref _secondExtensionCableInputLength, value);
                    RaiseCableConfigurationHasChanged(ArticleAtConnectionType.SecondExtensionCable,
                        _secondExtensionCableInputLength);
                }
            }
        }

        /// <summary>
        /// Counts the selection as complete when every cable the current option uses is chosen:
        /// Basic needs the basic cable, UTurn_Basic and Extension_1Cable add the first extension,
        /// Direct_Basic and Extension_2Cables need all three.
        /// </summary>
        public bool AreCablesSelected()
        {
            switch (SelectedCableConfigurationOption)
            {
                case CableConfigurationOptions.Basic:
                    return SelectedBasicCable != null;

                case CableConfigurationOptions.UTurn_Basic:
                case CableConfigurationOptions.Extension_1Cable:
                    return SelectedBasicCable != null && SelectedFirstExtensionCable != null;

                case CableConfigurationOptions.Direct_Basic:
                case CableConfigurationOptions.Extension_2Cables:
                    return SelectedBasicCable != null && SelectedFirstExtensionCable != null &&
                           SelectedSecondExtensionCable != null;
            }

            // Any option not listed above counts as incomplete.
            return false;
        }

        /// <summary>
        /// Empties all three lists and their selections; each selection setter notifies the
        /// mediator, and one more notification follows at the end.
        /// </summary>
        public void ResetResults()
        {
            BasicCablesCollection.Clear();
            SelectedBasicCable = null;
            FirstExtensionCablesCollection.Clear();
            SelectedFirstExtensionCable = null;
            SecondExtensionCablesCollection.Clear();
            SelectedSecondExtensionCable = null;

            _mediator?.Notify(this, ConfigurationSelectionType.CableSelection);
        }

        /// <summary>
        /// Builds the connector configuration from the current option and selected ids; a null
        /// selection, or an id of another type, becomes null through the as casts.
        /// </summary>
        public CableConnectorsConfiguration GetConnectorsConfiguration()
        {
            return _controller.GetConnectorsConfiguration(SelectedCableConfigurationOption,
                _selectedBushingCableConnectorType?.Id as DriveCliqAccessoryType?,
                _selected1StConnectorType?.Id as DriveCliqExtensionConnectorType?,
                _selected2NdConnectorType?.Id as DriveCliqExtensionConnectorType?);
        }

        /// <summary>
        /// Restarts the request chain from the basic cable; new lists for the extensions follow
        /// from the basic and first-extension handlers.
        /// </summary>
        public void RaiseCableConfigurationsHaveChanged()
        {
            RaiseCableConfigurationHasChanged(ArticleAtConnectionType.BasicCable, _basicCableInputLength);
        }

        /// <summary>
        /// Resets every enable flag to false and turns on only those the chosen option uses.
        /// Connectors that option does not use are reset to their first entry by writing the
        /// backing fields, which sends no request, and each is then announced with
        /// OnPropertyChanged. One basic request goes out at the end.
        /// </summary>
        public void CableConfigurationOptionChanged()
        {
            IsCabinetWallCrossingEnabled = false;
            Is1StExtConnectorTypeEnabled = false;
            Is2NdExtConnectorTypeEnabled = false;
            IsFirstExtensionCableEnabled = false;
            IsSecondExtensionCableEnabled = false;
            switch (SelectedCableConfigurationOption)
            {
                case CableConfigurationOptions.Basic:
                    // For Basic, all three connector selections fall back to the first entry and
                    // both extension selections are cleared without notifying the mediator.
                    _selectedBushingCableConnectorType = CabinetWallCrossingCollection?.First();
                    _selected1StConnectorType = ConnectorTypesCollection?.First();
                    _selected2NdConnectorType = ConnectorTypesCollection?.First();
                    OnPropertyChanged(nameof(SelectedBushingCableConnectorType));
                    OnPropertyChanged(nameof(Selected1StConnectorType));
                    OnPropertyChanged(nameof(Selected2NdConnectorType));
                    _selectedFirstExtensionCable = null;
                    _selectedSecondExtensionCable = null;
                    break;

                // Direct_Basic enables the wall crossing, the second connector and both extension
                // cables; only the first connector is reset.
                case CableConfigurationOptions.Direct_Basic:
                    IsCabinetWallCrossingEnabled = true;
                    Is2NdExtConnectorTypeEnabled = true;
                    IsFirstExtensionCableEnabled = true;
                    IsSecondExtensionCableEnabled = true;
                    _selected1StConnectorType = ConnectorTypesCollection?.First();
                    OnPropertyChanged(nameof(Selected1StConnectorType));
                    break;

                // UTurn_Basic uses the wall crossing and the first extension cable; both extension
                // connectors are reset and the second extension selection is cleared.
                case CableConfigurationOptions.UTurn_Basic:
                    IsCabinetWallCrossingEnabled = true;
                    IsFirstExtensionCableEnabled = true;
                    _selected1StConnectorType = ConnectorTypesCollection?.First();
                    _selected2NdConnectorType = ConnectorTypesCollection?.First();
                    OnPropertyChanged(nameof(Selected1StConnectorType));
                    OnPropertyChanged(nameof(Selected2NdConnectorType));
                    _selectedSecondExtensionCable = null;
                    break;

                // Extension_1Cable uses the first connector and the first extension cable; wall
                // crossing and second connector are reset and the second extension selection is
                // cleared.
                case CableConfigurationOptions.Extension_1Cable:
                    Is1StExtConnectorTypeEnabled = true;
                    IsFirstExtensionCableEnabled = true;
                    _selectedBushingCableConnectorType = CabinetWallCrossingCollection?.First();
                    _selected2NdConnectorType = ConnectorTypesCollection?.First();
                    OnPropertyChanged(nameof(SelectedBushingCableConnectorType));
                    OnPropertyChanged(nameof(Selected2NdConnectorType));
                    _selectedSecondExtensionCable = null;
                    break;

                // Extension_2Cables uses both connectors and both extension cables; only the wall
                // crossing is reset.
                case CableConfigurationOptions.Extension_2Cables:
                    Is1StExtConnectorTypeEnabled = true;
                    Is2NdExtConnectorTypeEnabled = true;
                    IsFirstExtensionCableEnabled = true;
                    IsSecondExtensionCableEnabled = true;
                    _selectedBushingCableConnectorType = CabinetWallCrossingCollection?.First();
                    OnPropertyChanged(nameof(SelectedBushingCableConnectorType));
                    break;
            }

            // Raised for every flag because the switch may have changed any of them.
            OnPropertyChanged(nameof(IsCabinetWallCrossingEnabled));
            OnPropertyChanged(nameof(Is1StExtConnectorTypeEnabled));
            OnPropertyChanged(nameof(Is2NdExtConnectorTypeEnabled));
            OnPropertyChanged(nameof(IsFirstExtensionCableEnabled));
            OnPropertyChanged(nameof(IsSecondExtensionCableEnabled));

            RaiseCableConfigurationsHaveChanged();
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Packs the current option, the three connector ids and the given length into one request
        /// for the controller, naming which cable the request is for.
        /// </summary>
        private void RaiseCableConfigurationHasChanged(ArticleAtConnectionType connectionType, double? inputLength)
        {
            // Nothing is sent to the controller until ports are chosen and the connector lists are
            // filled. This also guards the constructor, where connector types are still null and
            // the Id lookups below would throw.
            if (!ArePortsSelected || ConnectorTypesCollection == null)
            {
                return;
            }

            // A null length is replaced by DefaultCableLength for that cable; the basic and
            // first-extension order numbers are passed so the controller can use them for later
            // cables.
            var configurationData = new CableConfigurationData
            {
                ConnectionType = connectionType,
                ConfigurationOption = SelectedCableConfigurationOption,
                BushingCableConnectorType = _selectedBushingCableConnectorType.Id as DriveCliqAccessoryType?,
                FirstExtensionConnectorType = _selected1StConnectorType.Id as DriveCliqExtensionConnectorType?,
                SecondExtensionConnectorType = _selected2NdConnectorType.Id as DriveCliqExtensionConnectorType?,
                CableLength = inputLength ?? DefaultCableLength(connectionType),
                BasicCableOrderNumber = SelectedBasicCable?.OrderNumber,
                FirstExtensionCableOrderNumber = SelectedFirstExtensionCable?.OrderNumber
            };

            // The controller answers through its change events, which refill the lists in the
            // handlers below.
            _controller.RaiseConfigurationHasChanged(EndpointConfigurationData, configurationData);
        }

        /// <summary>
        /// Fallback length when no input length is set: 5 for either extension cable and 1 for
        /// anything else, including the basic cable.
        /// </summary>
        private double DefaultCableLength(ArticleAtConnectionType connectionType)
        {
            if (connectionType == ArticleAtConnectionType.FirstExtensionCable ||
                connectionType == ArticleAtConnectionType.SecondExtensionCable)
            {
                return 5;
            }

            return 1;
        }

        /// <summary>
        /// Refills the basic list, keeps the previous choice where possible, and on the first list
        /// containing the stored basic order number selects that cable instead.
        /// </summary>
        private void OnBasicCablesHaveChanged(object sender, System.EventArgs e)
        {
            var previouslySelectedCable = SelectedBasicCable;
            UpdateCablesCollection(_controller.AvailableBasicCables, BasicCablesCollection);
            SelectedBasicCable = GetSelectedCable(previouslySelectedCable, BasicCablesCollection);

            // Applied only once, and only when the stored order number is present in the list;
            // until then the flag stays false and later refills try again.
            if (!_isBasicCableInitialized && BasicCablesCollection.Any() && BasicCablesCollection.Any(x => x.OrderNumber.Equals(_basicCableDefaultOrderNumber)))
            {
                _isBasicCableInitialized = true;
                SelectedBasicCable =
                    BasicCablesCollection.FirstOrDefault(x => x.OrderNumber == _basicCableDefaultOrderNumber); 
            }

            // Every option other than Basic uses a first extension cable, so a new basic list
            // triggers a first-extension request.
            if (SelectedCableConfigurationOption != CableConfigurationOptions.Basic)
            {
                RaiseCableConfigurationHasChanged(ArticleAtConnectionType.FirstExtensionCable,
                    _firstExtensionCableInputLength);
            }

            // The mediator is notified once more after the selection has settled.
            _mediator?.Notify(this, ConfigurationSelectionType.CableSelection);
        }

        /// <summary>
        /// Same pattern for the first extension: refill, keep or replace the previous choice, then
        /// apply the stored order number once.
        /// </summary>
        private void OnFirstExtensionCablesHaveChanged(object sender, System.EventArgs e)
        {
            var previouslySelectedCable = SelectedFirstExtensionCable;
            UpdateCablesCollection(_controller.Available1StExtensionCables, FirstExtensionCablesCollection);
            SelectedFirstExtensionCable = GetSelectedCable(previouslySelectedCable, FirstExtensionCablesCollection);

            // The flag is set as soon as the list has any items; if the stored order number is not
            // among them the selection becomes null and is not retried.
            if (!_isFirstExtensionCableInitialized && FirstExtensionCablesCollection.Any())
            {
                _isFirstExtensionCableInitialized = true;
                SelectedFirstExtensionCable =
                    FirstExtensionCablesCollection.FirstOrDefault(x =>
                        x.OrderNumber == _firstExtensionCableDefaultOrderNumber);
            }

            // Only Direct_Basic and Extension_2Cables use a second extension cable, so only they
            // continue the chain.
            if (SelectedCableConfigurationOption == CableConfigurationOptions.Direct_Basic ||
                SelectedCableConfigurationOption ==
                CableConfigurationOptions.Extension_2Cables)
            {
                RaiseCableConfigurationHasChanged(ArticleAtConnectionType.SecondExtensionCable,
                    _secondExtensionCableInputLength);
            }

            _mediator?.Notify(this, ConfigurationSelectionType.CableSelection);
        }

        /// <summary>
        /// Last link of the chain: refills the second extension list and sends no further request.
        /// </summary>
        private void OnSecondExtensionCablesHaveChanged(object sender, System.EventArgs e)
        {
            var previouslySelectedCable = SelectedSecondExtensionCable;
            UpdateCablesCollection(_controller.Available2NdExtensionCables, SecondExtensionCablesCollection);
            SelectedSecondExtensionCable = GetSelectedCable(previouslySelectedCable, SecondExtensionCablesCollection);

            // As with the first extension, the stored order number gets one try on the first
            // non-empty list and can leave the selection null.
            if (!_isSecondExtensionCableInitialized && SecondExtensionCablesCollection.Any())
            {
                _isSecondExtensionCableInitialized = true;
                SelectedSecondExtensionCable =
                    SecondExtensionCablesCollection.FirstOrDefault(x =>
                        x.OrderNumber == _secondExtensionCableDefaultOrderNumber);
            }

            _mediator?.Notify(this, ConfigurationSelectionType.CableSelection);
        }

        /// <summary>
        /// Chooses the item to keep selected after a refill: with no previous choice the first
        /// item; otherwise the item with the same order number, then the first whose order number
        /// starts with the previous one's first 12 characters, then the first item.
        /// </summary>
        private CableSelectorItemViewModel GetSelectedCable(CableSelectorItemViewModel previouslySelectedCable, IReadOnlyCollection<CableSelectorItemViewModel> collection)
        {
            // An empty list yields null here and in every fallback below.
            if (previouslySelectedCable == null)
                return collection.FirstOrDefault();

            var cableWithTheSameOrderNumber = collection.FirstOrDefault(x => previouslySelectedCable.OrderNumber.Equals(x.OrderNumber));
            if (cableWithTheSameOrderNumber != null)
                return cableWithTheSameOrderNumber;

            // Matching on the first 12 characters keeps a cable of the same order-number prefix
            // when only the trailing characters change, for example with a different length.
            var baseOrderNumber = previouslySelectedCable.OrderNumber.Substring(0, 12);
            return collection.FirstOrDefault(x => x.OrderNumber.StartsWith(baseOrderNumber)) 
                   ?? collection.FirstOrDefault();
        }

        /// <summary>
        /// Rebuilds the list from the controller's dictionary of cables and lengths; a null
        /// dictionary or list leaves the existing items untouched.
        /// </summary>
        private void UpdateCablesCollection(Dictionary<DriveCliqCable, double> availableCables,
            ObservableCollection<CableSelectorItemViewModel> collection)
        {
            if (availableCables == null || collection == null)
            {
                return;
            }

            // The list is cleared and refilled rather than merged, so callers must capture the
            // previous selection before calling this.
            collection.Clear();
            foreach (var item in availableCables)
            {
                var cable = item.Key;
                var inputLength = item.Value;

                // Bundled cables get a translated prefix in front of their description.
                var prefix = cable.IsBundled ? _sizerGlobalization.GetTranslatedText("ID_DriveCliq_Bundled") + " " : string.Empty;

                // Fixed-length cables show their own length, and stepped cables show the length
                // the controller paired with them. FixedLength is assumed present when the step is
                // Fixed.
                var lengthToShow = GetNumericOutputValue(cable.LengthStep == DriveCliqLengthStep.Fixed ? cable.FixedLength.Value.Value : inputLength);

                // Connectors always holds two entries: module-end text id first, motor-end second.
                collection.Add(new CableSelectorItemViewModel
                {
                    OrderNumber = cable.OrderNumber,
                    OrderNumberWithHyphens = ArticleWithQuantity.AddHyphens(cable.OrderNumber),
                    IsTrailable = cable.IsTrailable,
                    IsBundled = cable.IsBundled,
                    ProviderEndpointId = cable.ProviderEndpointId,
                    Name = prefix + cable.Description,
                    Length = lengthToShow,
                    Connectors = new ObservableCollection<string>
                    {
                        _connectionEnumMapper.GetUITextIdFromEnum(cable.ModuleEndConnector),
                        _connectionEnumMapper.GetUITextIdFromEnum(cable.MotorEndConnector)
                    },
                    Speed = cable.Speed
                });
            }
        }

        /// <summary>
        /// Builds the wall-crossing and connector lists, then restores the option and connector
        /// selections from the connection's saved configuration, or defaults to Basic with first
        /// entries.
        /// </summary>
        private void FillUpConnectorTypes()
        {
            CabinetWallCrossingCollection = new ObservableCollection<ComboboxValue>
            {
                new ComboboxValue(DriveCliqAccessoryType.CabinetBushing,
                    _sizerGlobalization.GetTranslatedText("ID_CabinetBushingRj45")),
                new ComboboxValue(DriveCliqAccessoryType.MountingFlange,
                    _sizerGlobalization.GetTranslatedText("ID_CabinetBushingM12")),
                new ComboboxValue(DriveCliqAccessoryType.MountingFlangeM17,
                    _sizerGlobalization.GetTranslatedText("ID_MountingFlangeM17")),
                new ComboboxValue(DriveCliqAccessoryType.MountingFlangeM17WithHighFrequencyClamp,
                    _sizerGlobalization.GetTranslatedText("ID_MountingFlangeM17WithHighFreqClamp"))
            };
            ConnectorTypesCollection = new ObservableCollection<ComboboxValue>
            {
                new ComboboxValue(DriveCliqExtensionConnectorType.RJ45,
                    _sizerGlobalization.GetTranslatedText("ID_Rj45Coupler")),
                new ComboboxValue(DriveCliqExtensionConnectorType.DC, 
                    _sizerGlobalization.GetTranslatedText("ID_M12")),
                new ComboboxValue(DriveCliqExtensionConnectorType.M17SpeedConnect, 
                    _sizerGlobalization.GetTranslatedText("ID_M17SpeedConnect")),
                new ComboboxValue(DriveCliqExtensionConnectorType.DE, 
                    _sizerGlobalization.GetTranslatedText("ID_M17FullThread"))
            };

            // When either end of the connection is an ALM device, each list is narrowed to its
            // single M12 entry.
            if (Connection?.ModuleEndDevice?.EndpointDevice == EndpointDevice.ALM ||
                Connection?.MotorEndDevice?.EndpointDevice == EndpointDevice.ALM)
            {
                CabinetWallCrossingCollection = new ObservableCollection<ComboboxValue>
                {
                    new ComboboxValue(DriveCliqAccessoryType.MountingFlange,
                        _sizerGlobalization.GetTranslatedText("ID_CabinetBushingM12"))
                };
                ConnectorTypesCollection = new ObservableCollection<ComboboxValue>
                {
                    new ComboboxValue(DriveCliqExtensionConnectorType.DC,
                        _sizerGlobalization.GetTranslatedText("ID_M12"))
                };
            }

            // No saved configuration: Basic with the first entry of each list. Backing fields are
            // written directly so no request is sent before the controller is subscribed.
            if (Connection?.CableConnectorsConfiguration == null)
            {
                SelectedCableConfigurationOption = CableConfigurationOptions.Basic;
                _selectedBushingCableConnectorType = CabinetWallCrossingCollection.First();
                _selected1StConnectorType = ConnectorTypesCollection.First();
                _selected2NdConnectorType = ConnectorTypesCollection.First();
                return;
            }

            // Saved selections that are not in the possibly narrowed lists fall back to the first
            // entry through the two lookup helpers.
            SelectedCableConfigurationOption = Connection.CableConnectorsConfiguration.CableConfigurationOption;
            _selectedBushingCableConnectorType = GetBushingCableConnectorType(CabinetWallCrossingCollection, Connection.CableConnectorsConfiguration.CabinetWallCrossingConnector);
            _selected1StConnectorType = GetExtensionConnectorType(ConnectorTypesCollection, Connection.CableConnectorsConfiguration.FirstExtensionConnector);
            _selected2NdConnectorType = GetExtensionConnectorType(ConnectorTypesCollection, Connection.CableConnectorsConfiguration.SecondExtensionConnector);
        }

        /// <summary>
        /// Returns the entry whose id equals the given accessory type, or the first entry when none
        /// matches, including when the type is null.
        /// </summary>
        private ComboboxValue GetBushingCableConnectorType(IEnumerable<ComboboxValue> collection, DriveCliqAccessoryType? baseType)
        {
            return collection.FirstOrDefault(x => x.Id is DriveCliqAccessoryType type && type == baseType) ?? collection.First();
        }

        /// <summary>
        /// Same lookup for extension connector types, with the same fallback to the first entry.
        /// </summary>
        private ComboboxValue GetExtensionConnectorType(IEnumerable<ComboboxValue> collection, DriveCliqExtensionConnectorType? baseType)
        {
            return collection.FirstOrDefault(x => x.Id is DriveCliqExtensionConnectorType type && type == baseType) ?? collection.First();
        }

        /// <summary>
        /// Takes the order numbers of the connection's stored basic, first-extension and
        /// second-extension cable articles, to be reselected once when each list first arrives.
        /// </summary>
        private void LoadDefaultOrderNumbers()
        {
            _basicCableDefaultOrderNumber = Connection?.Articles?.FirstOrDefault(x =>
                x.Type.Equals(ArticleAtConnectionType.BasicDriveCliQCable))?.OrderNumber;
            // With no stored order number there is nothing to restore, so the one-time reselection
            // is marked done.
            if (_basicCableDefaultOrderNumber == null)
            {
                _isBasicCableInitialized = true;
            }

            _firstExtensionCableDefaultOrderNumber = Connection?.Articles?.FirstOrDefault(x =>
                x.Type.Equals(ArticleAtConnectionType.FirstExtensionDriveCliQCable))?.OrderNumber;
            if (_firstExtensionCableDefaultOrderNumber == null)
            {
                _isFirstExtensionCableInitialized = true;
            }

            _secondExtensionCableDefaultOrderNumber = Connection?.Articles?.FirstOrDefault(x =>
                x.Type.Equals(ArticleAtConnectionType.SecondExtensionDriveCliQCable))?.OrderNumber;
            if (_secondExtensionCableDefaultOrderNumber == null)
            {
                _isSecondExtensionCableInitialized = true;
            }
        }

        /// <summary>
        /// Formats a recommended length for display, or returns the translated not-available text
        /// when there is none.
        /// </summary>
        private string GetRecommendedLengthText(double? length)
        {
            if (!length.HasValue)
                return _sizerGlobalization.GetTranslatedText("ID_DriveOverview_ValueNotAvailable");

            // Invariant culture keeps the decimal separator the same in every UI language.
            return GuiRelevant.Double2String(length.Value, CultureInfo.InvariantCulture) + " " + _sizerGlobalization.GetTranslatedText("ID_Length_m");
        }

        #endregion
    }
}
