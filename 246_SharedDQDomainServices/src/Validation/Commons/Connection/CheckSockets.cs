/*
 * Checks the connectors of a connection's DriveCLiQ cable articles against the connector sets the
 * endpoints allow, and sets SocketTypeMismatch when they disagree. HandleRequest builds a
 * DriveCliqConnectorHandler from the endpoints and the database accessories. Validate then always
 * checks the basic cable and, depending on the configuration option, possibly one extension cable.
 * Each part pairs the allowed module-end and motor-end sets with the connectors of the article's
 * cable, which is looked up by order number. CheckConnectors compares the two, and it also accepts
 * the actual pair in swapped order.
 */
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainModel.Enums;
using Shared.DQ.DomainServices.Interfaces.Database;

namespace Shared.DQ.DomainServices.Validation.Commons.Connection;

/// <summary>
/// Class for validating sockets of all cables, inclusive of extension cables
/// </summary>
public sealed class CheckSockets : PipeBase<ConnectionValidationPipeInput, ConnectionValidationPipeResult>
{
    /// <summary>
    /// Used for two things: the accessory list handed to the connector handler, and cable lookups
    /// by order number.
    /// </summary>
    private readonly IDBAdapterForDriveCliq _driveCliqDbAdapter;

    public CheckSockets(IDBAdapterForDriveCliq driveCliqDbAdapter)
    {
        _driveCliqDbAdapter = driveCliqDbAdapter;
    }

    protected override ConnectionValidationPipeResult HandleRequest(ConnectionValidationPipeInput input,
        ConnectionValidationPipeResult prevResult)
    {
        // Without endpoints, the connector handler has nothing to derive allowed sockets from, so
        // the step is skipped.
        if (input == null! || input.Endpoints == null || input.Connection == null!)
        {
            return prevResult;
        }

        var connectorHandler = new DriveCliqConnectorHandler(input.Endpoints, _driveCliqDbAdapter.GetDriveCliqAccessories());

        var (cable, ext) = Validate(input.Connection, connectorHandler);

        // A failure on either side counts as a mismatch. This step assigns the flag outright, so a
        // true value from before can be cleared here.
        prevResult.Flags.SocketTypeMismatch = !cable || !ext;
        return prevResult;
    }

    private (bool, bool) Validate(DriveCliqConnection connection, DriveCliqConnectorHandler connectorHandler)
    {
        // `cable` always comes from the basic cable's first connector check. `ext` starts as the
        // basic cable's second check and may be replaced below.
        var (cable, ext) = ValidateBasicPart(connection, connectorHandler);
        switch (connection.CableConnectorsConfiguration.CableConfigurationOption)
        {
            case CableConfigurationOptions.Basic:
                break;
            case CableConfigurationOptions.Extension_1Cable:
            case CableConfigurationOptions.UTurn_Basic:
                // For these options, the basic cable's second result is discarded in favour of the
                // first extension cable's second result.
                ext = ValidateFirstExtPart(connection, connectorHandler).Item2;
                break;
            case CableConfigurationOptions.Extension_2Cables:
            case CableConfigurationOptions.Direct_Basic:
                ext = ValidateSecondExtPart(connection, connectorHandler).Item2;
                break;
            default:
                // An unknown option escapes HandleRequest as a NotSupportedException rather than
                // setting any flag.
                throw new NotSupportedException($"Cable configuration: {connection.CableConnectorsConfiguration.CableConfigurationOption} is not supported");
        }

        return (cable, ext);
    }

    private (bool, bool) ValidateBasicPart(DriveCliqConnection connection, DriveCliqConnectorHandler connectorHandler)
    {
        var pair = connectorHandler.GetDriveCliqConnectorsForBasicCable(
            connection.ModuleEndDevice?.Id, connection.ModuleEndPort,
            connection.MotorEndDevice?.Id, connection.MotorEndPort,
            connection.CableConnectorsConfiguration.CableConfigurationOption,
            connection.CableConnectorsConfiguration.CabinetWallCrossingConnector,
            connection.CableConnectorsConfiguration.FirstExtensionConnector);
        // The basic part compares against the BasicDriveCliQCable article. Each extension part
        // below uses its own article type.
        var actual = GetCableConnectors(connection, ArticleAtConnectionType.BasicDriveCliQCable);
        return CheckConnectors(new ConnectorValidationInput(pair, actual));
    }


    private (bool, bool) ValidateFirstExtPart(DriveCliqConnection connection, DriveCliqConnectorHandler connectorHandler)
    {
        var pair = connectorHandler.GetDriveCliqConnectorsForFirstExtensionCable(connection.MotorEndDevice?.Id, connection.MotorEndPort,
            connection.CableConnectorsConfiguration.CableConfigurationOption,
            connection.CableConnectorsConfiguration.CabinetWallCrossingConnector,
            connection.CableConnectorsConfiguration.FirstExtensionConnector,
            connection.CableConnectorsConfiguration.SecondExtensionConnector);
        var actual = GetCableConnectors(connection, ArticleAtConnectionType.FirstExtensionDriveCliQCable);
        return CheckConnectors(new ConnectorValidationInput(pair, actual));
    }

    private (bool, bool) ValidateSecondExtPart(DriveCliqConnection connection, DriveCliqConnectorHandler connectorHandler)
    {
        var pair = connectorHandler.GetDriveCliqConnectorsForSecondExtensionCable(
            connection.MotorEndDevice?.Id, connection.MotorEndPort,
            connection.CableConnectorsConfiguration.CableConfigurationOption,
            connection.CableConnectorsConfiguration.SecondExtensionConnector);

        var actual = GetCableConnectors(connection, ArticleAtConnectionType.SecondExtensionDriveCliQCable);
        return CheckConnectors(new ConnectorValidationInput(pair, actual));
    }


    private (DriveCliqConnector, DriveCliqConnector) GetCableConnectors(DriveCliqConnection connection,
        ArticleAtConnectionType cableType)
    {
        // Only the first article of the requested type is used. A missing article or an empty
        // order number leads to no cable lookup.
        string? orderNumber = connection.Articles.FirstOrDefault(x => x.Type == cableType)?.OrderNumber;

        var cable = !string.IsNullOrEmpty(orderNumber)
            ? _driveCliqDbAdapter.GetDriveCliqCableByOrderNumber(orderNumber)
            : null;

        // When no cable is found, both ends become None, which IsValidConnector always accepts.
        DriveCliqConnector moduleEndConnector = cable?.ModuleEndConnector ?? DriveCliqConnector.None;
        DriveCliqConnector motorEndConnector = cable?.MotorEndConnector ?? DriveCliqConnector.None;

        return (moduleEndConnector, motorEndConnector);
    }

    /// <summary>
    /// Example: possible ({X},{Y}) against actual (Y,X) fails straight, but the swapped check
    /// passes both and returns (true,true). If the swapped check passes at least one side, its pair
    /// replaces the straight one entirely. So straight (true,false) with swapped (false,true)
    /// yields (false,true).
    /// </summary>
    private static (bool, bool) CheckConnectors(ConnectorValidationInput input)
    {
        bool connectorsValid = IsValidConnector(input.Possible.Item1, input.Actual.Item1);
        bool extConnectorsValid = IsValidConnector(input.Possible.Item2, input.Actual.Item2);

        if (!connectorsValid || !extConnectorsValid)
        {
            bool connectorsValidReversed = IsValidConnector(input.Possible.Item1, input.Actual.Item2);
            bool extConnectorsValidReversed = IsValidConnector(input.Possible.Item2, input.Actual.Item1);

            if (connectorsValidReversed || extConnectorsValidReversed)
            {
                connectorsValid = connectorsValidReversed;
                extConnectorsValid = extConnectorsValidReversed;
            }
        }

        return (connectorsValid, extConnectorsValid);
    }

    private static bool IsValidConnector(IEnumerable<DriveCliqConnector> possibleConnectors,
        DriveCliqConnector actualConnector)
    {
        // A None connector is treated as valid, so an absent cable never causes a mismatch by
        // itself.
        if (actualConnector != DriveCliqConnector.None && !possibleConnectors.Contains(actualConnector))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Possible holds the allowed connector sets and Actual the cable's connectors, each ordered as
    /// module end then motor end.
    /// </summary>
    private record struct ConnectorValidationInput((IEnumerable<DriveCliqConnector>, IEnumerable<DriveCliqConnector>) Possible, (DriveCliqConnector, DriveCliqConnector) Actual);
}
