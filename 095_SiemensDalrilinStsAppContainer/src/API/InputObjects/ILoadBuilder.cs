/*
 * Factory contract that builds Load objects from string inputs, with one method for each way of
 * describing a load.
 */
namespace Siemens.Dalrilin.Sts.AppContainer.API.InputObjects
{
    internal interface ILoadBuilder
    {
        /// <summary>
        /// Takes a bool together with the arguments for both load-class and load-type descriptions.
        /// </summary>
        Load BuildDefaultLoad(bool simulationBasedOnLoadClass, string loadClass, string estimatedStartingTime, string loadType, string percentageTorqueAtRatedSpeed);

        Load BuildLoadBasedOnLoadType(string loadType, string percentageTorqueAtRatedSpeed);

        Load BuildLoadBasedOnLoadType_ManualMOI(string loadType, string percentageTorqueAtRatedSpeed, string momentOfInertia);

        /// <summary>
        /// The moment of inertia comes from a starting method and time instead of a direct value.
        /// </summary>
        Load BuildLoadBasedOnLoadType_MoiBasedOnStartingTime(string loadType, string percentageTorqueAtRatedSpeed, string startingMethod, string startingTime);

        Load BuildLoadBasedOnLoadClass(string loadClass, string estimatedStartingTime);
    }
}
