/*
 * An input that carries no data. Since it has no fields, every instance of this exact type equals
 * every other one, and all of them share one hash.
 */
using System;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using Siemens.Sizer.UnitHandling;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.DCLink.ApplicationServices.SS_GetCapacitorModule
{
    public class GetCapacitorModuleInput : EqualityComparerBase<GetCapacitorModuleInput>, ICloneable<GetCapacitorModuleInput>
    {
        public GetCapacitorModuleInput()
        {

        }
        public GetCapacitorModuleInput Clone()
        {
            return new GetCapacitorModuleInput();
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

            return Equals((GetCapacitorModuleInput)obj);
        }

        /// <inheritdoc />
        protected bool Equals(GetCapacitorModuleInput other)
        {
            // With no fields to compare, the only checks are those in Equals(object): the argument
            // must be non-null and of the same runtime type.
            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Because all instances are equal, any constant hash keeps equal objects hashing
            // alike.
            return 1;
        }
    }
}
