/*
 * Bundles the coupled-drive flags and values into one record whose copies are deep: the `with { }`
 * copy in Clone runs the copy constructor below, so Flags and Values each get their own clone.
 */
using System;
using Shared.Common.DomainModel;

namespace Shared.CE.DomainModel.Validation
{
    public sealed record CoupledDrivesValidationData : ICloneable<CoupledDrivesValidationData>
    {
        public CoupledDrivesValidationData()
        {
            Flags = new CoupledDrivesValidationFlags();
            Values = new CoupledDrivesValidationValues();
        }

        /// <summary>
        /// This is the constructor `with { }` runs. A null source leaves both Flags and Values
        /// null, because `other?.` short-circuits the whole CloneSafe call.
        /// </summary>
        public CoupledDrivesValidationData(CoupledDrivesValidationData? other)
        {
            Flags = other?.Flags.CloneSafe();
            Values = other?.Values.CloneSafe();
        }

        public CoupledDrivesValidationFlags Flags { get; init; }

        public CoupledDrivesValidationValues Values { get; init; }

        CoupledDrivesValidationData ICloneable<CoupledDrivesValidationData>.Clone()
            => this with { };
    }
}
