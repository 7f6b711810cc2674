/*
 * Holds six optional numeric values read for a braking module, each null when no value is set.
 * Unlike the input type, every property has a public setter. The object can be filled field by
 * field after the parameterless constructor, or all at once through the six-argument one. Clone
 * copies the six values into a new instance, and Equals and GetHashCode use the same six in the
 * same order.
 */
using System;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.UnitHandling;

namespace Shared.DCLink.ApplicationServices.SS_GetBrakingModuleCatalogData
{
    public sealed class GetBrakingModuleCatalogDataResult : ICloneable<GetBrakingModuleCatalogDataResult>, IEquatable<GetBrakingModuleCatalogDataResult>
    {
        public double? MinimumAllowedBrakingResistance { get; set; }

        public double? ConstantPower { get; set; }

        public double? PeakPower { get; set; }

        public double? OhmicResistance { get; set; }

        public double? LoadDuration { get; set; }
        public double? CycleTime { get; set; }

        public GetBrakingModuleCatalogDataResult() { }

        public GetBrakingModuleCatalogDataResult(double? minimumAllowedBrakingResistance, double? constantPower, double? peakPower, double? ohmicResistance, double? loadDuration, double? cycleTime)
        { 
            MinimumAllowedBrakingResistance = minimumAllowedBrakingResistance;
            ConstantPower = constantPower;
            PeakPower = peakPower;
            OhmicResistance = ohmicResistance;
            LoadDuration = loadDuration;
            CycleTime = cycleTime;
        }

        public GetBrakingModuleCatalogDataResult Clone()
        {
            return new GetBrakingModuleCatalogDataResult(MinimumAllowedBrakingResistance, ConstantPower, PeakPower, OhmicResistance, LoadDuration, CycleTime);
        }

        /// <inheritdoc/>
        public override bool Equals(object? obj)
        {
            return Equals(obj as GetBrakingModuleCatalogDataResult);
        }

        /// <inheritdoc />
        public bool Equals(GetBrakingModuleCatalogDataResult? other)
        {
            // Nullable<double>.Equals treats two nulls as equal and a null against any number as
            // unequal. Numbers are compared exactly, so 0.1 + 0.2 and 0.3 differ, while NaN equals
            // NaN.
            return other != null && MinimumAllowedBrakingResistance.Equals(other.MinimumAllowedBrakingResistance) && ConstantPower.Equals(other.ConstantPower) && 
			       PeakPower.Equals(other.PeakPower) && OhmicResistance.Equals(other.OhmicResistance) && LoadDuration.Equals(other.LoadDuration) && CycleTime.Equals(other.CycleTime);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // HashCode.Combine takes up to eight values, so all six fields fit in one call.
            return HashCode.Combine(MinimumAllowedBrakingResistance, ConstantPower, PeakPower, OhmicResistance, LoadDuration, CycleTime);
        }
    }
}
