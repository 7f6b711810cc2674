using Desktop.DQ.UI.Backend.Interfaces;
using Desktop.DQ.UI.Frontend.Commons.Enums;
using Desktop.DQ.UI.Frontend.Commons.Extensions;
using Desktop.DQ.UI.Frontend.Commons.ViewModels;

using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;

using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.DriveCliq.Dto;
using Shared.Common.DomainModel.Commons.Enums;
using static Shared.Common.DomainModel.Commons.Formatting;
using Shared.Common.DomainServices.Commons.Extensions;
using Shared.Common.Infrastructure.Globalization;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices;
using Shared.DQ.DomainServices.Interfaces.Database;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Input;

namespace Desktop.DQ.UI.Frontend.Commons.ViewModels
{
    /// <summary>
    /// UI ViewModel representing an axis of a DQ(DriveCliq) Endpoint with different axis types in the CLQ topology diagram:
    /// Also includes a flag indicating whether the axis has specific components like a motor, motor encoder, or terminal
    /// module.
    /// </summary>
    public sealed class AxisViewModel : BindableBase
    {
        private readonly AxisForDriveCliq _axisForDriveCliq;

        /// <summary>
        /// Gets the axis GUID.
        /// </summary>
        public string Id => _axisForDriveCliq.Id;

        /// <summary>
        /// Gets the name of the axis.
        /// </summary>
        public string Name => _axisForDriveCliq.Name;

        /// <summary>
        /// Indicates whether the axis has a motor.
        /// </summary>
        public bool HasMotor => _axisForDriveCliq.HasMotor;

        /// <summary>
        /// Indicates whether the axis has a motor encoder.
        /// </summary>
        public bool HasMotorEncoder => MotorEncoder != null;

        /// <summary>
        /// Indicates whether the axis has a terminal module.
        /// </summary>
        public bool HasTerminalModule => TerminalModule != null;

        /// <summary>
        /// Indicates whether the axis has at least one direct measuring system connected.
        /// </summary>
        public bool HasDirectMeasuringSystem => DirectMeasuringSystems?.Any() == true;

        /// <summary>
        /// Gets the motor encoder endpoint view model of this axis.
        /// </summary>
        public EndpointViewModel? MotorEncoder { get; set; }

        /// <summary>
        /// Gets the terminal module endpoint view model of this axis.
        /// </summary>
        public EndpointViewModel? TerminalModule { get; set; }

        /// <summary>
        /// Gets the a collection of direct measuring systems of this axis.
        /// </summary>
        public List<EndpointViewModel> DirectMeasuringSystems { get; }

        /// <summary>
        /// Indicates whether the axis has at least one safety endpoint.
        /// </summary>
        public bool HasSafety => _axisForDriveCliq.SafetyCategory !=  SafetyCategory.None;

        /// <summary>
        /// Initializes a new instance of the <see cref="AxisViewModel"/> class.
        /// </summary>
        /// <param name="axisForDriveCliq">The axis domain object.</param>
        public AxisViewModel(AxisForDriveCliq axisForDriveCliq)
        {
            _axisForDriveCliq = axisForDriveCliq;
            // The list capacity of 2 is only an initial size, so more direct measuring systems can
            // still be added. The list itself can't be replaced, but callers fill it after
            // construction.
            DirectMeasuringSystems = new List<EndpointViewModel>(2);
        }
    }

    /// <summary>
    /// UI ViewModel representing a DriveCliq Endpoint and the logic around it:
    /// Converts it to a properties easier to access in data bindings
    /// </summary>
    public sealed class ConnectionViewModel : BindableBase
    {
        private readonly ValidatedDriveCliqConnection _connection;
        private readonly ISizerGlobalization _globalization;
        private readonly ITopologyController _topologyController;

        /// <summary>
        /// Gets the index to identify and display the connection order.
        /// </summary>
        public int Index { get; }

        /// <summary>
        /// Gets the GUID of the connection.
        /// </summary>
        public string Id => _connection.Id;

        /// <summary>
        /// Gets the endpoint view model on the module side of the connection.
        /// </summary>
        public EndpointViewModel? ModuleEnd { get; }

        /// <summary>
        /// Gets the <see cref="Port"/> of this endpoint.
        /// </summary>
        public Port ModuleEndPort => _connection.ModuleEndPort;

        /// <summary>
        /// Gets the text representation of <see cref="ModuleEndPort"/>.
        /// </summary>
        public string ModuleEndPortText => PortConverter.ToPortText(ModuleEndPort);

        /// <summary>
        /// Gets the tooltip for the module end of this <see cref="ConnectionViewModel"/>.
        /// Returns both the name of the connected device and the port as string.
        /// </summary>
        public string ModuleEndTooltip => GetTooltip(ModuleEnd, ModuleEndPortText);

        /// <summary>
        /// Gets the speed of this connection.
        /// </summary>
        public Speed Speed { get; }

        /// <summary>
        /// Gets the endpoint view model on the motor side of the connection.
        /// </summary>
        public EndpointViewModel? MotorEnd { get; }

        /// <summary>
        /// Gets the <see cref="Port"/> of this endpoint
        /// </summary>
        public Port MotorEndPort => _connection.MotorEndPort;

        /// <summary>
        /// Gets the text representation of <see cref="MotorEndPort"/>.
        /// </summary>
        public string MotorEndPortText => PortConverter.ToPortText(MotorEndPort);

        /// <summary>
        /// Gets the tooltip for the motor end of this <see cref="ConnectionViewModel"/>.
        /// Returns both the name of the connected device and the port as string.
        /// </summary>
        public string MotorEndTooltip => GetTooltip(MotorEnd, MotorEndPortText);

        /// <summary>
        /// Returns whether the connection marked as invalid.
        /// </summary>
        public bool IsInvalid { get; }

        /// <summary>
        /// Gets the length of the cable in meter. If no cable is connected via this connection, <see langword="null"/>.
        /// </summary>
        public double? CableLength { get; }

        /// <summary>
        /// Gets the recommended cable length for this connection, which will be updated when the speed changes.
        /// </summary>
        public double? RecommendedCableLength => _connection.RecommendedCableLength;

        /// <summary>
        /// Gets the <see cref="ICommand"/> that triggers the  <see cref="ITopologyController.SetRecommendedCable"/> function on the backend.
        /// </summary>
        public ICommand SetRecommendedLengthCommand { get; }

        /// <summary>
        /// Gets whether this <see cref="ConnectionViewModel"/>  marked as predefined.
        /// </summary>
        public bool IsPredefined => _connection.IsPredefined;

        /// <summary>
        /// Gets whether this <see cref="ConnectionViewModel"/> has a <see cref="IValidationFlags.ConflictWithPredefined"/> flag.
        /// </summary>
        public bool HasConflictWithPredefined => _connection.ValidationFlags.ConflictWithPredefined;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionViewModel"/> class.
        /// </summary>
        /// <param name="connection">The <see cref="ValidatedDriveCliqConnection"/> linked to this <see cref="ConnectionViewModel"/>.</param>
        /// <param name="moduleEnd">The <see cref="EndpointViewModel"/> to of the module end of this <see cref="ConnectionViewModel"/>.</param>
        /// <param name="motorEnd">The <see cref="EndpointViewModel"/> to of the motor end of this <see cref="ConnectionViewModel"/>.</param>
        /// <param name="index">The index to display the connections order in the connection list.</param>
        /// <param name="cableLength">The length of the cable in meter.</param>
        /// <param name="globalization">The <see cref="ISizerGlobalization"/> to provide complex Frontend-Logic according to the current language.</param>
        /// <param name="topologyController">The <see cref="ITopologyController"/> to provide backend logic triggered by the frontend.</param>
        public ConnectionViewModel(
            ValidatedDriveCliqConnection connection,
            EndpointViewModel? moduleEnd,
            EndpointViewModel? motorEnd,
            int index,
            double? cableLength,
            ISizerGlobalization globalization,
            ITopologyController topologyController)
        {
            ArgumentNullException.ThrowIfNull(connection);

            _connection = connection;
            _topologyController = topologyController;
            _globalization = globalization;
            // Speed is also taken once, from the first article that is a DriveCliq cable. With no
            // such article it is Speed.None.
            Speed = GetConnectionSpeed(connection);

            Index = index;
            ModuleEnd = moduleEnd;
            MotorEnd = motorEnd;
            CableLength = cableLength;
            // Only predefined connections carry a translation key as their comment, so only those
            // are translated. The text is resolved once, in the current culture at construction,
            // and is not refreshed when the language changes.
            Comment = connection.IsPredefined ? globalization.GetTranslatedText(connection.Comment, globalization.GetCurrentCulture(), true) : connection.Comment;
            // This flag is fixed at construction. A change of validation state needs a new
            // ConnectionViewModel, unlike RecommendedCableLength and IsPredefined, which read the
            // connection live.
            IsInvalid = connection.ValidationFlags.HasActiveErrorFlag();
            // Nothing here raises CanExecuteChanged, so the enabled state is only re-evaluated
            // when the command infrastructure asks for it again.
            SetRecommendedLengthCommand = new DelegateCommand<string>(OnSetRecommendedLength, CanSetRecommendedLength);
        }

        private static Speed GetConnectionSpeed(DriveCliqConnection connection)
        {
            // A connection may hold several articles. Only the first DriveCliq cable decides the
            // speed, so article order matters.
            DriveCliqConnectionArticle? cable = connection.Articles
                .FirstOrDefault(article => article.Type.IsDriveCliqCable());

            return cable?.CableSpeed ?? Speed.None;
        }

        private void OnSetRecommendedLength(string connectionId)
        {
            _topologyController.SetRecommendedCable(connectionId);
        }

        private bool CanSetRecommendedLength(string connectionId)
        {
            // The command is disabled for predefined connections, and when no recommended length
            // is known. The id parameter is ignored here, and it is passed through unchanged to
            // the backend in OnSetRecommendedLength.
            return RecommendedCableLength.HasValue && IsPredefined is false;
        }

        /// <summary>
        /// Gets the text to display the <see cref="RecommendedCableLength"/> on the UI.
        /// Returns the length with a dot as decimal mark.
        /// </summary>
        public string RecommendedCableLengthText => RecommendedCableLength.HasValue 
            ? GuiRelevant.Double2String(RecommendedCableLength.Value, CultureInfo.InvariantCulture) 
            : _globalization.GetTranslatedText("ID_NotAvailable", _globalization.GetCurrentCulture(), true);

        /// <summary>
        /// Gets the text to display the <see cref="CableLength"/> (the length of the connected cable) on the UI.
        /// Returns the length with a dot as decimal mark.
        /// </summary>
        public string? CableLengthText => IsPredefined
            ? _globalization.GetTranslatedText("ID_NotAvailable", _globalization.GetCurrentCulture(), true)
            : CableLength.HasValue 
                ? GuiRelevant.Double2String(CableLength.Value, CultureInfo.InvariantCulture) 
                : null;

        private string? _comment;
        /// <summary>
        /// Gets or sets a comment to describe this connection.
        /// </summary>
        public string? Comment
        {
            get => _comment;
            set => SetProperty(ref _comment, value);
        }

        /// <summary>
        /// Returns whether this <see cref="ConnectionViewModel"/> connects two control units.
        /// </summary>
        public bool IsConnectionBetweenControlUnits => 
            ModuleEnd is not null && MotorEnd is not null
            && ModuleEnd.Device.IsControlUnit() && MotorEnd.Device.IsControlUnit();

        private static string GetTooltip(EndpointViewModel? endpoint, string portText)
        {
            // An empty port text also suppresses the tooltip, even when the endpoint is known.
            if (endpoint == null || string.IsNullOrEmpty(portText))
            {
                return string.Empty;
            }

            // Example: an endpoint whose FullName is "CU" and port text "X100" gives "CU : X100".
            return endpoint.FullName + " : " + portText;
        }
    }

    /// <summary>
    /// UI ViewModel representing a DriveCliq Endpoint and the logic around it:
    /// Converts it to a properties easier to access in data bindings.
    /// </summary>
    public class EndpointViewModel : BindableBase
    {
        private readonly DriveCliqEndpoint _endpoint;
        private readonly Shared.Common.Infrastructure.Globalization.ISizerGlobalization _globalization;

        /// <summary>
        /// Gets the GUID of the endpoint.
        /// </summary>
        public string Id => _endpoint.Id;

        /// <summary>
        /// Gets the name of the entity. Use <see cref="EndpointViewModel.LongName"/> for a name that is unambiguously identifiable in a list of a lot of entities
        /// with same <see cref="EndpointDevice"/>s or that are associated to a parent device.
        /// </summary>
        public string Name => _endpoint.EndpointName;

        /// <summary>
        /// Returns a name that is unambiguously identifiable for the entity.
        /// Returns the parent name and the short name if the entity is for a sinamics drive entity that is possibly used multiple times in the diagram.
        /// From the entity otherwise, returns the short name.
        /// </summary>
        public string LongName => GetLongName();

        /// <summary>
        /// Returns the name which matches the placeholder for the tooltip on the UI
        /// For PXU, it returns ParentName : EndpointName.
        /// Otherwise, it returns the EndpointName.
        /// </summary>
        public string FullName => _endpoint.FullName;

        /// <summary>
        /// Returns the name of the parent of the endpoint. Returns null, if no parent is available.
        /// </summary>
        public string ParentName => _endpoint.ParentName;

        /// <summary>
        /// Returns the <see cref="EndpointDevice"/> of this endpoint
        /// </summary>
        public EndpointDevice Device => _endpoint.EndpointDevice;

        /// <summary>
        /// An absent property yields the default of DriveCliqEncoderType.
        /// </summary>
        public DriveCliqEncoderType EncoderType => _endpoint.AdditionalProps
            .GetOrDefault<DriveCliqEncoderType>(EndpointProperties.EncoderType);
        /// <summary>
        /// Returns the <see cref="TypeOfConstruction"/> of this endpoint.
        /// </summary>
        public TypeOfConstruction TypeOfConstruction => _endpoint.TypeOfConstruction;

        /// <summary>
        /// Returns the collection of <see cref="PortViewModel"/> for this <see cref="EndpointViewModel"/> object..
        /// </summary>
        public PortViewModel[] Ports { get; }

        /// <summary>
        /// Returns the grouping ID that this device belongs to. Returns null if no group is present.
        /// </summary>
        public string? GroupId { get; }

        /// <summary>
        /// Returns the <see cref="Visualization"/> type that should be used for this Endpoint in the Topology Diagram.
        /// </summary>
        public Visualization Visualization { get; }

        /// <summary>
        /// Indicates whether the axis has at least one safety endpoint.
        /// </summary>
        public bool HasSafety => _endpoint.HasSafety();

        /// <summary>
        /// Initializes a new instance of the <see cref="EndpointViewModel"/> class.
        /// </summary>
        /// <param name="endpoint">The point domain object.</param>
        /// <param name="globalization">The <see cref="ISizerGlobalization"/> to provide complex Frontend-Logic according to the current language.</param>
        /// <param name="visualization">The visualization used in the Topology Diagram for this Endpoint.</param>
        public EndpointViewModel(DriveCliqEndpoint endpoint, ISizerGlobalization globalization, Visualization visualization)
        {
            ArgumentNullException.ThrowIfNull(endpoint);

            // The endpoint is copied with an empty with-expression, so later reassignment of its
            // record members does not reach this view model. Nested collections and objects are
            // still shared with the original.
            _endpoint = endpoint with { };
            _globalization = globalization;
            // Ports are materialized once here. UpdatePorts changes these same PortViewModel
            // instances in place, and never rebuilds them from the domain ports.
            Ports = CreatePorts(endpoint.Ports).ToArray();
            GroupId = endpoint.GroupingInfo?.GroupId;
            Visualization = visualization;
        }

        private string GetLongName()
        {
            // Device types that can occur many times in a diagram are prefixed with their parent.
            // Example: parent "Axis1" and name "Motor" give "Axis1 > Motor". A null parent name
            // leaves just "> Motor" after the concatenation.
            switch (_endpoint.EndpointDevice.GetDeviceType())
            {
                case EndpointDeviceType.MotorModule:
                case EndpointDeviceType.FrequencyConverterWithCu:
                case EndpointDeviceType.FrequencyConverterWithCua:
                case EndpointDeviceType.Motor:
                case EndpointDeviceType.SensorModule:
                case EndpointDeviceType.ExternalEncoder:
                    return _endpoint.ParentName + " > " + _endpoint.EndpointName;
                default:
                    return _endpoint.EndpointName;
            }
        }

        private IEnumerable<PortViewModel> CreatePorts(IEnumerable<DriveCliqPort> dqPorts)
        {
            return dqPorts
                .Select(dqPort => new PortViewModel
                {
                    Port = dqPort.Port,
                    Globalization = _globalization,
                    Speed = dqPort.Speed
                });
        }

        /// <summary>
        /// Updates the state of the ports in the collection of this <see cref="EndpointViewModel"/> object, according 
        /// to the content of the specified <see cref="DriveCliqPortStateHelper"/> object.
        /// </summary>
        /// <param name="portStateHelper">The <see cref="DriveCliqPortStateHelper"/> object that contains all updated information.</param>
        public void UpdatePorts(DriveCliqPortStateHelper portStateHelper)
        {
            ArgumentNullException.ThrowIfNull(portStateHelper);

            foreach (PortViewModel portViewModel in Ports)
            {
                (string? connectedEndpointName, Port connectedPort) = portStateHelper.GetConnectedPort(Id, portViewModel.Port);

                // A port counts as used exactly when the helper reports a non-empty connected
                // endpoint name. Null and the empty string both mean unused.
                portViewModel.IsUsed = string.IsNullOrEmpty(connectedEndpointName) is false;
                portViewModel.IsReserved = portStateHelper.IsReservedPort(Id, portViewModel.Port);
                portViewModel.IsPredefined = portStateHelper.IsPredefinedPort(Id, portViewModel.Port);

                // The tooltip is updated last because it reads IsReserved, which must already hold
                // the new state for this port.
                portViewModel.UpdateTooltip(Device, connectedEndpointName, connectedPort);
            }
        }
    }

    /// <summary>
    /// UI ViewModel representing a DriveCliq FrequencyConverter Endpoint and the logic around it:
    /// Converts it to a properties easier to access in data bindings.
    /// </summary>
    public sealed class FrequencyConverterViewModel : EndpointViewModel
    {
        /// <summary>
        /// Gets the axis of the frequency converter.
        /// </summary>
        public AxisViewModel Axis { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FrequencyConverterViewModel"/> class.
        /// </summary>
        /// <param name="endpoint">The frequency converter endpoint domain object.</param>
        /// <param name="globalization">The <see cref="ISizerGlobalization"/> to provide complex Frontend-Logic according to the current language.</param>
        /// <param name="visualization">The visualization used in the Topology Diagram for this Endpoint.</param>
        public FrequencyConverterViewModel(
            DriveCliqEndpoint endpoint, 
            ISizerGlobalization globalization,
            Visualization visualization) : base(endpoint, globalization, visualization)
        {
            // Only the master axis is shown. Any further axes of this endpoint get no view model.
            AxisForDriveCliq axis = endpoint.GetAxes().Master;

            Axis = new AxisViewModel(axis);
        }
    }

    /// <summary>
    /// UI ViewModel representing a DriveCliq FrequencyConverterWithCim Endpoint and the logic around it:
    /// Converts it to a properties easier to access in data bindings.
    /// </summary>
    public sealed class FrequencyConverterWithCimViewModel : EndpointViewModel
    {
        /// <summary>
        /// Gets the axis of the frequency converter.
        /// </summary>
        public AxisViewModel Axis { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FrequencyConverterWithCimViewModel"/> class.
        /// </summary>
        /// <param name="endpoint">The frequency converter with CIM endpoint domain object.</param>
        /// <param name="globalization">The <see cref="ISizerGlobalization"/> to provide complex Frontend-Logic according to the current language.</param>
        /// <param name="visualization">The visualization used in the Topology Diagram for this Endpoint.</param>
        public FrequencyConverterWithCimViewModel(
            DriveCliqEndpoint endpoint,
            ISizerGlobalization globalization,
            Visualization visualization) : base(endpoint, globalization, visualization)
        {
            // Only the master axis is shown, as in the plain frequency converter.
            AxisForDriveCliq axis = endpoint.GetAxes().Master;

            Axis = new AxisViewModel(axis);
        }
    }

    /// <summary>
    /// UI ViewModel representing a DriveCliq FrequencyConverterWithCu Endpoint and the logic around it:
    /// Converts it to a properties easier to access in data bindings.
    /// </summary>
    public sealed class FrequencyConverterWithCuViewModel : EndpointViewModel
    {
        /// <summary>
        /// Gets the axis of the frequency converter.
        /// </summary>
        public AxisViewModel Axis { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FrequencyConverterWithCuViewModel"/> class.
        /// </summary>
        /// <param name="endpoint">The frequency converter with CU endpoint domain object.</param>
        /// <param name="globalization">The <see cref="ISizerGlobalization"/> to provide complex Frontend-Logic according to the current language.</param>
        /// <param name="visualization">The visualization used in the Topology Diagram for this Endpoint.</param>
        public FrequencyConverterWithCuViewModel(
            DriveCliqEndpoint endpoint,
            ISizerGlobalization globalization,
            Visualization visualization) : base(endpoint, globalization, visualization)
        {
            // Only the master axis is shown, as in the plain frequency converter.
            AxisForDriveCliq axis = endpoint.GetAxes().Master;

            Axis = new AxisViewModel(axis);
        }
    }

    /// <summary>
    /// UI ViewModel representing a Line Module Endpoint and the logic around it:
    /// Also provides a collection of the internal axes (spindle, feed1, feed2 and feed3).
    /// Converts it to a properties easier to access in data bindings.
    /// </summary>
    public sealed class LineModuleViewModel: EndpointViewModel
    {
        /// <summary>
        /// Provides the endpoint of the VSM module of this line module endpoint if one is connected via
        /// optical IF; <see langword="null"/> otherwise.
        /// </summary>
        public EndpointViewModel? Vsm {get; set;}

        /// <summary>
        /// Gets the collection of internal axes.
        /// </summary>
        public IReadOnlyDictionary<CombiSlotType, AxisViewModel> InternalAxes { get; }

        /// <summary>
        /// Gets the spindle axis. Returns null if it's not found in the collection of internal axes.
        /// </summary>
        public AxisViewModel? Spindle => InternalAxes.GetValueOrDefault(CombiSlotType.Spindle);

        /// <summary>
        /// Gets the feed1 axis. Returns null if it's not found in the collection of internal axes.
        /// </summary>
        public AxisViewModel? Feed1 => InternalAxes.GetValueOrDefault(CombiSlotType.Feed1);

        /// <summary>
        /// Gets the feed2 axis. Returns null if it's not found in the collection of internal axes.
        /// </summary>
        public AxisViewModel? Feed2 => InternalAxes.GetValueOrDefault(CombiSlotType.Feed2);

        /// <summary>
        /// Gets the feed3 axis. Returns null if it's not found in the collection of internal axes.
        /// </summary>
        public AxisViewModel? Feed3 => InternalAxes.GetValueOrDefault(CombiSlotType.Feed3);

        /// <summary>
        /// Returns if the third feed axis is supported.
        /// </summary>
        public bool IsFeed3Supported { get; }

        public LineModuleViewModel(
            DriveCliqEndpoint endpoint,
            ISizerGlobalization globalization,
            Visualization visualization) : base(endpoint, globalization, visualization)
        {
            InternalAxes = new Dictionary<CombiSlotType, AxisViewModel>();

            // The null check has no effect here, because the base constructor already throws on a
            // null endpoint. Without the property, InternalAxes stays an empty dictionary, and
            // every slot accessor returns null.
            if (endpoint is not null)
            {
                // A missing property reads as 0. Feed3 is supported only when at least four
                // internal axes are allowed: a maximum of 4 gives true, and 3 gives false.
                int maxInternalAxisCount = endpoint.AdditionalProps.GetOrDefault<int>(EndpointProperties.MaxInternalAxisCount);
                IsFeed3Supported = maxInternalAxisCount > 3;

                if (endpoint.AdditionalProps.TryGet(EndpointProperties.InternalAxes,
                    out IReadOnlyDictionary<CombiSlotType, AxisForDriveCliq>? internalAxes))
                {
                    // Each domain axis gets its own AxisViewModel, keyed by its slot. Sl1 is read
                    // as Spindle, and Sl2 to Sl4 as Feed1 to Feed3.
                    InternalAxes = internalAxes.Select(x => new { x.Key, Value = new AxisViewModel(x.Value) })
                                               .ToDictionary(x => x.Key, x => x.Value);
                }
            }
        }
    }

    /// <summary>
    /// UI ViewModel representing a Motor Module Endpoint and the logic around it:
    /// Also provides a collection of the Axes which have been separated for easier data binding.
    /// Converts it to a properties easier to access in data bindings.
    /// </summary>
    public sealed class MotorModuleViewModel : EndpointViewModel
    {
        /// <summary>
        /// Gets the collection of axes.
        /// </summary>
        public AxisViewModel[] Axes { get; }

        /// <summary>
        /// Gets the first axis.
        /// </summary>
        public AxisViewModel Axis => Axes[0];

        /// <summary>
        /// Gets the second axis. Returns null if it's not found in the collection of axes.
        /// </summary>
        public AxisViewModel? Axis2 => Axes.ElementAtOrDefault(1);

        /// <summary>
        /// Gets the Axis1 safety flag.
        /// </summary>
        public bool AxisHasSafety => Axis.HasSafety;

        /// <summary>
        /// Gets the Axis2 safety flag.
        /// </summary>
        public bool Axis2HasSafety => Axis2?.HasSafety ?? false;

        public MotorModuleViewModel(
            DriveCliqEndpoint endpoint,
            Shared.Common.Infrastructure.Globalization.ISizerGlobalization globalization,
            Visualization visualization) : base(endpoint, globalization, visualization)
        {
            // Axis reads Axes[0] and throws when the endpoint reports no axes. Axis2 is null when
            // there is only one axis.
            Axes = endpoint.GetAxes().Select(x => new AxisViewModel(x)).ToArray();
        }
    }

    /// <summary>
    /// UI ViewModel representing a DriveCliq Endpoint and the logic around it:
    /// Converts it to a properties easier to access in data bindings.
    /// </summary>
    public sealed class PortViewModel : BindableBase
    {
        /// <summary>
        /// Gets the name of the port.
        /// </summary>
        public Port Port { get; init; }

        /// <summary>
        /// Returns the display text for the <see cref="PortViewModel"/>
        /// </summary>
        public string PortText => PortConverter.ToPortText(Port);

        /// <summary>
        /// Gets a reference to <see cref="ISizerGlobalization"/>.
        /// </summary>
        public ISizerGlobalization Globalization { get; init; }

        private Speed _speed;
        /// <summary>
        /// Gets the <see cref="Speed"/> that can be used via this port.
        /// </summary>
        public Speed Speed
        {
            get => _speed;
            set => SetProperty(ref _speed, value);
        }

        private bool _isUsed;
        /// <summary>
        /// One or more connections is attached to this port.
        /// </summary>
        public bool IsUsed
        {
            get => _isUsed;
            set => SetProperty(ref _isUsed, value);
        }

        private bool _isReserved;
        /// <summary>
        /// Indicates whether this port is reserved.
        /// </summary>
        public bool IsReserved
        {
            get => _isReserved;
            set => SetProperty(ref _isReserved, value);
        }

        private bool _isPredefined;
        /// <summary>
        /// Returns whether this <see cref="PortViewModel"/> is marked as predefined
        /// </summary>
        public bool IsPredefined
        {
            get => _isPredefined;
            set => SetProperty(ref _isPredefined, value);
        }

        private bool _isPlaceholder;
        /// <summary>
        /// Returns whether this <see cref="PortViewModel"/> represents a placeholder endpoint for predefined connections.
        /// </summary>
        public bool IsPlaceholder
        {
            get => _isPlaceholder;
            set => SetProperty(ref _isPlaceholder, value);
        }

        private string? _tooltip;
        /// <summary>
        /// Gets the tooltip for a <see cref="PortViewModel"/>.
        /// </summary>
        public string? Tooltip
        {
            get => _tooltip;
            // The tooltip is set only through UpdateTooltip, so property change notification fires
            // for every update.
            private set => SetProperty(ref _tooltip, value);
        }

        /// <summary>
        /// Update the <see cref="Tooltip"/> property.
        /// </summary>
        /// <param name="endpointDevice">The <see cref="EndpointDevice"/> of the endpoint for the selected port.</param>
        /// <param name="connectedEndpointName">The name of the connected device</param>
        /// <param name="connectedPort">The name of the connected port</param>
        public void UpdateTooltip(
            EndpointDevice endpointDevice,
            string? connectedEndpointName,
            Port connectedPort)
        {
            Tooltip = GetTooltip(endpointDevice, connectedEndpointName, connectedPort);
        }

        private string? GetTooltip(
            EndpointDevice endpointDevice, 
            string? connectedEndpointName, 
            Port connectedPort)
        {
            // A reserved port on a CUI device shows the reservation text even when something is
            // connected. It takes priority over the connected-to tooltip.
            if (endpointDevice == EndpointDevice.Integrated && IsReserved)
            {
                return Globalization.GetTranslatedText(
                    "ID_DriveCliq_Port_ReservedForCui_Tooltip", 
                    Globalization.GetCurrentCulture(), 
                    true);
            }

            if (string.IsNullOrEmpty(connectedEndpointName) is false)
            {
                // The translated text is used as a composite format string, with a single argument
                // "name : port".
                return string.Format(
                    Globalization.GetTranslatedText(
                        "ID_DriveCliq_Port_ConnectedTo_Tooltip", 
                        Globalization.GetCurrentCulture(), 
                        true),
                    connectedEndpointName + " : " + PortConverter.ToPortText(connectedPort));
            }

            // A null tooltip means no tooltip at all, for ports that are neither reserved on a CUI
            // nor connected.
            return null;
        }
    }
}

namespace Desktop.DQ.UI.Frontend.Commons.Factories
{
    /// <summary>
    /// Converts DQ.DomainModel DriveCliqConnections to ConnectionViewModels.
    /// This factory function replaces the old ConversionHelper class.
    /// </summary>
    public class ConnectionViewModelFactory
    {
        private readonly ISizerGlobalization _globalization;
        private readonly IDBAdapterForDriveCliq? _driveCliqDbAdapter;
        private readonly ITopologyController? _topologyController;

        /// <summary>
        /// Used in unit tests and contracts: Only takes relevant services for the used functions.
        /// </summary>
        /// <param name="globalization">Global function to translate frontend text to the correct language.</param>
        public ConnectionViewModelFactory(ISizerGlobalization globalization)
        {
            _globalization = globalization;
        }

        /// <summary>
        /// Used in Editor and TopologyDiagram.
        /// </summary>
        /// <param name="globalization">Global function to translate frontend text to the correct language.</param>
        /// <param name="driveCliqDbAdapter">The database adapter to request the driveCliq cable list on specific dates.</param>
        /// <param name="topologyController">The backend service providing functions like setting the recommended length or changing the speed.</param>
        public ConnectionViewModelFactory(ISizerGlobalization globalization, IDBAdapterForDriveCliq driveCliqDbAdapter, ITopologyController topologyController)
        {
            _globalization = globalization;
            _driveCliqDbAdapter = driveCliqDbAdapter;
            _topologyController = topologyController;
        }

        /// <summary>
        /// Converts DQ.DomainModel DriveCliqConnections to ConnectionViewModels.
        /// </summary>
        /// <param name="connections">Collection of connections that shall be converted.</param>
        /// <param name="endpoints">Collection of endpoints needed to find the connected device for the view models.</param>
        /// <returns>Returns a list of ConnectionViewModels that can directly be used as item source in TopologyLinks list.</returns>
        public IEnumerable<ConnectionViewModel> Create(
            IEnumerable<ValidatedDriveCliqConnection> connections,
            IEnumerable<Desktop.DQ.UI.Frontend.Commons.ViewModels.EndpointViewModel> endpoints)
        {
            // Connections are numbered by creation time, not by their input order; the first
            // connection gets Index 1, because index + 1 is passed. Since the result is lazy,
            // numbering and cable length lookups are recomputed on every enumeration, and later
            // changes to the endpoints collection are seen by it.
            return connections
                .OrderBy(x => x.CreationTime)
                .Select((connection, index) =>
                {
                    double? cableLength = null;

                    // Cable length is looked up only when the connection has articles and a
                    // database adapter was given. Otherwise it stays null, and CableLengthText
                    // then shows nothing for non-predefined connections.
                    if (connection.Articles.Any() && _driveCliqDbAdapter != null)
                    {
                        cableLength = DriveCliqCableHelper.GetCableLengthOfConnection(connection, _driveCliqDbAdapter);
                    }

                    // An endpoint is matched by Id. A missing device, or a device with no matching
                    // view model, leaves that end null, and its tooltip becomes an empty string.
                    // If several endpoints share an Id, the first one wins.
                    EndpointViewModel? moduleEnd = endpoints.FirstOrDefault(x => x.Id == connection.ModuleEndDevice?.Id);
                    EndpointViewModel? motorEnd = endpoints.FirstOrDefault(x => x.Id == connection.MotorEndDevice?.Id);

                    // With the single-argument constructor the topology controller is null. The
                    // command's execute handler would then fail on invocation, so view models from
                    // that factory are only fit for display or for code that never runs
                    // SetRecommendedLengthCommand.
                    return new ConnectionViewModel(connection, moduleEnd, motorEnd, index + 1, cableLength, _globalization, _topologyController!);
                });
        }
    }    
}
