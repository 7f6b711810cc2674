/*
 * Holds the editable UL cable data: conductor type, maximum terminal temperature, length as a
 * value with unit, and the number of loaded conductors in the duct.
 */
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;

namespace Siemens.Dalrilin.CPD.Common
{
    public interface IUlCableProperties
    {
        UlConductorType ConductorType { get; set; }
        UlTerminalTemperature MaximumTerminalTemperature { get; set; }
        ValueWithUnit Length { get; set; }
        int NoOfLoadedConductorsInDuct { get; set; }
    }
}
