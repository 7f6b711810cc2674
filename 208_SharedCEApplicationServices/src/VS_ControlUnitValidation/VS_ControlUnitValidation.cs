using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.CE.ApplicationServices.VS_ControlUnitValidation
{
    /// <summary>
    /// Service for control unit validation.
    /// </summary>
    public sealed class VS_ControlUnitValidation : ServiceBaseEx<ControlUnitValidationInput, ControlUnitValidationResult>
	{
		#region Members

		/// <summary>
		/// Max Size of RequestMessage Table
		/// </summary>
		const int MaxRequestTableSize = 25; // 25 requests at once

		#endregion

		#region constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="VS_ControlUnitValidation"/> class.
		/// </summary>
		public VS_ControlUnitValidation(IServiceJobEx<ControlUnitValidationInput, ControlUnitValidationResult> serviceJob, IServiceInfrastructure serviceInfrastructure) : base(serviceJob, serviceInfrastructure, TaskPriority.Low, MaxRequestTableSize)
		{
		}

		#endregion
	}
}
