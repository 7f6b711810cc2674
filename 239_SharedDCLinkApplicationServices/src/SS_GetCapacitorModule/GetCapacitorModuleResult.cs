/*
 * Wraps a single CapacitorModuleData value as the result of getting a capacitor module. The
 * property is read-only and set once in the constructor. Clone goes through CloneSafe, equality
 * through ObjectsEqual, and the hash through HashCode.Combine on the module, so copying and
 * comparison both follow the module's own rules.
 */
using System;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using Siemens.Sizer.UnitHandling;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.DCLink.DomainModel;

namespace Shared.DCLink.ApplicationServices.SS_GetCapacitorModule
{
    public class GetCapacitorModuleResult :EqualityComparerBase<GetCapacitorModuleResult>, ICloneable<GetCapacitorModuleResult>
    {
        public CapacitorModuleData CapacitorModule { get; }
       
        public GetCapacitorModuleResult(CapacitorModuleData capacitorModule)
        {
            CapacitorModule = capacitorModule;
        }

        public GetCapacitorModuleResult Clone()
        {
            return new GetCapacitorModuleResult(
                CapacitorModule.CloneSafe()
            );
        }

        /// <inheritdoc/>
        public override bool Equals(object? obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((GetCapacitorModuleResult)obj);
        }

        /// <inheritdoc />
        protected bool Equals(GetCapacitorModuleResult other)
        {
            // Equality is decided by ObjectsEqual on the two modules, after Equals(object) has
            // already ruled out null and differing runtime types.
            return CapacitorModule.ObjectsEqual(other.CapacitorModule);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return HashCode.Combine(CapacitorModule);
        }
    }
}
