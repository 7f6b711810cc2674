/*
 * Measures how far a linear feeder travels across a list of load segments, as the spread between
 * the extreme start or end locations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Load;

namespace Shared.Load.DomainServices.MechanicalSystems.Calculators.LinearOutput.LinearFeeder;
public static class TraversingDistanceCalculator
{
    public static double GetTraversingDistance(List<LoadSegment> loadSegmentList)
    {
        if (loadSegmentList == null || !loadSegmentList.Any()) return 0;

        // Union drops duplicate locations, which leaves Max and Min unchanged; for example,
        // segments 0→100 and 100→40 give {0, 100, 40} and a distance of 100.
        var locationValues = loadSegmentList.Select(x => x.StartLocation).Union(loadSegmentList.Select(x => x.EndLocation));
        return Math.Abs(locationValues.Max() - locationValues.Min());
    }
}
