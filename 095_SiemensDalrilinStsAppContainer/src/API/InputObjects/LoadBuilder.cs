/*
 * Builds Load objects for the load-class path and for three load-type paths, filling the fields a
 * path does not use with empty strings. The load-type variants differ only in which
 * moment-of-inertia fields they fill and which method name they record.
 */
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums;

namespace Siemens.Dalrilin.Sts.AppContainer.API.InputObjects
{
    public class LoadBuilder : ILoadBuilder
    {
        public Load BuildDefaultLoad(bool simulationBasedOnLoadClass, string loadClass, string estimatedStartingTime, string loadType, string percentageTorqueAtRatedSpeed)
        {
            // Example: (false, "c", "5", "T", "") takes the load-type branch and drops the class
            // and the time, while (true, ...) drops the type and the percentage.
            return !simulationBasedOnLoadClass ? BuildLoadBasedOnLoadType(loadType, percentageTorqueAtRatedSpeed) : BuildLoadBasedOnLoadClass(loadClass, estimatedStartingTime);
        }

        public Load BuildLoadBasedOnLoadClass(string loadClass, string estimatedStartingTime)
        {
            // This is the only builder that leaves StartingMethod null rather than empty.
            return new Load("true", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, loadClass, estimatedStartingTime);
        }

        public Load BuildLoadBasedOnLoadType(string loadType, string percentageTorqueAtRatedSpeed)
        {
            // false.ToString() yields "False"; lower-casing turns it into "false", the exact text
            // AppInterface.InputLoad tests for.
            return new Load(false.ToString().ToLower(), loadType, percentageTorqueAtRatedSpeed, string.Empty, string.Empty, "MomentOfInertiaEstimatorWithKnownTypeOfLoad", string.Empty, string.Empty, string.Empty);
        }

        public Load BuildLoadBasedOnLoadType_ManualMOI(string loadType, string percentageTorqueAtRatedSpeed, string momentOfInertia)
        {
            return new Load(false.ToString().ToLower(), loadType, percentageTorqueAtRatedSpeed, momentOfInertia, string.Empty, "None", string.Empty, string.Empty, string.Empty);
        }

        public Load BuildLoadBasedOnLoadType_MoiBasedOnStartingTime(string loadType, string percentageTorqueAtRatedSpeed, string startingMethod, string startingTime)
        {
            return new Load(false.ToString().ToLower(), loadType, percentageTorqueAtRatedSpeed, string.Empty, startingTime, "MomentOfInertiaEstimatorWithKnownStartingTime", startingMethod, string.Empty, string.Empty);
        }
    }
}
