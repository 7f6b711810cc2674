/*
 * Completes motor endpoints from motor encoder data fetched through the motor database adapter
 * instead of a SizerContext. The order number is stripped of hyphens and split into base number
 * and short options for that lookup. The encoder type then decides the result: the two DRIVE-CLiQ
 * encoder types produce a complete copy with ports built from the encoder data, and any other type
 * produces no result.
 */
using System;
using System.Linq;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons;
using Shared.Database.Infrastructure.Adapters.DriveCliqEndpointCompleters.Extensions/* CompleterExtensions */;
using Shared.Motor.DomainServices.Interfaces.Database;

namespace Shared.Database.Infrastructure.Adapters.DriveCliqEndpointCompleters;
public sealed class MotorEndpointCompleter : IDriveCliqEndpointCompleter
{
    private readonly IDBAdapterForMotors _dbAdapterForMotors;

    public int Priority => int.MinValue;

    public MotorEndpointCompleter(
        IDBAdapterForMotors dbAdapterForMotors)
    {
        _dbAdapterForMotors = dbAdapterForMotors;
    }

    public bool Supports(DriveCliqEndpoint partial)
    {
        ArgumentNullException.ThrowIfNull(partial);

        return partial.EndpointDevice.IsMotor();
    }

    public bool TryFill(DriveCliqEndpoint partial, out DriveCliqEndpoint full)
    {
        ArgumentNullException.ThrowIfNull(partial);

        // Without an order number no encoder lookup is attempted.
        if (string.IsNullOrEmpty(partial.OrderNumber))
        {
            full = null;
            return false;
        }

        var orderNumberHelper = new OrderNumberOperations(ArticleWithQuantity.RemoveHyphens(partial.OrderNumber));
        var motorEncoderData = _dbAdapterForMotors.GetMotorEncoderData(orderNumberHelper.GetOrderNumber(), orderNumberHelper.GetShortOptionsAsString());

        // Property patterns never match null, so missing encoder data falls to the discard arm
        // just like an unsupported encoder type; the OCC arm replaces the partial's additional
        // properties with a new storage holding only its two entries.
        full = motorEncoderData switch
        {
            // Example Motor with internal DRIVE-CLiQ slot
            { EncoderType: EncoderType.DriveCLiQ }
                => partial with
                {
                    IsCabinetInternal = false,
                    Ports = motorEncoderData.CreateDriveCliqPorts().ToArray(),

                    State = EndpointState.Complete,
                },

            // Example 1FR6196
            { EncoderType: EncoderType.DriveCLiQinOCC }
                => partial with
                {
                    IsCabinetInternal = false,
                    Ports = motorEncoderData.CreateDriveCliqPorts().ToArray(),

                    State = EndpointState.Complete,
                    AdditionalProps = new PropertyStorage
                    {
                        { EndpointProperties.EncoderType, DriveCliqEncoderType.MotorEncoder },
                        { EndpointProperties.Id4PredefinedConnections, "Motor encoder via OCC" },
                    },
                },
            _ => null,
        };

        // True exactly when one of the two DRIVE-CLiQ encoder arms matched.
        return full != null;
    }
}
