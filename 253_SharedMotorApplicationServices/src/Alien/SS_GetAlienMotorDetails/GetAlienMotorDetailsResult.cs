/*
 * Holds the five outputs of the alien motor details job as read-only properties, set once in the
 * constructor. Clone builds a new instance from each member's own Clone. Equals compares all five
 * members one by one, and GetHashCode combines the same five, so instances that compare equal also
 * hash equal. The dimensioning status is the only nullable member, and all three methods handle it
 * with null-aware calls.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.AlienMotor.DimensioningResults;
using Shared.Motor.DomainServices.AlienMotor;

namespace Shared.Motor.ApplicationServices.Alien.SS_GetAlienMotorDetails;

/// <summary>
/// Class to wrap the data to be returned.
/// </summary>
public class GetAlienMotorDetailsResult : EqualityComparerBase<GetAlienMotorDetailsResult>,
                                          ICloneable<GetAlienMotorDetailsResult>
{
    #region === Properties ===

    public ActiveFeatureInfo ActiveFeatureInfo { get; }
    public AlienMotorOperatingPoints OperatingPoints { get; }
    public AlienMotorAvailableValues AvailableValues { get; }
    /// <summary>
    /// Null is allowed here. Clone uses ?. on it and Equals uses object.Equals, so a null status on
    /// either side does not throw.
    /// </summary>
    public AlienMotorDimensioningStatus? DimensioningStatus { get; }
    public AlienMotorCurrents Currents { get; }

    #endregion

    public GetAlienMotorDetailsResult(ActiveFeatureInfo activeFeatureInfo,
                                      AlienMotorOperatingPoints operatingPoints,
                                      AlienMotorAvailableValues availableValues,
                                      AlienMotorDimensioningStatus? dimensioningStatus,
                                      AlienMotorCurrents currents)
    {
        ActiveFeatureInfo = activeFeatureInfo;
        OperatingPoints = operatingPoints;
        AvailableValues = availableValues;
        DimensioningStatus = dimensioningStatus;
        Currents = currents;
    }

    /// <summary>
    /// Diese Methode wurde vom ReSharper erstellt.
    /// </summary>
    public new GetAlienMotorDetailsResult Clone()
    {
        // The new modifier hides the base member. Each member is replaced by the result of its own
        // Clone call, and a null status stays null.
        return new(ActiveFeatureInfo.Clone(), OperatingPoints.Clone(),
                   AvailableValues.Clone(),
                   DimensioningStatus?.Clone(), Currents.Clone());
    }


    /// <summary>
    /// Die Methode wurde vom ReSharper erstellt.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not GetAlienMotorDetailsResult o)
        {
            return false;
        }

        if (!ActiveFeatureInfo.Equals(o.ActiveFeatureInfo))
        {
            return false;
        }

        if (!OperatingPoints.Equals(o.OperatingPoints))
        {
            return false;
        }

        if (!AvailableValues.Equals(o.AvailableValues))
        {
            return false;
        }

        // object.Equals treats two nulls as equal and a single null as unequal before it calls the
        // status's own Equals.
        if (!object.Equals(DimensioningStatus, o.DimensioningStatus))
        {
            return false;
        }

        if (!Currents.Equals(o.Currents))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Die Methode wurde vom ReSharper erstellt.
    /// </summary>
    public override int GetHashCode()
    {
        // Uses the same five members as Equals. A member added to one method must also be added to
        // the other so that equal objects keep equal hashes.
        return HashCode.Combine(ActiveFeatureInfo,
                                OperatingPoints,
                                AvailableValues,
                                DimensioningStatus,
                                Currents);
    }
}
