/*
 * Maps a load type name to a sort index, from 3 for "MotionControl" down to -1 for "Idle"; any
 * other name, null included, throws ArgumentOutOfRangeException.
 */
using System;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Schedule
{
    internal static class TimeSliceSortHelper
    {
        internal static int TypeToIndex(string loadType)
        {
            int             index;

            switch (loadType)
            {
                case "MotionControl":
                    index = 3;
                    break;
                case "Communication":
                    index = 2;
                    break;
                case "Failsafe":
                    index = 1;
                    break;
                case "CpuLoad":
                    index = 0;
                    break;
                case "Idle":
                    index = -1;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("Unknown CycleType: " + loadType);
            }

            return index;
        }
    }
}
