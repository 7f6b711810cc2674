// Keys that the soft-starter app container and the designer share for the details of its lists.
namespace Siemens.Dalrilin.CPD.SoftStarterSimulation.Common
{
    public static class StsCpdCommon
    {
        /// <summary>
        /// Detail of the contactor list: "true" when the line contactor of the selected soft starter is optional.
        /// </summary>
        public const string ContactorOptional = "ContactorOptional";
    }
}
