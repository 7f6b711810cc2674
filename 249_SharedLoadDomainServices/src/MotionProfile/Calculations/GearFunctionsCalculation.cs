/*
 * Defines per-gear curve functions for each load segment, using the rotary-speed piece that
 * applies at the segment's start; no sections are formed.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions;
using Shared.Load.DomainServices.LoadCycle;

namespace Shared.Load.DomainServices.MotionProfile.Calculations;

internal class GearFunctionsCalculation : FunctionsCalculationBase
{
    private readonly RangedFunction _rotarySpeedFunction;
    public ContinuousFunctions CurveFunctions { get; }

    public GearFunctionsCalculation(List<LoadSegment> loadSegments, ContinuousFunctions curveFunctions, RangedFunction rotarySpeedFunction) : base(loadSegments)
    {
        CurveFunctions = curveFunctions;
        _rotarySpeedFunction = rotarySpeedFunction;
    }

    protected override void HandleSegment(LoadSegment currentSegment)
    {
        var currentTimeRange = GetTimeRangeForSegment(currentSegment, Time);
        // Takes the last range in list order that starts at or before the segment start. For
        // example, ranges from 0, 2 and 5 give the one from 2 for a start of 3.
        var rotaryRange = _rotarySpeedFunction.Ranges.LastOrDefault(x => x.LowerX <= currentTimeRange.Minimum);

        // A null Gears list makes the comparison false, so no gear functions are defined.
        for(var gearNumber = 0; gearNumber < currentSegment.Gears?.Count; gearNumber++)
        {
            ContinuousFunctionsCalculator.DefineGearFunctions(currentSegment, rotaryRange.Function, currentTimeRange, CurveFunctions, gearNumber);
        }
    }
}
