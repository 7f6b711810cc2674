/*
 * Splits a load cycle, which is a list of segments with start and end speed, acceleration and
 * torque ("effect"), into equal time sections, and records each section's mean speed, signed RMS
 * torque and torque-off flag, along with cycle-wide maxima. DiscretizeLoad sums the segment
 * durations, picks a section count and a DeltaT, then fills the sections in order. For each
 * section, DiscretizeFitSegment is called repeatedly and consumes slices of segments through an
 * ActualSectionValues cursor that carries over between sections. Each slice is accumulated into a
 * fresh AccumulatedValues and also updates the running maxima on DiscretizedLoad.MaxValues.
 * SetSectionByAccumulatedValues then appends exactly one entry per section. As a last step, every
 * result is rescaled by the gear factor.
 */
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using System;
using System.Linq;

namespace Shared.Load.DomainServices.LoadCycle
{
    internal static class Discretizer
    {
        /// <summary>
        /// Cursor through the original segments that persists across sections: the index of the
        /// segment being consumed, the offset inside it where the next slice starts, and how much
        /// of the current section's DeltaT is already filled.
        /// </summary>
        internal class ActualSectionValues
        {
            public long CurrentOriginalSection;
            public double AlreadyDiscretizedDuration;
            public double NextSectionStartingPoint;
        }

        /// <summary>
        /// Per-section running sums, built from the slices that DiscretizeFitSegment adds;
        /// SetSectionByAccumulatedValues turns them into one section entry. A new instance is
        /// created for each section.
        /// </summary>
        internal class AccumulatedValues
        {
            /// <summary>
            /// Sum of squared slice RMS torque times slice duration; its root over DeltaT gives the
            /// section RMS torque.
            /// </summary>
            public double SumOfEffectiveTorque;
            /// <summary>
            /// Duration-weighted sum of slice mean torques; its sign decides the sign of the
            /// section torque under the default integral method.
            /// </summary>
            public double SumOfAverageTorqueforSigning;
            public double SumOfAverageSpeed;
            public double MaximumInertia;
            /// <summary>
            /// Count of slices added, used as the divisor in the plain-average sign method.
            /// </summary>
            public int NumOfAdditives;
            public double MaxTorque;
            public double MinTorque;
            public double SumOfAverageTorque;
            /// <summary>
            /// Starts true and is ANDed with each slice, so a section counts as torque-off only if
            /// every slice in it is off. A section with no slices stays true.
            /// </summary>
            public bool TorqueOff;
            /// <summary>
            /// Defaults to the integral method in the constructor; DiscretizeLoad never replaces
            /// it, so the section sign always comes from SumOfAverageTorqueforSigning there.
            /// </summary>
            public GetSignOfEffectiveTorqueDelegate GetSignOfEffectiveTorqueUsingMethod;

            public AccumulatedValues()
            {
                this.SumOfEffectiveTorque = 0;
                this.SumOfAverageTorqueforSigning = 0;
                this.MaximumInertia = 0;
                this.SumOfAverageSpeed = 0;
                this.NumOfAdditives = 0;
                // Starting from the extreme opposite values means the first AddToValues call
                // always overwrites MaxTorque and MinTorque.
                this.MaxTorque = double.MinValue;
                this.MinTorque = double.MaxValue;
                this.SumOfAverageTorque = 0;
                this.TorqueOff = true;
                this.GetSignOfEffectiveTorqueUsingMethod = GetSignOfEffectiveTorqueUsingIntegral;
            }

            /// <summary>
            /// Weights each slice by its length, so slices of unequal duration within one section
            /// add correctly. For example, slices of 0.2 s at 3 Nm RMS and 0.3 s at 1 Nm RMS add
            /// 1.8 + 0.3 = 2.1 to SumOfEffectiveTorque.
            /// </summary>
            internal void AddToValues(SegmentValues segmentValues, double currentDeltaTDuration)
            {
                this.SumOfEffectiveTorque += Math.Pow(segmentValues.EffectiveTorque, 2) * currentDeltaTDuration;
                this.SumOfAverageTorqueforSigning += segmentValues.AverageTorque * currentDeltaTDuration;
                this.SumOfAverageSpeed += segmentValues.AverageSpeed * currentDeltaTDuration;
                this.MaxTorque = Math.Max(this.MaxTorque, segmentValues.MaxTorque);
                this.MinTorque = Math.Min(this.MinTorque, segmentValues.MinTorque);
                // This sum is unweighted, unlike SumOfAverageTorqueforSigning, so each slice
                // counts equally in the plain-average sign regardless of its length.
                this.SumOfAverageTorque += segmentValues.AverageTorque;
                this.TorqueOff &= segmentValues.TorqueOff;
                this.NumOfAdditives++;
            }

            /// <summary>
            /// Keeps the largest inertia of any non-braked segment touched by the section.
            /// </summary>
            public void SetMaxInertia(double actualMaxInertia) => this.MaximumInertia = Math.Max(MaximumInertia, actualMaxInertia);

            public delegate int GetSignOfEffectiveTorqueDelegate();
            #region GetSignOfEffectiveTorque
            /// <summary>
            /// Returns the same result as the integral method: the sign of the duration-weighted
            /// mean torque, with zero counted as positive.
            /// </summary>
            public int GetSignOfMaxTorque()
            {
                return this.SumOfAverageTorqueforSigning >= 0.0 ? 1 : -1;
            }
            public int GetSignOfEffectiveTorqueUsingIntegral()
            {
                return this.SumOfAverageTorqueforSigning >= 0.0 ? 1 : -1;
            }
            /// <summary>
            /// Uses the midpoint of the smallest and largest slice endpoint torques; for example,
            /// max 5 and min -8 give -1.5, so the sign is -1.
            /// </summary>
            public int GetSignOfEffectiveTorqueUsingMedian()
            {
                return ((this.MaxTorque + this.MinTorque) / 2) >= 0.0 ? 1 : -1;
            }
            /// <summary>
            /// If no slice was added, 0/0 is NaN, the comparison is false, and the method returns
            /// -1.
            /// </summary>
            public int GetSignOfEffectiveTorqueUsingAverage()
            {
                return ((this.SumOfAverageTorque / this.NumOfAdditives) >= 0.0) ? 1 : -1;

            }
            #endregion

        }

        internal class SegmentValues
        {

            /// <summary>
            /// The constructor overwrites the field initializers, so MaxTorque and MinTorque never
            /// keep their default extremes.
            /// </summary>
            public SegmentValues(double effectiveTorque, double averageTorque, double maxTorque, double minTorque, double averageSpeed, bool torqueOff)
            {
                this.EffectiveTorque = effectiveTorque;
                this.AverageTorque = averageTorque;
                this.MaxTorque = maxTorque;
                this.MinTorque = minTorque;
                this.AverageSpeed = averageSpeed;
                this.TorqueOff = torqueOff;
            }

            public double EffectiveTorque;
            public double AverageTorque;
            public double MaxTorque = double.MinValue;
            public double MinTorque = double.MaxValue;
            public double AverageSpeed;
            public bool TorqueOff;
        }

        #region Public Methods

        /// <summary>
        /// Runs the whole pipeline: totals, switching count, section sizing, section filling, and
        /// the closing gear-factor scaling. A given deltaT fixes the section length and makes the
        /// count Ceiling(total/deltaT); otherwise CalcNumberOfSections picks the count and DeltaT
        /// is derived from it. The returned object may be null if AdaptGearFactorForDiscretizeLoad
        /// rejects a zero gear factor.
        /// </summary>
        internal static DiscretizedLoad DiscretizeLoad(LoadCycleData loadCycle, double gearFactor, bool isLoadCycleImport, IProgress<int> progress, double? deltaT = null)
        {
            DiscretizedLoad currentDiscretizedLoad = new DiscretizedLoad();

            if (loadCycle is null)
            {
                return currentDiscretizedLoad; // returns empty DiscretizedLoad
            }

            int progressValue = 0;

            // preparation
            double totalLoadDuration = PrepareDiscretization(loadCycle, currentDiscretizedLoad);

            // A cycle whose segments sum to zero duration would give a zero or undefined DeltaT,
            // so it ends here with only names and friction set.
            if (Compare.Double.IsEqual(totalLoadDuration, 0))
            {
                return currentDiscretizedLoad; // returns empty DiscretizedLoad
            }

            currentDiscretizedLoad.TraversingDistance = loadCycle.Load.TraversingDistance;
            currentDiscretizedLoad.DistancePerRotation = loadCycle.Load.DistancePerRotation;


            // Counts a segment as one switching operation if it starts or ends at zero speed while
            // its speed changes, or if its speed changes sign. For example, 0→100, 100→0 and
            // 50→-50 each add 1, while 0→0 and 20→80 add nothing.
            int numberOfSwitchingOperations = 0;
            for (int i = 0; i < loadCycle.Load.LoadSegments.Count; i++)
            {
                LoadSegment segment = loadCycle.Load.LoadSegments[i];

                if ((Compare.Double.IsEqual(segment.StartSpeed, 0.0) && !Compare.Double.IsEqual(segment.StartSpeed, segment.EndSpeed))
                    || (Compare.Double.IsEqual(segment.EndSpeed, 0.0) && !Compare.Double.IsEqual(segment.StartSpeed, segment.EndSpeed)))
                {
                    numberOfSwitchingOperations++;
                }
                else if ((segment.StartSpeed > 0.0 && segment.EndSpeed < 0.0)
                         || (segment.StartSpeed < 0.0 && segment.EndSpeed > 0.0))
                {
                    numberOfSwitchingOperations++;
                }
            }
            currentDiscretizedLoad.MaxValues.TotalSwitchingOperations = numberOfSwitchingOperations;


            bool deltaTWasChanged = false;
            if (deltaT == null)
            {
                CalcNumberOfSections(currentDiscretizedLoad, totalLoadDuration);
            }
            else
            {
                // For example, a total of 10 s with deltaT 0.3 gives Ceiling(33.33) = 34 sections
                // covering 10.2 s, so the final section is only partly backed by segment data.
                currentDiscretizedLoad.NumberOfSections = (long)Math.Ceiling(totalLoadDuration / deltaT.Value);
                // Marks that the final section may be partly filled; only in this case is the last
                // section taken from the final segment's end values.
                deltaTWasChanged = true;
            }

            // important
            currentDiscretizedLoad.DeltaT = deltaT ?? totalLoadDuration / currentDiscretizedLoad.NumberOfSections;

            // Created once outside the loop, so a segment that is split at a section border
            // continues in the next section from NextSectionStartingPoint.
            ActualSectionValues actualSectionValues = new ActualSectionValues();

            // loop for each delta T section
            for (int i = 0; i < currentDiscretizedLoad.NumberOfSections; i++)
            {
                // Reports progress about every fifteenth of the sections. With 2048 sections it
                // reports every 136 sections, at i = 0, 136 … 2040, which is 16 reports with
                // values 0 to 75.
                if (i % Math.Max(1L, currentDiscretizedLoad.NumberOfSections / 15) == 0)
                {
                    DoProgress(progress, ref progressValue);
                }

                AccumulatedValues accumulatedValues = new AccumulatedValues();

                // prepare for discretization - we need to check if the delta T is not less than currently discretized load
                actualSectionValues.AlreadyDiscretizedDuration = 0.0;

                // Feeds slices until the section reaches DeltaT or the segments run out. When they
                // run out, the remaining sections receive only what has already been added.
                while (actualSectionValues.CurrentOriginalSection < loadCycle.Load.LoadSegments.Count
                    && actualSectionValues.AlreadyDiscretizedDuration < currentDiscretizedLoad.DeltaT)
                {
                    DiscretizeFitSegment(loadCycle, actualSectionValues, accumulatedValues, currentDiscretizedLoad, isLoadCycleImport);
                }

                // special condition for last discretized section
                bool getTheLastSectionDirectly = i == (currentDiscretizedLoad.NumberOfSections - 1);
                SetSectionByAccumulatedValues(accumulatedValues, currentDiscretizedLoad, getTheLastSectionDirectly && deltaTWasChanged, loadCycle);
            }

            currentDiscretizedLoad.MaxValues.AdditionalInertiaMotorSide = loadCycle.Load.AdditionalInertiaMotorSide;
            currentDiscretizedLoad.MaxValues.MinimumConstantWorkSpeed = loadCycle.FindtMinConstantSpeed();
            return AdaptGearFactorForDiscretizeLoad(gearFactor, currentDiscretizedLoad);
        }

        #endregion

        /// <summary>
        /// Gives at least 2048 sections, and four per second above 512 s. For example, 600 s gives
        /// 600/0.25 = 2400 and 600.3 s gives Ceiling(600.3)/0.25 = 2404. At exactly 512 s both
        /// rules give 2048.
        /// </summary>
        private static void CalcNumberOfSections(DiscretizedLoad discretizedLoad, double totalLoadDuration)
        {
            if (totalLoadDuration <= 512)
            {
                discretizedLoad.NumberOfSections = 2048;
                return;
            }
            
            discretizedLoad.NumberOfSections = (long)(Math.Ceiling(totalLoadDuration)/0.25);

        }

        /// <summary>
        /// Each call reports the current value and then adds 5, so the first report is 0.
        /// </summary>
        private static void DoProgress(IProgress<int> progress, ref int progressValue)
        {
            progress?.Report(progressValue);
            progressValue += 5;
        }

        #region Converter

        /// <summary>
        /// Changes the object in place and returns it. Torques are divided by the factor, speeds
        /// and accelerations are multiplied by it, and inertia is divided by its square. With a
        /// factor of 2: load 100 → 50, speed 1500 → 3000, inertia 4 → 1. A factor of 1 returns the
        /// input untouched, even when it is null.
        /// </summary>
        internal static DiscretizedLoad AdaptGearFactorForDiscretizeLoad(double gearFactor, DiscretizedLoad discretizedLoad)
        {
            if (Compare.Double.IsEqual(gearFactor, 1.0))
            {
                return discretizedLoad;
            }

            if (discretizedLoad is null)
            {
                return null;
            }

            if (Compare.Double.IsEqual(gearFactor, 0.0))
            {
                return null;
            }

            // adapt loadspeed
            discretizedLoad.MaxValues.MaximumWorkLoad /= gearFactor;
            discretizedLoad.MaxValues.MaximumWorkSpeed *= gearFactor;
            discretizedLoad.MaxValues.MaximumWorkSpeedAtMaximumWorkLoad *= gearFactor;
            discretizedLoad.MaxValues.AccelerationAtMaximumWorkLoad *= gearFactor;
            discretizedLoad.MaxValues.SumOfInertiaLoadSide /= gearFactor * gearFactor;
            // MaximumStaticWorkLoad is nullable, so it stays null when CalcMaxTorqueValues never
            // set it, as happens on import.
            discretizedLoad.MaxValues.MaximumStaticWorkLoad /= gearFactor;
            discretizedLoad.MaxValues.MinimumConstantWorkSpeed *= gearFactor;

            // Relies on exactly one list entry per section, which SetSectionByAccumulatedValues
            // adds; IsWorkLoadOff is left unscaled.
            for (int i = 0; i < discretizedLoad.NumberOfSections; i++)
            {
                discretizedLoad.DiscretizedSections.AverageWorkSpeed[i] *= gearFactor;
                discretizedLoad.DiscretizedSections.EffectiveWorkLoad[i] /= gearFactor;
            }

            return discretizedLoad;
        }
        #endregion

        #region Discretize LoadCycle in first part

        /// <summary>
        /// Copies name and standstill friction onto the result, and returns the sum of all segment
        /// durations, which sets the cycle length to be divided into sections.
        /// </summary>
        internal static double PrepareDiscretization(LoadCycleData loadCycle, DiscretizedLoad discretizedLoad)
        {
            discretizedLoad.LoadName = loadCycle.Load.LoadName;
            discretizedLoad.FrictionAtStandStill = loadCycle.Load.FrictionInBreak;
            discretizedLoad.TraversingKind = TraversingType.Rotary; // there is no ChosenTraversing in discretization

            double totalLoadDuration = 0.0;
            foreach (LoadSegment segment in loadCycle.Load.LoadSegments)
            {
                totalLoadDuration += segment.Duration;
            }

            return totalLoadDuration;
        }
        #endregion


        #region Discretize LoadCycle in second part         + helper classes

        /// <summary>
        /// Consumes one slice of the current segment into the open section. If the rest of the
        /// segment fits, it is taken whole and the cursor moves to the next segment. Otherwise only
        /// enough is taken to fill DeltaT, and the segment offset is kept for the next section. For
        /// example, with DeltaT 0.5 and durations 0.3 and 1.0: the first call takes 0–0.3 of
        /// segment 0; the second takes 0–0.2 of segment 1; the next section starts at 0.2 and takes
        /// 0.2–0.7.
        /// </summary>
        internal static void DiscretizeFitSegment(LoadCycleData loadCycle, ActualSectionValues actualSectionValues, AccumulatedValues accValues, DiscretizedLoad discretizedLoad, bool isLoadCycleImport)
        {
            //first step is definition of segment borders for interpolation - according to the algorithm is define each next segment so no other info is needed
            //second step is interpolation - only in original call
            //third step is accumulate information - accValues and maxValues
            LoadSegment originalSegment = loadCycle.Load.LoadSegments[(int)actualSectionValues.CurrentOriginalSection];

            //first step
            double T1_StartingPoint = actualSectionValues.NextSectionStartingPoint;
            double T2_EndPoint = originalSegment.Duration;
            double currentDeltaTDuration = T2_EndPoint - T1_StartingPoint;
            if (actualSectionValues.AlreadyDiscretizedDuration + currentDeltaTDuration <= discretizedLoad.DeltaT)
            {
                actualSectionValues.AlreadyDiscretizedDuration += currentDeltaTDuration;
                actualSectionValues.CurrentOriginalSection++;
                actualSectionValues.NextSectionStartingPoint = 0;
            }
            else
            {
                // The end point is set so the slice exactly fills the section: the room left
                // (DeltaT minus the filled part) is added to the start offset.
                T2_EndPoint = discretizedLoad.DeltaT - actualSectionValues.AlreadyDiscretizedDuration + T1_StartingPoint;
                currentDeltaTDuration = T2_EndPoint - T1_StartingPoint;
                actualSectionValues.AlreadyDiscretizedDuration = discretizedLoad.DeltaT;
                actualSectionValues.NextSectionStartingPoint = T2_EndPoint;
                // A tolerant comparison, so a split that lands on the segment end within rounding
                // still advances to the next segment. Without it, a near-zero slice could be left
                // over.
                if (Compare.Double.IsEqual(actualSectionValues.NextSectionStartingPoint, originalSegment.Duration))
                {
                    actualSectionValues.CurrentOriginalSection++;
                    actualSectionValues.NextSectionStartingPoint = 0;
                }
            }

            //second step
            SegmentValues segmentValues = Calc_EffectiveTorque_AverageTorque_AverageSpeed_ForOriginalSegment(originalSegment, T1_StartingPoint, T2_EndPoint);

            //third step
            accValues.AddToValues(segmentValues, currentDeltaTDuration);

            // Braked or stopped torque-off segments add no inertia to the section maximum.
            if (!IsBrakedInPause(originalSegment))
            {
                accValues.SetMaxInertia(originalSegment.MaxInertia);
            }

            // The maxima are checked at the whole segment's start and end values, not at the slice
            // borders, so a segment split across sections is checked once per slice.
            CalcMaxSpeed(originalSegment, discretizedLoad);
            CalcMaxTorqueValues(originalSegment, discretizedLoad, isLoadCycleImport);
        }

        /// <summary>
        /// Turns the section sums into its time-weighted mean speed and its RMS torque, both
        /// divided by DeltaT, and appends them with the sign and the torque-off flag. It also
        /// raises the cycle maximum of unsigned torque and of inertia.
        /// </summary>
        internal static void SetSectionByAccumulatedValues(AccumulatedValues accValues, DiscretizedLoad discretizedLoad, bool getTheLastSectionDirectly, LoadCycleData loadCycle)
        {
            double averageSpeed;
            int signOfEffectiveTorqueMultiplier;
            double effectiveTorque;

            if (getTheLastSectionDirectly)
            {
                // Used only for the final section when deltaT was passed in. It takes the last
                // segment's end speed (scaled by 60, like every speed here) and end torque, rather
                // than dividing a partly filled section by the full DeltaT.
                var lastSegment = loadCycle.Load.LoadSegments[loadCycle.Load.LoadSegments.Count - 1];

                averageSpeed = lastSegment.EndSpeed * 60;
                effectiveTorque = Math.Abs(lastSegment.EndEffect);
                signOfEffectiveTorqueMultiplier = Compare.Double.IsLower(lastSegment.EndEffect, 0.0) ? -1 : 1;
            }
            else
            {
                averageSpeed = (1 / discretizedLoad.DeltaT) * accValues.SumOfAverageSpeed;
                effectiveTorque = Math.Sqrt((1 / discretizedLoad.DeltaT) * accValues.SumOfEffectiveTorque);
                signOfEffectiveTorqueMultiplier = accValues.GetSignOfEffectiveTorqueUsingMethod();
            }

            discretizedLoad.DiscretizedSections.AverageWorkSpeed.Add(averageSpeed);
            discretizedLoad.DiscretizedSections.EffectiveWorkLoad.Add(effectiveTorque * signOfEffectiveTorqueMultiplier);
            discretizedLoad.DiscretizedSections.IsWorkLoadOff.Add(accValues.TorqueOff);

            // Compares the unsigned RMS value against the maximum, which CalcMaxTorqueValues also
            // raises from segment endpoint torques.
            if (discretizedLoad.MaxValues.MaximumWorkLoad < effectiveTorque)
            {
                discretizedLoad.MaxValues.MaximumWorkLoad = effectiveTorque;
                discretizedLoad.MaxValues.SignOfWorkLoad = signOfEffectiveTorqueMultiplier;
            }

            if (discretizedLoad.MaxValues.SumOfInertiaLoadSide < accValues.MaximumInertia)
            {
                discretizedLoad.MaxValues.SumOfInertiaLoadSide = accValues.MaximumInertia;
            }
        }

        /// <summary>
        /// Updates the peak torque, and the speed and acceleration that go with it, from a
        /// segment's start point and then its end point. Ties are broken first by the higher speed,
        /// then by the higher acceleration at equal speed. The sign of the winning point's torque
        /// is stored each time. Braked pause segments are skipped.
        /// </summary>
        internal static void CalcMaxTorqueValues(LoadSegment actualSegment, DiscretizedLoad discretizedLoad, bool isLoadCycleImport)
        {
            if (IsBrakedInPause(actualSegment))
            {
                return;
            }

            double maxTorque = Math.Abs(actualSegment.StartEffect);
            double maxSpeed = 60 * Math.Abs(actualSegment.StartSpeed);
            double maxAcceleration = 60 * Math.Abs(actualSegment.StartAcceleration);

            if (discretizedLoad.MaxValues.MaximumWorkLoad < maxTorque)
            {
                discretizedLoad.MaxValues.MaximumWorkLoad = maxTorque;
                discretizedLoad.MaxValues.SignOfWorkLoad = actualSegment.StartEffect < 0.0 ? -1 : 1;
                discretizedLoad.MaxValues.MaximumWorkSpeedAtMaximumWorkLoad = maxSpeed;
                discretizedLoad.MaxValues.AccelerationAtMaximumWorkLoad = maxAcceleration;
            }
            else if (Compare.Double.IsEqual(discretizedLoad.MaxValues.MaximumWorkLoad, maxTorque)
                && Compare.Double.IsLower(discretizedLoad.MaxValues.MaximumWorkSpeedAtMaximumWorkLoad, maxSpeed))
            {
                discretizedLoad.MaxValues.SignOfWorkLoad = actualSegment.StartEffect < 0.0 ? -1 : 1;
                discretizedLoad.MaxValues.MaximumWorkSpeedAtMaximumWorkLoad = maxSpeed;
                discretizedLoad.MaxValues.AccelerationAtMaximumWorkLoad = maxAcceleration;
            }
            else if (Compare.Double.IsEqual(discretizedLoad.MaxValues.MaximumWorkLoad, maxTorque)
                && Compare.Double.IsEqual(discretizedLoad.MaxValues.MaximumWorkSpeedAtMaximumWorkLoad, maxSpeed)
                && Compare.Double.IsLower(discretizedLoad.MaxValues.AccelerationAtMaximumWorkLoad, maxAcceleration))
            {
                discretizedLoad.MaxValues.SignOfWorkLoad = actualSegment.StartEffect < 0.0 ? -1 : 1;
                discretizedLoad.MaxValues.AccelerationAtMaximumWorkLoad = maxAcceleration;
            }

            maxTorque = Math.Abs(actualSegment.EndEffect);
            maxSpeed = 60 * Math.Abs(actualSegment.EndSpeed);
            maxAcceleration = 60 * Math.Abs(actualSegment.EndAcceleration);

            if (discretizedLoad.MaxValues.MaximumWorkLoad < maxTorque)
            {
                discretizedLoad.MaxValues.MaximumWorkLoad = maxTorque;
                discretizedLoad.MaxValues.SignOfWorkLoad = actualSegment.EndEffect < 0.0 ? -1 : 1;
                discretizedLoad.MaxValues.MaximumWorkSpeedAtMaximumWorkLoad = maxSpeed;
                discretizedLoad.MaxValues.AccelerationAtMaximumWorkLoad = maxAcceleration;
            }
            else if (Compare.Double.IsEqual(discretizedLoad.MaxValues.MaximumWorkLoad, maxTorque)
                && Compare.Double.IsLower(discretizedLoad.MaxValues.MaximumWorkSpeedAtMaximumWorkLoad, maxSpeed))
            {
                discretizedLoad.MaxValues.SignOfWorkLoad = actualSegment.EndEffect < 0.0 ? -1 : 1;
                discretizedLoad.MaxValues.MaximumWorkSpeedAtMaximumWorkLoad = maxSpeed;
                discretizedLoad.MaxValues.AccelerationAtMaximumWorkLoad = maxAcceleration;
            }
            else if (Compare.Double.IsEqual(discretizedLoad.MaxValues.MaximumWorkLoad, maxTorque)
                && Compare.Double.IsEqual(discretizedLoad.MaxValues.MaximumWorkSpeedAtMaximumWorkLoad, maxSpeed)
                && Compare.Double.IsLower(discretizedLoad.MaxValues.AccelerationAtMaximumWorkLoad, maxAcceleration))
            {
                discretizedLoad.MaxValues.SignOfWorkLoad = actualSegment.EndEffect < 0.0 ? -1 : 1;
                discretizedLoad.MaxValues.AccelerationAtMaximumWorkLoad = maxAcceleration;
            }

            // On import the static load maximum is left untouched.
            if (!isLoadCycleImport)
            {
                double maxStaticWorkLoad = Math.Abs(actualSegment.StartEffectStatic);

                if (discretizedLoad.MaxValues.MaximumStaticWorkLoad is null || Compare.Double.IsLower(discretizedLoad.MaxValues.MaximumStaticWorkLoad.Value, maxStaticWorkLoad))
                {
                    discretizedLoad.MaxValues.MaximumStaticWorkLoad = maxStaticWorkLoad;
                }

                maxStaticWorkLoad = Math.Abs(actualSegment.EndEffectStatic);

                // The first check has already replaced a null value, so .Value is safe to read at
                // this point.
                if (Compare.Double.IsLower(discretizedLoad.MaxValues.MaximumStaticWorkLoad.Value, maxStaticWorkLoad))
                {
                    discretizedLoad.MaxValues.MaximumStaticWorkLoad = maxStaticWorkLoad;
                }
            }
        }

        /// <summary>
        /// Braked segments still count here, unlike in CalcMaxTorqueValues; their speeds are
        /// usually zero anyway.
        /// </summary>
        internal static void CalcMaxSpeed(LoadSegment actualSegment, DiscretizedLoad discretizedLoad)
        {
            double maxSpeed = 60 * Math.Abs(actualSegment.StartSpeed);
            if (discretizedLoad.MaxValues.MaximumWorkSpeed < maxSpeed)
            {
                discretizedLoad.MaxValues.MaximumWorkSpeed = maxSpeed;
            }

            maxSpeed = 60 * Math.Abs(actualSegment.EndSpeed);
            if (discretizedLoad.MaxValues.MaximumWorkSpeed < maxSpeed)
            {
                discretizedLoad.MaxValues.MaximumWorkSpeed = maxSpeed;
            }
        }

        #region Calc_EffectiveTorque_AverageTorque_AverageSpeed_ForOriginalSegment

        /// <summary>
        /// Works out the slice's torque at both borders and derives RMS, mean, max and min torque
        /// from a linear ramp between them. Mean speed comes from CalcAverageSpeed. In a braked
        /// pause both border torques stay 0.
        /// </summary>
        internal static SegmentValues Calc_EffectiveTorque_AverageTorque_AverageSpeed_ForOriginalSegment(LoadSegment actualSegment, double T1_StartingPoint, double T2_EndPoint)
        {
            double T1_Torque = 0.0;
            double T2_Torque = 0.0;
            bool torqueOff = false;

            if (!IsBrakedInPause(actualSegment))
            {
                // step 1 - calculate T1_Torque and T2_Torque with interpolation
                T1_Torque = actualSegment.StartEffect; // if the interpolation do not change value
                // An offset of 0 is the segment start, whose torque is StartEffect, so there is
                // nothing to interpolate.
                if (0.0 != T1_StartingPoint) // only the next sections will be interpolate
                {
                    T1_Torque = Interpolate_Torque(actualSegment, T1_StartingPoint);
                }

                T2_Torque = actualSegment.EndEffect; // if the interpolation do not change value
                if (T2_EndPoint != actualSegment.Duration) // only nonend sections will be interpolate
                {
                    T2_Torque = Interpolate_Torque(actualSegment, T2_EndPoint);
                }
            }
            else
            {
                // This torque-off rule checks Brake or a PauseTime movement with a TorqueOff
                // pause, which differs from the zero-speed test in IsBrakedInPause.
                torqueOff = actualSegment.Brake || (actualSegment.PauseType == PauseType.TorqueOff && actualSegment.TypeOfMovement == MovementType.PauseTime);
            }

            // step 2
            return new SegmentValues(CalcEffectiveTorque(T1_Torque, T2_Torque),
                                     (T1_Torque + T2_Torque) / 2,
                                     Math.Max(T1_Torque, T2_Torque),
                                     Math.Min(T1_Torque, T2_Torque),
                                     CalcAverageSpeed(actualSegment, T1_StartingPoint, T2_EndPoint),
                                     torqueOff);
        }

        /// <summary>
        /// Returns the mean of a speed curve over [T1, T2] by taking its integral difference over
        /// the interval. The integrated curve is 60·v0·t + 60·a0·t²/2 + P_Y·t³/6 + P_Z·t⁴/12, so
        /// the speed itself is 60·v0 + 60·a0·t + P_Y·t²/2 + P_Z·t³/3.
        /// </summary>
        internal static double CalcAverageSpeed(LoadSegment actualSegment, double T1_StartingPoint, double T2_EndPoint)
        {
            // Equal start and end speeds return the constant speed directly, even if the
            // accelerations are not zero.
            if (Compare.Double.IsEqual(actualSegment.StartSpeed, actualSegment.EndSpeed))
            {
                // for better reproducibility
                return 60 * actualSegment.StartSpeed;
            }

            // preparation of in out values
            double P_Y = 0.0;
            double P_Z = 0.0;

            GetCoefficientsForOriginalSegment(actualSegment, ref P_Y, ref P_Z);

            double omega1 = 0.0;
            // At T1 = 0 every term of the integral is zero, so omega1 can stay 0.
            if (0.0 != T1_StartingPoint)
            {
                omega1 = 60 * ((actualSegment.StartSpeed * T1_StartingPoint) + (actualSegment.StartAcceleration / 2.0 * Math.Pow(T1_StartingPoint, 2.0)))
                       + (P_Y / 6.0 * Math.Pow(T1_StartingPoint, 3.0)) + (P_Z / 12.0 * Math.Pow(T1_StartingPoint, 4.0));
            }

            return (60 * ((actualSegment.StartSpeed * T2_EndPoint) + (actualSegment.StartAcceleration / 2.0 * Math.Pow(T2_EndPoint, 2.0)))
                   + (P_Y / 6.0 * Math.Pow(T2_EndPoint, 3.0)) + (P_Z / 12.0 * Math.Pow(T2_EndPoint, 4.0)) - omega1)
                    /   (T2_EndPoint - T1_StartingPoint);
        }


        #endregion Calc_EffectiveTorque_AverageTorque_AverageSpeed_ForOriginalSegment

        /// <summary>
        /// RMS of a value that changes linearly from start to end: sqrt((a² + ab + b²)/3). For
        /// example, 0→3 gives sqrt(3) ≈ 1.732, and 2→2 gives 2.
        /// </summary>
        private static double CalcEffectiveTorque(double startTorque, double endTorque)
        {
            return Math.Sqrt((1.0 / 3.0) * (Math.Pow(startTorque, 2.0)
                       + (startTorque * endTorque)
                       + Math.Pow(endTorque, 2.0)));
        }

        /// <summary>
        /// True for a braked segment, or for a torque-off pause segment that both starts and ends
        /// at zero speed.
        /// </summary>
        internal static bool IsBrakedInPause(LoadSegment segment)
        {
            return segment.Brake
                || (segment.PauseType == PauseType.TorqueOff
                    && Compare.Double.IsEqual(segment.StartSpeed, 0.0)
                    && Compare.Double.IsEqual(segment.EndSpeed, 0.0));
        }

        /// <summary>
        /// Sets the cubic and quartic terms of the speed curve used by CalcAverageSpeed. Mode 3
        /// uses simple difference quotients over the duration.
        /// </summary>
        internal static void GetCoefficientsForOriginalSegment(LoadSegment segment,
                                                                       ref double p_Y,
                                                                       ref double p_Z)
        {
            if (segment.AccelRun == 3)
            {
                // Fit to UGT
                p_Y = 60 * (segment.EndAcceleration - segment.StartAcceleration) / segment.Duration;
                p_Z = 60 * (segment.EndSpeed - segment.StartSpeed) / segment.Duration;
            }
            else
            {
                //Fit to Simotics
                p_Z = 3.0 * ((segment.Duration * 60 * (segment.StartAcceleration + segment.EndAcceleration)) + 120 * (segment.StartSpeed - segment.EndSpeed))
                       / Math.Pow(segment.Duration, 3.0);
                // Only mode 2 keeps the quartic term; every other mode drops it.
                if (segment.AccelRun != 2)
                {
                    p_Z = 0.0;
                }

                // Chosen so that the curve's acceleration, 60·a0 + P_Y·t + P_Z·t², equals
                // 60·EndAcceleration at t = Duration. In mode 2, P_Z additionally makes the speed
                // reach 60·EndSpeed there.
                p_Y = ((60 * (segment.EndAcceleration - segment.StartAcceleration)) - (p_Z * Math.Pow(segment.Duration, 2.0))) / segment.Duration;
            }
        }

        /// <summary>
        /// Torque at offset t on the straight line from StartEffect at 0 to EndEffect at Duration.
        /// For example, 10→20 over 2 s gives 12.5 at t = 0.5.
        /// </summary>
        internal static double Interpolate_Torque(LoadSegment segment, double t)
        {
            return Interpolate_Linear(0, segment.StartEffect, segment.Duration, segment.EndEffect, t);
        }
        /// <summary>
        /// Slope times x plus intercept for the line through (x0, y0) and (x1, y1).
        /// </summary>
        internal static double Interpolate_Linear(double x0, double y0, double x1, double y1, double x)
        {
            double divCoefficient = (y1 - y0) / (x1 - x0);
            double interCoefficient = -divCoefficient * x0 + y0;
            return (divCoefficient * x) + interCoefficient;
        }

        #endregion
    }
}
