/*
 * Represents a device size as one of four kinds: fuse text, a DalrilinDeviceSize enum value, an
 * ampere rating or a plain number. The kind is held in DeviceSizeType and is set by each factory
 * method and constructor. Only the field that matches the kind is filled, and the others keep
 * their defaults. ToString, Equals, GetHashCode and CompareTo each switch on the kind to read that
 * field. Sizes of different kinds are never equal, and comparing them throws, so ordering only
 * works within one kind.
 */
using System;
using Siemens.Dalrilin.CPD.Common;
using System.Diagnostics.CodeAnalysis;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;
using System.Globalization;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public sealed class DeviceSize : IEquatable<DeviceSize>, IComparable<DeviceSize>
    {
        /// <summary>
        /// Set only by the string constructor and null for the other kinds.
        /// </summary>
        private readonly string m_FuseSize;
        /// <summary>
        /// Shared by the Ampere and Number kinds and left at zero otherwise.
        /// </summary>
        private readonly int m_NumberSize;
        private readonly DalrilinDeviceSize m_DalrilinDeviceSize;
        public DeviceSizeType DeviceSizeType { get; }

        public static DeviceSize ForFuse(string fuseSize) => new DeviceSize(fuseSize, DeviceSizeType.NH);

        public static DeviceSize ForDalrilinDevice(DalrilinDeviceSize dalrilinDeviceSize) => new DeviceSize(dalrilinDeviceSize, DeviceSizeType.S);

        public static DeviceSize For3VA(int sizeNumber) => new DeviceSize(sizeNumber, DeviceSizeType.Ampere);

        public static DeviceSize FromNumber(int sizeNumber) => new DeviceSize(sizeNumber, DeviceSizeType.Number);

        /// <summary>
        /// Upper-cases with the invariant culture, so sizes that differ only in letter case store
        /// the same text and hash alike, matching the case-insensitive Equals. A null size stays
        /// null.
        /// </summary>
        public DeviceSize(string size, DeviceSizeType deviceSizeType)
        {
            m_FuseSize = size?.ToUpperInvariant();
            DeviceSizeType = deviceSizeType;
        }

        public DeviceSize(int sizeNumber, DeviceSizeType deviceSizeType)
        {
            m_NumberSize = sizeNumber;
            DeviceSizeType = deviceSizeType;
        }

        public DeviceSize(DalrilinDeviceSize dalrilinDeviceSize, DeviceSizeType deviceSizeType)
        {
            m_DalrilinDeviceSize = dalrilinDeviceSize;
            DeviceSizeType = deviceSizeType;
        }

        public override string ToString()
        {
            switch (DeviceSizeType)
            {
                case DeviceSizeType.NH:
                    return m_FuseSize;
                case DeviceSizeType.S:
                    // Uses the enum member name with each underscore turned into ", ", so a member
                    // named X_Y prints as "X, Y". The none value prints as an empty string.
                    return IsValidDalrilinDeviceSize()
                        ? m_DalrilinDeviceSize.ToString().Replace("_", ", ", StringComparison.Ordinal)
                        : "";
                case DeviceSizeType.Ampere:
                    // For example, 250 becomes "250 A" whatever the current culture is.
                    return m_NumberSize.ToString(CultureInfo.InvariantCulture) + " A";
                case DeviceSizeType.Number:
                    return m_NumberSize.ToString(CultureInfo.InvariantCulture);
                default:
                    return string.Empty;
            }
        }

        private bool IsValidDalrilinDeviceSize() =>
            m_DalrilinDeviceSize != DalrilinDeviceSize.none 
            && m_DalrilinDeviceSize != DalrilinDeviceSize.none;

        /// <summary>
        /// For kinds other than S this returns the enum's default value, because the field is never
        /// assigned for them.
        /// </summary>
        public DalrilinDeviceSize AsDalrilinDeviceSizeOrDefault() => m_DalrilinDeviceSize;

        public override bool Equals(object obj) => obj is DeviceSize other && Equals(other);

        public bool Equals([AllowNull] DeviceSize other)
        {
            if (other is null)
            {
                return false;
            }

            if (other.DeviceSizeType != DeviceSizeType)
            {
                return false;
            }

            switch (DeviceSizeType)
            {
                case DeviceSizeType.NH:
                    return string.Equals(m_FuseSize, other.m_FuseSize, StringComparison.OrdinalIgnoreCase);
                case DeviceSizeType.S:
                    return m_DalrilinDeviceSize == other.m_DalrilinDeviceSize;
                case DeviceSizeType.Ampere:
                    return m_NumberSize == other.m_NumberSize;
                case DeviceSizeType.Number:
                    return m_NumberSize == other.m_NumberSize;
                default:
                    // Any other kind is equal only to the same instance.
                    return ReferenceEquals(this, other);
            }
        }

        public override int GetHashCode()
        {
            switch (DeviceSizeType)
            {
                case DeviceSizeType.NH:
                    return m_FuseSize.GetHashCode();
                case DeviceSizeType.S:
                    return m_DalrilinDeviceSize.GetHashCode();
                case DeviceSizeType.Ampere:
                    return m_NumberSize.GetHashCode();
                case DeviceSizeType.Number:
                    return m_NumberSize.GetHashCode();
                default:
                    return 0;
            }
        }

        /// <summary>
        /// A null other gives -1, so a non-null size orders before null. Mixed kinds throw instead
        /// of returning an order. NH text is ordered by FuseSizeComparer rather than by plain
        /// string order, and S sizes follow the enum's underlying values.
        /// </summary>
        public int CompareTo([AllowNull] DeviceSize other)
        {
            if (other is null)
            {
                return -1;
            }

            if (other.DeviceSizeType != DeviceSizeType)
            {
                throw new InvalidOperationException("Can't compare sizes with different size type");
            }

            switch (DeviceSizeType)
            {
                case DeviceSizeType.NH:
                    return FuseSizeComparer.Instance.Compare(m_FuseSize, other.m_FuseSize);
                case DeviceSizeType.S:
                    return m_DalrilinDeviceSize.CompareTo(other.m_DalrilinDeviceSize);
                case DeviceSizeType.Ampere:
                    return m_NumberSize.CompareTo(other.m_NumberSize);
                case DeviceSizeType.Number:
                    return m_NumberSize.CompareTo(other.m_NumberSize);
                default:
                    return 0;
            }            
        }

        /// <summary>
        /// Equality for two nulls is true, and for exactly one null it is false, without calling
        /// Equals on a null instance.
        /// </summary>
        public static bool operator ==(DeviceSize left, DeviceSize right) => (left is not null) ? left.Equals(right) : right is null;
        public static bool operator !=(DeviceSize left, DeviceSize right) => !(left == right);
        /// <summary>
        /// With a null left side, &lt; is true only for a non-null right, &gt; is always false,
        /// &lt;= is always true and &gt;= is true only when right is also null. A non-null left
        /// uses CompareTo, which throws on mixed kinds.
        /// </summary>
        public static bool operator <(DeviceSize left, DeviceSize right) => (left is not null) ? left.CompareTo(right) < 0 : right is not null;
        public static bool operator <=(DeviceSize left, DeviceSize right) => left is null || left.CompareTo(right) <= 0;
        public static bool operator >(DeviceSize left, DeviceSize right) => left is { } && left.CompareTo(right) > 0;
        public static bool operator >=(DeviceSize left, DeviceSize right) => (left is not null) ? left.CompareTo(right) >= 0 : right is null;
        /// <summary>
        /// Always yields an S-kind size, so a bare enum value can be compared or stored as a
        /// DeviceSize.
        /// </summary>
        public static implicit operator DeviceSize(DalrilinDeviceSize dalrilinDeviceSize) => ForDalrilinDevice(dalrilinDeviceSize);
    }
}
