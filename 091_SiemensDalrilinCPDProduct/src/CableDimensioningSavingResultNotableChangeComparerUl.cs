using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common;
using System.Collections.Generic;

namespace Siemens.Dalrilin.CPD.Product;

/// <summary>
/// This classes compares the results of the virtual cable dimensioning engine. It contains the business logic to decide if the user should be notified about the result.
/// "Notify" in this context means that, a user who has changed device types after the cable dimensioning calculation has been done, is notified that the cables need to be recalculated.
/// </summary>
public class CableDimensioningSavingResultNotableChangeComparerUl : EqualityComparer<CableDimensioningSavingResultUl>
{
    /// <summary>
    /// Compares the parameters of the given virtual cable dimensioning engine results. Returns a value indicating if the cable dimensioning for a load will have changed.
    /// </summary>
    public override bool Equals(CableDimensioningSavingResultUl x, CableDimensioningSavingResultUl y)
    {
        // A null on either side counts as a change, so a missing earlier result always leads to a
        // notification.
        if (x == null || y == null)
        {
            return false;
        }

        UlCrossSection crossSectionInsideX = x.CrossSectionInside;
        UlCrossSection crossSectionInsideY = y.CrossSectionInside;
        UlCrossSection crossSectionOutsideX = x.CrossSectionOutside;
        UlCrossSection crossSectionOutsideY = y.CrossSectionOutside;
        UlCrossSection crossSectionInsideStarDeltaX = x.CrossSectionInsideStarDelta;
        UlCrossSection crossSectionInsideStarDeltaY = y.CrossSectionInsideStarDelta;

        // Only the three cross sections decide equality here; short-circuit currents are not taken
        // into account for UL results.
        if (crossSectionInsideX != crossSectionInsideY)
        {
            return false;
        }

        if (crossSectionOutsideX != crossSectionOutsideY)
        {
            return false;
        }

        if (crossSectionInsideStarDeltaX != crossSectionInsideStarDeltaY)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns the hashcode of the passed virtual cable dimensioning engine results' parameters.
    /// </summary>
    public override int GetHashCode(CableDimensioningSavingResultUl obj)
    {
        if (obj == null)
        {
            return 0;
        }

        var hashCode = -1257295164;
        // The hash combines the same three cross sections that Equals compares, so equal results
        // produce equal hashes.
        hashCode = hashCode * -1521134295 + obj.CrossSectionInside.GetHashCode();
        hashCode = hashCode * -1521134295 + obj.CrossSectionOutside.GetHashCode();
        hashCode = hashCode * -1521134295 + obj.CrossSectionInsideStarDelta.GetHashCode();
        return hashCode;
    }
}
