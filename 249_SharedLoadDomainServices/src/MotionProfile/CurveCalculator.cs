/*
 * Turns load-cycle segments into sampled curves for charting. Segment durations are laid end to
 * end on one time axis. Piecewise functions for each segment are gathered into a single shared
 * ContinuousFunctions object. GetCurveCollection then rasterizes every function over the range
 * from zero to the end time into point collections. FillNecessaryCurves maps the collections that
 * have points to fixed curve names. The functions must be filled in order (movement, then
 * dynamics, then gears) before sampling, because later steps read functions built by earlier ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Polynomials;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Dynamics;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Dynamics.Rasterizing;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainServices.LoadCycle;
using Shared.Load.DomainServices.MotionProfile.CurveObjects;
using Shared.Load.DomainServices.MotionProfile.Calculations;
using ModelType = Shared.Common.DomainModel.Commons.ModelType;

namespace Shared.Load.DomainServices.MotionProfile
{
    /// <summary>
    /// Stateless helper: every call builds its own ContinuousFunctions and CurveDataCollections, so
    /// separate calls share nothing.
    /// </summary>
    public static class CurveCalculator
    {
        /// <summary>
        /// Builds the curves by walking the segments directly. For models other than LinearModel,
        /// the scaled speed function is replaced on every segment by a fresh RangedFunction. The
        /// gear functions and the electrical torque curve are kept only when isCalledFromPrint is
        /// true.
        /// </summary>
        public static Dictionary<string, ICollection<CurvePoint2D>> CreateCurves(LoadCycleData loadCycleAtMotionProfile,
            LoadCycleData loadCycleOnMotorShaft, double motorInertia,
            bool isCalledFromPrint, ModelType modelType)
        {
            var curveFunctions = new ContinuousFunctions();
            var curveDataCollections = new CurveDataCollections();

            // Running start time of each segment. For example, durations 0.5 and 1.5 give the
            // ranges [0, 0.5] and [0.5, 2.0], so time ends at 2.0, the total cycle length.
            var time = 0d;
            foreach (var loadSegment in loadCycleAtMotionProfile.Load.LoadSegments)
            {
                var timeRange = new ValueRange(time, time + loadSegment.Duration);
                ContinuousFunctionsCalculator.DefineMovementFunctions(loadSegment, timeRange, curveFunctions);
                // The replacement happens after DefineMovementFunctions, so anything it put into
                // the scaled speed function is dropped for non-linear models.
                if (modelType != ModelType.LinearModel)
                    curveFunctions.SpeedFunctionAtMotionProfileScaled = new RangedFunction();

                time += loadSegment.Duration;

                // The last segment's end goes to SeparatorData and every other boundary goes to
                // SegmentSeparatorData. In the example above, 0.5 becomes a segment separator and
                // 2.0 the closing separator.
                if (loadSegment.IsLast)
                    curveDataCollections.SeparatorData.Add(new CurvePoint2D(time, 0));
                else
                    curveDataCollections.SegmentSeparatorData.Add(new CurvePoint2D(time, 0));
            }

            // With no motor-shaft cycle, only the motion-profile functions get ranges.
            if (loadCycleOnMotorShaft != null)
            {
                time = 0d;
                foreach (var loadSegment in loadCycleOnMotorShaft.Load.LoadSegments)
                {
                    var timeRange = new ValueRange(time, time + loadSegment.Duration);
                    var result = ContinuousFunctionsCalculator.DefineDynamicFunctions(motorInertia, loadSegment, timeRange, curveFunctions, modelType);
                    if (isCalledFromPrint)
                    {
                        // When Gears is null, Count is null and the lifted comparison is false, so
                        // no gear functions are defined.
                        for (int i = 0; i < loadSegment.Gears?.Count; i++)
                        {
                            // Gear functions are derived from the result that
                            // DefineDynamicFunctions returned for this same segment, once per gear
                            // index.
                            ContinuousFunctionsCalculator.DefineGearFunctions(loadSegment, result, timeRange, curveFunctions, i);
                        }
                    }
                    time += loadSegment.Duration;
                }
            }

            GetCurveCollection(curveDataCollections, curveFunctions, time);
            // The electrical torque points are emptied here, after sampling, so
            // FillNecessaryCurves leaves out the MotorShaftElectricalTorqueCurve key.
            if (!isCalledFromPrint)
                curveDataCollections.ElectricalTorqueDataOnMotorShaft.Clear();

            return FillNecessaryCurves(curveDataCollections);
        }

        /// <summary>
        /// Same output shape as CreateCurves, but the segment walk is done by the calculation
        /// objects. It takes no model type and does not clear the electrical torque curve when not
        /// printing.
        /// </summary>
        public static Dictionary<string, ICollection<CurvePoint2D>> CreateCurvesWithSegmentMerge(LoadCycleData loadCycleAtMotionProfile,
            LoadCycleData loadCycleOnMotorShaft,
            double motorInertia,
            bool isCalledFromPrint)
        {
            var curveFunctions = new ContinuousFunctions();
            var curveDataCollections = new CurveDataCollections();

            var movementFunctionsCalculation = new MovementFunctionsCalculation(loadCycleAtMotionProfile.Load.LoadSegments, curveFunctions, curveDataCollections);
            movementFunctionsCalculation.Calculate();

            if (loadCycleOnMotorShaft != null)
            {
                var dynamicFunctionsCalculation =
                    new DynamicFunctionsCalculation(loadCycleOnMotorShaft.Load.LoadSegments, curveFunctions, motorInertia);
                dynamicFunctionsCalculation.Calculate();

                if (isCalledFromPrint)
                {
                    // This step must run after the dynamic calculation, because it takes the shaft
                    // rotary speed function that step built.
                    var gearFunctionsCalculation = new GearFunctionsCalculation(loadCycleOnMotorShaft.Load.LoadSegments,
                        curveFunctions,
                        curveFunctions.RotarySpeedFunctionOnMotorShaft);
                    gearFunctionsCalculation.Calculate();
                }
            }

            // The sampling end here is the movement calculation's accumulated time, even when a
            // motor-shaft cycle was processed.
            GetCurveCollection(curveDataCollections, curveFunctions, movementFunctionsCalculation.Time);

            return FillNecessaryCurves(curveDataCollections);
        
        }

        /// <summary>
        /// Location, speed, acceleration and both separator lists are always present, even when
        /// empty. Shaft torque is added whenever shaft speed has points. The gear 2 curves are
        /// checked only inside the gear 1 branch, so they are omitted whenever gear 1 speed is
        /// empty.
        /// </summary>
        private static Dictionary<string, ICollection<CurvePoint2D>> FillNecessaryCurves(
            CurveDataCollections curveDataCollections)
        {
            var curveCollection = new Dictionary<string, ICollection<CurvePoint2D>>
            {
                { "LocationCurve", curveDataCollections.LocationDataAtMotionProfile },
                { "SpeedCurve", curveDataCollections.SpeedDataAtMotionProfile },
                { "AccelerationCurve", curveDataCollections.AccelerationDataAtMotionProfile }
            };

            if (curveDataCollections.JerkDataAtMotionProfile.Any())
                curveCollection.Add("JerkCurve", curveDataCollections.JerkDataAtMotionProfile);

            if (curveDataCollections.LinearFeederSpeedCurveAtMotionProfile.Any())
                curveCollection.Add("LinearFeederSpeedCurve", curveDataCollections.LinearFeederSpeedCurveAtMotionProfile);

            if (curveDataCollections.LinearFeederForceCurveAtMotionProfile.Any())
                curveCollection.Add("LinearFeederForceCurve", curveDataCollections.LinearFeederForceCurveAtMotionProfile);

            if (curveDataCollections.RotarySpeedDataOnMotorShaft.Any())
            {
                curveCollection.Add("MotorShaftSpeedCurve", curveDataCollections.RotarySpeedDataOnMotorShaft);
                curveCollection.Add("MotorShaftTorqueCurve", curveDataCollections.TorqueDataOnMotorShaft);

                if (curveDataCollections.ElectricalTorqueDataOnMotorShaft.Any())
                {
                    curveCollection.Add("MotorShaftElectricalTorqueCurve", curveDataCollections.ElectricalTorqueDataOnMotorShaft);
                }

                if (curveDataCollections.SpeedAtGear1Output.Any())
                {
                    curveCollection.Add("External1SpeedCurve", curveDataCollections.SpeedAtGear1Output);
                    curveCollection.Add("External1TorqueCurve", curveDataCollections.TorqueAtGear1Output);

                    if (curveDataCollections.SpeedAtGear2Output.Any())
                    {
                        curveCollection.Add("External2SpeedCurve", curveDataCollections.SpeedAtGear2Output);
                        curveCollection.Add("External2TorqueCurve", curveDataCollections.TorqueAtGear2Output);
                    }
                }
            }

            curveCollection.Add("Separator", curveDataCollections.SeparatorData);
            curveCollection.Add("SegmentSeparator", curveDataCollections.SegmentSeparatorData);
            return curveCollection;
        }

        /// <summary>
        /// Replaces each collection with fresh samples over the range from zero to time. A function
        /// without ranges yields an empty collection.
        /// </summary>
        private static void GetCurveCollection(CurveDataCollections curveDataCollections,
            ContinuousFunctions curveFunctions, double time)
        {
            curveDataCollections.SpeedDataAtMotionProfile = GetCurve(curveFunctions.SpeedFunctionAtMotionProfile,
                Physical.SpeedRotative, time);
            curveDataCollections.AccelerationDataAtMotionProfile = GetCurve(
                curveFunctions.AccelerationFunctionAtMotionProfile,
                Physical.AccelerationRotative, time);
            curveDataCollections.LocationDataAtMotionProfile = GetCurve(curveFunctions.LocationFunctionAtMotionProfile,
                Physical.DistanceRotative, time);
            curveDataCollections.RotarySpeedDataOnMotorShaft =
                GetCurve(curveFunctions.RotarySpeedFunctionOnMotorShaft, Physical.SpeedRotative, time);
            curveDataCollections.TorqueDataOnMotorShaft =
                GetCurve(curveFunctions.TorqueFunctionOnMotorShaft, Physical.Torque, time);
            curveDataCollections.SpeedAtGear1Output =
                GetCurve(curveFunctions.SpeedFunctionAtGear1, Physical.SpeedAtGear1Output, time);
            curveDataCollections.TorqueAtGear1Output =
                GetCurve(curveFunctions.TorqueFunctionAtGear1, Physical.TorqueAtGear1Output, time);
            curveDataCollections.ElectricalTorqueDataOnMotorShaft =
                GetCurve(curveFunctions.ElectricalTorqueFunctionOnMotorShaft, Physical.ElectricalTorque, time);
            curveDataCollections.SpeedAtGear2Output =
                GetCurve(curveFunctions.SpeedFunctionAtGear2, Physical.SpeedAtGear2Output, time);
            curveDataCollections.TorqueAtGear2Output =
                GetCurve(curveFunctions.TorqueFunctionAtGear2, Physical.TorqueAtGear2Output, time);

            // Jerk is sampled only if some range is a constant function with a nonzero value. If
            // every range is, for example, a zero constant, the jerk collection is not assigned
            // here.
            if (curveFunctions.JerkFunctionAtMotionProfile.Ranges.Any(r =>
                    r.Function is ConstantFunction function && !function.ConstantValue.Equals(0D)))
            {
                curveDataCollections.JerkDataAtMotionProfile =
                    GetCurve(curveFunctions.JerkFunctionAtMotionProfile, Physical.JerkRotative, time);
            }
            
            curveDataCollections.LinearFeederForceCurveAtMotionProfile = GetCurve(curveFunctions.ForceFunctionOnMotorShaft, Physical.FeedForce, time);
            curveDataCollections.LinearFeederSpeedCurveAtMotionProfile = GetCurve(curveFunctions.SpeedFunctionAtMotionProfileScaled, Physical.SpeedRotative, time);
        }

        /// <summary>
        /// Returns an empty collection when the function has no ranges. Otherwise Close is called
        /// with the end time on the passed function itself, so the caller's function is modified.
        /// </summary>
        public static Collection<CurvePoint2D> GetCurve(RangedFunction function, Physical physical,
            double time)
        {
            var curveData = new Collection<CurvePoint2D>();
            if (function.Ranges.Any())
            {
                function.Close(time);
                // The dynamics cover the range from zero to time, so the sample times lie within
                // the cycle.
                var physicalDynamics = new PhysicalDynamics()
                { TimeRange = new ValueRange(0D, time) };
                physicalDynamics.Bind(physical, function);
                var rasterizer = new Rasterizer(physicalDynamics);
                rasterizer.Rasterize();

                // The rasterizer decides the sample times; each value is read from the bound
                // function at that snapshot's time.
                foreach (var dynamicSnapshot in rasterizer.Snapshots)
                {
                    var currentTime = dynamicSnapshot.Time;
                    var currentValue = physicalDynamics[physical].GetY(currentTime);
                    curveData.Add(new CurvePoint2D(currentTime, currentValue));
                }
            }

            return curveData;
        }
    }
}
