/*
 * Factory contract that returns converter data and a matching data checker for an axis. The order
 * number argument is optional and defaults to null.
 */
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Internal;

namespace Shared.Converter.Infrastructure.Factories.Interfaces;

public interface IConverterDataFactory
{
    IConverterData GetConverterData(string axisId, string userSelectedOrderNumber = null);

    IConverterDataChecker GetConverterDataChecker(string axisId);
}
