/*
 * Immutable value pairing a conductor material with an isolation, where equality and hashing both
 * use just those two fields. Both operators and the object overload of Equals route through the
 * typed Equals.
 */
using System;
using Cyravex.Plugin.Product.LoadFeeder;
namespace Siemens.Dalrilin.CPD.Common.LoadFeederConfig;

public struct CableTypeSelectionIec : IEquatable<CableTypeSelectionIec>
{
    public readonly ConductorMaterial ConductorMaterial;
    public readonly Isolation Isolation;

    public CableTypeSelectionIec(ConductorMaterial conductorMaterial, Isolation isolation)
    {
        ConductorMaterial = conductorMaterial;
        Isolation = isolation;
    }

    /// <summary>
    /// Joins the two fields' string forms with "_with_" between them.
    /// </summary>
    public override string ToString() => $"{ConductorMaterial}_with_{Isolation}";

    public override bool Equals(object? obj)
    {
        if (obj is CableTypeSelectionIec other)
        {
            return Equals(other);
        }
        return false;
    }

    public bool Equals(CableTypeSelectionIec other) => ConductorMaterial == other.ConductorMaterial && Isolation == other.Isolation;

    public override int GetHashCode()
    {
        // Overflow in the multiply-and-add wraps instead of throwing, so any field hash is
        // accepted.
        unchecked
        {
            int hashCode = 1815290650;
            hashCode = hashCode * -1521134295 + ConductorMaterial.GetHashCode();
            hashCode = hashCode * -1521134295 + Isolation.GetHashCode();
            return hashCode;
        }
    }

    public static bool operator ==(CableTypeSelectionIec left, CableTypeSelectionIec right) => left.Equals(right);
    /// <summary>
    /// Negating == keeps both operators consistent with Equals.
    /// </summary>
    public static bool operator !=(CableTypeSelectionIec left, CableTypeSelectionIec right) => !(left == right);
}
