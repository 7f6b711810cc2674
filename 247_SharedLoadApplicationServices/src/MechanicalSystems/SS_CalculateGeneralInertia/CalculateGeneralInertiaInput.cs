/*
 * Wraps the list of general inertia entries passed to the general inertia calculation. The list is
 * copied with CloneList and compared with SequenceEqualSafe.
 */
using Shared.Common.DomainModel;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.GeneralInertiaEditor;
using System.Collections.Generic;

namespace Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateGeneralInertia
{
    public sealed class CalculateGeneralInertiaInput :
        ICloneable<CalculateGeneralInertiaInput>,
        IEquatable<CalculateGeneralInertiaInput>
    {
        /// <summary>
        /// Starts as an empty list, so a freshly created input has a list to clone, compare and
        /// hash rather than null.
        /// </summary>
        public IList<GeneralInertiaData> Objects { get; set; } = new List<GeneralInertiaData>();

        public CalculateGeneralInertiaInput Clone()
        {
            return new CalculateGeneralInertiaInput
            {
                Objects = Objects.CloneList()
            };
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as CalculateGeneralInertiaInput);
        }

        public bool Equals(CalculateGeneralInertiaInput? other)
        {
            return other != null
                && Objects.SequenceEqualSafe(other.Objects);
        }

        public override int GetHashCode()
        {
            // Built from the list helper's hash to match the list comparison used in Equals.
            return HashCode.Combine(
                Objects.GetEnumerableHashCode());
        }
    }
}
