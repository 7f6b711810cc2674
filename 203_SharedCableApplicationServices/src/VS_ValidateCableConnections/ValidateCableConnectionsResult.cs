/*
 * Wraps the outcome of a cable connection validation run, which is one object that holds the
 * validation results for all connection types. Clone makes a deep copy by cloning that object.
 * Equals and GetHashCode both depend only on that single member, so two results are equal exactly
 * when their wrapped result sets are equal.
 */
using System;
using System.Collections.Generic;
using Shared.Cable.DomainModel;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Cable.ApplicationServices.VS_ValidateCableConnections;

public class ValidateCableConnectionsResult
    : EqualityComparerBase<ValidateCableConnectionsResult>, ICloneable<ValidateCableConnectionsResult>
{
    public ConnValidationResult4AllConn Results4AllConnTypes { get; }

    public ValidateCableConnectionsResult(
        ConnValidationResult4AllConn results4AllConnTypes)
    {
        Results4AllConnTypes = results4AllConnTypes;
    }

    public ValidateCableConnectionsResult Clone() => new ValidateCableConnectionsResult(
        Results4AllConnTypes.Clone()
    );

    public override bool Equals(object? obj)
    {
        if (this == obj) { return true; }
        if (obj == null) { return false; }
        if (!(obj is ValidateCableConnectionsResult pt)) { return false; }

        if (!EqualityComparer<ConnValidationResult4AllConn>.Default.Equals(
            Results4AllConnTypes, pt.Results4AllConnTypes
        )) { return false; }

        return true;
    }

    public override int GetHashCode()
    {
        // Hashes only the wrapped result set, matching the one member Equals compares.
        return HashCode.Combine(Results4AllConnTypes);
    }
}
