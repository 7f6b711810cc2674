/*
 * Works out which cable connections can be offered for the selected motor and converter. It
 * returns one CableConnectionInfo per connection kind plus two flags. Invalid input gives a result
 * in which every connection is set to no connection. When a motor is available, the power
 * connection comes from the motor identifier's order number and short options, and one fetched
 * list of signal connections is split into temperature, brake and general signal connections.
 * Without a motor, only a generic power connection is looked up. Machine encoder connections are
 * always worked out from the direct measuring system flags and the encoder count limit.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainModel.Connections;
using Shared.Cable.DomainServices;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Cable.ApplicationServices.SS_GetPossibleConnections;

public class SS_GetPossibleConnections : ServiceBase<GetPossibleConnectionsInput, GetPossibleConnectionsResult>, ISS_GetPossibleConnections
{
    private const int MaxRequestTableSize = 50;

    private readonly IDBAdapterForCables _dbAdapterForCables;

    public SS_GetPossibleConnections(IServiceInfrastructure serviceInfrastructure, IDBAdapterForCables dbAdapterForCables)
        : base(serviceInfrastructure, TaskPriority.High, MaxRequestTableSize)
    {
        _dbAdapterForCables = dbAdapterForCables;
    }

    protected override GetPossibleConnectionsResult JobFunction(GetPossibleConnectionsInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
    {
        if (!CheckInputParameters(input))
        {
            return CreateResultNoConnections();
        }

        // When no motor is available, temperature, brake, signal and DQ keep these
        // default-constructed values. They are not built through
        // CreateCableConnectionInfoNoConnection.
        CableConnectionInfo powerConnection = new();
        CableConnectionInfo temperatureConnection = new();
        CableConnectionInfo brakeConnection = new();
        CableConnectionInfo signalConnection = new();
        CableConnectionInfo dqConnection = new();

        if (input.SelectedProductInfo.SelectionInfoMotor.IsMotorAvailable())
        {
            OrderNumberOperations orderNumberAndOptionsPower = new(input.SelectedProductInfo.SelectionInfoMotor.GetMotorIdentifier4PowerConn());

            var sOrderNumberPower = orderNumberAndOptionsPower.GetOrderNumber();
            var sOptionsPower = orderNumberAndOptionsPower.GetShortOptionsAsString();

            powerConnection = new
                PowerConnectionInfoProvider(_dbAdapterForCables, sOrderNumberPower, sOptionsPower)
                    .GetPowerConnectionInfo();

            // Cancellation is checked after the power lookup, before the result is built and after
            // it is built. A cancelled job throws OperationCanceledException and does not return a
            // partial result.
            cancelToken.ThrowIfCancellationRequested();

            // ToList reads the provider's connections once, so the three filters below scan the
            // same list.
            var possibleSignalConnections = ((ISignalConnectionProvider)new SignalConnectionProvider(_dbAdapterForCables,
                input.SelectedProductInfo.SelectionInfoMotor, input.SelectedProductInfo.SelectionInfoConverter))
                .GetSignalConnections(true).ToList();
            temperatureConnection = FilterAndCreateTemperatureConnectionInfoFrom(possibleSignalConnections);

            brakeConnection = FilterAndCreateBrakeConnectionInfoFrom(possibleSignalConnections);
            signalConnection = FilterAndCreateSignalConnectionInfoFrom(possibleSignalConnections);
            dqConnection = CreateDqConnectionInfo(input.SelectedProductInfo.SelectionInfoMotor.NeedsDqConnection());
        }
        else
        {
            powerConnection = new PowerConnectionInfoProvider(_dbAdapterForCables).GetPowerConnectionInfo();
        }

        var moreIncrementalEncoders = CreateMachineEncoderConnectionInfos(input, out CableConnectionInfo firstMachineEncoderConnection,
            out CableConnectionInfo secondMachineEncoderConnection);


        cancelToken.ThrowIfCancellationRequested();

        var result = new GetPossibleConnectionsResult(
            powerConnection,
            temperatureConnection,
            brakeConnection,
            signalConnection,
            dqConnection,
            input?.SelectedProductInfo?.SelectionInfoMotor?.IsForceVentilated() ?? false,
            firstMachineEncoderConnection,
            secondMachineEncoderConnection,
            moreIncrementalEncoders
        );

        cancelToken.ThrowIfCancellationRequested();

        return result;
    }

    private CableConnectionInfo FilterAndCreateSignalConnectionInfoFrom(List<SignalConnection> allSignalConnections)
    {
        // A connection counts as a general signal connection if it is not a brake, not a
        // temperature type and not UNKNOWN. Only the first match in list order is used; if nothing
        // matches, the result is a no-connection info.
        var signalConnection = allSignalConnections.FirstOrDefault(x =>
            x.ConnectionType != SignalConnectionType.SIG_BRAKE
            && !x.ConnectionType.IsTemperatureConnection()
            && x.ConnectionType != SignalConnectionType.UNKNOWN);

        return CreateSignalConnectionInfo(signalConnection);
    }

    private CableConnectionInfo FilterAndCreateBrakeConnectionInfoFrom(List<SignalConnection> allSignalConnections)
    {
        var brakeConnection = allSignalConnections.FirstOrDefault(x => x.ConnectionType == SignalConnectionType.SIG_BRAKE);

        return CreateSignalConnectionInfo(brakeConnection);
    }

    private CableConnectionInfo FilterAndCreateTemperatureConnectionInfoFrom(List<SignalConnection> allSignalConnections)
    {
        var temperatureConnection = allSignalConnections.FirstOrDefault(x => x.ConnectionType.IsTemperatureConnection());
        return CreateSignalConnectionInfo(temperatureConnection);
    }

    /// <summary>
    /// Turns one signal connection into connection info. Null means no connection, and a custom
    /// disclaimer overrides all cable data. Otherwise the info records whether a tail length
    /// exists, that length (or 0), whether BasicCable is non-empty, and CableTailOnly. For example,
    /// a tail length of 5 with BasicCable set passes true, 5, true and the tail-only flag.
    /// </summary>
    internal CableConnectionInfo CreateSignalConnectionInfo(SignalConnection signalConnection)
    {
        var noConnection = CableConnectionInfo.CreateCableConnectionInfoNoConnection();
        if (signalConnection is null)
        {
            return noConnection;
        }

        if (signalConnection.ShowCustomDisclaimer)
        {
            return CableConnectionInfo.CreateCableConnectionInfoDisclaimerOnly();
        }

        return CableConnectionInfo.CreateCableConnectionInfoValidConnection(signalConnection.CableTailLength is not null, signalConnection.CableTailLength?.Value ?? 0, !string.IsNullOrEmpty(signalConnection.BasicCable),
            signalConnection.CableTailOnly);
    }

    internal CableConnectionInfo CreateDqConnectionInfo(bool hasMotorDqEncoder)
    {
        if (!hasMotorDqEncoder)
        {
            return CableConnectionInfo.CreateCableConnectionInfoNoConnection();
        }

        // A needed DQ connection is valid but has no tail length and no basic cable flag. The
        // machine encoder connections, by contrast, set that flag.
        return CableConnectionInfo.CreateCableConnectionInfoValidConnection(false, 0, false, false);
    }

    /// <summary>
    /// Assigns machine encoder connections from the encoder slots per axis left after a real motor
    /// encoder, filling DMS1 first and then DMS2. It returns whether another machine encoder would
    /// still fit, with a cap of two. Example: MaxCountPerAxis 3 with a real motor encoder leaves 2;
    /// if both systems are created, both connections become valid, the count is 2 and the result is
    /// false. With 3 and no real motor encoder, DMS1 alone gives a count of 1 and the result is
    /// true.
    /// </summary>
    internal static bool CreateMachineEncoderConnectionInfos(
        GetPossibleConnectionsInput input,
        out CableConnectionInfo firstMachineEncoderConnection,
        out CableConnectionInfo secondMachineEncoderConnection)
    {
        // With no encoder evaluation the limit is 0, so maxMachineEncoder is 0 or -1 and no
        // machine encoder connection is created.
        var maxConnectionsForEncoter = input.EncoderEvaluation?.MaxCountPerAxis() ?? 0;
        var motorEncoder = input.SelectedProductInfo.SelectionInfoMotor.GetSelectedMotorEncoderType().IsRealMotorEncoder() ? 1 : 0;
        var maxMachineEncoder = maxConnectionsForEncoter - motorEncoder;
        firstMachineEncoderConnection = CableConnectionInfo.CreateCableConnectionInfoNoConnection();
        var noOfExistingMachineEncoders = 0;
        if (input.DirectMeasuringSystem1Created && noOfExistingMachineEncoders < maxMachineEncoder)
        {
            // DMS1/MD1
            noOfExistingMachineEncoders++;
            firstMachineEncoderConnection = CableConnectionInfo.CreateCableConnectionInfoValidConnection(false, 0, true, false);
        }

        secondMachineEncoderConnection = CableConnectionInfo.CreateCableConnectionInfoNoConnection();
        // DMS2 does not depend on DMS1. If only DMS2 is created and the limit is 1, the second
        // connection is valid and the first stays at no connection.
        if (input.DirectMeasuringSystem2Created && noOfExistingMachineEncoders < maxMachineEncoder)
        {
            noOfExistingMachineEncoders++;
            secondMachineEncoderConnection = CableConnectionInfo.CreateCableConnectionInfoValidConnection(false, 0, true, false);
        }

        return noOfExistingMachineEncoders < 2
               && noOfExistingMachineEncoders < maxMachineEncoder;
    }

    internal GetPossibleConnectionsResult CreateResultNoConnections()
    {
        return new GetPossibleConnectionsResult(
            CableConnectionInfo.CreateCableConnectionInfoNoConnection(),
            CableConnectionInfo.CreateCableConnectionInfoNoConnection(),
            CableConnectionInfo.CreateCableConnectionInfoNoConnection(),
            CableConnectionInfo.CreateCableConnectionInfoNoConnection(),
            CableConnectionInfo.CreateCableConnectionInfoNoConnection(),
            false,
            CableConnectionInfo.CreateCableConnectionInfoNoConnection(),
            CableConnectionInfo.CreateCableConnectionInfoNoConnection(),
            false);
    }

    /// <summary>
    /// Returns false for a null input, missing motor or converter selection info, or a converter
    /// with no selected product. JobFunction then returns the all-no-connection result instead of
    /// throwing.
    /// </summary>
    internal static bool CheckInputParameters(GetPossibleConnectionsInput input)
    {
        if (input?.SelectedProductInfo?.SelectionInfoMotor is null)
        {
            return false;
        }

        if (input?.SelectedProductInfo?.SelectionInfoConverter is null)
        {
            return false;
        }

        if (!input.SelectedProductInfo.SelectionInfoConverter.IsProductSelected())
        {
            return false;
        }

        return true;
    }
}
