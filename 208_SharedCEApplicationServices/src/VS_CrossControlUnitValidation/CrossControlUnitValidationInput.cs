/*
 * Wraps the control units, with their assigned devices, that cross-control-unit validation works
 * on. It adds element-wise cloning and content-based equality.
 */
using Shared.Common.DomainModel;
using Shared.CE.DomainServices;

namespace Shared.CE.ApplicationServices.VS_CrossControlUnitValidation;

public sealed class CrossControlUnitValidationInput
    : ICloneable<CrossControlUnitValidationInput>, IEquatable<CrossControlUnitValidationInput>
{
    public IEnumerable<ControlUnitWithAssignedDevices> ControlUnitsWithAssignedDevices { get; init; }

    public CrossControlUnitValidationInput()
    {
        // Defaults to an empty collection, so a new instance does not start null.
        ControlUnitsWithAssignedDevices = [];
    }

    /// <summary>
    /// ToArray materializes the cloned sequence, so the copy holds a fixed array rather than a
    /// deferred query over the original.
    /// </summary>
    public CrossControlUnitValidationInput Clone() => new()
    {
        ControlUnitsWithAssignedDevices = ControlUnitsWithAssignedDevices?.CloneEnumerable()?.ToArray()
    };

    public override bool Equals(object obj) => Equals(obj as CrossControlUnitValidationInput);

    public bool Equals(CrossControlUnitValidationInput other)
    {
        if (ReferenceEquals(this, other))
            return true;

        // Compares the two collections through SequenceEqualSafe rather than by reference.
        return other != null && ControlUnitsWithAssignedDevices.SequenceEqualSafe(other.ControlUnitsWithAssignedDevices);
    }

    public override int GetHashCode() => HashCode.Combine(ControlUnitsWithAssignedDevices.GetEnumerableHashCode());
}
