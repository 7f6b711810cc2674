/*
 * Turns rasterized snapshot data into a manual movement whose dynamics come from recorded samples.
 * DoImport collects one point list per physical from the snapshots, shifted by an offset, and
 * binds a point function for each into ImportedDynamics. It then stores the covered time range and
 * derives DwellTime and NumberOfCycles from the distance and speed data. RebuildDynamics later
 * places that imported data at a given start time, binding it into the movement's own dynamics and
 * into its first phase. ResetToDefault swaps in an empty ImportedDynamics, so an import has to run
 * after it before RebuildDynamics has functions to bind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tracing;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Discretes;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Dynamics;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Core.Elements.Base;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Core.Elements
{
    internal class MotionImport : Movement
    {
        public MotionImport(MovementType movementType, Profile profile)
            : base(MovementGroup.Manual, movementType, profile)
        {
        }

        internal PhysicalDynamics ImportedDynamics { get; set; }

        /// <summary>
        /// Sum of the time spans between consecutive distance samples that PhysicsAnalyzer does not
        /// report as moving; it is 0 until an import with at least two distance points is analysed.
        /// </summary>
        internal double DwellTime { get; private set; }

        /// <summary>
        /// Count of velocity sample pairs flagged as a direction change; it stays 1 when velocity
        /// data is missing or there are fewer than two distance points.
        /// </summary>
        internal int NumberOfCycles { get; private set; }

        public override void ResetToDefault()
        {
            ImportedDynamics = new PhysicalDynamics();
            // The default range [0, 1] gives the empty import a width of one time unit, which
            // RebuildDynamics translates by its start time.
            ImportedDynamics.TimeRange = new ValueRange(0, 1);
        }

        internal override void RebuildDynamics(double time, IDictionary<Physical, double> previousValues)
        {
            var physicals = from p in ImportedDynamics.Physicals where p != Physical.Time select p;
            // Only the first phase receives the imported functions, so at least one phase must
            // exist.
            var phase = Phases.First() as Phase;
            var dynamics = phase.Dynamics;

            // Physicals the profile accepts for load; only these are also bound into the phase.
            var profilePhysicals = this.Profile.AvailablePhysicalsForLoad;

            // A zero-width import, such as one built from a single snapshot, binds nothing, but
            // the time range below is still moved.
            if (ImportedDynamics.TimeRange.Width > 0)
            {
                foreach (var physical in physicals)
                {
                    // The same translated function instance is bound to both the movement and,
                    // where allowed, the phase.
                    var function = (ImportedDynamics[physical] as DynamicFunction).Function.Translate(time);
                    this.Dynamics.Bind(physical, function);

                    if (profilePhysicals.Contains(physical))
                    {
                        dynamics.Bind(physical, function);
                    }
                }
            } 
            
            // Movement and phase share one translated range, and it is set before the refresh
            // calls so they work on the new span.
            this.Dynamics.TimeRange = ImportedDynamics.TimeRange.Translate(time);
            dynamics.TimeRange = this.Dynamics.TimeRange;

            // The movement's time is refreshed and listeners are notified before the phase
            // recomputes its own time.
            RefreshTime();
            FireDynamicsChanged();
            phase.RefreshTime();
        }

        internal void DoImport(IRasterizedDynamics rasterized, double offsetTime)
        {
            // The physicals, values and snapshot lookups share indices, so values[i] holds the
            // samples of physicals[i].
            var physicals = rasterized.GetPhysicals();
            var count = physicals.Length;
            var values = new List<IDataPoint>[count];

            for (var i = 0; i < count; i++)
            {
                values[i] = new List<IDataPoint>();
            }

            foreach (var snap in rasterized.Snapshots)
            {
                // Every sample is moved by offsetTime; snapshots at 0, 0.5 and 1 with offset 2
                // become points at 2, 2.5 and 3.
                var time = snap.Time + offsetTime;

                for (var i = 0; i < count; i++)
                {
                    var p = physicals[i];
                    values[i].Add(new DataPoint(time, snap[p]));
                }
            }

            for (var i = 0; i < count; i++)
            {
                // Each physical gets its own point function through the overridable
                // CreatePointFunction.
                ImportedDynamics.Bind(physicals[i], CreatePointFunction(physicals[i], values[i]));
            }

            // First and Last throw on an empty snapshot sequence, so an import needs at least one
            // snapshot, and the range assumes the snapshots are in time order.
            var start = rasterized.Snapshots.First().Time + offsetTime;
            var end = rasterized.Snapshots.Last().Time + offsetTime;

            ImportedDynamics.TimeRange = new ValueRange(start, end);

            // Characteristics are derived only after the functions and range are in place, because
            // they read the bound distance and speed data.
            CalculateCharacteristics();
        }

        /// <summary>
        /// The base version ignores the physical and builds a DiscreteFunction from the points;
        /// subclasses can choose a function per physical.
        /// </summary>
        protected virtual SteadyFunction CreatePointFunction(Physical physical, IEnumerable<IDataPoint> points)
        {
            return new DiscreteFunction(points);
        }

        private void CalculateCharacteristics()
        {
            // These defaults stand whenever the analysis is skipped for missing velocity or too
            // few points.
            DwellTime = 0;
            NumberOfCycles = 1;

            var distance = ImportedDynamics[Profile.TypeOfDistance];
            var velocity = ImportedDynamics[Profile.TypeOfSpeed];
            if (velocity != null)
            {
                var distanceDiffGlobal = distance as DynamicFunction;
                var velocityDiffGlobal = velocity as DynamicFunction;

                // A missing distance or velocity binding, or one that is not a DynamicFunction,
                // ends in a FormatException after the defaults are already set.
                if (distanceDiffGlobal == null || velocityDiffGlobal == null)
                {
                    throw new FormatException("Invalid File Format");
                }

                var distanceDiff = distanceDiffGlobal.Function as PointsFunction;
                var velocityDiff = velocityDiffGlobal.Function as PointsFunction;

                // Both arrays are walked by the same index, so velocity needs at least as many
                // points as distance; DoImport adds one point per snapshot to each list.
                var distances = distanceDiff.Points.ToArray();
                var velocities = velocityDiff.Points.ToArray();

                if (distances.Length > 1)
                {
                    var activePhaseAccuArea = 0.0;
                    var cycles = 0;
                    var oldDistance = distances[0];
                    var oldVelocity = velocities[0];
                    for (var i = 1; i < distances.Length; i++)
                    {
                        var newDistance = distances[i];
                        var newVelocity = velocities[i];

                        // is the transfer in the moving-phase(because in the move phase it has to change its distance)
                        if (!PhysicsAnalyzer.IsMoving(oldDistance.Y, newDistance.Y))
                        {
                            // The interval's time width is added, not a distance: samples at t 1.0
                            // and 1.5 with equal distance add 0.5.
                            activePhaseAccuArea += newDistance.X - oldDistance.X;
                        }

                        // count the cycles
                        if (PhysicsAnalyzer.IsMovingDirectionChanged(oldVelocity.Y, newVelocity.Y))
                        {
                          // Each flagged pair adds one cycle, so a velocity that reverses twice
                          // yields 2, and one that never reverses yields 0 rather than the default
                          // 1.
                          cycles++;
                        }

                        oldDistance = newDistance;
                        oldVelocity = newVelocity;
                    }

                    DwellTime = activePhaseAccuArea;
                    NumberOfCycles = cycles;
                }
                else
                {
                    this.TraceError("not enough distance points to calculate characteristics");
                }
            }
            else
            {
                this.TraceError("import contains no distance data");
            }
        }
    }
}
