/*
 * Carries the two string keys, a braking resistor id and a base type order number, that select
 * braking module catalog data. Both are set once in the constructor and have no setters, so an
 * instance never changes after it is created. Clone, Equals and GetHashCode all work on just these
 * two strings, so equal inputs can stand in for each other as hash keys.
 */
using System;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.UnitHandling;

namespace Shared.DCLink.ApplicationServices.SS_GetBrakingModuleCatalogData
{
    public sealed class GetBrakingModuleCatalogDataInput : ICloneable<GetBrakingModuleCatalogDataInput>, IEquatable<GetBrakingModuleCatalogDataInput>
    {
        public string BrakingResistorId { get; }

        public string BaseTypeOrderNumber { get; }

        public GetBrakingModuleCatalogDataInput(string brakingResistorId, string baseTypeOrderNumber)
        {
            BrakingResistorId = brakingResistorId;
            BaseTypeOrderNumber = baseTypeOrderNumber;
        }

        public GetBrakingModuleCatalogDataInput Clone()
        {
            return new GetBrakingModuleCatalogDataInput(BrakingResistorId, BaseTypeOrderNumber);
        }

        /// <inheritdoc/>
        public override bool Equals(object? obj)
        {
            return Equals(obj as GetBrakingModuleCatalogDataInput);
        }

        /// <inheritdoc />
        public bool Equals(GetBrakingModuleCatalogDataInput? other)
        {
            // Static string.Equals is null-safe and ordinal: two null ids count as equal, and "A"
            // differs from "a".
            return other != null && string.Equals(BrakingResistorId, other.BrakingResistorId) && string.Equals(BaseTypeOrderNumber, other.BaseTypeOrderNumber);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return HashCode.Combine(BrakingResistorId, BaseTypeOrderNumber);
        }
    }
}
