/*
 * Turns a list of UI movements into a new domain MotionProfile whose Movements list holds each
 * movement's ConvertTo result in the input order; no other profile property is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Load.DomainModel.MotionProfile;

namespace Desktop.Load.UI.Frontend.MotionProfile.ViewModels
{
    public static class MotionProfileTransformer
    {
        public static Shared.Load.DomainModel.MotionProfile.MotionProfile Transform(IList<UiMovement> movements)
        {
            return new Shared.Load.DomainModel.MotionProfile.MotionProfile
            {
                Movements = SetMovements(movements),
            };
        }

        private static List<MotionProfileMovement> SetMovements(IList<UiMovement> movements)
        {
            // Presized to the input count; an empty input gives a profile with an empty, non-null
            // Movements list.
            List<MotionProfileMovement> motionProfileMovements = new List<MotionProfileMovement>(movements.Count);

            foreach (UiMovement movement in movements)
            {
                motionProfileMovements.Add(movement.ConvertTo());
            }
            return motionProfileMovements;
        }
    }
}
