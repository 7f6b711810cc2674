/*
 * Turns a line module's DC link data into a DcLinkDataInput. The one-argument overload reads the
 * total DC link capacitance from the device capacitances, falls back to 0 when they are missing,
 * and passes it on to the two-argument overload. That overload collects the remaining values from
 * the same source.
 */
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Shared.Converter.DomainServices.LineModule;

namespace Shared.Converter.ApplicationServices.Common;

public static class LineModuleDataExtensions
{
    public static DcLinkDataInput? ToDcLinkDataInput(this IDclinkDataForLineModule dcLinkData)
    {
        double? totalCapacitance = dcLinkData?.GetDeviceCapacitancesOnDcLink()?.GetTotalCapacitanceOnDcLink();

        return dcLinkData?.ToDcLinkDataInput(totalCapacitance ?? 0);
    }

    public static DcLinkDataInput? ToDcLinkDataInput(this IDclinkDataForLineModule dcLinkData, double totalCapacitance)
    {
        // A null source yields null. The capacitance without the line module also falls back to 0
        // when no device capacitances are reported.
        return dcLinkData is null ? null : new DcLinkDataInput(
            dcLinkData.GetAssignedAxisIds(),
            dcLinkData.GetPowerRequirementsOnDcLink(),
            dcLinkData.GetDimSpecProvider(),
            dcLinkData.GetDeviceCapacitancesOnDcLink()?.GetTotalCapacitanceOnDcLinkWithoutLineModule() ?? 0,
            totalDeviceCapacitances: totalCapacitance,
            capacitancesByAxis: dcLinkData.GetCapacitancesByAxis(),
            motorModuleConstructions: dcLinkData.GetMotorModuleConstructions(),
            capacitorModules: dcLinkData.GetCapacitorModules());
    }
}
