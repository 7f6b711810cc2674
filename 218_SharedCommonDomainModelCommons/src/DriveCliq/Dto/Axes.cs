using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;


namespace Shared.Common.DomainModel.Commons.DriveCliq.Dto
{
    /// <summary>
    /// Master(slave) axis list of DriveCliq line
    /// </summary>
    public sealed record AxesForDriveCliq : IEnumerable<AxisForDriveCliq>, ICloneable<AxesForDriveCliq>
    {
        /// <summary>
        /// Create master(slave) axis list of DriveCliq line with one axis
        /// </summary>
        /// <param name="master">Master axis</param>
        public AxesForDriveCliq(AxisForDriveCliq master) { _axes = [master]; }

        /// <summary>
        /// Create master(slave) axis list of DriveCliq line with two axes
        /// </summary>
        /// <param name="master">Master axis</param>
        /// <param name="slave">Slave axis</param>
        public AxesForDriveCliq(AxisForDriveCliq master, AxisForDriveCliq slave) { _axes = [master, slave]; }

        /// <summary>
        /// Master axis
        /// </summary>
        public AxisForDriveCliq Master => _axes.ElementAtOrDefault(0);

        /// <summary>
        /// Slave axis
        /// </summary>
        public AxisForDriveCliq Slave => _axes.ElementAtOrDefault(1);

        /// <summary>
        /// Count of axes
        /// </summary>
        public int Count => _axes.Length;

        /// <summary>
        /// Find axis by id
        /// </summary>
        /// <param name="id">Axis id</param>
        /// <returns>Return axis matched the id, otherwise null</returns>
        public AxisForDriveCliq this[string id] => _axes.FirstOrDefault(x => x.Id == id);

        /// <summary>
        /// Check exists the axis by id
        /// </summary>
        /// <param name="id">Axis id</param>
        /// <returns>Return true if exists, otherwise false</returns>
        public bool Contains(string id) => _axes.Any(x => x.Id == id);


        /// <inheritdoc/>
        public IEnumerator<AxisForDriveCliq> GetEnumerator() => ((IEnumerable<AxisForDriveCliq>)_axes).GetEnumerator();
        /// <inheritdoc/>
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();


        /// <inheritdoc/>
        AxesForDriveCliq ICloneable<AxesForDriveCliq>.Clone() => Count == 2 ? new(Master, Slave) : new(Master);

        /// <inheritdoc/>
        public bool Equals(AxesForDriveCliq? other)
        {
            if (ReferenceEquals(this, other)) { return true; }
            if (other is null) { return false; }

            // Compares Master and Slave instead of the arrays, so each axis's own Equals applies,
            // including the sampling-time tolerance. A missing slave reads as null on both sides.
            return
                EqualityComparer<AxisForDriveCliq>.Default.Equals(Master, other.Master)
                && EqualityComparer<AxisForDriveCliq>.Default.Equals(Slave, other.Slave);
        }

        /// <inheritdoc/>
        public override int GetHashCode() => HashCode.Combine(Master, Slave);


        /// <summary>
        /// Newtonsoft uses this non-public constructor when reading JSON, so serialized data must
        /// hold one or two axes. Index 0 becomes the master and index 1 the slave.
        /// </summary>
        [JsonConstructor]
        internal AxesForDriveCliq(IEnumerable<AxisForDriveCliq> axes)
        {
            // An empty sequence or one with more than two axes throws ArgumentException, and a
            // null sequence fails in Count before this check. The sequence is enumerated twice,
            // here and by the copy below.
            int count = axes.Count();
            if (count < 1 || count > 2) { throw new ArgumentException("Invalid axis count"); }
            // Copies into a new array, so later changes to the source collection do not reach this
            // list.
            _axes = [.. axes];
        }
        /// <summary>
        /// Replaces the record's synthesized copy constructor used by with expressions. The copy
        /// shares the same array instead of copying it.
        /// </summary>
        private AxesForDriveCliq(AxesForDriveCliq original) => _axes = original._axes;
        /// <summary>
        /// Holds one or two axes in fixed order: index 0 is the master and index 1 the slave, if
        /// present.
        /// </summary>
        private readonly AxisForDriveCliq[] _axes;
    }

    /// <summary>
    /// Axis info of DriveCliq for DQ
    /// </summary>
    public sealed record AxisForDriveCliq : ICloneable<AxisForDriveCliq>
    {
        /// <summary>
        /// Create axis info of DriveCliq for DQ
        /// </summary>
        public AxisForDriveCliq()
        {
            // Strings start empty instead of null, so a default instance compares and hashes
            // without null members. An init assignment can still set null.
            Id = string.Empty;
            Name = string.Empty;
            ConnectedAxisId = string.Empty;
        }

        /// <summary>
        /// Axis id
        /// </summary>
        public string Id { get; init; }
        /// <summary>
        /// Axis name
        /// </summary>
        public string Name { get; init; }
        /// <summary>
        /// Connected axis id if topology is daisy chain, otherwise null
        /// </summary>
        public string ConnectedAxisId { get; init; }
        /// <summary>
        /// Control mode
        /// </summary>
        public Enums.ControlMode ControlMode { get; init; }
        /// <summary>
        /// Performance level
        /// </summary>
        public Enums.PerformanceLevel PerformanceLevel { get; init; }
        /// <summary>
        /// Safety category
        /// </summary>
        public Enums.SafetyCategory SafetyCategory { get; init; }
        /// <summary>
        /// Whether has motor
        /// </summary>
        public bool HasMotor { get; init; }
        /// <summary>
        /// Sampling time
        /// </summary>
        public double SamplingTime { get; init; }
        /// <summary>
        /// CombiSlotType for SINAMICS-Integrated if TM31 is involved
        /// </summary>
        public Enums.CombiSlotType? CombiSlotType { get; init; }


        /// <inheritdoc/>
        AxisForDriveCliq ICloneable<AxisForDriveCliq>.Clone() => this with { };

        /// <inheritdoc/>
        public bool Equals(AxisForDriveCliq? other)
        {
            if (ReferenceEquals(this, other)) { return true; }
            if (other is null) { return false; }

            // Strings compare ordinally and enums exactly. Only SamplingTime uses the tolerant
            // comparison, so sampling times that differ by less than that tolerance count as
            // equal.
            return
                string.Equals(Id, other.Id)
                && string.Equals(Name, other.Name)
                && string.Equals(ConnectedAxisId, other.ConnectedAxisId)
                && ControlMode == other.ControlMode
                && PerformanceLevel == other.PerformanceLevel
                && SafetyCategory == other.SafetyCategory
                && HasMotor == other.HasMotor
                && Siemens.Sizer.Significance.Compare.Double.IsEqual(SamplingTime, other.SamplingTime)
                && CombiSlotType == other.CombiSlotType;
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(Id);
            hash.Add(Name);
            hash.Add(ConnectedAxisId);
            hash.Add(ControlMode);
            hash.Add(PerformanceLevel);
            hash.Add(SafetyCategory);
            hash.Add(HasMotor);
            hash.Add(SamplingTime);
            hash.Add(CombiSlotType);
            return hash.ToHashCode();
        }


        /// <summary>
        /// Called by with expressions, including Clone. Every property must be copied here, because
        /// a property added to the record but not here would be left at its default in copies.
        /// </summary>
        private AxisForDriveCliq(AxisForDriveCliq original)
        {
            Id = original.Id;
            Name = original.Name;
            ConnectedAxisId = original.ConnectedAxisId;
            ControlMode = original.ControlMode;
            PerformanceLevel = original.PerformanceLevel;
            SafetyCategory = original.SafetyCategory;
            HasMotor = original.HasMotor;
            SamplingTime = original.SamplingTime;
            CombiSlotType = original.CombiSlotType;
        }
    }
}
