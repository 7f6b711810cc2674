/*
 * Holds one ConstantLoadData value as input and supports copying and value comparison; equality,
 * hashing and cloning each delegate to that data object alone.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;

namespace Shared.Load.ApplicationServices.ConstantLoad.SS_RecalculateConstantLoad
{
    public sealed class RecalculateConstantLoadInput : ICloneable<RecalculateConstantLoadInput>, IEquatable<RecalculateConstantLoadInput>
    {
        public ConstantLoadData ConstantLoadData { get; }

        public RecalculateConstantLoadInput(ConstantLoadData constantLoadData)
        {
            ConstantLoadData = constantLoadData;
        }

        public RecalculateConstantLoadInput Clone()
        {
            // The new input receives the CloneSafe result for the data rather than the same
            // reference held by this instance.
            return new RecalculateConstantLoadInput(ConstantLoadData.CloneSafe());
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as RecalculateConstantLoadInput);
        }

        public bool Equals(RecalculateConstantLoadInput? other)
        {
            // object.Equals returns true for the same reference or two nulls; otherwise
            // ConstantLoadData's Equals decides.
            return other != null && object.Equals(ConstantLoadData, other.ConstantLoadData);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(ConstantLoadData);
        }
    }
}
