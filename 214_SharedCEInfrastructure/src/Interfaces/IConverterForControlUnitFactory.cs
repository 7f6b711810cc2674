/*
 * Declares a lookup of converter data for a control unit by axis id, with a nullable result.
 */
using Shared.CE.DomainServices.Interfaces;

namespace Shared.CE.Infrastructure.Interfaces;

public interface IConverterForControlUnitFactory
{
    IConverterDataForControlUnit? GetConverterDataForControlUnit(string axisId);
}
