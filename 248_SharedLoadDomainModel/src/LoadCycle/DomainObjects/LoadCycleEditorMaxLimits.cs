/*
 * Holds two optional limits, acceleration and speed, either of which may be null. Equality is by
 * value, and ISerializable support pairs GetObjectData with a protected constructor that reads
 * back the same two keys.
 */
using System.Runtime.Serialization;
using Shared.Common.DomainModel;
using Siemens.Sizer.Significance;


namespace Shared.Load.DomainModel.LoadCycle.DomainObjects
{
    [Serializable]
    public class LoadCycleEditorMaxLimits : ISerializable, IEquatable<LoadCycleEditorMaxLimits>
    {
        public double? AccelerationLimit { get; set; }

        public double? SpeedLimit { get; set; }

        public LoadCycleEditorMaxLimits()
        {
        }

        protected LoadCycleEditorMaxLimits(SerializationInfo info, StreamingContext context) : this()
        {
            // A null limit is stored as a null entry and casts back to a null double?, so it
            // survives a round trip as null.
            AccelerationLimit = (double?)info.GetValue("AccelerationLimit", typeof(double?));
            SpeedLimit = (double?)info.GetValue("SpeedLimit", typeof(double?));
        }

        /// <summary>
        /// A subclass overriding this must call the base method; without it these two entries are
        /// missing and the base constructor's GetValue throws.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException(nameof(info));
            info.AddValue("AccelerationLimit", AccelerationLimit, typeof(double?));
            info.AddValue("SpeedLimit", SpeedLimit, typeof(double?));
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as LoadCycleEditorMaxLimits);
        }

        public bool Equals(LoadCycleEditorMaxLimits? other)
        {
            // Nullable Equals treats two nulls as equal and a null and a value as different, and
            // compares values exactly.
            return other is not null && 
                AccelerationLimit.Equals(other.AccelerationLimit) &&
                SpeedLimit.Equals(other.SpeedLimit);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(AccelerationLimit, SpeedLimit);
        }
    }
}
