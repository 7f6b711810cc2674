/*
 * Factory contract that reads the connection properties between one CU and one line module, given
 * their ids.
 */
using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.Infrastructure.Factories.Interfaces;

public interface ICuDataForLineModuleFactory
{
    CuLineModuleConnectionProperties GetPropertiesFromLineModuleConnection(string cuId, string lineModuleId);
}
