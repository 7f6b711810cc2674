/*
 * Immutable value key holding a voltage range and a phase count, compared field by field so it
 * works in equality checks and hashed lookups.
 */
using System;

namespace Siemens.Dalrilin.CPD.DeviceSelection;

public readonly struct VoltagePhaseCountPair : IEquatable<VoltagePhaseCountPair>
{
    public int MinVoltage { get; }
    public int MaxVoltage { get; }
    public int PhaseCount { get; }
    
    /// <summary>
    /// Stores the values as given and does no range or order check, so MinVoltage may exceed
    /// MaxVoltage.
    /// </summary>
    public VoltagePhaseCountPair(int minVoltage, int maxVoltage, int phaseCount)
    {
        MinVoltage = minVoltage;
        MaxVoltage = maxVoltage;
        PhaseCount = phaseCount;
    }

    public static bool operator ==(VoltagePhaseCountPair a, VoltagePhaseCountPair b)
    {
        return a.Equals(b);
    }

    public static bool operator !=(VoltagePhaseCountPair a, VoltagePhaseCountPair b)
    {
        return !a.Equals(b);
    }

    public override bool Equals(object obj)
    {
        return obj is VoltagePhaseCountPair a && Equals(a);
    }

    public bool Equals(VoltagePhaseCountPair other)
    {
        // All three fields must match, so (230, 400, 3) and (220, 400, 3) are different keys.
        return MinVoltage == other.MinVoltage && MaxVoltage == other.MaxVoltage && PhaseCount == other.PhaseCount;
    }

    public override int GetHashCode()
    {
        var hashCode = 1847752304;
        // Only MaxVoltage and PhaseCount feed the hash, so keys that differ only in MinVoltage
        // share a bucket, and Equals still tells them apart.
        hashCode = hashCode * -1521134295 + MaxVoltage.GetHashCode();
        return hashCode * -1521134295 + PhaseCount.GetHashCode();
    }
}
