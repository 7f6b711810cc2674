/*
 * Wraps a list of power data, one entry per axis, as a value object whose equality and hash are
 * taken from the list's contents rather than the list reference.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.DCLink.DomainModel;
using System;
using System.Collections.Generic;

namespace Shared.DCLink.DomainServices
{
    public class CommonPowerValuesInput : EqualityComparerBase<CommonPowerValuesInput>
    {
        public CommonPowerValuesInput(List<PowerData> powerCurvesForEachAxes)
        {
            PowerDataForEachAxes = powerCurvesForEachAxes;
        }

        public List<PowerData> PowerDataForEachAxes { get; }

        public override bool Equals(object obj)
        {
            if(obj is null)
            {
                return false;
            }
            
            if(ReferenceEquals(obj, this))
            {
                return true;
            }

            if(obj is not CommonPowerValuesInput commonPowerValuesInput)
            {
                return false;
            }

            // Two inputs are equal when SequenceEqualSafe accepts their lists, so two separate
            // lists can still compare equal.
            return PowerDataForEachAxes.SequenceEqualSafe(commonPowerValuesInput.PowerDataForEachAxes);
        }

        public override int GetHashCode()
        {
            // The hash comes from GetEnumerableHashCode over the list contents, which keeps it in
            // step with the content-based Equals.
            return HashCode.Combine(PowerDataForEachAxes.GetEnumerableHashCode());
        }
    }
}
