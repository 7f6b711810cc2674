/*
 * Returns one ConstantLoadData value as a result object with cloning and value equality, all of
 * which rely only on that data.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;

namespace Shared.Load.ApplicationServices.ConstantLoad.SS_RecalculateConstantLoad
{
    public sealed class RecalculateConstantLoadResult : ICloneable<RecalculateConstantLoadResult>, IEquatable<RecalculateConstantLoadResult>
    {
        public ConstantLoadData ConstantLoadData { get; }

        public RecalculateConstantLoadResult(ConstantLoadData constantLoadData)
        {
            ConstantLoadData = constantLoadData;
        }

        public RecalculateConstantLoadResult Clone()
        {
            // A cloned result gets the CloneSafe result for the data, not this instance's
            // reference.
            return new RecalculateConstantLoadResult(ConstantLoadData.CloneSafe());
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as RecalculateConstantLoadResult);
        }

        public bool Equals(RecalculateConstantLoadResult? other)
        {
            // Two results match when both hold null data, the same data reference, or data whose
            // Equals returns true.
            return other != null && object.Equals(ConstantLoadData, other.ConstantLoadData);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(ConstantLoadData);
        }
    }
}
