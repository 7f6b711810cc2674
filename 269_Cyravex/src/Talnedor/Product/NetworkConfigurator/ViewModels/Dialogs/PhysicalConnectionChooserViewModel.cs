/*
 * Builds a dialog for choosing the physical connection between two ports: a cable area flanked by
 * a left and a right port area. DefineManagerAreas picks the path from the port connection's type.
 * A new connection builds the three areas from its two ports, while an edited one rebuilds them
 * from the cable's connectors in the solution graph. Change events from each area are routed to
 * the popup's RefreshCommands so the accept check runs again. When no cable fits the ports, the
 * dialog switches to an empty expert advice area instead.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Talnedor.Base.UserSelection.Engine;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.Dialogs
{
    /// <summary>
    /// Has no members; in this code an instance is created only by PrepareForExpertAdviceArea, when
    /// no cable can join the two ports.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ExpertAdviceAreaViewModel : ViewModelBase
    {
    }

    /// <summary>
    /// Holds the cable area and the two port areas that the dialog shows, and forwards their change
    /// events to whatever action is stored in RefreshCommands.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class PhysicalConnectionChooserAreaViewModel : ViewModelBase
    {
        /// <summary>
        /// Indexes into the connector list that the solution graph returns for a cable, so the
        /// first connector becomes the left side and the second becomes the right.
        /// </summary>
        private const int LeftConnector = 0;
        private const int RightConnector = 1;
        private readonly ConfiguratorCore _configuratorCore;
        private PortManagerViewModel _leftPortArea;
        private PortManagerViewModel _rightPortArea;
        private CableMangerViewModel _cableArea;
        private bool _defineConnectionManagerRunning;

        public PhysicalConnectionChooserAreaViewModel(ConfiguratorCore configuratorCore)
        {
            _configuratorCore = configuratorCore;
        }

        /// <summary>
        /// Must be assigned before the area handlers fire, because OnCableChanged and OnPlugChanged
        /// invoke it without a null check.
        /// </summary>
        public Action RefreshCommands { get; set; }

        public PortManagerViewModel LeftPortArea
        {
            get => _leftPortArea;
            set
            {
                _leftPortArea = value;

                RaisePropertyChanged(nameof(LeftPortArea));
            }
        }

        public PortManagerViewModel RightPortArea
        {
            get => _rightPortArea;
            set
            {
                _rightPortArea = value;
                RaisePropertyChanged(nameof(RightPortArea));
            }
        }

        public CableMangerViewModel CableArea
        {
            get => _cableArea;
            set
            {
                _cableArea = value;
                RaisePropertyChanged(nameof(CableArea));
            }
        }

        /// <summary>
        /// Requires all three areas to be set already, since it subscribes to their events without
        /// null checks.
        /// </summary>
        private void RegisterEvents()
        {
            LeftPortArea.PlugChanged +=  OnPlugChanged;
            RightPortArea.PlugChanged += OnPlugChanged;
            CableArea.CableChanged += OnCableChanged;
        }

        private void OnCableChanged(bool useAssembleCable, Cable cable)
        {
            this.RefreshCommands();
        }

        private void OnPlugChanged(Plug plug) { this.RefreshCommands(); }

        public bool DefineConnectionManagerRunning
        {
            get => _defineConnectionManagerRunning;
            set
            {
                _defineConnectionManagerRunning = value;
                RaisePropertyChanged(nameof(DefineConnectionManagerRunning));
            }
        }

        /// <summary>
        /// Rebuilds the areas for a cable that already exists. Input that is null or is not a Cable
        /// throws, and so does a cable for which the graph returns no connectors.
        /// </summary>
        public void DefineManagerAreasForExistingConnection(ITransmissionMedium transmissionMedium)
        {
            ArgumentNullException.ThrowIfNull(transmissionMedium, nameof(transmissionMedium));
            var cable = transmissionMedium as Cable;
            if (cable == null)
            {
                throw new ArgumentException("transmission medium is not a cable");
            }
            var connectors = _configuratorCore.SolutionGraph.GetConnectors(cable).ToList();
            if (connectors == null || !connectors.Any())
            {
                throw new Cyravex.Base.Prism.SelectionTool.Helper.NetworkConfiguratorException("no connectors found");
            }

            // Index 1 needs at least two connectors; if the graph returns only one, the list
            // indexer throws here.
            LeftPortArea = new PortManagerViewModel(_configuratorCore, connectors[LeftConnector], "LeftPlugConnectionSide");
            RightPortArea = new PortManagerViewModel(_configuratorCore, connectors[RightConnector], "RightPlugConnectionSide");

            // Reads IsBlockedConnector from the port areas just built, so both port areas must be
            // created before the cable area.
            CableArea = new CableMangerViewModel(_configuratorCore, cable, connectors[0].Item1, LeftPortArea.IsBlockedConnector,
                connectors[1].Item1, RightPortArea.IsBlockedConnector);
            CableArea.InitCableManger();
            // These subscriptions are added after InitCableManger, whereas the new-connection path
            // adds them before that call.
            CableArea.CableChanged += LeftPortArea.SetPredefinedPlug;
            CableArea.CableChanged += RightPortArea.SetPredefinedPlug;

            // Adds the refresh handlers last, so nothing calls RefreshCommands while the areas are
            // still being built.
            RegisterEvents();
        }
    }

    [ExcludeFromCodeCoverage]
    public class PhysicalConnectionChooserViewModel : BasePopupViewModel
    {
        private readonly PortConnection _portConnection;
        private readonly ConfiguratorCore _configuratorCore;

        public PhysicalConnectionChooserViewModel(ConfiguratorCore configuratorCore, PortConnection portConnection)
        {
            _configuratorCore = configuratorCore;
            _portConnection = portConnection;
            // The chooser area always exists from construction, so DefineManagerAreas can set its
            // members without creating it first.
            _physicalConnectionChooserArea = new PhysicalConnectionChooserAreaViewModel(_configuratorCore);
        }

        private bool _acceptButtonVisibility = true;

        public bool AcceptButtonVisibility
        {
            get => _acceptButtonVisibility;
            set
            {
                _acceptButtonVisibility = value;
                RaisePropertyChanged(nameof(AcceptButtonVisibility));
            }
        }

        private bool _cancelButtonVisibility = true;

        public bool CancelButtonVisibility
        {
            get => _cancelButtonVisibility;
            set
            {
                _cancelButtonVisibility = value;
                RaisePropertyChanged(nameof(CancelButtonVisibility));
            }
        }

        private bool _newDeviceButtonVisibility;
        public bool CreateNewDeviceButtonVisibility
        {
            get => _newDeviceButtonVisibility;
            set
            {
                _newDeviceButtonVisibility = value;
                RaisePropertyChanged(nameof(CreateNewDeviceButtonVisibility));
            }
        }

        private ExpertAdviceAreaViewModel _expertAdviceArea;
        public ExpertAdviceAreaViewModel ExpertAdviceArea
        {
            get => _expertAdviceArea;
            set
            {
                // Skips the change notification when the same instance is assigned again; the
                // button visibility setters always raise it.
                if (Equals(_expertAdviceArea, value))
                {
                    return;
                }
                _expertAdviceArea = value;
                RaisePropertyChanged(nameof(ExpertAdviceArea));
            }
        }

        private PhysicalConnectionChooserAreaViewModel _physicalConnectionChooserArea;

        public PhysicalConnectionChooserAreaViewModel PhysicalConnectionChooserArea
        {
            get => _physicalConnectionChooserArea;
            set
            {
                if (Equals(_physicalConnectionChooserArea, value))
                {
                    return;
                }
                _physicalConnectionChooserArea = value;
                RaisePropertyChanged(nameof(PhysicalConnectionChooserArea));
            }
        }

        public void DefineManagerAreas()
        {
            var connectionType = _portConnection.ConnectionConfigTypes;
            // This switch has no default case, so any other ConnectionConfigTypes value leaves the
            // dialog unchanged.
            switch (connectionType)
            {
                case ConnectionConfigTypes.NewConnection:
                    DefineManagerAreasForNewConnection();
                    break;
                case ConnectionConfigTypes.EditConnection:
                    // Set before the areas are built, because the handlers that RegisterEvents
                    // attaches call this action.
                    PhysicalConnectionChooserArea.RefreshCommands = RefreshCommands;
                    PhysicalConnectionChooserArea.DefineManagerAreasForExistingConnection(_portConnection.TransmissionMedium);
                    break;
            }
        }

        /// <summary>
        /// Note that this path never calls RegisterEvents; the plug and cable change handlers are
        /// attached in UpdatePhysicalConnectionChooserArea instead.
        /// </summary>
        private void DefineManagerAreasForNewConnection()
        {
            var leftChooserArea = new PortManagerViewModel(_configuratorCore, _portConnection.LeftPort, "LeftPlugConnectionSide");
            var rightChooserArea = new PortManagerViewModel(_configuratorCore, _portConnection.RightPort, "RightPlugConnectionSide");
            var cableChooserArea = new CableMangerViewModel(_configuratorCore, _portConnection.LeftPort, _portConnection.RightPort);
            // Subscribed before InitCableManger, so any CableChanged event raised during
            // initialisation already reaches both port areas.
            cableChooserArea.CableChanged += leftChooserArea.SetPredefinedPlug;
            cableChooserArea.CableChanged += rightChooserArea.SetPredefinedPlug;
            cableChooserArea.InitCableManger();
            // With no possible cables, the chooser area keeps null cable and port areas. The
            // accept check then skips its cable test, finds the left port area null, and returns
            // false.
            if (!cableChooserArea.AreAnyPossibleCables)
            {
                PrepareForExpertAdviceArea();
                return;
            }
            UpdatePhysicalConnectionChooserArea(cableChooserArea, leftChooserArea, rightChooserArea);
        }

        /// <summary>
        /// Together with the hidden accept button, this offers the new-device button in place of a
        /// connection choice.
        /// </summary>
        private void PrepareForExpertAdviceArea()
        {
            ExpertAdviceArea = new ExpertAdviceAreaViewModel();
            CreateNewDeviceButtonVisibility = true;
            AcceptButtonVisibility = false;
        }

        private void UpdatePhysicalConnectionChooserArea(CableMangerViewModel cableArea, PortManagerViewModel leftPortArea,
                                                         PortManagerViewModel rightPortArea)
        {
            PhysicalConnectionChooserArea.CableArea = cableArea;
            PhysicalConnectionChooserArea.LeftPortArea = leftPortArea;
            PhysicalConnectionChooserArea.RightPortArea = rightPortArea;
            // Besides storing the action, this wires lambdas that call RefreshCommands directly,
            // since this path never calls RegisterEvents.
            PhysicalConnectionChooserArea.RefreshCommands = RefreshCommands;
            cableArea.CableChanged += (useAssembleCable, cable) => RefreshCommands();
            leftPortArea.PlugChanged += plug => RefreshCommands();
            rightPortArea.PlugChanged += plug => RefreshCommands();
        }

        /// <summary>
        /// A missing area counts as incomplete, so accept stays disabled until both port areas are
        /// set.
        /// </summary>
        private static bool IsPortAreaIncomplete(PortManagerViewModel portArea)
        {
            return portArea == null || IsPhysicalConnectionIncomplete(portArea);
        }

        /// <summary>
        /// The side is incomplete only if all three are null; any one of a selected plug, a current
        /// physical connection or an existing connector is enough.
        /// </summary>
        private static bool IsPhysicalConnectionIncomplete(PortManagerViewModel portArea)
        {
            return null == portArea.SelectedPlug
                   && null == portArea.CurrentPhysicalConnection
                   && portArea.ExistingConnector == null;
        }

        /// <summary>
        /// Decides in order: the cable test first, then the assembled-cable shortcut, then both
        /// port sides. For example, a selected cable of length 2.5 with UseAssembleCable false
        /// passes only when each port has a plug, a current connection or an existing connector.
        /// </summary>
        protected override bool OnAcceptCommandCanExecute()
        {
            const double lastCabelLengthConstrain = 0.0;
            // A cable area without a selected cable, or with a length of zero or less, blocks
            // accept; when no cable area is set at all this check is skipped.
            if (PhysicalConnectionChooserArea?.CableArea != null &&
                    (null == PhysicalConnectionChooserArea?.CableArea.SelectedCable
                    || PhysicalConnectionChooserArea?.CableArea.CableLength <= lastCabelLengthConstrain))
            {
                return false;
            }
            // An assembled cable makes the port checks unnecessary, so accept is enabled even if
            // both port areas lack a plug.
            if (PhysicalConnectionChooserArea.CableArea?.UseAssembleCable == true)
            {
                return true;
            }
            // Both sides must be complete; one incomplete port area is enough to keep accept
            // disabled.
            return !IsPortAreaIncomplete(PhysicalConnectionChooserArea.LeftPortArea)
                   && !IsPortAreaIncomplete(PhysicalConnectionChooserArea.RightPortArea);
        }
    }
}
