/*
 * Service for auxiliary current consumption requests that only passes its job and infrastructure
 * on to ServiceBaseEx with fixed scheduling settings.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetAuxiliaryCurrentConsumption;

public class SS_GetAuxiliaryCurrentConsumption : ServiceBaseEx<GetAuxiliaryCurrentConsumptionInput, GetAuxiliaryCurrentConsumptionResult>
{
	private const int MaxRequestTableSize = 50;

	/// <summary>
	/// The priority is always VeryLow and the second value is always 50, so callers cannot change
	/// either through this constructor.
	/// </summary>
	public SS_GetAuxiliaryCurrentConsumption(IServiceJobEx<GetAuxiliaryCurrentConsumptionInput, GetAuxiliaryCurrentConsumptionResult> serviceJob, IServiceInfrastructure serviceInfrastructure)
		: base(serviceJob, serviceInfrastructure, TaskPriority.VeryLow, 50u)
	{
	}
}
