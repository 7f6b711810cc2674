/*
 * Describes the cable lengths chosen for one connection. ConnectionLengthInfos groups a
 * segmentation type with five parts: basic, adapter and up to three extensions.
 * ConnectionPartLengthInfo holds each part's required minimum length and cable order number. Both
 * types set get-only properties at construction and support cloning and value equality. A part
 * counts as selected only when it has a minimum length, and a whole connection has a cable only
 * when its basic part is selected.
 */
using Shared.Cable.DomainModel;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;

namespace Shared.Cable.DomainServices
{
    public class ConnectionLengthInfos : EqualityComparerBase<ConnectionLengthInfos>, ICloneable<ConnectionLengthInfos>
    {
        /// <summary>
        /// Produces an undefined segmentation with five empty parts, so HasAnyCable is false.
        /// </summary>
        public ConnectionLengthInfos()
        {
            SegmentationType = CableSegmentationType.Undefined;
            BasicCable = ConnectionPartLengthInfo.Empty();
            AdapterCable = ConnectionPartLengthInfo.Empty();
            FirstExtension = ConnectionPartLengthInfo.Empty();
            SecondExtension = ConnectionPartLengthInfo.Empty();
            ThirdExtension = ConnectionPartLengthInfo.Empty();
        }

        /// <summary>
        /// Parts are stored as given without checks. A null part makes HasAnyCable and Clone throw,
        /// so use Empty() for unused parts.
        /// </summary>
        public ConnectionLengthInfos(CableSegmentationType segmentationType, ConnectionPartLengthInfo basicCable, ConnectionPartLengthInfo adapterCable,
            ConnectionPartLengthInfo firstExtension, ConnectionPartLengthInfo secondExtension, ConnectionPartLengthInfo thirdExtension)
        {
            SegmentationType = segmentationType;
            BasicCable = basicCable;
            AdapterCable = adapterCable;
            FirstExtension = firstExtension;
            SecondExtension = secondExtension;
            ThirdExtension = thirdExtension;
        }

        public CableSegmentationType SegmentationType { get; }

        public ConnectionPartLengthInfo BasicCable { get; }

        public ConnectionPartLengthInfo AdapterCable { get; }

        public ConnectionPartLengthInfo FirstExtension { get; }

        public ConnectionPartLengthInfo SecondExtension { get; }

        public ConnectionPartLengthInfo ThirdExtension { get; }

        /// <summary>
        /// Only the basic part decides. Adapter and extensions are not consulted, so extensions
        /// without a basic part still count as no cable.
        /// </summary>
        public bool HasAnyCable => BasicCable.IsConnectionSelected;

        public ConnectionLengthInfos Clone()
        {
            // Each part is cloned into a new instance, so the copy shares no part objects with the
            // original.
            return new ConnectionLengthInfos(SegmentationType, BasicCable.Clone(), AdapterCable.Clone(), FirstExtension.Clone(), SecondExtension.Clone(), ThirdExtension.Clone());
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not ConnectionLengthInfos other)
            {
                return false;
            }

            if (SegmentationType != other.SegmentationType)
            {
                return false;
            }

            // EqualityComparer.Default tolerates null parts and otherwise calls the part's own
            // Equals below.
            if (!EqualityComparer<ConnectionPartLengthInfo>.Default.Equals(BasicCable, other.BasicCable))
            {
                return false;
            }

            if (!EqualityComparer<ConnectionPartLengthInfo>.Default.Equals(AdapterCable, other.AdapterCable))
            {
                return false;
            }

            if (!EqualityComparer<ConnectionPartLengthInfo>.Default.Equals(FirstExtension, other.FirstExtension))
            {
                return false;
            }

            if (!EqualityComparer<ConnectionPartLengthInfo>.Default.Equals(SecondExtension, other.SecondExtension))
            {
                return false;
            }

            if (!EqualityComparer<ConnectionPartLengthInfo>.Default.Equals(ThirdExtension, other.ThirdExtension))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Combines the part hashes from ConnectionPartLengthInfo.GetHashCode with the
            // segmentation type.
            return HashCode.Combine(SegmentationType, BasicCable, AdapterCable, FirstExtension, SecondExtension, ThirdExtension);
        }
    }

    public class ConnectionPartLengthInfo : EqualityComparerBase<ConnectionPartLengthInfo>, ICloneable<ConnectionPartLengthInfo>
    {
        public ConnectionPartLengthInfo(SZDouble? requiredMinimumLength, string cableOrderNo)
        {
            RequiredMinimumLength = requiredMinimumLength;
            CableOrderNumber = cableOrderNo;
        }

        /// <summary>
        /// Has no minimum length and an empty order number, so IsConnectionSelected is false.
        /// </summary>
        public static ConnectionPartLengthInfo Empty()
        {
            return new ConnectionPartLengthInfo(default, string.Empty);
        }

        /// <summary>
        /// Selection depends only on a minimum length being present; an order number alone does not
        /// select the part.
        /// </summary>
        public bool IsConnectionSelected => RequiredMinimumLength.HasValue;

        public SZDouble? RequiredMinimumLength { get; }

        public string CableOrderNumber { get; }

        public ConnectionPartLengthInfo Clone()
        {
            return new ConnectionPartLengthInfo(RequiredMinimumLength, CableOrderNumber);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj == null)
            {
                return false;
            }

            if (obj is not ConnectionPartLengthInfo other)
            {
                return false;
            }

            // Lengths are compared through the library's double comparison rather than ==.
            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(RequiredMinimumLength, other.RequiredMinimumLength))
            {
                return false;
            }

            // Order numbers compare ordinally and case-sensitively, so null and an empty string
            // are not equal.
            if (!string.Equals(CableOrderNumber, other.CableOrderNumber))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(RequiredMinimumLength, CableOrderNumber);
        }
    }
}
