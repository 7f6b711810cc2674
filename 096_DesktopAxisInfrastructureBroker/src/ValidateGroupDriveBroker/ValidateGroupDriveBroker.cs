/*
 * Applies the same broker pattern to group-drive validation. The validation service and change
 * observer are kept from the constructor. For each axis, a ValidateGroupDriveBrokerStrategy tied
 * to that axis is wrapped with the service and the base class Logger in a BrokerStateMachine typed
 * on ValidateGroupDriveInput and ValidateGroupDriveResult.
 */
using System.Diagnostics.CodeAnalysis;

using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;

using Shared.Axis.ApplicationServices.VS_ValidateGroupDrive;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Axis.Infrastructure.Broker.ValidateGroupDriveBroker;

[ExcludeFromCodeCoverage]
public class ValidateGroupDriveBroker : BrokerBaseNewGeneration, IValidateGroupDriveBroker
{
    private readonly IVS_ValidateGroupDrive _validationService;
    private readonly IChangeObserver _changeObserver;

    public ValidateGroupDriveBroker(IVS_ValidateGroupDrive validationService, IProject project, IChangeObserver changeObserver, ISizerLogging logging)
        : base(project, changeObserver, logging)
    {
        _validationService = validationService;
        _changeObserver = changeObserver;
    }

    protected override IBrokerStateMachine CreateVSController(IAxis axis)
    {
        // The strategy needs only the axis and the observer; the project goes solely to the base
        // class.
        var strategy = new ValidateGroupDriveBrokerStrategy(axis, _changeObserver);
        return new BrokerStateMachine<IVS_ValidateGroupDrive, ValidateGroupDriveInput, ValidateGroupDriveResult>(_validationService, strategy, Logger);
    }
}
