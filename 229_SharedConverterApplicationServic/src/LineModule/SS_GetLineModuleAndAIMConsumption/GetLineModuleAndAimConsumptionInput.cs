/*
 * Immutable request holding an order number. Its explicit Clone, reachable only through the
 * interface, returns a shallow with-expression copy.
 */
using Shared.Common.DomainModel;

namespace Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleAndAIMConsumption;

public sealed record GetLineModuleAndAimConsumptionInput(string OrderNumber) : ICloneable<GetLineModuleAndAimConsumptionInput>
{
	GetLineModuleAndAimConsumptionInput ICloneable<GetLineModuleAndAimConsumptionInput>.Clone() => this with { };
}
