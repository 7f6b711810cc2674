/*
 * Describes one fuse identified by its Mlfb: indicator design, mounting type, operating class and
 * size. It gives rated current and supply voltage as values with units, plus methods returning
 * maximum I2t and Ic.
 */
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused
{
    public interface IFuseDetails
    {
        FuseIndicatorDesign IdentificationIndicator { get; }
        string Mlfb { get; set; }
        FuseMountingType MountingType { get; }
        FuseOperatingClass OperatingClass { get; }
        ValueWithUnit RatedCurrent { get; }
        string Size { get; }
        ValueWithUnit SupplyVoltage { get; }

        ValueWithUnit GetMaxI2t();
        ValueWithUnit GetMaxIc();
    }
}
