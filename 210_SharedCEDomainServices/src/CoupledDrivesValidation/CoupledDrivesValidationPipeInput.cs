/*
 * Holds a CPU type and a set of assigned axes as init-only values, compared by value because it is
 * a record.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Enums;
namespace Shared.CE.DomainServices.CoupledDrivesValidation
{
    public sealed record CoupledDrivesValidationPipeInput
    {
        public CpuType CpuType { get; init; }

        public IEnumerable<ExtendedAxisPropertyContainer> AssignedAxes { get; init; }

        public CoupledDrivesValidationPipeInput()
        {
            // Starts as an empty sequence, so AssignedAxes is not null when an initializer leaves
            // it unset.
            AssignedAxes = Array.Empty<ExtendedAxisPropertyContainer>();
        }
    }
}
