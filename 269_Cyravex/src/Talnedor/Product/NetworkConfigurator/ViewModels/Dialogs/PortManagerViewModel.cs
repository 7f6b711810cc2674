using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Specific.Network;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;
using Cyravex.Windows.Prism;
using Cyravex.Graph;
using Cyravex.Base.SelectionTool.Globalization;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.Dialogs
{
    /// <summary>
    /// ViewModel for choosing a port
    /// </summary>
    public class PortManagerViewModel : ViewModelBase
    {
        private const string ExistingConnectorInfoId = "PortManagerView.ExistingConnector";

        private Article _article;
        private bool _canUsePortChooser;
        private ConfiguratorCore _configuratorCore;
        private Cable _currentCable;
        private Device _device;

        private string _infoTextId;
        internal bool IsBlockedConnector;

        private bool _portIsFullConnected;
        private string _portName;

        private IEnumerable<Plug> _possiblePlugs;
        private string _price;
        private Plug _selectedPlug;
        private bool _useAdditionalPlug;
        private bool _useAssembleCableState;
        private bool _useExistingPlug;
        private bool _useNewPlug;

        public const string LeftPlugConnectionSide = "LeftPlugConnectionSide";
        public const string RightPlugConnectionSide = "RightPlugConnectionSide";

        /// <summary>
        /// Initializes a new instance of the <see cref="PortManagerViewModel"/> class.
        /// New connector will be created
        /// </summary>
        /// <param name="configuratorCore">Solution graph</param>
        /// <param name="port">Current port</param>
        /// <param name="plugConnectionSide">Needed for wire identification, left or right</param>
        public PortManagerViewModel(ConfiguratorCore configuratorCore, Port port, string plugConnectionSide)
        {
            _configuratorCore = configuratorCore;
            CurrentPort = port;
            PlugConnectionSide = plugConnectionSide;
            PortName = port.Name;
            PortTypeGroup = port.PlugTypeGroup;
            _device = _configuratorCore.SolutionGraph.GetParent<Device>((IIdentifiable<string>)port.Source);
            _article = _configuratorCore.SolutionGraph.GetParent<Article>((IIdentifiable<string>)port.Source);
            InvestigateUseOption();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PortManagerViewModel"/> class.
        /// Existing connector will be recreated
        /// </summary>
        /// <param name="configuratorCore">Configurator core</param>
        /// <param name="connectorTuple">Selected connector/physical connection</param>
        /// <param name="plugConnectionSide">Needed for wire identification, left or right</param>
        public PortManagerViewModel(ConfiguratorCore configuratorCore, Tuple<IConnector, PhysicalConnection> connectorTuple, string plugConnectionSide)
        {
            // Only this constructor validates its arguments, because everything below dereferences
            // the tuple and the core.
            if (configuratorCore == null)
            {
                throw new ArgumentNullException(nameof(configuratorCore));
            }

            if (connectorTuple?.Item1 == null || null == connectorTuple.Item2)
            {
                throw new ArgumentNullException(nameof(connectorTuple));
            }

            if (string.IsNullOrEmpty(plugConnectionSide))
            {
                throw new ArgumentNullException(nameof(plugConnectionSide));
            }

            _configuratorCore = configuratorCore;
            PlugConnectionSide = plugConnectionSide;
            CurrentPort = NetworkHelper.GetPort(_configuratorCore.SolutionGraph, connectorTuple.Item1);
            ExistingConnector = connectorTuple.Item1;
            PortName = CurrentPort.Name;
            _device = _configuratorCore.SolutionGraph.GetParent<Device>((IIdentifiable<string>)CurrentPort.Source);

            _article = _configuratorCore.SolutionGraph.GetParent<Article>((IIdentifiable<string>)CurrentPort.Source);
            PortTypeGroup = CurrentPort.PlugTypeGroup;
            var cable = connectorTuple.Item2.TransmissionMedium as Cable;
            var preconfigured = false;
            if (null != cable)
            {
                // Preassembled cables bring their own plug, and this decides the info text and the
                // assemble-cable state.
                preconfigured = _configuratorCore.ProductService.GetArticlePropertyValue(cable.Mlfb, "Preassambled").AsBool();
            }

            // An existing generic Connector, one that is not a Plug, cannot be edited here. The
            // chooser stays off with only an info text, and preassembled cables get their own
            // text.
            if (connectorTuple.Item1 is Connector)
            {
                CanUsePortChooser = false;
                ResetPlugs(preconfigured ? "PortManagerView.PlugFromCable" : ExistingConnectorInfoId);
                return;
            }

            // Sonderkabelungen schränken die Steckerwahl bei einem bereits gewählten Stecker ein (als Bypass ein zweites Kabel)
            // => das Wirken auf den Port mit der vorhandenen Steckerwahl deaktivieren
            if (_configuratorCore.SolutionGraph.GetPhysicalConnections(connectorTuple.Item1).Count(conn => conn.TransmissionMedium != null) > 1)
            {
                ResetPlugs("NetworkConfigurator.Edit.Plug");
                PossiblePlugs = new[] { connectorTuple.Item1 as Plug };
                SelectedPlug = PossiblePlugs.First();
                CanUsePortChooser = false;
                // This flag makes every later SetPredefinedPlug call a no-op, so a cable change
                // cannot replace the locked plug list.
                IsBlockedConnector = true;
                return;
            }

            // From here on the existing connector is a Plug with at most one cabled connection, so
            // the user may change it.
            CanUsePortChooser = true;
            // This fills PossiblePlugs for the cable first, so that the line below can pick the
            // entry whose Mlfb matches the existing plug.
            SetPredefinedPlug(preconfigured, cable);
            // The match is by Mlfb and not by reference, because the list holds new Plug instances
            // from the product data.
            SelectedPlug = PossiblePlugs?.FirstOrDefault(plug => plug.Mlfb == ((Plug)connectorTuple.Item1).Mlfb);
            // Both are set, because changing the plug here always means placing a different plug
            // on the port.
            CanUseNewPlug = UseNewPlug = true;
        }

        /// <summary>
        /// Indicates if preselection is setted
        /// </summary>
        public bool AnyPlugsAvailable
        {
            // The assemble-cable state counts as available even with an empty list, because the
            // plug then comes with the cable and not from the list.
            get { return _useAssembleCableState || (_possiblePlugs != null && _possiblePlugs.Any()); }
        }

        /// <summary>
        /// Current article name
        /// </summary>
        public string ArticleName
        {
            get
            {
                return _article != null ? _configuratorCore.ProductService.GetArticleText(_article.Mlfb, _configuratorCore.LocaleAppComponent.CurrentCulture, null) : null;
            }
        }

        /// <summary>
        /// True if a plug is available
        /// </summary>
        public bool CanUseExistingPlug { get; set; }

        /// <summary>
        /// Indicates, if a new plug can be set in port
        /// </summary>
        public bool CanUseNewPlug { get; set; }

        /// <summary>
        /// Indicates if existing cable is free (not connected) and plug available
        /// </summary>
        public bool CanUsePortChooser
        {
            get
            {
                return _canUsePortChooser;
            }
            set
            {
                _canUsePortChooser = value;
                RaisePropertyChanged(() => CanUsePortChooser);
            }
        }

        /// <summary>
        /// Current physical connection
        /// </summary>
        public PhysicalConnection CurrentPhysicalConnection { get; set; }

        /// <summary>
        /// Current simple port
        /// </summary>
        public Port CurrentPort { get; private set; }

        /// <summary>
        /// Name of current device
        /// </summary>
        public string DeviceName
        {
            get { return _device != null ? _device.Name : null; }
        }

        /// <summary>
        /// Link to existing connector (if available)
        /// </summary>
        internal IConnector ExistingConnector { get; private set; }

        /// <summary>
        /// Text for port info
        /// </summary>
        public string InfoTextId
        {
            get
            {
                return _infoTextId;
            }
            set
            {
                _infoTextId = value;
                RaisePropertyChanged(() => InfoTextId);
            }
        }

        /// <summary>
        /// Is commercial member
        /// </summary>
        public bool IsCommercialMember
        {
            // A price is shown only when the user is both a member and signed in to the mall.
            // Everything is false after Dispose, when the core is null.
            get { return _configuratorCore != null && (_configuratorCore.CommercialService.IsMember() && _configuratorCore.CommercialService.IsSignedInToMall()); }
        }

        /// <summary>
        /// State of cable
        /// </summary>
        public bool IsSelectedCable
        {
            get { return _currentCable != null; }
        }

        /// <summary>
        /// Plug connection side, must be left or right only
        /// </summary>
        public string PlugConnectionSide { get; set; }

        /// <summary>
        /// Name of current port
        /// </summary>
        public string PortName
        {
            get
            {
                return _portName;
            }
            set
            {
                _portName = value;
                RaisePropertyChanged(() => PortName);
            }
        }

        /// <summary>
        /// Plug type group of current port
        /// </summary>
        public string PortTypeGroup { get; }

        /// <summary>
        /// All possible plugs in port combobox
        /// </summary>
        public IEnumerable<Plug> PossiblePlugs
        {
            get
            {
                return _possiblePlugs;
            }

            set
            {
                _possiblePlugs = value;
                RaisePropertyChanged(() => PossiblePlugs);
                RaisePropertyChanged(() => AnyPlugsAvailable);
            }
        }

        /// <summary>
        /// Current price
        /// </summary>
        public string Price
        {
            get
            {
                return _price;
            }
            set
            {
                _price = value;
                RaisePropertyChanged(() => Price);
            }
        }

        /// <summary>
        /// Plug properties
        /// </summary>
        public Plug SelectedPlug
        {
            get
            {
                return _selectedPlug;
            }
            set
            {
                // The field is set before the refresh calls, because they read _selectedPlug and
                // SelectedPlug. The use-flags are updated before the price and the PlugChanged
                // event, so subscribers see flags that match the new plug.
                _selectedPlug = value;
                RefreshPlugChooserType();
                RefreshPlugPrice();
                RaisePropertyChanged(() => SelectedPlug);
                UpdatePlugChanged();
            }
        }

        /// <summary>
        /// Show plug description command
        /// </summary>
        public DelegateCommand ShowDescriptionCommand { get; private set; }

        /// <summary>
        /// Selection of option to choose a new plug
        /// </summary>
        public bool UseAdditionalPlug
        {
            get
            {
                return _useAdditionalPlug;
            }
            set
            {
                _useAdditionalPlug = value;
                RaisePropertyChanged(() => UseAdditionalPlug);
            }
        }

        /// <summary>
        /// Selection of option to use a existing plug
        /// </summary>
        public bool UseExistingPlug
        {
            get
            {
                return _useExistingPlug;
            }
            set
            {
                _useExistingPlug = value;
                RaisePropertyChanged(() => UseExistingPlug);
            }
        }

        /// <summary>
        /// Selection of option to choose a new plug
        /// </summary>
        public bool UseNewPlug
        {
            get
            {
                return _useNewPlug;
            }
            set
            {
                _useNewPlug = value;
                RaisePropertyChanged(() => UseNewPlug);
            }
        }

        /// <summary>
        /// Define items for combobox
        /// </summary>
        private void DefineSuitablePlugs()
        {
            var plugs = PortManagerHelper.GetPossiblePlugs(_configuratorCore.ProductService, _configuratorCore.SolutionGraph, _configuratorCore.GroupService, _article, _currentCable.Mlfb, CurrentPort, false).ToList();

            // No plug fits the cable, so the list and selection are cleared and the reason is
            // shown instead.
            if (!plugs.Any())
            {
                ResetPlugs("PortManagerView.NoSuitableCable");
                return;
            }

            // The old selection is captured before the list is replaced, because replacing
            // PossiblePlugs does not touch SelectedPlug. The prior choice survives a cable change
            // only if the new list holds a plug with the same Mlfb. For example, with old Mlfb A
            // and new list [B, A], A is reselected. With new list [B, C], B is taken.
            var oldSelection = SelectedPlug;
            PossiblePlugs = plugs;

            if (null != oldSelection && PossiblePlugs.Any(plug => plug.Mlfb == oldSelection.Mlfb))
            {
                SelectedPlug = PossiblePlugs.FirstOrDefault(plug => plug.Mlfb == oldSelection.Mlfb);
            }
            else
            {
                SelectedPlug = PossiblePlugs.FirstOrDefault();
            }

            // A valid list was found, so any earlier warning text is cleared.
            InfoTextId = null;
        }

        /// <summary>
        /// Event if plug will be changed
        /// </summary>
        public event Action<Plug> PlugChanged;

        public override void Dispose()
        {
            // The references are cleared so that late callbacks, such as the price callback, see a
            // null core and stop.
            base.Dispose();
            CurrentPort = null;
            _possiblePlugs = null;
            _selectedPlug = null;
            _configuratorCore = null;
            _device = null;
            _article = null;
            _portName = null;
            _price = null;
            _currentCable = null;
            _infoTextId = null;
            IsBlockedConnector = false;
        }

        /// <summary>
        /// Defines finale connector
        /// </summary>
        /// <returns></returns>
        public IConnector GetFinalSelectedConnector()
        {
            // A null result means nothing is to be placed or changed. With no existing connector
            // it means the plug already on the free cable end is reused.
            if (null == ExistingConnector)
            {
                if (UseNewPlug)
                {
                    // With no selection a generic "Plug" connector is created, so a new-plug
                    // choice never yields null.
                    return SelectedPlug ?? (IConnector)SolutionFactory.CreateConnector("Plug");
                }

                if (UseExistingPlug) //Case AssembleCable - use existing Mlfb
                {
                    return null;
                }
            }

            var existingConnector = ExistingConnector as Connector;
            // An existing generic Connector with no selection stays as it is.
            if (null != existingConnector && null == SelectedPlug)
            {
                return null;
            }

            if (null != existingConnector && null != SelectedPlug)
            {
                //Convert connector to plug
                return SelectedPlug;
            }

            var existingPlug = ExistingConnector as Plug;

            // If the existing plug was deselected, it is replaced by a generic "Plug" connector.
            if (null != existingPlug && null == SelectedPlug)
            {
                return SolutionFactory.CreateConnector("Plug");
            }

            // The same Mlfb as the existing plug means no change, so null is returned and the plug
            // is not rebuilt.
            if (null != existingPlug && SelectedPlug.Mlfb == existingPlug.Mlfb)
            {
                //Do nothing, no changes
                return null;
            }

            if (null != existingPlug && SelectedPlug.Mlfb != existingPlug.Mlfb)
            {
                //Change existing plug
                return SelectedPlug;
            }

            return null;
        }

        /// <summary>
        /// Define possible switch of user selection, what can he do
        /// </summary>
        private void InvestigateUseOption()
        {
            // Source differing from Target means the port is already connected to something.
            if (CurrentPort.Source != CurrentPort.Target)
            {
                if (CurrentPort.Target is IConnector)
                {
                    CanUseExistingPlug = false;
                    // Only connections without a transmission medium count. Their plug end is free
                    // and can be reused for the new cable.
                    var physicalConnections = _configuratorCore.SolutionGraph.GetPhysicalConnections(CurrentPort.Connector).Where(conn => conn.TransmissionMedium == null).ToList();

                    if (physicalConnections.Any())
                    {
                        CanUseExistingPlug = true;
                        CurrentPhysicalConnection = physicalConnections.FirstOrDefault();
                    }

                    UseExistingPlug = CanUseExistingPlug;
                }
                else
                {
                    CanUseExistingPlug = false;
                }

                // An occupied port never takes an additional new plug.
                CanUseNewPlug = false;
            }
            else
            {
                CanUseExistingPlug = false;
                CanUseNewPlug = true;
                UseNewPlug = true;
            }

            // With neither option possible the port is fully connected. RefreshPlugChooser then
            // asks the user to remove the existing connection. The early return skips the change
            // notifications for both CanUse flags.
            if (!UseNewPlug && !UseExistingPlug)
            {
                _portIsFullConnected = true;
                return;
            }

            RaisePropertyChanged(() => CanUseExistingPlug);
            RaisePropertyChanged(() => CanUseNewPlug);
        }

        /// <summary>
        /// When callback get commerical data and set price
        /// </summary>
        /// <param name="commercialData"></param>
        private void OnCommercialDataCallback(CommercialData commercialData)
        {
            if (null == commercialData)
            {
                return;
            }

            // The price arrives asynchronously and may come after Dispose has cleared the core, so
            // the late result is dropped.
            if (_configuratorCore == null)
            {
                return;
            }

            // This shows the unit price, that is, the price for a quantity of 1.
            Price = CurrencyHelper.GetDisplayedPrize(commercialData.Currency, commercialData.GetPrice(1), true, false, false);
        }

        /// <summary>
        /// Refresh plug chooser element
        /// </summary>
        private void RefreshPlugChooser()
        {
            // The order of checks matters, because a full port overrides every cable state.
            if (_portIsFullConnected)
            {
                ResetPlugs("PortManagerView.RemoveExistingCableConnection");
                return;
            }

            if (_useAssembleCableState || _currentCable == null)
            {
                CanUsePortChooser = false;
                ResetPlugs(_useAssembleCableState ? "PortManagerView.PlugFromCable" : "PortManagerView.NoPortInfo");
                return;
            }

            // The existing generic Connector blocks the chooser here, while CanUsePortChooser
            // keeps its previous value.
            if (CurrentPort.Connector is Connector)
            {
                ResetPlugs(ExistingConnectorInfoId);
                return;
            }

            CanUsePortChooser = true;

            // Reusing an existing plug offers only the plug at the source of the free connection.
            if (UseExistingPlug && null != CurrentPhysicalConnection)
            {
                PossiblePlugs = new[] { CurrentPhysicalConnection.Source as Plug };
                SelectedPlug = PossiblePlugs.FirstOrDefault();
                InfoTextId = null;
                return;
            }

            // This is cleared so that later code does not refer to the free connection the user
            // did not choose.
            CurrentPhysicalConnection = null;

            // Without a plug type group no suitable plugs can be looked up.
            if (CurrentPort.PlugTypeGroup == null)
            {
                ResetPlugs("PortManagerView.NoPortInfo");
                return;
            }

            DefineSuitablePlugs();
        }

        private void RefreshPlugChooserType()
        {
            if (null == ExistingConnector)
            {
                return;
            }

            // An existing Connector with no selection clears both options, so no plug option is
            // shown as chosen.
            if (null == _selectedPlug && ExistingConnector is Connector)
            {
                UseExistingPlug = false;
                UseNewPlug = false;
                return;
            }

            if (null != _selectedPlug && ExistingConnector is Connector)
            {
                UseNewPlug = true;
                return;
            }

            if (null != _selectedPlug && ExistingConnector is Plug)
            {
                // Choosing the existing plug's Mlfb flips back to "use existing". Any other plug
                // means a new plug, and the other flag is left as it was.
                if (_selectedPlug.Mlfb == ((Plug)ExistingConnector).Mlfb)
                {
                    UseExistingPlug = true;
                }
                else
                {
                    UseNewPlug = true;
                }
            }
        }

        /// <summary>
        /// Refresh plug price
        /// </summary>
        private void RefreshPlugPrice()
        {
            // No service call is made when no price can be shown or nothing is selected. The old
            // Price text is kept.
            if (!IsCommercialMember || null == SelectedPlug)
            {
                return;
            }

            _configuratorCore.CommercialService.GetCommercialDataAsync(SelectedPlug.Mlfb, OnCommercialDataCallback);
        }

        /// <summary>
        /// Reset all old plugs to initial state
        /// </summary>
        /// <param name="infoTextId">info text id</param>
        private void ResetPlugs(string infoTextId)
        {
            PossiblePlugs = null;
            // This goes through the SelectedPlug setter, so the use-flags are refreshed and
            // PlugChanged fires with null.
            SelectedPlug = null;
            InfoTextId = infoTextId;
        }

        /// <summary>
        /// Set predefined plug for wire state and cable if needed
        /// </summary>
        /// <param name="useAssembleCable"></param>
        /// <param name="cable"></param>
        public void SetPredefinedPlug(bool useAssembleCable, Cable cable)
        {
            // Sonderkabelungen schränken die Steckerwahl bei einem bereits gewählten Stecker ein (als Bypass ein zweites Kabel)
            // => das Wirken auf den Port mit der vorhandenen Steckerwahl deaktivieren
            if (IsBlockedConnector)
            {
                return;
            }

            // Both values must be stored before the refresh, because RefreshPlugChooser reads
            // them.
            _useAssembleCableState = useAssembleCable;
            _currentCable = cable;

            RefreshPlugChooser();
        }

        /// <summary>
        /// Update PlugChanged event for connected ViewModels
        /// </summary>
        private void UpdatePlugChanged()
        {
            // The handler is copied first, so an unsubscribe between the check and the call cannot
            // leave a null delegate.
            var plugChanged = PlugChanged;
            if (plugChanged != null)
            {
                plugChanged(SelectedPlug);
            }
        }
    }
}
