/*
 * Cable provider whose lengths differ from the base rules in two cases. Two terminal modules get a
 * fixed default length. A G130 module end joined to a CIM_1 motor end gets a recommended length
 * from the database. All other cases fall back to the base class or to null.
 */
using System;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainServices.Interfaces;
using Shared.DQ.DomainServices.Interfaces.Database;

namespace Shared.DQ.DomainServices.Providers;

public sealed class SingleAxisCableProvider : CableProviderBase, IEquatable<SingleAxisCableProvider>

{

    private readonly IDBAdapterForDriveCliq _dqDbAdapter;



    public SingleAxisCableProvider(IQueryDQCablesByConfig query, IDBAdapterForDriveCliq dqDbAdapter) : base(query)

    {

        _dqDbAdapter = dqDbAdapter;

    }



    public override ICableProvider Clone()

    {

        return new SingleAxisCableProvider(_query, _dqDbAdapter);

    }



    #region Overrides of CableProviderBase



    public override double GetDefaultCableLength(DriveCliqEndpoint? moduleEnd, DriveCliqEndpoint? motorEnd)

    {

        // A missing end yields a default of 1 rather than asking the base class.
        if (moduleEnd is null || motorEnd is null) return 1;



        var moduleEndDevice = moduleEnd.EndpointDevice;

        var motorEndDevice = motorEnd.EndpointDevice;

        // A link between two terminal modules always defaults to 0.11, whatever the base rules
        // would say.
        if (moduleEndDevice.IsTerminalModule() && motorEndDevice.IsTerminalModule())

        {

            return 0.11;

        }



        return base.GetDefaultCableLength(moduleEnd, motorEnd);

    }



    public override double? GetRecommendedCableLength(DriveCliqEndpoint? moduleEnd, DriveCliqEndpoint? motorEnd)

    {

        if (moduleEnd is null || motorEnd is null) return null;



        // Only this exact pair of endpoint names, with a non-empty converter order number on the
        // module end, leads to a database lookup. Any other pair gets no recommendation.
        if (moduleEnd.EndpointName == "G130"

            && motorEnd.EndpointName == "CIM_1"

            && moduleEnd.AdditionalProps.TryGet<string>(EndpointProperties.ConverterOrderNumber, out var convOrderNo)

            && !string.IsNullOrEmpty(convOrderNo))

        {

            // Bundled cables are queried with an empty options string.
            var allowedCables = _dqDbAdapter.GetRelevantDriveCliqBundledCables(convOrderNo, string.Empty);

            if (allowedCables.Count > 0)

            {

                // Only the first allowed cable is considered. If it has no fixed length, no
                // recommendation is made, even when later cables have one.
                if (allowedCables[0].FixedLength.HasValue)

                {

                    // FixedLength is a nullable wrapper, and the inner Value is the length number
                    // that is returned.
                    return allowedCables[0].FixedLength!.Value.Value;

                }

            }

        }



        return null;

    }



    #endregion



    public override bool Equals(

        object? obj)

    {

        return Equals(obj as SingleAxisCableProvider);

    }



    public bool Equals(

        SingleAxisCableProvider? other)

    {

        if (ReferenceEquals(this, other)) return true;

        if (other is null) return false;



        // Equality is left entirely to the base class, so the database adapter is never compared.
        return base.Equals(other);

    }



    public override int GetHashCode() => HashCode.Combine(base.GetHashCode());

}
