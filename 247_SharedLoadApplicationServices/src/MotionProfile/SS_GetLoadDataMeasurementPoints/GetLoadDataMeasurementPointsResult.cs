/*
 * Wraps the measurement-point pages produced for load data in one result. Clone copies the page
 * list through CloneList. Equals hands the page lists to SequenceEqualSafe, and the hash folds the
 * page hashes in list order.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Printing.MeasurementPoints;
using System.Collections.Generic;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Load.DomainServices;

namespace Shared.Load.ApplicationServices.MotionProfile.SS_GetLoadDataMeasurementPoints
{
    public sealed class GetLoadDataMeasurementPointsResult : EqualityComparerBase<GetLoadDataMeasurementPointsResult>, ICloneable<GetLoadDataMeasurementPointsResult>,
        IEquatable<GetLoadDataMeasurementPointsResult>
    {
        public GetLoadDataMeasurementPointsResult(List<MeasurementPointPage> measurementPointPages)
        {
            // The list is stored by reference, not copied.
            this.MeasurementPointPages = measurementPointPages;
        }

        public List<MeasurementPointPage> MeasurementPointPages { get; }

        public GetLoadDataMeasurementPointsResult Clone()
        {
            // A null page list stays null in the clone.
            List<MeasurementPointPage> measurementPointPages = null;
            if (this.MeasurementPointPages != null)
            {
                measurementPointPages = this.MeasurementPointPages.CloneList();
            }

            return new GetLoadDataMeasurementPointsResult(measurementPointPages);
        }

        public bool Equals(GetLoadDataMeasurementPointsResult other)
        {
            return
                this.MeasurementPointPages.SequenceEqualSafe(other?.MeasurementPointPages);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as GetLoadDataMeasurementPointsResult);
        }

        public override int GetHashCode()
        {
            // The fold depends on order. Multiplication binds tighter than ^, so each step is
            // (hash * 397) ^ itemHash. For item hashes 5 then 7: 0*397^5 = 5, then 5*397^7 =
            // 1985^7 = 1990. Null pages are skipped, so a list with a leading null hashes like the
            // same list without it, and a null list hashes to 0.
            var hash = 0;
            if (this.MeasurementPointPages == null)
            {
                return hash;
            }

            foreach (MeasurementPointPage? item in this.MeasurementPointPages)
            {
                if (item is not null)
                {
                    hash = hash * 397 ^ item.GetHashCode();
                }
            }

            return hash;
        }
    }
}
