using System.Collections.Generic;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Core.Elements.Base
{
    internal abstract class Segment : Movement
    {
        public Segment(MovementGroup movementGroup, MovementType movementType, Profile profile) : base(movementGroup, movementType, profile) { }

        /// <summary>
        /// The start conditions are the conditions at the end of the left movement.
        /// If no left movement is present, then the conditions at the start of this movement are returned.
        /// </summary>
        public override IDictionary<Physical, double> ConditionsStart
        {
            get
            {
                // Without a profile there is no neighbour to look up, so this segment's own start
                // conditions are used.
                if (Profile != null)
                {
                    var left = Profile.TryGetLeftMovement(this);
                    if (left != null)
                    {
                        // Evaluated at the left movement's end time, so this segment starts
                        // exactly where the previous one stopped.
                        return left.GetConditions(left.EndTime);
                    }
                }

                return GetConditions(StartTime);
            }
        }
    }
}
