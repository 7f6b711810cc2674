/*
 * Wraps the base load torque factor returned by the drive-system torque factor job. It offers a
 * copying clone and value equality on that single number.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
namespace Shared.Motor.ApplicationServices.SS_GetTorqueFactorForSimpleSelectionOfDriveSystems;

public class GetTorqueFactorForSimpleSelectionOfDriveSystemsResult : EqualityComparerBase<GetTorqueFactorForSimpleSelectionOfDriveSystemsResult>, ICloneable<GetTorqueFactorForSimpleSelectionOfDriveSystemsResult>
{
    public GetTorqueFactorForSimpleSelectionOfDriveSystemsResult(double baseLoadTorqueFactor)
    {
        BaseLoadTorqueFactor = baseLoadTorqueFactor;
    }

    public double BaseLoadTorqueFactor { get; }

    #region ICloneable<> members

    public GetTorqueFactorForSimpleSelectionOfDriveSystemsResult Clone()
    {
        return new GetTorqueFactorForSimpleSelectionOfDriveSystemsResult(BaseLoadTorqueFactor);
    }

    #endregion

    #region IEquatable<> members

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (!(obj is GetTorqueFactorForSimpleSelectionOfDriveSystemsResult other))
        {
            return false;
        }

        // object.Equals boxes both doubles and compares them with Double.Equals, so only exact
        // matches count, and two NaN values count as equal.
        if (!object.Equals(BaseLoadTorqueFactor, other.BaseLoadTorqueFactor))
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        // Hashes the single factor, the same value Equals compares.
        return System.HashCode.Combine(BaseLoadTorqueFactor);
    }

    #endregion
}
