using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using System.Collections.Generic;

namespace Siemens.Dalrilin.CPD.Product;

/// <summary>
/// This classes compares the results of the virtual cable dimensioning engine. It contains the business logic to decide if the user should be notified about the result.
/// "Notify" in this context means that, a user who has changed device types after the cable dimensioning calculation has been done, is notified that the cables need to be recalculated.
/// </summary>
public class CableDimensioningSavingResultNotableChangeComparer : EqualityComparer<CableDimensioningSavingResult>
{
    /// <summary>
    /// Compares the parameters of the given virtual cable dimensioning engine results. Returns a value indicating if the cable dimensioning for a load will have changed.
    /// </summary>
    public override bool Equals(CableDimensioningSavingResult x, CableDimensioningSavingResult y)
    {
        // A null on either side counts as a change, so a missing earlier result always leads to a
        // notification.
        if (x == null || y == null)
        {
            return false;
        }

        var crossSectionInsideX = x.CrossSectionInside.AsDouble();
        var crossSectionInsideY = y.CrossSectionInside.AsDouble();
        var crossSectionOutsideX = x.CrossSectionOutside.AsDouble();
        var crossSectionOutsideY = y.CrossSectionOutside.AsDouble();
        var crossSectionInsideStarDeltaX = x.CrossSectionInsideStarDelta.AsDouble();
        var crossSectionInsideStarDeltaY = y.CrossSectionInsideStarDelta.AsDouble();
        var ikminX = x.Ikmin.AsDouble();
        var ikminY = y.Ikmin.AsDouble();
        var ikmaxX = x.Ikmax.AsDouble();
        var ikmaxY = y.Ikmax.AsDouble();

        // The cross sections and both short-circuit currents are compared with tolerance, so tiny
        // floating-point differences do not count as a change.
        if (!crossSectionInsideX.IsEqual(crossSectionInsideY))
        {
            return false;
        }

        if (!crossSectionOutsideX.IsEqual(crossSectionOutsideY))
        {
            return false;
        }

        if (!crossSectionInsideStarDeltaX.IsEqual(crossSectionInsideStarDeltaY))
        {
            return false;
        }

        if (!ikminX.IsEqual(ikminY))
        {
            return false;
        }

        if (!ikmaxX.IsEqual(ikmaxY))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns the hashcode of the passed virtual cable dimensioning engine results' parameters.
    /// </summary>
    public override int GetHashCode(CableDimensioningSavingResult obj)
    {
        if (obj == null)
        {
            return 0;
        }

        var hashCode = -1257295164;
        // The hash uses the raw values while Equals uses tolerance, so two results judged equal
        // can still produce different hashes.
        hashCode = hashCode * -1521134295 + obj.CrossSectionInside.GetHashCode();
        hashCode = hashCode * -1521134295 + obj.CrossSectionOutside.GetHashCode();
        hashCode = hashCode * -1521134295 + obj.CrossSectionInsideStarDelta.GetHashCode();
        hashCode = hashCode * -1521134295 + obj.Ikmin.GetHashCode();
        hashCode = hashCode * -1521134295 + obj.Ikmax.GetHashCode();
        return hashCode;
    }
}
