/*
 * Lists the 24V consumers of an axis, split into sensor modules and terminal modules, each
 * returned as Cable24VConsumerInfo; SetTstDependencies supplies an ISizerGlobalization instance.
 */
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using System.Collections.Generic;
using Shared.Cable.DomainModel;
using Shared.Common.Infrastructure.Globalization;

namespace Shared.Cable.Infrastructure.Adapter.Interfaces;

public interface ICable24ConsumerAdapter
{
    void SetTstDependencies(ISizerGlobalization sizerGlobalization);

    IReadOnlyList<Cable24VConsumerInfo> GetSensorModules(string axisId);

    IReadOnlyList<Cable24VConsumerInfo> GetTerminalModules(string axisId);
}
