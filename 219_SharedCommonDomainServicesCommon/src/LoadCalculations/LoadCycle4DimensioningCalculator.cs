/*
 * Builds the load cycle used for dimensioning from a discretized load. CreateFromDiscretizedLoad
 * turns each section into a segment and gathers the load's maximum values and the mechanical model
 * data. It passes all of this to CreateLoadCycle4Dimensioning, which recalculates accelerations
 * and derives effective torque and average speed before constructing the result.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Load;
using System.Collections.Generic;

namespace Shared.Common.DomainServices.Commons.LoadCalculations
{
    public static class LoadCycle4DimensioningCalculator
    {
        public static LoadCycle4Dimensioning CreateFromDiscretizedLoad(IDiscretizedLoad discretizedLoad, ICalculatedLoadPoints loadPoints, MechanicalModelData mechanicalModelData)
        {
            // Section i reads index i of the parallel AverageWorkSpeed, EffectiveWorkLoad and
            // IsWorkLoadOff arrays, so each array must hold at least NumberOfSections entries. The
            // third segment argument is always 0 here.
            var segments = new List<LoadCycle4DimensioningSegment>((int)discretizedLoad.NumberOfSections);
            for (var i = 0; i < discretizedLoad.NumberOfSections; i++)
            {
                var segment = new LoadCycle4DimensioningSegment(discretizedLoad.DiscretizedSections.AverageWorkSpeed[i], discretizedLoad.DiscretizedSections.EffectiveWorkLoad[i], 0, discretizedLoad.DiscretizedSections.IsWorkLoadOff[i]);
                segments.Add(segment);
            }

            // FrictionAtStandStill is read as a flag, where any non-zero value means true. Max
            // values use the toothbelt variant only when the model type is Toothbelt, and a null
            // model counts as not toothbelt.
            return CreateLoadCycle4Dimensioning(
                segments,
                discretizedLoad.DeltaT,
                discretizedLoad.MaxValues.MaximumStaticWorkLoad,
                discretizedLoad.MaxValues.MinimumConstantWorkSpeed,
                discretizedLoad.FrictionAtStandStill != 0,
                discretizedLoad.MaxValues.AdditionalInertiaMotorSide,
                discretizedLoad.MaxValues.SumOfInertiaLoadSide,
                discretizedLoad.DistancePerRotation,
                discretizedLoad.MaxValues.TotalSwitchingOperations,
                LoadCycle4DimensioningMaxValues.CreateFromCalculatedLoadPoints(loadPoints, mechanicalModelData?.ModelType == ModelType.LinearDrivenModel),
                mechanicalModelData);
        }


        public static LoadCycle4Dimensioning CreateLoadCycle4Dimensioning(
            List<LoadCycle4DimensioningSegment> segments,
            double deltaT,
            double? maxStaticTorque,
            double? minConstantSpeed,
            bool frictionInBreak,
            double additionalInertiaMotorSide,
            double loadSumOfInertia,
            double distancePerRotation,
            int totalSwitchingOperations,
            LoadCycle4DimensioningMaxValues loadCycle4MaxValues,
            MechanicalModelData modelData)
        {
            // A null segment list is treated as empty rather than passed on.
            segments = segments ?? new List<LoadCycle4DimensioningSegment>();

            // Accelerations are recomputed from the segment sequence and deltaT. The next step
            // must use these recalculated segments, not the input list.
            var recalculatedSegments = LoadCycle4DimensioningSegmentCalculator.RecalcAccelerations(segments, deltaT);
            // Effective torque and average speed come from the recalculated segments over the same
            // deltaT. The recalculated segments are also what the result stores.
            var valuesFromSegments = LoadCycle4DimensioningSegmentCalculator.CalculateValuesFromSegments(recalculatedSegments, deltaT);

            return new LoadCycle4Dimensioning(
                recalculatedSegments,
                valuesFromSegments.EffectiveTorque,
                valuesFromSegments.AverageSpeed,
                additionalInertiaMotorSide,
                loadSumOfInertia,
                distancePerRotation,
                maxStaticTorque,
                minConstantSpeed,
                frictionInBreak,
                deltaT,
                totalSwitchingOperations,
                loadCycle4MaxValues,
                modelData);
        }
    }
}
