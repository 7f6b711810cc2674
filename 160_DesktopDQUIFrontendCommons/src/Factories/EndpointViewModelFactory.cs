using Desktop.DQ.UI.Frontend.Commons.Enums;
using Desktop.DQ.UI.Frontend.Commons.Extensions;
using Desktop.DQ.UI.Frontend.Commons.ViewModels;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.DQ.DomainServices.Extensions;

namespace Desktop.DQ.UI.Frontend.Commons.Factories;

/// <summary>
/// Represents the factory for creating view models related to DriveCliq endpoints.
/// </summary>
public sealed class EndpointViewModelFactory
{
    #region Fields & Constants

    /// <summary>
    /// Represents the globalization object used for language and culture-specific operations in the application.
    /// </summary>
    private readonly ISizerGlobalization _globalization;

    /// <summary>
    /// Represents a dictionary that holds custom creators for generating endpoint view models.
    /// The dictionary key specifies the type of the endpoint device, and the value is a function
    /// to create the corresponding endpoint view model using the provided DriveCliqEndpoint.
    /// </summary>
    private readonly Dictionary<EndpointDeviceType, Func<DriveCliqEndpoint, EndpointViewModel>> _customCreators;

    #endregion

    #region Life Cycle

    /// <summary>
    /// Initializes a new instance of the EndpointViewModelFactory class with the specified globalization.
    /// </summary>
    /// <param name="globalization">The globalization instance providing localization services.</param>
    public EndpointViewModelFactory(ISizerGlobalization globalization)
    {
        _globalization = globalization;
        // Device types listed here always get a dedicated view model shown at top level; every
        // other type goes through DeafultCreator, where topology and grouping decide the
        // visualization.
        _customCreators =
            new Dictionary<EndpointDeviceType, Func<DriveCliqEndpoint, EndpointViewModel>>
            {
                { EndpointDeviceType.LineModule, LineModuleCreator },
                { EndpointDeviceType.MotorModule, MotorModuleCreator },
                { EndpointDeviceType.FrequencyConverterWithCua, FreqConvWithCuaCreator },
                { EndpointDeviceType.FrequencyConverterWithCu, FreqConvWithCuCreator },
                { EndpointDeviceType.FrequencyConverterWithCim, FreqConvWithCimCreator },
            };
    }

    #endregion

    #region Methods

    /// <summary>
    /// Creates a collection of EndpointViewModel instances based on the given DriveCliqEndpoints.
    /// </summary>
    /// <param name="endpoints">The list of DriveCliqEndpoints to create view models for.</param>
    /// <returns>A collection of EndpointViewModel instances.</returns>
    public IEnumerable<EndpointViewModel> Create(IEnumerable<DriveCliqEndpoint> endpoints)
    {
        ArgumentNullException.ThrowIfNull(endpoints);

        // Materialized first because CreateViewModels is lazy; linking mutates these instances, so
        // enumerating twice would create fresh objects and lose the links.
        var viewModels = CreateViewModels(endpoints).ToArray();
        // Linking needs the complete set, since a nested device may appear before the axis or line
        // module it attaches to.
        LinkNestedViewModels(viewModels);

        return viewModels;
    }

    /// <summary>
    /// Creates view models based on the provided DriveCliqEndpoints.
    /// </summary>
    /// <param name="endpoints">The collection of DriveCliqEndpoints.</param>
    /// <returns>An enumerable collection of EndpointViewModel objects.</returns>
    private IEnumerable<EndpointViewModel> CreateViewModels(IEnumerable<DriveCliqEndpoint> endpoints)
    {
        // Without a main control unit there is no topology to judge nesting by, so the result is
        // empty rather than a partial list.
        var master = endpoints.GetMainControlUnit();
        if(master is null)
        {
            yield break;
        }

        // A single-axis control unit makes a simple topology, in which terminal modules and VSMs
        // stay top level instead of being nested.
        var topologyType = master.EndpointDevice.IsSingleAxisControlUnit()
                               ? TopologyType.SingleAxis
                               : TopologyType.MultiAxis;

        foreach(var endpoint in endpoints)
        {
            var endpointType = endpoint.EndpointDevice.GetDeviceType();
            var creator = _customCreators.GetValueOrDefault(endpointType);

            if(creator != null)
            {
                yield return creator(endpoint);
            }
            else
            {
                // Non-custom devices need the topology and the master id: a control unit is top
                // level only when it is the master itself.
                yield return DeafultCreator(endpoint, topologyType, master.Id);
            }
        }
    }

    #region Create helper methods

    /// <summary>
    /// Create line module view model.
    /// </summary>
    /// <param name="endpoint">Base endpoint.</param>
    /// <returns>A LineModuleViewModel instance.</returns>
    private EndpointViewModel LineModuleCreator(DriveCliqEndpoint endpoint) =>
        new LineModuleViewModel(endpoint, _globalization, Visualization.TopLevel);

    /// <summary>
    /// Create motor module view model.
    /// </summary>
    /// <param name="endpoint">Base endpoint.</param>
    /// <returns>A MotorModuleViewModel instance.</returns>
    private EndpointViewModel MotorModuleCreator(DriveCliqEndpoint endpoint) =>
        new MotorModuleViewModel(endpoint, _globalization, Visualization.TopLevel);

    /// <summary>
    /// Create frequency converter view model.
    /// </summary>
    /// <param name="endpoint">Base endpoint.</param>
    /// <returns>A FrequencyConverterViewModel instance.</returns>
    private EndpointViewModel FreqConvWithCuaCreator(DriveCliqEndpoint endpoint) =>
        new FrequencyConverterViewModel(endpoint, _globalization, Visualization.TopLevel);

    /// <summary>
    /// Create frequency converter view model.
    /// </summary>
    /// <param name="endpoint">Base endpoint.</param>
    /// <returns>A FrequencyConverterWithCuViewModel instance.</returns>
    private EndpointViewModel FreqConvWithCuCreator(DriveCliqEndpoint endpoint) =>
        new FrequencyConverterWithCuViewModel(endpoint, _globalization, Visualization.TopLevel);

    /// <summary>
    /// Create frequency converter view model.
    /// </summary>
    /// <param name="endpoint">Base endpoint.</param>
    /// <returns>A FrequencyConverterWithCimViewModel endpoint.</returns>
    private EndpointViewModel FreqConvWithCimCreator(DriveCliqEndpoint endpoint) =>
        new FrequencyConverterWithCimViewModel(endpoint, _globalization, Visualization.TopLevel);

    /// <summary>
    /// Create default view model.
    /// </summary>
    /// <param name="endpoint">Endpoint to create a view model for.</param>
    /// <param name="topologyType">Topology type.</param>
    /// <param name="masterId">Master control unit id.</param>
    /// <returns>An EndpointViewModel instance.</returns>
    private EndpointViewModel DeafultCreator(DriveCliqEndpoint endpoint,
                                             TopologyType topologyType,
                                             string masterId)
    {
        // Arm order matters: the guarded TerminalModule and Vsm arms must precede their unguarded
        // ones, or grouped devices in a full topology would never reach Nested. Ungrouped devices
        // stay top level because they have no group to attach to. Unlisted types, including
        // non-master control units, get None and are not shown.
        var visualization = endpoint.EndpointDevice.GetDeviceType() switch
                            {
                                EndpointDeviceType.ControlUnit when endpoint.Id == masterId
                                    => Visualization.TopLevel,
                                EndpointDeviceType.TerminalModule when endpoint.GroupingInfo == null
                                    => Visualization.TopLevel,
                                EndpointDeviceType.TerminalModule when topologyType == TopologyType.SingleAxis
                                    => Visualization.TopLevel,
                                EndpointDeviceType.TerminalModule
                                    => Visualization.Nested,
                                EndpointDeviceType.SensorModule
                                    => Visualization.Nested,
                                EndpointDeviceType.Aim
                                    => Visualization.Nested,
                                EndpointDeviceType.Vsm when endpoint.GroupingInfo == null
                                    => Visualization.TopLevel,
                                EndpointDeviceType.Vsm when topologyType == TopologyType.SingleAxis 
                                    => Visualization.TopLevel,
                                EndpointDeviceType.Vsm
                                    => Visualization.Nested,
                                EndpointDeviceType.ExternalEncoder
                                    => Visualization.TopLevel,
                                _ => Visualization.None,
                            };

        return new EndpointViewModel(endpoint, _globalization, visualization);
    }

    /// <summary>
    /// Links the nested view models.
    /// </summary>
    /// <param name="viewModels">The view models.</param>
    private void LinkNestedViewModels(IEnumerable<EndpointViewModel> viewModels)
    {
        // Only Nested models are linked; top-level and None models are left as they are.
        var nestedViewModels = viewModels.Where(x => x.Visualization == Visualization.Nested);

        foreach(var viewModel in nestedViewModels)
        {
            // A sensor module of motor-encoder type fills the axis' motor encoder slot; DMS encoder
            // types are added to the axis' measuring system list. A sensor module matching neither
            // yields no action and stays unlinked.
            Action<EndpointViewModel, IEnumerable<EndpointViewModel>> action = viewModel.Device.GetDeviceType() switch
                         {
                             EndpointDeviceType.TerminalModule => LinkTerminalModule,
                             EndpointDeviceType.SensorModule
                                 when viewModel.EncoderType == DriveCliqEncoderType.MotorEncoder
                                 => LinkMotorEncoder,
                             EndpointDeviceType.SensorModule
                                 when viewModel.EncoderType.IsDms()
                                 => LinkDms,
                             EndpointDeviceType.Aim => LinkDms,
                             EndpointDeviceType.Vsm                   => LinkVsm,
                             _                                        => null,
                         };

            // A nested model whose group matches no axis or line module keeps Nested but is
            // attached nowhere.
            action?.Invoke(viewModel, viewModels);
        }
    }

    /// <summary>
    /// Link vsm.
    /// </summary>
    /// <param name="vsm">A VSM.</param>
    /// <param name="viewModels">View models.</param>
    private void LinkVsm(EndpointViewModel vsm, IEnumerable<EndpointViewModel> viewModels)
    {
        // Matches by group id; with several line modules in the same group, only the first one
        // receives the VSM.
        var lineModule = viewModels.OfType<LineModuleViewModel>()
                                   .FirstOrDefault(x => x.GroupId == vsm.GroupId);

        if(lineModule is not null)
        {
            // Overwrites any earlier VSM, so with several VSMs in one group the last one processed
            // wins.
            lineModule.Vsm = vsm;
        }
    }

    /// <summary>
    /// Link motor encoder.
    /// </summary>
    /// <param name="motorEncoder">Motor encoder.</param>
    /// <param name="viewModels">View models.</param>
    private void LinkMotorEncoder(EndpointViewModel motorEncoder, IEnumerable<EndpointViewModel> viewModels)
    {
        var axis = GetAxis(viewModels, motorEncoder.GroupId);
        if(axis is not null)
        {
            // The first encoder linked to an axis wins; later ones in the same group are ignored,
            // so input order decides.
            axis.MotorEncoder ??= motorEncoder;
        }
    }

    private void LinkDms(EndpointViewModel dms, IEnumerable<EndpointViewModel> viewModels)
    {
        var axis = GetAxis(viewModels, dms.GroupId);
        // The id check keeps a measuring system from being added twice when the axis list already
        // holds it.
        if(axis is not null && axis.DirectMeasuringSystems.Any(x => x.Id == dms.Id) == false)
        {
            axis.DirectMeasuringSystems.Add(dms);
        }
    }

    /// <summary>
    /// Link terminal module.
    /// </summary>
    /// <param name="tm">Terminal module.</param>
    /// <param name="viewModels">View models.</param>
    private void LinkTerminalModule(EndpointViewModel tm, IEnumerable<EndpointViewModel> viewModels)
    {
        var axis = GetAxis(viewModels, tm.GroupId);
        if(axis is not null)
        {
            // As with motor encoders, only the first terminal module in a group is kept.
            axis.TerminalModule ??= tm;
        }
    }

    /// <summary>
    /// Gets the axis by id.
    /// </summary>
    /// <param name="viewModels">All available view models.</param>
    /// <param name="axisId">An axis id.</param>
    /// <returns>The axis view model.</returns>
    private static AxisViewModel GetAxis(IEnumerable<EndpointViewModel> viewModels, string axisId)
    {
        // The nested device's group id is matched against axis ids across all module kinds that
        // own axes, including internal axes of line modules; the first match in this concatenation
        // order wins.
        return viewModels.OfType<MotorModuleViewModel>()
                         .SelectMany(mm => mm.Axes)
                         .Concat(viewModels.OfType<FrequencyConverterViewModel>()
                                           .Select(fc => fc.Axis))
                         .Concat(viewModels.OfType<FrequencyConverterWithCuViewModel>()
                                           .Select(fc => fc.Axis))
                         .Concat(viewModels.OfType<FrequencyConverterWithCimViewModel>()
                                           .Select(fc => fc.Axis))
                         .Concat(viewModels.OfType<LineModuleViewModel>()
                                           .SelectMany(lm => lm.InternalAxes.Values))
                         .FirstOrDefault(axis => axis.Id == axisId);
    }

    #endregion

    #endregion
}
