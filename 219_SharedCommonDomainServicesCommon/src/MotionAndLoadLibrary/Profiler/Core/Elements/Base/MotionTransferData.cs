/*
 * Serializable holder for one motion's acceleration, acceleration and deceleration times,
 * distance, speed, total time and jerk, plus the parameter combination that defines the motion.
 */
using System;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Core.Elements.Base
{
    [Serializable]
    internal class MotionTransferData
    {
        public double Acceleration { get; set; }

        public double AccelerationTime { get; set; }

        public double DecelerationTime { get; set; }

        public double Distance { get; set; }

        public double Speed { get; set; }

        public double Time { get; set; }

        public double Jerk { get; set; }

        public DefinitionParameterCombination CombinationType { get; set; }
    }
}
