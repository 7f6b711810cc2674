/*
 * Carries the CNC software and the CPU order number as an immutable record. Clone is a `with { }`
 * copy that goes through the private constructor below.
 */
using System;
using Shared.Common.DomainModel;

namespace Shared.CE.DomainModel.Validation
{
    public sealed record CpuValidationData : ICloneable<CpuValidationData>
    {
        public CpuValidationData() { }

        public string? CncSoftware { get; init; }

        public string? CpuOrderNumber { get; init; }

        CpuValidationData ICloneable<CpuValidationData>.Clone()
            => this with { };

#pragma warning disable CA1501, RCS1001 // as it is a clone, the class depth exceeds the recommended max depth, but it is auto generated and thus no maintenance effort
        /// <summary>
        /// The `with` copy uses this constructor. Both members are strings, which cannot change, so
        /// copying their references is enough.
        /// </summary>
        private CpuValidationData(CpuValidationData original)
        {
            CncSoftware = original.CncSoftware;
            CpuOrderNumber = original.CpuOrderNumber;
        }
#pragma warning restore CA1501, RCS1001
    }
}
