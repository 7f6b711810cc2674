/*
 * Logical connection between a source and a target, of one connection type, all fixed at
 * construction and read through getter methods. Equality and hash code come from SizerObject and
 * use only the object ID, so the endpoints and the type play no part.
 */
using System;

namespace Shared.Common.Infrastructure.Commons.ProjectNavigation
{
    public class SizerLogicalConnection : SizerObject
    {
        private SizerLogicalConnectable Source { get; }
        private SizerLogicalConnectable Target { get; }
        private Guid ConnectionTypeId { get; }

        public SizerLogicalConnection(string
            objectId,
            SizerLogicalConnectable source,
            SizerLogicalConnectable target,
            Guid connectionTypeId) : base(objectId)
        {
            Source = source;
            Target = target;
            ConnectionTypeId = connectionTypeId;
        }

        public SizerLogicalConnectable GetSource()
        {
            return Source;
        }

        public SizerLogicalConnectable GetTarget()
        {
            return Target;
        }

        public Guid GetConnectionTypeId()
        {
            return ConnectionTypeId;
        }
    }
}
