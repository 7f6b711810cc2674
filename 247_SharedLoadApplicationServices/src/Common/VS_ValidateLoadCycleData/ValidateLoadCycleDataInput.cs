/*
 * Carries a single load discretizer in a getter-only property and gives it cloning and value
 * equality, with equality and hashing both derived from that one reference.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Load.DomainServices.Interfaces;

namespace Shared.Load.ApplicationServices.Common.VS_ValidateLoadCycleData
{
    public sealed class ValidateLoadCycleDataInput : ICloneable<ValidateLoadCycleDataInput>, IEquatable<ValidateLoadCycleDataInput>
    {
        public ILoadDiscretizer LoadDiscretizer { get; }

        public ValidateLoadCycleDataInput(ILoadDiscretizer loadDiscretizer)
        {
            LoadDiscretizer = loadDiscretizer;
        }

        public ValidateLoadCycleDataInput Clone()
        {
            return new ValidateLoadCycleDataInput(LoadDiscretizer.CloneSafe());
        }

        public override bool Equals(object? obj)
        {
            // The as cast turns null or an object of another type into null, which the typed
            // overload then rejects.
            return Equals(obj as ValidateLoadCycleDataInput);
        }

        public bool Equals(ValidateLoadCycleDataInput? other)
        {
            return other != null &&
                   EqualityComparer<ILoadDiscretizer>.Default.Equals(LoadDiscretizer, other.LoadDiscretizer);
        }

        public override int GetHashCode()
        {
            // Hashing only the discretizer keeps the hash consistent with Equals, which compares
            // nothing else.
            return HashCode.Combine(LoadDiscretizer);
        }
    }
}
