/*
 * Base for adapters that return DriveCliqEndpoint sequences for a device or extensible group
 * looked up in an IReadOnlyGraph. The public GetEndpoints resolves the id to an accessor of type
 * TAccessor and passes it to the derived class's protected GetEndpoints. Graph is set through
 * SetTstDependencies; while it is null, every lookup returns an empty sequence.
 */
using System;
using System.Collections.Generic;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.Infrastructure.Globalization;

namespace Shared.Common.Infrastructure.Commons.DriveCliq
    {
    public abstract class DriveCliqEndpointAdapterBase<TAccessor> : IDriveCliqEndpointAdapter where TAccessor : IReadOnlyAccessor
        {
        protected IReadOnlyGraph Graph;
        protected ISizerGlobalization SizerGlobalization;

        public void SetTstDependencies(IReadOnlyGraph graph, ISizerGlobalization sizerGlobalization)
            {
            Graph = graph;
            SizerGlobalization = sizerGlobalization;
            }

        public IEnumerable<DriveCliqEndpoint> GetEndpoints(string accessorId)
            {
            if (Graph == null || string.IsNullOrEmpty(accessorId))
                return Array.Empty<DriveCliqEndpoint>();

            // The lookup is chosen by the simple name of TAccessor, so only IReadOnlyDevice and
            // IReadOnlyExtensibleGroup work. Any other type argument throws on each call, but only
            // after the null-graph and empty-id checks have passed.
            IReadOnlyAccessor accessor = typeof(TAccessor).Name switch
                {
                nameof(IReadOnlyDevice) => Graph.GetDevice(accessorId),
                nameof(IReadOnlyExtensibleGroup) => Graph.GetExtensibleGroup(accessorId),
                _ => throw new NotSupportedException($"Accessor type {typeof(TAccessor).Name} is not supported")
                };

            // A null accessor from the graph gives an empty sequence rather than an exception.
            if (accessor != null)
                return GetEndpoints((TAccessor)accessor);

            return Array.Empty<DriveCliqEndpoint>();
            }

        protected abstract IEnumerable<DriveCliqEndpoint> GetEndpoints(TAccessor accessor);
        }
    }
