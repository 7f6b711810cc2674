/*
 * Builds torque curves for a load cycle while the base class walks the segments in order and
 * advances Time by each duration. Each segment gets its own torque and electrical-torque function
 * over its time range. Consecutive segments are merged into sections, opened by the first segment
 * or by a segment flagged IsStartOfSection. A section's dynamic functions are defined once the
 * next section begins or the last segment is reached.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.DomainServices.LoadCycle;

namespace Shared.Load.DomainServices.MotionProfile.Calculations;

internal class DynamicFunctionsCalculation : FunctionsCalculationBase
{
    private double _motorInertia;
    public ContinuousFunctions CurveFunctions { get; }

    public DynamicFunctionsCalculation(List<LoadSegment> loadSegments, ContinuousFunctions curveFunctions, double motorInertia) : base(loadSegments)
    {
        CurveFunctions = curveFunctions;
        _motorInertia = motorInertia;
        Time = 0;
        PrevSegment = LoadSegments.FirstOrDefault();

        var firstSegment = LoadSegments.FirstOrDefault();
        LastSegment = LoadSegments.LastOrDefault();

        // The first section is opened here, so HandleSegment never opens one at time 0;
        // ShouldCalculateSection is false for the first segment unless it is also the last.
        CurrentSection = new LoadSection(firstSegment, GetTimeRangeForSegment(firstSegment, Time));
    }

    protected override void HandleSegment(LoadSegment currentSegment)
    {
        var currentTimeRange = GetTimeRangeForSegment(currentSegment, Time);
        ContinuousFunctionsCalculator.DefineTorqueFunction(currentSegment, currentTimeRange, CurveFunctions);
        // Only this electrical-torque definition receives the motor inertia; the plain torque
        // function above is defined without it.
        ContinuousFunctionsCalculator.DefineElectricalTorqueFunction(_motorInertia, currentSegment, currentTimeRange, CurveFunctions);

        if (ShouldCalculateSection(currentSegment, Time))
        {
            CalculateSection(currentSegment);
        }
        else
        {
            CurrentSection.ExtendDuration(currentTimeRange);
        }
    }

    /// <summary>
    /// Example: A (section start, 0–1), B (1–3) and C (section start, last, 3–4). At C, section A+B
    /// spanning 0–3 is defined, a new section 3–4 opens for C, and because C is last it is defined
    /// at once. Had C not started a section, its range would first be added to A+B.
    /// </summary>
    private void CalculateSection(LoadSegment currentSegment)
    {
        if (IsLastSegmentWhatIsPartOfTheSection(currentSegment))
            CurrentSection.ExtendDuration(GetTimeRangeForSegment(currentSegment, Time));

        ContinuousFunctionsCalculator.DefineDynamicFunctionsForSection(CurrentSection, CurveFunctions);

        CurrentSection = new LoadSection(currentSegment, GetTimeRangeForSegment(currentSegment, Time));

        if (IsLastSegmentWhatIsANewSection(currentSegment))
        {
            ContinuousFunctionsCalculator.DefineDynamicFunctionsForSection(CurrentSection, CurveFunctions);
        }
    }
}
