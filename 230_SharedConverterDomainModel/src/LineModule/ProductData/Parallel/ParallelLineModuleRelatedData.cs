/*
 * One set of constraints for running line modules in parallel: transformer windings, maximum
 * parallel count, a CuSeparation value and two boolean flags. Every member is an int, a bool or
 * the CuSeparation value, all compared with ==. Clone rebuilds the instance from the same five
 * values.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainModel.LineModule.ProductData.Parallel
{
    public class ParallelLineModuleRelatedData: EqualityComparerBase<ParallelLineModuleRelatedData>, ICloneable<ParallelLineModuleRelatedData>
    {
        public int TransformerWindings { get; }

        public int MaxParallel { get; }

        public CuSeparation CuSeparation { get; }

        public bool IsCuSupportsSinumerik { get; }

        public bool IsCuSyncNecessary { get; }

        public ParallelLineModuleRelatedData(int transformerWindings, int maxParallel, CuSeparation cuSeparation,
                                             bool isCuSupportsSinumerik, bool isCuSyncNecessary)
        {
            TransformerWindings = transformerWindings;
            MaxParallel = maxParallel;
            CuSeparation = cuSeparation;
            IsCuSupportsSinumerik = isCuSupportsSinumerik;
            IsCuSyncNecessary = isCuSyncNecessary;
        }

        /// <summary>
        /// Passes the five values to the constructor in the same order as its parameters.
        /// </summary>
        public ParallelLineModuleRelatedData Clone()
        {
            return new ParallelLineModuleRelatedData(TransformerWindings, MaxParallel, CuSeparation, IsCuSupportsSinumerik, IsCuSyncNecessary);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not ParallelLineModuleRelatedData other)
            {
                return false;
            }

            // All five must match exactly, with no tolerance, unlike the IsEqual comparisons used
            // for the SZDouble and double fields elsewhere.
            return TransformerWindings == other.TransformerWindings &&
                   MaxParallel == other.MaxParallel &&
                   CuSeparation == other.CuSeparation &&
                   IsCuSupportsSinumerik == other.IsCuSupportsSinumerik &&
                   IsCuSyncNecessary == other.IsCuSyncNecessary;
        }

        public override int GetHashCode()
        {
            // Adds the same five fields that Equals checks, in the same order.
            var hashCode = new HashCode();
            hashCode.Add(TransformerWindings);
            hashCode.Add(MaxParallel);
            hashCode.Add(CuSeparation);
            hashCode.Add(IsCuSupportsSinumerik);
            hashCode.Add(IsCuSyncNecessary);
            return hashCode.ToHashCode();
        }
    }
}
