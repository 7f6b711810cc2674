/*
 * Factory contract that, for an axis id, lists sensor module inputs, each paired with an
 * isExternal flag, and terminal module consumers. It also creates an auxiliary-current data
 * provider, which takes no arguments.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.PowerSupply24V;
using Shared.Converter.DomainServices.Interfaces.FrequencyConverter;

namespace Shared.Converter.Infrastructure.Factories.Interfaces;

public interface ICableAuxCurrentProviderFactory
{
    IReadOnlyList<(SmcFor24VInput, bool isExternal)> GetSensorModules(string axisId);

    IReadOnlyList<Simple24VConsumer> GetTerminalModules(string axisId);

    IAuxiliaryCurrentDataProvider CreateAuxCurrentProvider();
}
