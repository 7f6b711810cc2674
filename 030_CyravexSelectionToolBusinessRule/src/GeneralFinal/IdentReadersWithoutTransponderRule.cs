/*
 * Warns about RFID and handheld devices that have no IdentTransponder connection, and records a
 * conformity for each such device that has one.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal;

public class IdentReadersWithoutTransponderRule : BaseRule
{
    public IdentReadersWithoutTransponderRule()
    {
        RuleType = "Warning";
    }

    public override void Then()
    {
        var readerDevices = SolutionGraph.GetIdentifiables<Device>().ToList();

        foreach (var readerDevice in readerDevices.Where(device => device.DeviceTypeId == "RfidSystems" || device.DeviceTypeId == "HandheldSystems"))
        {
            var relatedConnection = SolutionGraph.GetConnections(readerDevice, false, conn => conn.ConnectionType == "IdentTransponder").FirstOrDefault();
            // Only the existence of a connection counts; the first match is taken and its details
            // are not inspected.
            if (relatedConnection == null)
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = readerDevice,
                    Rule = this
                });
            }
            else
            {
                Conformities.Add(new RuleConformity { Object = readerDevice, Rule = this });
            }
        }
    }

    public override bool When()
    {
        if (!base.When()) return false;

        var readerDevices = SolutionGraph.GetIdentifiables<Device>().ToList();
        var containsRfid = readerDevices.Any(device =>  device.DeviceTypeId == "RfidSystems");
        var containsBarcode = readerDevices.Any(device =>  device.DeviceTypeId == "HandheldSystems");
        // When also fires if only IdentTransponder devices exist; Then checks no device types
        // besides RFID and handheld, so in that case it adds nothing.
        var transponders = readerDevices.Any(device =>  device.DeviceTypeId == "IdentTransponder");
        return containsBarcode || containsRfid || transponders;
    }
}
