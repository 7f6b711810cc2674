/*
 * Builds the DRIVE-CLiQ connections that are predefined for a frequency converter. The database
 * adapter is asked for connection records, keyed by the converter's order number and short
 * options. Each record's module-end and motor-end ids are then matched against the endpoints'
 * Id4PredefinedConnections property. Matched pairs become connections flagged as predefined.
 * Equality and hashing look only at FreqConvDqInfo and ignore the adapter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Interfaces;
using Shared.DQ.DomainServices.Interfaces.Database;

namespace Shared.DQ.DomainServices.Providers;

public sealed class PredefinedConnectionsProvider : IEquatable<PredefinedConnectionsProvider>, IPredefinedConnectionsProvider

{

    private readonly IDBAdapterForDriveCliq _dqDbAdapter;



    public FreqConvDqInfo? FreqConvDqInfo { get; }



    public PredefinedConnectionsProvider(IDBAdapterForDriveCliq dqDbAdapter, FreqConvDqInfo? freqConvDqInfo)

    {

        _dqDbAdapter = dqDbAdapter;

        FreqConvDqInfo = freqConvDqInfo;

    }



    public IReadOnlyList<DriveCliqConnection> ProvidePredefinedConnections(IReadOnlyList<DriveCliqEndpoint> endpoints)

    {

        var connections = new List<DriveCliqConnection>();

        // With no converter info, or no order number, the database is not queried and an empty
        // list is returned.
        if (FreqConvDqInfo is null) return connections;

        if (string.IsNullOrEmpty(FreqConvDqInfo.OrderNumber)) return connections;



        // Null short options are passed to the query as an empty string.
        foreach (var connectionData in _dqDbAdapter.GetPredefinedDqConnectionData(FreqConvDqInfo.OrderNumber, FreqConvDqInfo.ShortOptions ?? string.Empty))

        {

            // If several endpoints carry the same id, the first one wins.
            var moduleEnd = endpoints.FirstOrDefault(x => x.AdditionalProps.GetOrDefault<string>(EndpointProperties.Id4PredefinedConnections) == connectionData.ModuleEndModuleId);

            var motorEnd = endpoints.FirstOrDefault(x => x.AdditionalProps.GetOrDefault<string>(EndpointProperties.Id4PredefinedConnections) == connectionData.MotorEndModuleId);

            // A record whose module end or motor end matches no endpoint is skipped without any
            // error, so the result can be shorter than the record list.
            if (moduleEnd is not null && motorEnd is not null)

            {

                // The Id joins both ends as module|port=>module|port. For example, module M1 port
                // X100 to module M2 port X200 gives "M1|X100=>M2|X200".
                var connection = new DriveCliqConnection()

                {

                    Id = $"{connectionData.ModuleEndModuleId}|{connectionData.ModuleEndPort}=>{connectionData.MotorEndModuleId}|{connectionData.MotorEndPort}",

                    ModuleEndDevice = moduleEnd,

                    ModuleEndPort = connectionData.ModuleEndPort,

                    MotorEndDevice = motorEnd,

                    MotorEndPort = connectionData.MotorEndPort,

                    IsPredefined = true,

                    Comment = connectionData.MessageText,

                };

                connections.Add(connection);

            }

        }



        return connections;

    }



    public IPredefinedConnectionsProvider Clone()

    {

        // The clone shares the same adapter but gets its own copy of the converter info through
        // its Clone.
        return new PredefinedConnectionsProvider(_dqDbAdapter, FreqConvDqInfo?.Clone());

    }



    public override bool Equals(

        object? obj)

    {

        return Equals(obj as PredefinedConnectionsProvider);

    }



    public bool Equals(

        PredefinedConnectionsProvider? other)

    {

        if (ReferenceEquals(this, other)) return true;

        if (other is null) return false;



        // Uses the static object.Equals, so two null infos count as equal.
        return Equals(FreqConvDqInfo, other.FreqConvDqInfo);

    }



    public override int GetHashCode() => HashCode.Combine(FreqConvDqInfo);

}
