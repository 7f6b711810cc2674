using System.Diagnostics.CodeAnalysis;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;

namespace Shared.Motor.ApplicationServices.SS_GetMotorDetails;

[SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:Fields should be private", Justification = "It has been decided, that fields are lost in SZDouble migration step")]
public class SS_GetMotorDetails : ServiceBaseEx<GetMotorDetailsInput, GetMotorDetailsResult>
{
    /// <summary>
    /// Maximum size of simple requests. Simple requests are requests, which do not require information about a list of motors.
    /// </summary>
    private const int MaxRequestTableSize = 5;

    #region constructors
    /// <summary>
    /// The service caps each request table at MaxRequestTableSize entries, so a request carrying
    /// more than five motor detail lookups exceeds the limit passed to the base class.
    /// </summary>
    public SS_GetMotorDetails(IServiceJobEx<GetMotorDetailsInput, GetMotorDetailsResult> serviceJob,
        IServiceInfrastructure serviceInfrastructure)
        : base(serviceJob, serviceInfrastructure, Shared.Common.ApplicationServices.Commons.TaskScheduling.TaskPriority.Normal, MaxRequestTableSize) { }
    #endregion
}
