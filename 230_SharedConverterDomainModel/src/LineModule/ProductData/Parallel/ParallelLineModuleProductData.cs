/*
 * Line module product data for parallel operation: the three inherited parts plus a sequence of
 * ParallelLineModuleRelatedData entries, which Clone, Equals and GetHashCode all take into
 * account.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;

namespace Shared.Converter.DomainModel.LineModule.ProductData.Parallel
{
    public class ParallelLineModuleProductData: BaseLineModuleProductData
    {
        public IEnumerable<ParallelLineModuleRelatedData> ParallelLineModuleRelatedData { get; }

        public ParallelLineModuleProductData(
            LineModuleGeneralData generalData,
            LineModuleElectricalData electricalData,
            LineModuleDeratingCurveData deratingCurveData, 
            IEnumerable<ParallelLineModuleRelatedData> parallelLineModuleRelatedData) 
            : base(generalData, electricalData, deratingCurveData)
        {
            ParallelLineModuleRelatedData = parallelLineModuleRelatedData;
        }
        /// <summary>
        /// Declared with new, not override, so it runs only when called through a
        /// ParallelLineModuleProductData reference. Through a BaseLineModuleProductData reference,
        /// the base Clone runs and yields a LineModuleProductData without the related entries.
        /// </summary>
        public new ParallelLineModuleProductData Clone()
        {
            return new ParallelLineModuleProductData(
                GeneralData?.Clone(),
                ElectricalData?.Clone(),
                DeratingCurveData?.Clone(),
                ParallelLineModuleRelatedData?.CloneEnumerable());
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

            if (obj is not ParallelLineModuleProductData other)
            {
                return false;
            }

            // The inherited parts are checked first through base.Equals, and only then the related
            // entries via SequenceEqualsSafeOrderNoMatters.
            return base.Equals(other) && ParallelLineModuleRelatedData.SequenceEqualsSafeOrderNoMatters(other.ParallelLineModuleRelatedData);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(base.GetHashCode(), ParallelLineModuleRelatedData.GetEnumerableHashCode());
        }
    }
}
