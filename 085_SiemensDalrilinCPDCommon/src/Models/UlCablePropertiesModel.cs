/*
 * A plain settable IUlCableProperties: cable length, conductor type, terminal temperature limit
 * and the number of loaded conductors in the duct.
 */
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;

namespace Siemens.Dalrilin.CPD.Common.Models;

public class UlCablePropertiesModel : IUlCableProperties
{
    public ValueWithUnit Length { get; set; }
    public UlConductorType ConductorType { get; set; }
    public UlTerminalTemperature MaximumTerminalTemperature { get; set; }
    public int NoOfLoadedConductorsInDuct { get; set; }
}
