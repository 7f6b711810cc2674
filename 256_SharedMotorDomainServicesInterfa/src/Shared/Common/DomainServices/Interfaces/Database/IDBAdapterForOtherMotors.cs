/*
 * Database lookups for connections of other motors: identifiers for power and signal connections
 * built from nullable variant, connector and cores, and full lists of power and signal connection
 * datasets.
 */
using System.Collections.Generic;
using Shared.Motor.DomainModel.Enums.AlienMotor;
using Shared.Motor.DomainModel.AlienMotor.Data;

namespace Shared.Common.DomainServices.Interfaces.Database
{
    public interface IDBAdapterForOtherMotors
    {
        string GetMotorIdentifier4PowerConn(PowerCableVariant? variant, PowerCableConnector? connector, string cores);

        string GetMotorIdentifier4SignalConn(SignalType? type, SignalConnector? connector);

        List<OrderNumbers4PowerConn> GetAllDatasets4PowerConn();

        List<OrderNumbers4SignalConn> GetAllDatasets4SignalConn();
    }
}
