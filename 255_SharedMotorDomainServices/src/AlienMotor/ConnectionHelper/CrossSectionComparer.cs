using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Motor.DomainModel.AlienMotor.Data;
using Shared.Motor.DomainModel.Enums.AlienMotor;
using Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.AlienMotor.ConnectionHelper;

/// <summary>
/// Orders cable descriptions of the form "{cores}x{size}" by the part before the first 'x', then by
/// the size as a number. Decimal commas are accepted: "4x1,5" sorts before "4x10".
/// </summary>
public class CrossSectionComparer : IComparer<string>
{
    public int Compare(string? first, string? second)
    {
        // Null and empty count as equal and sort before every other value.
        if (string.IsNullOrEmpty(first) && string.IsNullOrEmpty(second)) return 0;
        if (string.IsNullOrEmpty(first)) return -1;
        if (string.IsNullOrEmpty(second)) return 1;

        // Check if both strings are in the format "{cableType}x{crossSection}"
        if (!first.Contains("x") || !second.Contains("x"))
            return first.CompareTo(second); // Fallback to default string comparison

        // Get the cableType and crossSection parts for both strings
        var cableType1 = first.Substring(0, first.IndexOf("x"));
        // The core part is compared as text with culture-aware comparison, not as a number, so
        // "12x..." sorts before "4x...".
        var cableType2 = second.Substring(0, second.IndexOf("x"));

        // Compare the cableType parts
        var result = cableType1.CompareTo(cableType2);
        if (result != 0) 
            return result; // Return if cableType parts are not equal

        // If cableType parts are equal, compare the crossSection parts
        var crossSection1 = first.Substring(first.IndexOf("x") + 1);
        // Everything after the first 'x' is the size, including any further 'x'.
        var crossSection2 = second.Substring(second.IndexOf("x") + 1);

        // The comma is turned into a point so that "2,5" parses as 2.5 under the invariant
        // culture.
        crossSection1 = crossSection1.Replace(",", ".").Trim();
        crossSection2 = crossSection2.Replace(",", ".").Trim();

        // Parse the cross-section values as doubles
        if (double.TryParse(crossSection1, NumberStyles.Any, CultureInfo.InvariantCulture, out var crossSectionValue1) &&
            double.TryParse(crossSection2, NumberStyles.Any, CultureInfo.InvariantCulture, out var crossSectionValue2))
        {
            // Perform numeric comparison of the parsed doubles
            if (Siemens.Sizer.Significance.Compare.Double.IsEqual(crossSectionValue1, crossSectionValue2)) 
                return 0;
            
            // Equality and ordering use the tolerance-based comparison of the Compare library, not
            // exact double equality.
            if (Siemens.Sizer.Significance.Compare.Double.IsGreater(crossSectionValue1, crossSectionValue2)) 
                return 1;

            // Reached when crossSectionValue1 is smaller beyond the tolerance.
            return -1;
        }

        // Fallback to string comparison if parsing fails
        return crossSection1.CompareTo(crossSection2);
    }
}
