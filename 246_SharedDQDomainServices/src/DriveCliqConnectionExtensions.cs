/*
 * Extension helpers that test a connection's endpoints by ID, or by ID and port, drop one
 * connection from a sequence, and turn plain connections into validated ones. A null connection
 * never matches, and a null sequence gives null from Except but an empty array from
 * ConvertToValidated.
 */
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainModel;

namespace Shared.DQ.DomainServices;

public static class DriveCliqConnectionExtensions
{
    public static bool HasEndpointWithId(this DriveCliqConnection connection, string endpointId)
    {
        if (connection == null)
        {
            return false;
        }
    
        return connection.ModuleEndDevice?.Id == endpointId ||
               connection.MotorEndDevice?.Id == endpointId;
    }
    
    public static bool HasEndpointWithIdAndPort(this DriveCliqConnection connection, string endpointId, Port port)
    {
        if (connection == null)
        {
            return false;
        }
    
        // ID and port must match on the same side, so a module-side ID paired with a motor-side
        // port gives false.
        return (connection.ModuleEndDevice?.Id == endpointId && connection.ModuleEndPort == port) ||
               (connection.MotorEndDevice?.Id == endpointId && connection.MotorEndPort == port);
    }

    public static IEnumerable<DriveCliqConnection>? Except(this IEnumerable<DriveCliqConnection>? connections, DriveCliqConnection connection)
    {
        return connections?.Where(c => !EqualityComparer<DriveCliqConnection>.Default.Equals(c, connection));
    }

    public static IEnumerable<ValidatedDriveCliqConnection> ConvertToValidated(this IEnumerable<DriveCliqConnection>? connections)
    {
        if (connections == null)
        {
            return Array.Empty<ValidatedDriveCliqConnection>();
        }

        // A sequence already typed as validated connections is returned as the same object,
        // keeping its existing flags.
        if (connections is IEnumerable<ValidatedDriveCliqConnection> values)
        {
            return values;
        }

        // Each other connection gets a new ConnectionValidationFlags instance.
        return connections.Select(x => new ValidatedDriveCliqConnection(x, new ConnectionValidationFlags())).ToArray();
    }
}
