/*
 * Turns a motion profile's load segments into page-sized data for a printed report. CalcData
 * builds one MotionProfileSection for each run of one movement type within a movement.
 * MergeSubSegments collapses the same runs of LoadSegments into one segment each, carrying the
 * movement's peak speeds. MeasurementPointPages then packs the sections into pages of whole
 * sequences and slices the merged segment lists and the motor-output list in step with them, so
 * all lists must keep the same section order. For each page it builds mechanics input, gearbox
 * output, geared-motor output and motor output points, chosen by the motor, gear and
 * load-distribution flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Common.DomainModel.Commons.Printing.MeasurementPoints;
using Shared.Load.DomainModel.MotionProfile;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Common.DomainServices.Commons.Printing
{
    public class ProfileCalculatorForPrint
    {
        /// <summary>
        /// Upper bound of sections on one page; ReorganizeProfileData never splits a sequence, so a
        /// single sequence longer than this still lands on one page of its own.
        /// </summary>
        private const int SECTION_PER_PAGE = 12;

        /// <summary>
        /// Returns a new list, but first removes segments flagged FirstSplitForEfficiency from the
        /// caller's list itself. A null input yields an empty list.
        /// </summary>
        public static List<LoadSegment> MergeSubSegments(List<LoadSegment> sourceLoadSegmentList)
        {
            var sequentiallyMergedSegments = new List<LoadSegment>();

            if (sourceLoadSegmentList == null)
            {
                return sequentiallyMergedSegments;
            }

            sourceLoadSegmentList.RemoveAll(segment => segment.FirstSplitForEfficiency);

            //  merge segments according to their movements
            foreach (var segmentGroup in sourceLoadSegmentList.GroupBy(l => l.MovementIndex))
            {
                // GroupBy keeps the order in which keys first appear, so merged segments come out
                // in movement order and, inside a movement, in the order the movement types first
                // occur.
                var groupedByMovementType = segmentGroup.GroupBy(g => g.TypeOfMovement);
                // Chosen once per movement across all of its types; null when no start or end
                // speed compares as greater than 0.
                var segmentWithMaxSpeed = GetSegmentContainingTheMaxSpeed(groupedByMovementType);

                // merge segments to one
                foreach (var sameMovementTypeSegment in groupedByMovementType)
                {
                    var firstSegment = sameMovementTypeSegment.First();
                    // Cloning the last segment keeps its properties that are not overwritten
                    // below; the fields set next take the first segment's values or group totals
                    // instead.
                    var mergedSegment = sameMovementTypeSegment.Last().Clone();

                    // Example: three sub-segments of 0.1, 0.2 and 0.3 in one run give one segment
                    // lasting 0.6.
                    mergedSegment.Duration = sameMovementTypeSegment.Sum(s => s.Duration);
                    mergedSegment.StartAcceleration = firstSegment.StartAcceleration;
                    mergedSegment.EndAcceleration = firstSegment.EndAcceleration;
                    mergedSegment.StartLocation = firstSegment.StartLocation;
                    // Any run whose type is not Constant takes the start and end speed of the
                    // movement's peak segment, or 0 when none was found; a Constant run keeps its
                    // first segment's speeds.
                    mergedSegment.StartSpeed = firstSegment.TypeOfMovement != MovementType.Constant ? segmentWithMaxSpeed?.StartSpeed ?? 0 : firstSegment.StartSpeed;
                    mergedSegment.EndSpeed = firstSegment.TypeOfMovement != MovementType.Constant ? segmentWithMaxSpeed?.EndSpeed ?? 0 : firstSegment.EndSpeed;
                    mergedSegment.StartEffect = firstSegment.StartEffect;
                    mergedSegment.EndEffect = firstSegment.EndEffect;
                    mergedSegment.StartEffectStatic = firstSegment.StartEffectStatic;
                    mergedSegment.EndEffectStatic = firstSegment.EndEffectStatic;
                    mergedSegment.StartEffectGravity = firstSegment.StartEffectGravity;
                    mergedSegment.EndEffectGravity = firstSegment.EndEffectGravity;
                    mergedSegment.StartEffectFriction = firstSegment.StartEffectFriction;
                    mergedSegment.EndEffectFriction = firstSegment.EndEffectFriction;
                    // Inertia is the largest in the run, not the first or last value.
                    mergedSegment.MaxInertia = sameMovementTypeSegment.Max(s => s.MaxInertia);

                    // The returned list is the first segment's own Gears list edited in place, so
                    // the merged clone and that source segment share it.
                    mergedSegment.Gears = FillGearsWithMaxSpeed(firstSegment, segmentWithMaxSpeed);
                    sequentiallyMergedSegments.Add(mergedSegment);
                }
            }

            return sequentiallyMergedSegments;
        }

        /// <summary>
        /// The three input lists are read by position: a page holding the sections at offsets k to
        /// k+n-1 uses items k to k+n-1 of each list, so they must follow the order of
        /// motionProfileList.
        /// </summary>
        public static List<MeasurementPointPage> MeasurementPointPages(
            List<MotionProfileSection> motionProfileList,
            (List<LoadSegment> mergedSegmentList, List<LoadSegment> loadDataOnGear) mergedSegmentList,
            List<SegmentLoadDataOnMotorOutput> loadDataOnMotorOutput,
            bool motorSelected,
            bool isGearedMotor,
            bool isAdapterGearedMotor,
            bool isLoadDistributionActive)
        {
            // Sections are grouped by SequenceId in first-appearance order, and the groups are
            // packed into pages by ReorganizeProfileData.
            var segregatedMotionProfileList = ReorganizeProfileData(motionProfileList
                .Select((x, i) => new { Value = x, Index = i })
                .GroupBy(x => x.Value.SequenceId)
                .Select(x => x.Select(v => v.Value).ToList())
                .ToList());

            var measurementPointPages = new List<MeasurementPointPage>();
            var incrementOffset = 0;

            foreach (var profileSectionPerPage in segregatedMotionProfileList)
            {
                // A window as long as the page, starting at incrementOffset, is taken when the
                // list holds at least that many items; a shorter list is used whole.
                var gearSegmentList = mergedSegmentList.mergedSegmentList.Count >= profileSectionPerPage.Count
                    ? mergedSegmentList.mergedSegmentList.GetRange(incrementOffset, profileSectionPerPage.Count)
                    : mergedSegmentList.mergedSegmentList;
                var loadSegmentList = mergedSegmentList.loadDataOnGear.Count >= profileSectionPerPage.Count
                    ? mergedSegmentList.loadDataOnGear.GetRange(incrementOffset, profileSectionPerPage.Count)
                    : mergedSegmentList.loadDataOnGear;
                var motorLoadSegmentList = loadDataOnMotorOutput.Count >= profileSectionPerPage.Count
                    ? loadDataOnMotorOutput.GetRange(incrementOffset, profileSectionPerPage.Count)
                    : loadDataOnMotorOutput;

                var mechanicsInputList = new List<MeasurementPoint>();
                var gearboxOutputList = new List<MeasurementPoint>();
                var gearedMotorOutputList = new List<GearedMotorOutput>();
                var motorOutputList = new List<MotorOutput>();

                // Pairs the i-th loadDataOnGear item with the i-th merged segment, so the merged
                // window must be at least as long as the load window.
                for (var i = 0; i < loadSegmentList.Count; i++)
                {
                    var gearMergedSegment = loadSegmentList[i];
                    var loadMergedSegment = gearSegmentList[i];

                    // A mechanics input point is added for each item unless a motor is selected,
                    // load distribution is off and the paired merged segment has no gears.
                    if (((motorSelected && loadMergedSegment.Gears?.Count > 0) || !motorSelected || isLoadDistributionActive))
                    {
                        mechanicsInputList.Add(GetMechanicsInput(gearMergedSegment));
                    }
                }

                foreach (var segment in gearSegmentList)
                {
                    // Segments without gears add no gearbox output and no motor output in this
                    // loop.
                    if (segment.Gears?.Count > 0)
                    {
                        if (!isGearedMotor && !isAdapterGearedMotor)
                        {
                            gearboxOutputList.Add(GetGearboxOutput(segment));
                        }

                        // With no motor selected and no load distribution, the merged segment
                        // itself supplies a motor output point.
                        if (!motorSelected && !isLoadDistributionActive)
                        {
                            motorOutputList.Add(GetMotorOutput(segment));
                        }
                    }

                    // Geared-motor output is added for every merged segment, with or without
                    // gears.
                    if (isGearedMotor || isAdapterGearedMotor)
                    {
                        gearedMotorOutputList.Add(GetGearedMotorOutput(segment));
                    }
                }

                var isGearbox = gearSegmentList.Any(x => x.Gears?.Count > 0);
                // Motor output data is appended unless load distribution is on together with a
                // geared motor, an adapter geared motor or any geared segment on this page. Both
                // sources can add to motorOutputList on one page, for example with no motor
                // selected, no load distribution and gears present.
                if (!isLoadDistributionActive || (isLoadDistributionActive && !isGearedMotor && !isAdapterGearedMotor && !isGearbox))
                {
                    foreach (var segment in motorLoadSegmentList)
                    {
                        motorOutputList.Add(GetMotorOutput(segment));
                    }
                }

                var measurementPointPage = new MeasurementPointPage(
                    profileSectionPerPage,
                    (IList<MeasurementPoint>)mechanicsInputList,
                    (IList<MeasurementPoint>)gearboxOutputList,
                    motorOutputList,
                    gearedMotorOutputList);
                measurementPointPages.Add(measurementPointPage);
                // Moves the window start so the next page reads the following items of each list.
                incrementOffset += profileSectionPerPage.Count;
            }

            return measurementPointPages;
        }

        /// <summary>
        /// Packs sequence groups in order onto pages of at most SECTION_PER_PAGE sections without
        /// splitting a group. Example: with groups of 5, 5 and 4, the totals 5 and 10 fit, 14
        /// exceeds 12, so the page of 10 is closed and a new one starts with 4; the result holds
        /// pages of 10 and 4.
        /// </summary>
        private static List<List<MotionProfileSection>> ReorganizeProfileData(List<List<MotionProfileSection>> data)
        {
            var result = new List<List<MotionProfileSection>>();
            var temp = new List<MotionProfileSection>();
            var count = 0;

            foreach (var lists in data)
            {
                count += lists.Count;
                // count is the running total including the current group; on overflow it restarts
                // at that group's size.
                if (count <= SECTION_PER_PAGE)
                {
                    temp.AddRange(lists);
                }
                else
                {
                    // If the very first group exceeds the limit, the still empty temp is added
                    // here as a page of its own.
                    result.Add(temp);
                    temp = new List<MotionProfileSection>(lists);
                    count = lists.Count;
                }
            }

            // The last open page is always added, so empty input gives one empty page.
            result.Add(temp);

            return result;
        }

        private static MeasurementPoint GetMechanicsInput(LoadSegment section)
        {
            // The first gear stands for the mechanics input; without gears the segment's own
            // speeds, effects and end effect are used, and any missing value becomes 0.
            var gearBoxOutput = section?.Gears?.FirstOrDefault();
            var maxSpeed = GetMaxSpeed(section, gearBoxOutput);
            var gravityEffect = gearBoxOutput?.EndEffectGravity ?? section?.EndEffectGravity ?? 0;
            var frictionEffect = gearBoxOutput?.EndEffectFriction ?? section?.EndEffectFriction ?? 0;
            var torque = gearBoxOutput?.EndTorque ?? section?.EndEffect ?? 0;

            return new MeasurementPoint(
                    maxSpeed,
                    gravityEffect,
                    frictionEffect,
                    torque);
        }

        /// <summary>
        /// Reads only the segment itself, never its gears, and adds the largest inertia kept by
        /// MergeSubSegments.
        /// </summary>
        private static GearedMotorOutput GetGearedMotorOutput(LoadSegment section)
        {
            var maxSpeed = GetMaxSpeed(section, null);
            var gravityEffect = section?.EndEffectGravity ?? 0;
            var frictionEffect = section?.EndEffectFriction ?? 0;
            var torque = section?.EndEffect ?? 0;
            var maxInertia = section?.MaxInertia ?? 0;

            return new GearedMotorOutput(
                    maxSpeed,
                    gravityEffect,
                    frictionEffect,
                    torque,
                    maxInertia);
        }

        private static MeasurementPoint GetGearboxOutput(LoadSegment section)
        {
            GearData gearBoxOutput = null;
            if (section?.Gears?.Count > 0)
            {
                // Only the gear with Index 1 is read; if none exists, gravity and friction become
                // 0, torque falls back to the segment's EndEffect and speed to the segment's
                // speeds.
                gearBoxOutput = section.Gears?.FirstOrDefault(g => g.Index == 1);
            }

            var maxSpeed = GetMaxSpeed(section, gearBoxOutput);
            var gravityEffect = gearBoxOutput?.EndEffectGravity ?? 0;
            var frictionEffect = gearBoxOutput?.EndEffectFriction ?? 0;
            var torque = gearBoxOutput?.EndTorque ?? section?.EndEffect ?? 0;

            return new MeasurementPoint(
                    maxSpeed,
                    gravityEffect,
                    frictionEffect,
                    torque);
        }

        private static MotorOutput GetMotorOutput(SegmentLoadDataOnMotorOutput segment)
        {
            var maxSpeed = GetMaxSpeed(segment);
            var gravityEffect = segment?.EndTorqueGravity?.Value ?? 0;
            var frictionEffect = segment?.EndTorqueFriction?.Value ?? 0;
            var torque = segment?.EndMechanicalTorque?.Value ?? 0;
            // The acceleration value is the end electrical torque including motor inertia; a null
            // segment or unset quantity gives 0 for each value.
            var acceleration = segment?.EndElectricalTorqueWithMotorInertia?.Value ?? 0;
            var motorOperatingFrequency = segment?.MotorOperatingFrequency ?? 0;
            var externalInertia = segment?.ExternalInertia ?? 0;
            var internalInertia = segment?.InternalInertia ?? 0;

            return new MotorOutput(
                maxSpeed,
                gravityEffect,
                frictionEffect,
                torque,
                acceleration,
                motorOperatingFrequency,
                externalInertia,
                internalInertia);
        }

        /// <summary>
        /// Picks whichever of start and end maximum speed has the larger magnitude, keeping its
        /// sign, and scales it by 60; a tie picks the end value. Example: start -2 and end 1.5 give
        /// -120. A null segment gives 0.
        /// </summary>
        private static double GetMaxSpeed(SegmentLoadDataOnMotorOutput segment)
        {
            // calculate max speed.
            double? speedDetails = Compare.Double.IsGreater(Math.Abs(segment?.StartMaximumSpeed ?? 0.0), Math.Abs(segment?.EndMaximumSpeed ?? 0.0)) ? segment?.StartMaximumSpeed : segment?.EndMaximumSpeed;

            const int factorForRPM = 60;
            double? positiveSpeed = speedDetails * factorForRPM;

            return positiveSpeed ?? 0;
        }

        /// <summary>
        /// Signed like the overload above: start -3 and end 2 give -180. Used only for motor output
        /// built from a merged segment.
        /// </summary>
        private static double GetMaxSpeed(LoadSegment segment)
        {
            double speedDetails = Compare.Double.IsGreater(Math.Abs(segment.StartSpeed), Math.Abs(segment.EndSpeed)) ? segment.StartSpeed : segment.EndSpeed;

            return speedDetails * 60;
        }

        /// <summary>
        /// Unlike the two overloads above, this returns a magnitude: start -3 and end 2 give 180. A
        /// passed gear's speeds replace the segment's own.
        /// </summary>
        private static double GetMaxSpeed(LoadSegment section, GearData gearBoxOutput)
        {
            double start = Math.Abs(gearBoxOutput?.StartSpeed ?? section.StartSpeed);
            double end = Math.Abs(gearBoxOutput?.EndSpeed ?? section.EndSpeed);
            var maxAbsSpeed = Compare.Double.IsGreater(start, end) ? start : end;

            return maxAbsSpeed * 60; // factor for rpm
        }

        private static MotorOutput GetMotorOutput(LoadSegment section)
        {
            var maxSpeed = GetMaxSpeed(section);
            var gravityEffect = section.EndEffectGravity;
            var frictionEffect = section.EndEffectFriction;
            var torque = section.EndEffect;
            // The four motor-only values are NaN, not 0.
            return new MotorOutput(maxSpeed, gravityEffect, frictionEffect, torque, double.NaN, double.NaN, double.NaN, double.NaN);
        }

        /// <summary>
        /// Overwrites the start and end speed of each gear in the first segment's own list with
        /// those of the gear at the same position in the peak segment, so the peak segment needs at
        /// least as many gears. With no peak segment, the gears keep their speeds.
        /// </summary>
        private static GearDataList FillGearsWithMaxSpeed(LoadSegment startOfSegment, LoadSegment maxSegment)
        {
            var resultGears = startOfSegment?.Gears;
            for (var i = 0; i < resultGears?.Count; i++)
            {
                if (maxSegment != null)
                {
                    resultGears[i].StartSpeed = maxSegment.Gears[i].StartSpeed;
                    resultGears[i].EndSpeed = maxSegment.Gears[i].EndSpeed;
                }
            }

            return resultGears;
        }

        /// <summary>
        /// Scans every segment of the movement, all types together, and keeps the one with the
        /// largest absolute start or end speed. The test is strictly greater, so on a tie the
        /// earlier segment wins, and a segment's start speed is checked before its end speed.
        /// </summary>
        private static LoadSegment GetSegmentContainingTheMaxSpeed(IEnumerable<IGrouping<MovementType, LoadSegment>> segmentGroup)
        {
            LoadSegment result = null;
            double maxSpeed = 0;

            foreach (var segment in segmentGroup)
            {
                foreach (var loadSegment in segment)
                {
                    if (Compare.Double.IsGreater(Math.Abs(loadSegment.StartSpeed), maxSpeed))
                    {
                        maxSpeed = Math.Abs(loadSegment.StartSpeed);
                        result = loadSegment;
                    }

                    if (Compare.Double.IsGreater(Math.Abs(loadSegment.EndSpeed), maxSpeed))
                    {
                        maxSpeed = Math.Abs(loadSegment.EndSpeed);
                        result = loadSegment;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Builds one printable section for each run of one movement type within a movement, in the
        /// order movements and types first appear; movement data is looked up in profile.Movements
        /// by each group's MovementIndex.
        /// </summary>
        public static List<MotionProfileSection> CalcData(List<LoadSegment> loadSegmentsFromMotionProfile, MotionProfile profile)
        {
            var result = new List<MotionProfileSection>();
            var direction = DirectionType.Forward;
            double overallDuration = 0;
            var sequenceId = 0;

            var sectionsPerMovement = loadSegmentsFromMotionProfile?.GroupBy(l => l.MovementIndex);
            var modelType = profile?.ModelType;
            // A null segment list gives an empty result; an empty list does too, since no group
            // exists.
            if (sectionsPerMovement == null)
            {
                return result;
            }

            foreach (var sectionsOfOneMovement in sectionsPerMovement)
            {
                // Type of movement of the current movement
                var segmentGroup = sectionsOfOneMovement.GroupBy(g => g.TypeOfMovement);
                // Counts runs inside the current movement, starting at 1.
                var subSequenceId = 1;

                // This peak is shown for every run of the movement that is not Constant; only end
                // speeds count here, while MergeSubSegments also checks start speeds.
                double maxSpeedAbs = Math.Abs(segmentGroup.Max(g => g.Max(segment => Math.Abs(segment.EndSpeed))));

                // Merging of the segments of one movement
                foreach (var groupedSameMovementTypeSegments in segmentGroup)
                {
                    var firstSegmentOfCurrentType = groupedSameMovementTypeSegments.First();
                    var lastSegmentOfCurrentType = groupedSameMovementTypeSegments.Last();
                    var movementData = profile.Movements[sectionsOfOneMovement.Key];
                    var durationOfMovement = groupedSameMovementTypeSegments.Sum(s => s.Duration);
                    overallDuration += durationOfMovement;
                    // Sequence ids are 1-based: MovementIndex 0 becomes sequence 1.
                    int movementIndex = lastSegmentOfCurrentType.MovementIndex + 1;

                    var diffPosition = Math.Abs(lastSegmentOfCurrentType.EndLocation - firstSegmentOfCurrentType.StartLocation);
                    DirectionType directionType;
                    // sequenceId holds the last built section's SequenceId, so a mismatch marks
                    // the first run of a new movement; that run's direction comes from its first
                    // segment and is kept for the movement's later runs.
                    if (sequenceId != movementIndex)
                    {
                        subSequenceId = 1;
                        directionType = direction = GetDirectionType(firstSegmentOfCurrentType);
                    }
                    else
                    {
                        // A later run that ends where it began is a Pause; otherwise it keeps the
                        // movement's direction. Example: in a Forward movement, a third run
                        // covering no distance prints as Pause.
                        directionType = Compare.Double.IsEqual(diffPosition, 0) ? DirectionType.Pause : direction;
                    }

                    var currentSubSequence = subSequenceId;

                    // Runs that are not Constant show the movement's peak absolute end speed, and
                    // a Constant run shows its first segment's signed end speed. Rotary and linear
                    // model types keep the durations of each segment; any other model gets one
                    // summed duration. overallDuration is the running end time across all
                    // sections.
                    var measurementPointPage = new MotionProfileSection(
                        movementIndex,
                        movementData.Name.Value,
                        currentSubSequence,
                        directionType,
                        diffPosition,
                        lastSegmentOfCurrentType.EndLocation,
                        firstSegmentOfCurrentType.TypeOfMovement != MovementType.Constant ? maxSpeedAbs : firstSegmentOfCurrentType.EndSpeed,
                        firstSegmentOfCurrentType.EndAcceleration,
                        durationOfMovement,
                        modelType != null && modelType == ModelType.RotaryModel || modelType == ModelType.LinearModel
                            ? groupedSameMovementTypeSegments.Select(s => s.Duration).ToArray()
                            : new[]
                            {
                                groupedSameMovementTypeSegments.Sum(s => s.Duration)
                            },
                        overallDuration,
                        lastSegmentOfCurrentType.AddTorque,
                        lastSegmentOfCurrentType.AddMass,
                        lastSegmentOfCurrentType.PolarDistance,
                        lastSegmentOfCurrentType.PolarAngle,
                        lastSegmentOfCurrentType.AddInertia,
                        lastSegmentOfCurrentType.AddForce,
                        lastSegmentOfCurrentType.AddAngle,
                        movementData.Jerk.Value,
                        movementData.IsValid);
                    sequenceId = measurementPointPage.SequenceId;
                    subSequenceId++;
                    result.Add(measurementPointPage);
                }
            }

            return result;
        }

        /// <summary>
        /// Location is checked first, so a segment with no change in position is a Pause even at
        /// negative speed; otherwise a negative start or end speed means Backward, and anything
        /// else means Forward.
        /// </summary>
        private static DirectionType GetDirectionType(LoadSegment segment)
        {
            var direction = DirectionType.Forward;

            if (Compare.Double.IsEqual(segment.EndLocation, segment.StartLocation))
            {
                direction = DirectionType.Pause;
            }
            else if (Compare.Double.IsLower(segment.StartSpeed, 0) || Compare.Double.IsLower(segment.EndSpeed, 0))
            {
                direction = DirectionType.Backward;
            }

            return direction;
        }
    }
}
