/*
 * Builds motion curves for a load cycle using the same segment walk and sectioning as the dynamic
 * calculation, defining movement functions per section instead of per segment. It also records
 * chart markers. Each segment flagged IsLast gets a separator point at its end, and each section
 * boundary without such a separator gets a segment separator.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Load.DomainServices.LoadCycle;
using Shared.Load.DomainServices.MotionProfile.CurveObjects;

namespace Shared.Load.DomainServices.MotionProfile.Calculations;

internal class MovementFunctionsCalculation: FunctionsCalculationBase
{
    public ContinuousFunctions CurveFunctions { get; }
    public CurveDataCollections CurveDataCollections { get; }

    public MovementFunctionsCalculation(List<LoadSegment> loadSegments, ContinuousFunctions curveFunctions, CurveDataCollections curveDataCollections) : base(loadSegments)
    {
        CurveFunctions = curveFunctions;
        CurveDataCollections = curveDataCollections;
        Time = 0;
        PrevSegment = LoadSegments.FirstOrDefault();

        var firstSegment = LoadSegments.FirstOrDefault();
        LastSegment = LoadSegments.LastOrDefault();
        CurrentSection = new LoadSection(firstSegment, GetTimeRangeForSegment(firstSegment, Time));
    }

    protected override void HandleSegment(LoadSegment currentSegment)
    {
        if (ShouldCalculateSection(currentSegment, Time))
        {
            CalculateSection(currentSegment);
        }
        else
        {
            CurrentSection.ExtendDuration(GetTimeRangeForSegment(currentSegment, Time));
        }

        if (currentSegment.IsLast )
        {
            CurveDataCollections.SeparatorData.Add(new CurvePoint2D(Time + currentSegment.Duration, 0));
        }

        // Kept current so CalculateSection can see whether the previous segment already ended with
        // an IsLast separator.
        PrevSegment = currentSegment;
    }

    private void CalculateSection(LoadSegment currentSegment)
    {
        if (IsLastSegmentWhatIsPartOfTheSection(currentSegment))
            CurrentSection.ExtendDuration(GetTimeRangeForSegment(currentSegment, Time));

        ContinuousFunctionsCalculator.DefineMovementFunctionsForSection(CurrentSection, CurveFunctions);

        // Example: A (start, 0–1), B (start, IsLast, 1–3), C (start, 3–4). A segment separator is
        // added at 1, B adds a separator at 3, and at C none is added at 3 because B was IsLast.
        // None is added either when the final list segment is merged into the section being
        // closed.
        if (!PrevSegment.IsLast && !IsLastSegmentWhatIsPartOfTheSection(currentSegment))
            CurveDataCollections.SegmentSeparatorData.Add(new CurvePoint2D(Time, 0));

        CurrentSection = new LoadSection(currentSegment, GetTimeRangeForSegment(currentSegment, Time));

        if (IsLastSegmentWhatIsANewSection(currentSegment))
        {
            ContinuousFunctionsCalculator.DefineMovementFunctionsForSection(CurrentSection, CurveFunctions);
        }
    }
}
