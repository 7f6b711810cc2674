/*
 * Immutable description of a DRIVE-CLiQ endpoint device. Equals and GetHashCode are written by
 * hand because the compiler-made record members would compare the Ports array by reference. With
 * these versions, two instances whose port arrays hold equal elements compare equal.
 */
namespace Shared.Common.DomainModel.Commons.DriveCliq;

using Enums;

public sealed record DriveCliqEndpointData : ICloneable<DriveCliqEndpointData>
{
    public EndpointDevice EndpointDevice { get; init; }

    public DriveCliqPort[]? Ports { get; init; }

    public TypeOfConstruction? TypeOfConstruction { get; init; }

    public bool IsCabinetInternal { get; init; }

    public string? OrderNumber { get; init; }

    /// <summary>
    /// The clone gets its own Ports array, so replacing elements in one instance's array does not
    /// affect the other's; a null Ports array stays null.
    /// </summary>
    DriveCliqEndpointData ICloneable<DriveCliqEndpointData>.Clone() => new()
    {
        EndpointDevice = this.EndpointDevice,
        Ports = Ports?.CloneEnumerable().ToArray(),
        TypeOfConstruction = this.TypeOfConstruction,
        IsCabinetInternal = this.IsCabinetInternal,
        OrderNumber = this.OrderNumber
    };

    /// <summary>
    /// This replaces the synthesized record equality. Ports is compared element by element through
    /// SequenceEqualSafe, and the other fields are compared by value.
    /// </summary>
    public bool Equals(DriveCliqEndpointData? other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return other is not null && EndpointDevice == other.EndpointDevice &&
               Ports.SequenceEqualSafe(other.Ports) && TypeOfConstruction == other.TypeOfConstruction &&
               IsCabinetInternal == other.IsCabinetInternal && OrderNumber == other.OrderNumber;
    }

    public override int GetHashCode()
    {
        // Ports is hashed by content rather than by array reference, so instances that Equals
        // treats as equal also hash equal.
        return HashCode.Combine(EndpointDevice, Ports.GetEnumerableHashCode(), TypeOfConstruction, IsCabinetInternal,
            OrderNumber);
    }
}
