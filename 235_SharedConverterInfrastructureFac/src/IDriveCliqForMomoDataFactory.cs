/*
 * Factory contract that yields connection info for external sensor modules of a motor module,
 * given the momo id, the axis id and an array of SME ids.
 */
using System.Collections.Generic;

namespace Shared.Converter.Infrastructure.Factories.Interfaces;

public interface IDriveCliqForMomoDataFactory
{
    IEnumerable<SmeConnectionInfoForMomo24V> GetConnectedSensorModuleExternalsForMomo(string momoId, string axisId, string[] smeIds);
}
