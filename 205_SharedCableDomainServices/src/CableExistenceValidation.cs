/*
 * Finds which mandatory cable connections (power, signal, brake, temperature) still have no length
 * information. GetMissingCableTypes takes the first entry of each connection type from the
 * supplied list and passes it to a static check for that type. The power check asks the power
 * connection provider whether the connection is cable-tail only. The other three checks share one
 * list of signal connections fetched once from the signal provider. They treat a connection as not
 * missing when the device has no such connection, has only a cable tail or shows a custom
 * disclaimer.
 */
using Shared.Cable.DomainModel;
using Shared.Cable.DomainModel.Connections;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Cable.DomainServices
{
    public class CableExistenceValidation
    {
        private readonly PowerConnectionInfoProvider PowerConnProvider;
        private readonly ISignalConnectionProvider SignalConnProvider;
        /// <summary>
        /// Pairs each connection type with its length info; only the first entry of each type is
        /// looked at.
        /// </summary>
        private readonly IReadOnlyList<(CableConnectionType ConnectionType, ConnectionLengthInfos ConnectionLengthInfos)> Connections;

        public CableExistenceValidation(PowerConnectionInfoProvider powerConnInfoProvider, ISignalConnectionProvider signalConnProvider, IReadOnlyList<(CableConnectionType ConnectionType, ConnectionLengthInfos ConnectionLengthInfos)> connections)
        {
            PowerConnProvider = powerConnInfoProvider;
            SignalConnProvider = signalConnProvider;
            Connections = connections;
        }

        /// <summary>
        /// Get mising cable types, only mandatory cables are included, the missing optional cables are not included, e.g. signal cable for graphic display
        /// Do not check whether the selected cable can connect to the motor or the device!
        /// </summary>
        public IEnumerable<CableConnectionType> GetMissingCableTypes()
        {
            var list = new List<CableConnectionType>();
            // If there is no Power entry, FirstOrDefault returns the default tuple, whose length
            // info is null. IsPowerCableMissing then treats that like an entry without lengths.
            var powerConn = Connections.FirstOrDefault(conn => conn.ConnectionType == CableConnectionType.Power).ConnectionLengthInfos;
            if (IsPowerCableMissing(PowerConnProvider, powerConn))
            {
                list.Add(CableConnectionType.Power);
            }

            // Built into a list once so that the signal, brake and temperature checks all read the
            // same connections.
            var allSignalConnections = SignalConnProvider.GetSignalConnections(true).ToList();
            var signalConn = Connections.FirstOrDefault(conn => conn.ConnectionType == CableConnectionType.Signal).ConnectionLengthInfos;
            if (IsSignalCableMissing(allSignalConnections, signalConn))
            {
                list.Add(CableConnectionType.Signal);
            }

            var brakeConn = Connections.FirstOrDefault(conn => conn.ConnectionType == CableConnectionType.Brake).ConnectionLengthInfos;
            if (IsBrakeCableMissing(allSignalConnections, brakeConn))
            {
                list.Add(CableConnectionType.Brake);
            }

            var tempConn = Connections.FirstOrDefault(conn => conn.ConnectionType == CableConnectionType.Temperature).ConnectionLengthInfos;
            if (IsTempCableMissing(allSignalConnections, tempConn))
            {
                list.Add(CableConnectionType.Temperature);
            }
            // Missing types come back in the fixed order power, signal, brake, temperature; the
            // list is empty when nothing is missing.
            return list;
        }

        internal static bool IsPowerCableMissing(PowerConnectionInfoProvider connProvider, ConnectionLengthInfos powerConnLengthInfo)
        {
            // A cable-tail-only power connection needs no separate cable, so it is never reported
            // as missing.
            var powerConnInfo = connProvider.GetPowerConnectionInfo();
            if (powerConnInfo.IsCableTailOnly)
            {
                return false;
            }

            return powerConnLengthInfo is null;
        }

        internal static bool IsSignalCableMissing(List<SignalConnection> allSignalConnections, ConnectionLengthInfos signalConnLengthInfo)
        {
            // The first connection that is not brake, not temperature and not unknown serves as
            // the general signal connection. A null list or no such entry means no signal cable is
            // required.
            var signalCableConnInfo = allSignalConnections?.FirstOrDefault(x => x.ConnectionType != SignalConnectionType.SIG_BRAKE && x.ConnectionType.IsTemperatureConnection() == false && x.ConnectionType != SignalConnectionType.UNKNOWN);
            if (signalCableConnInfo is null)
            {
                return false;
            }

            // Cable-tail-only and custom-disclaimer connections are exempt, so only a plain
            // connection with null length info counts as missing.
            if (signalCableConnInfo.CableTailOnly)
            {
                return false;
            }

            if (signalCableConnInfo.ShowCustomDisclaimer)
            {
                return false;
            }

            return signalConnLengthInfo is null;
        }

        internal static bool IsBrakeCableMissing(List<SignalConnection> allSignalConnections, ConnectionLengthInfos brakeConnLengthInfo)
        {
            // Applies the same exemption rules as the signal check to the first brake connection.
            var brakeConnInfo = allSignalConnections?.FirstOrDefault(x => x.ConnectionType == SignalConnectionType.SIG_BRAKE);
            if (brakeConnInfo is null)
            {
                return false;
            }

            if (brakeConnInfo.CableTailOnly)
            {
                return false;
            }

            if (brakeConnInfo.ShowCustomDisclaimer)
            {
                return false;
            }

            return brakeConnLengthInfo is null;
        }

        internal static bool IsTempCableMissing(List<SignalConnection> allSignalConnections, ConnectionLengthInfos tempConnLengthInfo)
        {
            // Any connection type that reports itself as a temperature connection qualifies; only
            // the first one found is checked.
            var tempConnInfo = allSignalConnections?.FirstOrDefault(x => x.ConnectionType.IsTemperatureConnection());

            if (tempConnInfo is null)
            {
                return false;
            }
            if (tempConnInfo.CableTailOnly)
            {
                return false;
            }
            if (tempConnInfo.ShowCustomDisclaimer)
            {
                return false;
            }

            return tempConnLengthInfo is null;
        }
    }
}
