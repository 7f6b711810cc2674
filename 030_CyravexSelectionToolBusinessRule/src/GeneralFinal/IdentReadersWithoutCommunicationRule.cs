/*
 * Warns about RFID and code-reading devices that have no IdentCommunication connection, unless the
 * user's saved selections give an "Other" reader communication type. Only violations are recorded,
 * never conformities.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal;

public class IdentReadersWithoutCommunicationRule : BaseRule
{
    private static bool CheckCommunicationInUserSelections(Cyravex.Business.Model.IBusinessObject readerDevice)
    {
        // Only the first persisted selection whose key contains ReaderCommunicationType is read;
        // an empty or missing value makes the method return true.
        var result = UserSelectionPersistenceHelper.GetUserSelections(readerDevice, device => [], "UserSelections").ToList()
            .FirstOrDefault(item => item.Key.Contains("ReaderCommunicationType"));
        
        if (string.IsNullOrEmpty(result.Value))
        {
            return true;
        }
        
        // Example: a stored value "Other" returns false, so a reader without a connection raises
        // no warning; any other value returns true.
        return !result.Value.Contains("Other");
    }


    public IdentReadersWithoutCommunicationRule()
    {
        RuleType = "Warning";
    }

    public override void Then()
    {
        var readerDevices = SolutionGraph.GetIdentifiables<Device>().ToList();

        foreach (var readerDevice in readerDevices.Where(device => device.DeviceTypeId == "RfidSystems" || device.DeviceTypeId == "CodeReadingSystems"))
        {
            var relatedConnection = SolutionGraph.GetConnections(readerDevice, false, conn => conn.ConnectionType == "IdentCommunication").FirstOrDefault();
            // The user selections are only consulted when the graph holds no IdentCommunication
            // connection for the reader.
            if (relatedConnection == null && CheckCommunicationInUserSelections(readerDevice))
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = readerDevice,
                    Rule = this
                });
            }
        }
    }

    public override bool When()
    {
        if (!base.When()) return false;

        var readerDevices = SolutionGraph.GetIdentifiables<Device>().ToList();
        var containsRfid = readerDevices.Any(device =>  device.DeviceTypeId == "RfidSystems");
        var containsBarcode = readerDevices.Any(device =>  device.DeviceTypeId == "CodeReadingSystems");
        // The rule runs when at least one RFID or code-reading device exists.
        return containsRfid || containsBarcode;
    }
}
