/*
 * Flags a connection where one end is a VSM and the other end is not an allowed target: the target
 * must be a frequency converter with CIM, and the cable must sit on that converter's last downlink
 * port.
 */
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DQ.DomainServices.Extensions;
using Shared.DQ.DomainServices.Validation.Commons.Connection;
using System.Diagnostics.CodeAnalysis;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.DQ.DomainServices.Validation.SingleAxis.Connection;

/// <summary>
/// DQ-SPEC: V15
/// </summary>
public sealed class CheckSingleAxisVsmTarget : PipeBase<ConnectionValidationPipeInput, ConnectionValidationPipeResult>
{
    protected override ConnectionValidationPipeResult HandleRequest(ConnectionValidationPipeInput input, ConnectionValidationPipeResult prevResult)
    {
        if (CheckInput(input) is false)
        {
            return prevResult;
        }

        var moduleEndDevice = input.Connection.ModuleEndDevice!; // not null check is already done above
        var moduleEndPort = input.Connection.ModuleEndPort!;
        var motorEndDevice = input.Connection.MotorEndDevice!;
        var motorEndPort = input.Connection.MotorEndPort!;

        // The flag is written only when an end is a VSM, so for other connections it keeps
        // whatever earlier rules set; if both ends are VSMs, the second check overwrites the
        // first.
        if (moduleEndDevice.EndpointDevice.IsVsm())
        {
            prevResult.Flags.WrongVsmTarget = !IsValidTarget(motorEndDevice, motorEndPort);
        }
        if (motorEndDevice.EndpointDevice.IsVsm())
        {
            prevResult.Flags.WrongVsmTarget = !IsValidTarget(moduleEndDevice, moduleEndPort);
        }

        return prevResult;
    }

    /// <summary>
    /// Ports are not required here, so a null port is passed on to IsValidTarget and compared
    /// against the last downlink port as it is.
    /// </summary>
    private static bool CheckInput([NotNullWhen(true)] ConnectionValidationPipeInput? input)
    {
        return input is not null
               && input.Connection is not null
               && input.Connection.ModuleEndDevice is not null
               && input.Connection.MotorEndDevice is not null;
    }

    private static bool IsValidTarget(DriveCliqEndpoint target, Port? targetPort)
    {
        return target.EndpointDevice.IsFrequencyConverterWithCim() && targetPort == target.GetDownlinkPorts().Last();
    }
}
