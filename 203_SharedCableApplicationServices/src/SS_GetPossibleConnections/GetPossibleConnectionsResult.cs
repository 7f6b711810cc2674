/*
 * Holds the outcome of a possible-connections query as an immutable value: one connection info per
 * cable kind, plus two flags about the motor and the direct measuring system. The constructor
 * guards five of the entries with Precondition.IsNotNull, while the two machine encoder entries
 * are left unchecked and may be null. Equality and hashing both cover all nine properties, so
 * instances can serve as dictionary keys or be compared after cloning. Clone feeds the current
 * values back through the constructor.
 */
using System;
using Shared.Cable.DomainModel.Connections;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.GuardClauses;

namespace Shared.Cable.ApplicationServices.SS_GetPossibleConnections;

public class GetPossibleConnectionsResult : EqualityComparerBase<GetPossibleConnectionsResult>, ICloneable<GetPossibleConnectionsResult>
{
    #region Public Properties
    public CableConnectionInfo PowerConnectionInfo { get; }
    public CableConnectionInfo TemperatureConnectionInfo { get; }
    public CableConnectionInfo BrakeConnectionInfo { get; }
    public CableConnectionInfo SignalConnectionInfo { get; }
    public CableConnectionInfo DqConnectionInfo { get; }
    public CableConnectionInfo FirstMachineEncoderConnectionInfo { get; }

    /// <summary>
    /// Like the first encoder entry, this one is not checked in the constructor, so it may be null.
    /// </summary>
    public CableConnectionInfo SecondMachineEncoderConnectionInfo { get; }
    public bool IsMotorForceVentilated { get; }
    public bool CanAddDirectMeasuringSystem { get; }
    #endregion

    #region Constructors
    public GetPossibleConnectionsResult(
        CableConnectionInfo powerConnectionInfo,
        CableConnectionInfo temperatureConnectionInfo,
        CableConnectionInfo brakeConnectionInfo,
        CableConnectionInfo signalConnectionInfo,
        CableConnectionInfo dqConnectionInfo,
        bool isMotorForceVentilated,
        CableConnectionInfo firstMachineEncoderConnectionInfo,
        CableConnectionInfo secondMachineEncoderConnectionInfo,
        bool canAddDirectMeasuringSystem)
    {
        // Only these five entries are guarded; the encoder entries skip this check, which is why
        // Equals compares them with object.Equals instead of calling Equals on them.
        Precondition.IsNotNull(powerConnectionInfo);
        Precondition.IsNotNull(temperatureConnectionInfo);
        Precondition.IsNotNull(brakeConnectionInfo);
        Precondition.IsNotNull(signalConnectionInfo);
        Precondition.IsNotNull(dqConnectionInfo);

        PowerConnectionInfo = powerConnectionInfo;
        TemperatureConnectionInfo = temperatureConnectionInfo;
        BrakeConnectionInfo = brakeConnectionInfo;
        SignalConnectionInfo = signalConnectionInfo;
        DqConnectionInfo = dqConnectionInfo;
        IsMotorForceVentilated = isMotorForceVentilated;
        FirstMachineEncoderConnectionInfo = firstMachineEncoderConnectionInfo;
        SecondMachineEncoderConnectionInfo = secondMachineEncoderConnectionInfo;
        CanAddDirectMeasuringSystem = canAddDirectMeasuringSystem;
    }
    #endregion

    /// <summary>
    /// Passes every property unchanged to the constructor, so the guards run again and the copy is
    /// equal to the original under Equals.
    /// </summary>
    public GetPossibleConnectionsResult Clone() => new(
        this.PowerConnectionInfo,
        this.TemperatureConnectionInfo,
        this.BrakeConnectionInfo,
        this.SignalConnectionInfo,
        this.DqConnectionInfo,
        this.IsMotorForceVentilated,
        this.FirstMachineEncoderConnectionInfo,
        this.SecondMachineEncoderConnectionInfo,
        this.CanAddDirectMeasuringSystem);

    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;

        if (this == obj)
            return true;

        // Requires an exact runtime type match, so a derived instance never equals a base
        // instance; this keeps Equals symmetric.
        return obj.GetType() == GetType() && Equals((GetPossibleConnectionsResult)obj);
    }

    /// <summary>
    /// Checks the properties in declaration order and returns false at the first mismatch. The
    /// other instance must not be null, which the public overload ensures before calling here.
    /// </summary>
    protected bool Equals(GetPossibleConnectionsResult other)
    {
        if (!this.PowerConnectionInfo.Equals(other.PowerConnectionInfo))
            return false;

        if (!this.TemperatureConnectionInfo.Equals(other.TemperatureConnectionInfo))
            return false;

        if (!this.BrakeConnectionInfo.Equals(other.BrakeConnectionInfo))
            return false;

        if (!this.SignalConnectionInfo.Equals(other.SignalConnectionInfo))
            return false;

        if (!this.DqConnectionInfo.Equals(other.DqConnectionInfo))
            return false;

        if (this.IsMotorForceVentilated != other.IsMotorForceVentilated)
            return false;

        // object.Equals treats two nulls as equal and one null as unequal, which suits these
        // entries because they may be null.
        if (!object.Equals(this.FirstMachineEncoderConnectionInfo, other.FirstMachineEncoderConnectionInfo))
            return false;

        if (!object.Equals(this.SecondMachineEncoderConnectionInfo, other.SecondMachineEncoderConnectionInfo))
            return false;

        if (this.CanAddDirectMeasuringSystem != other.CanAddDirectMeasuringSystem)
            return false;

        return true;
    }

    /// <summary>
    /// Mixes the same nine values that Equals compares, so equal results always produce equal
    /// hashes. HashCode.Add also accepts the null encoder entries.
    /// </summary>
    public override int GetHashCode()
    {
        HashCode hashCode = new();

        hashCode.Add(this.PowerConnectionInfo);
        hashCode.Add(this.TemperatureConnectionInfo);
        hashCode.Add(this.BrakeConnectionInfo);
        hashCode.Add(this.SignalConnectionInfo);
        hashCode.Add(this.DqConnectionInfo);
        hashCode.Add(this.IsMotorForceVentilated);
        hashCode.Add(this.FirstMachineEncoderConnectionInfo);
        hashCode.Add(this.SecondMachineEncoderConnectionInfo);
        hashCode.Add(this.CanAddDirectMeasuringSystem);

        return hashCode.ToHashCode();
    }
}
