/*
 * Treats two logical connections as equal when their target ids, source ids and connection type
 * ids all match, and hashes those same three values so that sets and dictionaries group equal
 * connections together.
 */
using Cyravex.Plugin;
using System;
using System.Collections.Generic;

namespace Shared.Common.Infrastructure.Commons
{
    public class LogicalConnectionEqualityComparer : IEqualityComparer<ILogicalConnection>
    {
        public bool Equals(ILogicalConnection? x, ILogicalConnection? y)
        {
            // Two nulls are equal, and a null is never equal to a non-null connection.
            if (x is null && y is null)
            {
                return true;
            }

            if (x is null || y is null)
            {
                return false;
            }

            return x.Target.Id == y.Target.Id
                   && x.Source.Id == y.Source.Id
                   && x.ConnectionTypeId == y.ConnectionTypeId;
        }

        public int GetHashCode(ILogicalConnection obj)
        {
            if(obj is null)
            {
                throw new ArgumentNullException(nameof(obj));
            }

            return HashCode.Combine(obj.Target.Id, obj.Source.Id, obj.ConnectionTypeId);
        }
    }
}
