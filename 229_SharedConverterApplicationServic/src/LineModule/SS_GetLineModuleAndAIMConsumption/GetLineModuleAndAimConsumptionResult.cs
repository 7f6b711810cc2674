/*
 * Immutable answer that pairs an order number with its consumption value. The record supplies
 * value equality, and the explicit Clone is a with-expression copy.
 */
using Shared.Common.DomainModel;
using Siemens.Sizer.Significance;

namespace Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleAndAIMConsumption;

public sealed record GetLineModuleAndAimConsumptionResult(string OrderNumber, SZDouble Consumption) : ICloneable<GetLineModuleAndAimConsumptionResult>
{
	GetLineModuleAndAimConsumptionResult ICloneable<GetLineModuleAndAimConsumptionResult>.Clone() => this with { };
}
