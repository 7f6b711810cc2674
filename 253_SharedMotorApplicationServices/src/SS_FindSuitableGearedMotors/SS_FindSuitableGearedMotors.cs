/*
 * Declares the service for FindSuitableGearedMotors requests on top of the shared ServiceBaseEx
 * base, passing the injected job and infrastructure along with VeryLow task priority and a request
 * table size of 5.
 */
using System.Diagnostics.CodeAnalysis;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainServices.Interfaces;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Hydra;
using ServiceBaseEx = Shared.Common.ApplicationServices.Commons.ServiceBaseEx;

namespace Shared.Motor.ApplicationServices.SS_FindSuitableGearedMotors;

/// <summary>
/// Main service for FindSuitableGearedMotors.
/// </summary>
[SuppressMessage("ReSharper", "RedundantExtendsListEntry")]
// ReSharper disable once RedundantExtendsListEntry
public class SS_FindSuitableGearedMotors(
	IServiceJobEx<FindSuitableGearedMotorsInput, FindSuitableGearedMotorsResult> serviceJob,
	IServiceInfrastructure serviceInfrastructure) :
	ServiceBaseEx.ServiceBaseEx<FindSuitableGearedMotorsInput, FindSuitableGearedMotorsResult>(serviceJob, serviceInfrastructure, TaskPriority.VeryLow, MaxRequestTableSize)
{
	/// <summary>
	/// Passed to the base constructor as the request table size; being a const, it can be used in
	/// the primary-constructor base call.
	/// </summary>
	private const int MaxRequestTableSize = 5;
}
