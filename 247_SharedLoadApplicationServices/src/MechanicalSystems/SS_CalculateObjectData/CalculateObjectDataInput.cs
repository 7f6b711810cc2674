using Shared.Common.DomainModel;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor;

namespace Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateObjectData
{
    /// <summary>
    /// CalculateObjectsDataInput - input parameters for the application service CalculateObjectsData
    /// </summary>
    public sealed class CalculateObjectDataInput :
        ICloneable<CalculateObjectDataInput>,
        IEquatable<CalculateObjectDataInput>
    {
        /// <summary>
        /// The collection of the data objects.        
        /// </summary>
        public IList<ObjectData> Objects { get; set; } = new List<ObjectData>();

        /// <summary>
        /// Clone method for CalculateObjectsDataInput
        /// </summary>
        /// <returns>A deep copy of CalculateObjectsDataInput instance</returns>
        public CalculateObjectDataInput Clone()
        {
            // CloneList's result is copied into a new List, so the clone never shares the list
            // instance with this input, even when the list is empty.
            return new CalculateObjectDataInput
            {
                Objects = new List<ObjectData>(ObjectExtensions.CloneList(Objects)),
            };
        }

        /// <summary>
        /// IEquatable interface compliance for CalculateObjectsDataInput.
        /// </summary>
        /// <param name="obj">The other CalculateObjectsDataInput object to compare to.</param>
        /// <returns>True, if the two objects are value-equal.</returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as CalculateObjectDataInput);
        }

        /// <summary>
        /// IEquatable interface compliance for CalculateObjectsDataInput.
        /// </summary>
        /// <param name="other">The other CalculateObjectsDataInput object to compare to.</param>
        /// <returns>True, if the two objects are value-equal.</returns>
        public bool Equals(CalculateObjectDataInput other)
        {
            // Equality is decided element by element by SequenceEqualSafe. Objects has a public
            // setter, so either side may be null by the time this runs.
            return other != null &&
                   Objects.SequenceEqualSafe(other.Objects);
        }

        /// <summary>
        /// Overwritten GetHashCode method.
        /// </summary>
        /// <returns>The hash code associated with the Objects collection.</returns>
        public override int GetHashCode()
        {
            // Must stay consistent with SequenceEqualSafe above, so it hashes the collection's
            // contents rather than the list reference.
            return HashCode.Combine(
                Objects.GetEnumerableHashCode());
        }
    }
}
