/*
 * Carries the list of motor series IDs used as a product series filter. The clone copies that
 * list, and equality and hashing are built on its elements.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System.Collections.Generic;
namespace Shared.Motor.ApplicationServices.SS_GetProductSeriesFilter;

public class GetProductSeriesFilterInput : EqualityComparerBase<GetProductSeriesFilterInput>, ICloneable<GetProductSeriesFilterInput>
{
    public GetProductSeriesFilterInput(IReadOnlyList<int> allowedMotorSeriesIDs)
    {
        AllowedMotorSeriesIDs = allowedMotorSeriesIDs;
    }

    public IReadOnlyList<int> AllowedMotorSeriesIDs { get; }

    #region ICloneable<> members

    /// <summary>
    /// Copies the IDs into a new List so the clone does not share the original list instance. A
    /// null list stays null.
    /// </summary>
    public GetProductSeriesFilterInput Clone()
    {
        List<int> allowedMotorSeriesIDs = null;
        if (AllowedMotorSeriesIDs != null)
        {
            allowedMotorSeriesIDs = new List<int>(AllowedMotorSeriesIDs);
        }

        return new GetProductSeriesFilterInput(allowedMotorSeriesIDs);
    }

    #endregion

    #region IEquatable<> members

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (!(obj is GetProductSeriesFilterInput other))
        {
            return false;
        }

        // The ID list is the only member, so it alone decides equality.
        if (!AllowedMotorSeriesIDs.SequenceEqualSafe(other.AllowedMotorSeriesIDs))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// The hash comes from the ID list alone, the same member that Equals compares.
    /// </summary>
    public override int GetHashCode()
    {
        return AllowedMotorSeriesIDs.GetEnumerableHashCode();
    }

    #endregion
}
