/*
 * Connects the control-mode validation service to a single axis. For a given axis, it builds a
 * ValidateControlModesBrokerStrategy from the project, the three per-axis factories and the change
 * observer. It then wraps that strategy, together with the service, in a generic
 * BrokerStateMachine typed on ValidateControlModesInput and ValidateControlModesResult. The
 * project, change observer and logging are also handed to BrokerBaseNewGeneration, whose Logger
 * the state machine receives. All dependencies arrive through the constructor and are held
 * read-only.
 */
using System.Diagnostics.CodeAnalysis;

using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;

using Shared.Axis.ApplicationServices.VS_ValidateControlModes;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;

using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Axis.Infrastructure.Broker.ValidateControlModesBroker;

[ExcludeFromCodeCoverage]
public class ValidateControlModesBroker : BrokerBaseNewGeneration, IValidateControlModesBroker
{
    /// <summary>
    /// The validation service is shared: every state machine this broker creates receives this same
    /// instance.
    /// </summary>
    private readonly IVS_ValidateControlModes _getSupportedControlModesService;
    private readonly IChangeObserver _changeObserver;
    private readonly IProject _project;
    /// <summary>
    /// The three factories are not used by the broker itself; they are only forwarded to each
    /// strategy built in CreateVSController.
    /// </summary>
    private readonly IMotorControlModeProviderForAxisFactory _motorControlModeProviderForAxisFactory;
    private readonly IConverterForAxisFactory _converterControlModeProviderForAxisFactory;
    private readonly ICuDataForAxisFactory _cuControlModeProviderForAxisFactory;

    public ValidateControlModesBroker(IProject project,
        IVS_ValidateControlModes getSupportedControlModesService,
        IMotorControlModeProviderForAxisFactory motorControlModeProviderForAxisFactory,
        IConverterForAxisFactory converterControlModeProviderForAxisFactory,
        ICuDataForAxisFactory cuControlModeProviderForAxisFactory,
        IChangeObserver changeObserver,
        ISizerLogging logging)
        : base(project, changeObserver, logging)
    {
        _project = project;
        _getSupportedControlModesService = getSupportedControlModesService;
        _motorControlModeProviderForAxisFactory = motorControlModeProviderForAxisFactory;
        _converterControlModeProviderForAxisFactory = converterControlModeProviderForAxisFactory;
        _cuControlModeProviderForAxisFactory = cuControlModeProviderForAxisFactory;
        _changeObserver = changeObserver;
    }

    /// <summary>
    /// Each call builds a fresh strategy and state machine for the given axis and nothing is
    /// cached, so two calls for one axis give two independent controllers.
    /// </summary>
    protected override IBrokerStateMachine CreateVSController(IAxis axis)
    {
        var strategy = new ValidateControlModesBrokerStrategy(_project, axis, _motorControlModeProviderForAxisFactory, _converterControlModeProviderForAxisFactory, _cuControlModeProviderForAxisFactory, _changeObserver);
        return new BrokerStateMachine<IVS_ValidateControlModes, ValidateControlModesInput, ValidateControlModesResult>(_getSupportedControlModesService, strategy, Logger);
    }
}
