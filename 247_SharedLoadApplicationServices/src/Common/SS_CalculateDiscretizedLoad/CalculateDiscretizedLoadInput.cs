/*
 * Wraps one load discretizer as an immutable input object with copy and value-equality support;
 * Clone, Equals and GetHashCode all work only from that property, so two inputs are equal exactly
 * when their discretizers are.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Load.DomainServices.Interfaces;

namespace Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad
{
    public sealed class CalculateDiscretizedLoadInput : ICloneable<CalculateDiscretizedLoadInput>, IEquatable<CalculateDiscretizedLoadInput>
    {
        public ILoadDiscretizer LoadDiscretizer { get; }

        public CalculateDiscretizedLoadInput(ILoadDiscretizer loadDiscretizer)
        {
            LoadDiscretizer = loadDiscretizer;
        }

        public CalculateDiscretizedLoadInput Clone()
        {
            // The copy holds whatever CloneSafe returns for the discretizer, so how deep the copy
            // goes depends on that extension.
            return new CalculateDiscretizedLoadInput(LoadDiscretizer.CloneSafe());
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as CalculateDiscretizedLoadInput);
        }

        public bool Equals(CalculateDiscretizedLoadInput? other)
        {
            // The default comparer treats two null discretizers as equal and one null as unequal,
            // and otherwise defers to the discretizer's own Equals.
            return other != null &&
                   EqualityComparer<ILoadDiscretizer>.Default.Equals(LoadDiscretizer, other.LoadDiscretizer);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(LoadDiscretizer);
        }
    }
}
