/*
 * A serializable record holding one control unit's id, its control electronics group id, the
 * extended property containers of its line modules and axes, and CPU validation data. The
 * parameterless constructor gives empty strings, empty sequences and a fresh CpuValidationData.
 * The copy constructor clones each member, and equality compares the container sequences through
 * SequenceEqualSafe.
 */
using Shared.CE.DomainModel;
using Shared.CE.DomainModel.Validation;
using Shared.Common.DomainModel;
using System.Collections.Generic;
using System.Linq;

namespace Shared.CE.DomainServices
{
    /// <summary>
    ///     model for serialization
    /// </summary>
    public sealed record ControlUnitWithAssignedDevices : ICloneable<ControlUnitWithAssignedDevices>
    {
        public string ControlUnitId { get; init; }

        public string ControlElectronicsGroupId { get; init; }

        public IEnumerable<ExtendedLineModulePropertyContainer> LineModulePropertyContainers { get; init; }

        public IEnumerable<ExtendedAxisPropertyContainer> AxisPropertyContainers { get; init; }

        public CpuValidationData CpuValidationData { get; init; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ControlUnitWithAssignedDevices"/> class.
        /// </summary>
        public ControlUnitWithAssignedDevices()
        {
            ControlUnitId = string.Empty;
            ControlElectronicsGroupId = string.Empty;
            LineModulePropertyContainers = Enumerable.Empty<ExtendedLineModulePropertyContainer>();
            AxisPropertyContainers = Enumerable.Empty<ExtendedAxisPropertyContainer>();
            CpuValidationData = new CpuValidationData();
        }

        /// <summary>
        /// copy-constructor
        /// </summary>
        public ControlUnitWithAssignedDevices(ControlUnitWithAssignedDevices other)
        {
            // Given a null source, every property ends up null; otherwise each container sequence
            // is cloned and materialised into an array.
            ControlUnitId = (string)other?.ControlUnitId.Clone();
            ControlElectronicsGroupId = (string)other?.ControlElectronicsGroupId.Clone();
            AxisPropertyContainers = other?.AxisPropertyContainers.CloneEnumerable()?.ToArray();
            LineModulePropertyContainers = other?.LineModulePropertyContainers.CloneEnumerable()?.ToArray();
            CpuValidationData = other?.CpuValidationData.CloneSafe();
        }

        ControlUnitWithAssignedDevices ICloneable<ControlUnitWithAssignedDevices>.Clone()
        {
            // For a record, a with-expression calls the copy constructor declared above, so this
            // returns the member-wise clones it makes.
            return this with { }; // Deep-Copy by record keyword
        }

        public bool Equals(ControlUnitWithAssignedDevices other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Container sequences are compared through SequenceEqualSafe rather than by reference.
            return other is not null
                && string.Equals(ControlUnitId, other.ControlUnitId)
                && string.Equals(ControlElectronicsGroupId, other.ControlElectronicsGroupId)
                && LineModulePropertyContainers.SequenceEqualSafe(other.LineModulePropertyContainers)
                && AxisPropertyContainers.SequenceEqualSafe(other.AxisPropertyContainers)
                && CpuValidationData.Equals(other.CpuValidationData);
        }

        public override int GetHashCode()
        {
            // Hashes the sequences with GetEnumerableHashCode rather than by reference, in step
            // with Equals.
            return System.HashCode.Combine(ControlUnitId, ControlElectronicsGroupId, LineModulePropertyContainers.GetEnumerableHashCode(), CpuValidationData, AxisPropertyContainers.GetEnumerableHashCode());
        }
    }
}
