/*
 * Holds assignment validation flags and values together in a record. Its copy constructor runs
 * each part through CloneSafe, and Clone reaches that constructor through a with expression.
 */
using Shared.Common.DomainModel;
using System;

namespace Shared.CE.DomainModel.Validation
{
    public sealed record AssignmentValidationData : ICloneable<AssignmentValidationData>
    {
        public AssignmentValidationFlags Flags { get; init; } 
        public AssignmentValidationValues Values { get; init; }

        public AssignmentValidationData()
        {
            Flags = new AssignmentValidationFlags();
            Values = new AssignmentValidationValues();
        }

        public AssignmentValidationData(AssignmentValidationData other)
        {
            // A null other short-circuits both assignments, leaving Flags and Values null rather
            // than empty.
            Flags = other?.Flags.CloneSafe();
            Values = other?.Values.CloneSafe();
        }

        AssignmentValidationData ICloneable<AssignmentValidationData>.Clone()
        {
            return this with { };
        }
    }
}
