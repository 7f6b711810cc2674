/*
 * Sets up the find-adapter-geared-motor-by-order-number service on ServiceBaseEx, handing over its
 * job, infrastructure, Normal task priority and request table size.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Motor.ApplicationServices.SS_FindAdapterGearedMotorByOrderNumber;

public class SS_FindAdapterGearedMotorByOrderNumber : ServiceBaseEx<FindAdapterGearedMotorByOrderNumberInput, FindAdapterGearedMotorByOrderNumberResult>
{
	/// <summary>
	/// Passed to the base constructor as its request table size limit.
	/// </summary>
	private const int MaxRequestTableSize = 50;

	public SS_FindAdapterGearedMotorByOrderNumber(
		IServiceJobEx<FindAdapterGearedMotorByOrderNumberInput, FindAdapterGearedMotorByOrderNumberResult> serviceJob,
		IServiceInfrastructure serviceInfrastructure)
		: base(serviceJob, serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
	{
	}
}
