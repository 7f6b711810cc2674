/*
 * Exposes the linear-motor search as a service by handing the injected service job and the
 * infrastructure to the base class, together with a high task priority and a request table size of
 * five. The class adds nothing else beyond this constant and its constructor.
 */
namespace Shared.Motor.ApplicationServices.LinearMotor.SS_FindSuitableLinearMotors
{
    #region using

    //Shared namespaces
    using Shared.Common.ApplicationServices.Commons;
    using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
    using Shared.Common.ApplicationServices.Commons.TaskScheduling;

    #endregion using

    #region class SS_FindSuitableLinearMotors

    /// <summary>
    /// Determines the list of all suitable linear motors for current filter settings
    /// </summary>
    public class SS_FindSuitableLinearMotors : ServiceBaseEx<FindSuitableLinearMotorsInput, FindSuitableLinearMotorsResult>
    {
        #region Fields

        /// <summary>
        /// Passed to the base constructor as the request table size, next to High priority; how the
        /// limit is applied is up to the base class.
        /// </summary>
        private const int MaxRequestTableSize = 5;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Default only ctor
        /// </summary>
        public SS_FindSuitableLinearMotors(IServiceJobEx<FindSuitableLinearMotorsInput, FindSuitableLinearMotorsResult> serviceJob, IServiceInfrastructure serviceInfrastructure) 
            : base(serviceJob, serviceInfrastructure, TaskPriority.High, MaxRequestTableSize)
        {
        }

        #endregion Constructors
    }
    #endregion class SS_FindSuitableLinearMotors
}
