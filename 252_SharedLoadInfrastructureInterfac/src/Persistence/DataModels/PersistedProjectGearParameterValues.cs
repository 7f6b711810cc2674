/*
 * Persisted record tying an index, a name and a transmission type to a list of parameter values;
 * every property must be set at creation and cannot be reassigned.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;

namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels
{
    public sealed record PersistedProjectGearParameterValues
    {
        public required int Index { get; init; }
        public required string Name { get; init; }
        public required PersistedTransmissionTypes Type { get; init; }
        /// <summary>
        /// Init-only fixes the reference, not the list contents; record equality compares this list
        /// by reference.
        /// </summary>
        public required List<PersistedProjectGearParameterValue> Parameters { get; init; }
    }
}
