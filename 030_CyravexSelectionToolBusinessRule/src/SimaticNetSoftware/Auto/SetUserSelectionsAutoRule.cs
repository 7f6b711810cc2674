/*
 * Keeps the SimaticNetSoftware device's "SimaticNetSoftwareIpc" connection in line with the user
 * selections stored on that device. When() filters for SimaticNetSoftware devices through
 * IterateDevices. OnDeviceSelected reads the stored selections, looks up the chosen existing IPC
 * device, and then adds, replaces or removes the connection. If the recorded objects hold both an
 * association and a SimaticNetSoftwareIpc connection from this device, but the chosen IPC has no
 * such incoming connection, the Software and ExistingIpc selections are reset and written back
 * instead. Then inserts the RulePassedFact that this module's AllAutoRulesCompletedRule waits for.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Business.Rules.SimaticNetSoftware.Auto;

/// <summary>
/// Rule to add or remove connections.
/// </summary>
public class SetUserSelectionsAutoRule : BaseSetUserSelectionsRule        
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SetUserSelectionsAutoRule"/> class.
    /// </summary>
    public SetUserSelectionsAutoRule()
    {
        RuleType = Rule.RuleTypes.Auto;
    }

    /// <inheritdoc />
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        base.OnDeviceSelected(deviceGraph);

        var simaticNetSoftware = GetDevice(deviceGraph);
        if (simaticNetSoftware == null)
        {
            return;
        }

        var userSelections = UserSelectionPersistenceHelper.GetUserSelections(simaticNetSoftware,
            _ => Enumerable.Empty<KeyValuePair<string, string>>(), "UserSelections").ToList();

        // If the key is absent, FirstOrDefault yields a default pair whose Value is null, which
        // the IsNullOrEmpty check below turns into no target device.
        var existingIpc = userSelections.FirstOrDefault(item => item.Key == "SimaticNetSoftwareConfigurator.MainPage.ExistingIpc");

        // True when any key containing the Connection key has a value containing the WithDevice
        // option.
        var isIpcSelected = userSelections.Where(item => item.Key.Contains("SimaticNetSoftwareConfigurator.MainPage.Connection"))
            .Any(item => item.Value.Contains("SimaticNetSoftwareConfigurator.Connection.WithDevice")) ;

        var existingTargetDevice = string.IsNullOrEmpty(existingIpc.Value) ? null : SolutionGraph.GetIdentifiable<Device>(existingIpc.Value);

        var recordedObjects = GetRecordedObjects().ToList();

        var isAlreadyConnected = recordedObjects.OfType<IdentifiableAssociation>()
            .Any(edge => edge.Source as Device == simaticNetSoftware);

        var isSimaticNetSoftwareIpcType = recordedObjects.OfType<Connection>()
            .Any(conn => conn.ConnectionType == "SimaticNetSoftwareIpc" && conn.Source as Device == simaticNetSoftware);

        // Both flags must hold: an association from this device and an IPC-type connection from
        // this device among the recorded objects.
        if (isAlreadyConnected && isSimaticNetSoftwareIpcType)
        {
            // The chosen IPC already has an incoming IPC connection from this device, so the
            // selections stay as they are.
            if (existingTargetDevice != null &&
                SolutionGraph.GetDirectIncomingConnections(existingTargetDevice, conn =>
                    conn.ConnectionType == "SimaticNetSoftwareIpc" && conn.Source == simaticNetSoftware).Any())
            {
                return;
            }

            // ResetConnectionRemoved sets Software and ExistingIpc to null. Transform then turns
            // the null ExistingIpc into an empty string, while Software stays null.
            var userSelectionsFormatted = UserSelectionPersistenceHelper.GetFormattedUserSelections(Transform(ResetConnectionRemoved(userSelections).ToList()));
            UserSelectionPersistenceHelper.SetUserSelectionsProperty(simaticNetSoftware, userSelectionsFormatted);
            return;
        }

        if (existingTargetDevice != null) 
        {
            // An IPC is chosen but no connection-with-device option is selected, so any IPC
            // connections are dropped.
            if (!isIpcSelected)
            {
                RemoveConnection(simaticNetSoftware);
                return;
            }

            var existingConnections = GetDeviceConnections(simaticNetSoftware, "SimaticNetSoftwareIpc").ToList();

            if (!existingConnections.Any())
            {
                AddConnection(simaticNetSoftware, existingTargetDevice, "SimaticNetSoftwareIpc");
                return;
            }

            // A connection to the chosen IPC already exists, so nothing changes.
            if (existingConnections.ToList().Where(conn => conn.Target == existingTargetDevice).ToList().Any())
            {
                return;
            }
            
            // Every existing IPC connection points elsewhere. All of them are removed before the
            // single new one to the chosen IPC is added.
            ConnectionHelper.Remove(SolutionGraph, existingConnections.ToArray());
            AddConnection(simaticNetSoftware, existingTargetDevice, "SimaticNetSoftwareIpc");
            return;
        }
        // Reached only when no IPC device is chosen.
        RemoveConnection(simaticNetSoftware);
    }

    private void RemoveConnection(Device simaticNetSoftware)
    {
        var existingConnections = GetDeviceConnections(simaticNetSoftware, "SimaticNetSoftwareIpc").ToList();

        if (existingConnections.Any())
        {
            ConnectionHelper.Remove(SolutionGraph, existingConnections.ToArray());
        }
    }

    /// <summary>
    /// RemoveAll matches by substring, so every key containing either text is dropped. Then exactly
    /// one null-valued entry per key is appended. Example:
    /// [("…MainPage.Software","x"),("…MainPage.ExistingIpc",id)] becomes
    /// [("…MainPage.Software",null),("…MainPage.ExistingIpc",null)].
    /// </summary>
    private static IEnumerable<KeyValuePair<string, string>> ResetConnectionRemoved(IEnumerable<KeyValuePair<string, string>> userSelections)
    {
        var userList = userSelections.ToList();
        userList.RemoveAll(item => item.Key.Contains("SimaticNetSoftwareConfigurator.MainPage.Software") || item.Key.Contains("SimaticNetSoftwareConfigurator.MainPage.ExistingIpc"));
        userList.Add(new KeyValuePair<string?, string?>("SimaticNetSoftwareConfigurator.MainPage.Software", null));
        userList.Add(new KeyValuePair<string?, string?>("SimaticNetSoftwareConfigurator.MainPage.ExistingIpc", null));
        return userList;
    }

    /// <summary>
    /// Marks this rule as passed
    /// </summary>
    public override void Then()
    {
        base.Then();
        FactLocator.Insert(new RulePassedFact<SetUserSelectionsAutoRule>(), this);
    }
    /// <summary>
    /// Unlike ResetConnectionRemoved, this matches ExistingIpc by exact key. It moves that entry to
    /// the end and replaces a null or empty value with string.Empty.
    /// </summary>
    private static IEnumerable<KeyValuePair<string, string>> Transform(IEnumerable<KeyValuePair<string, string>> selections)
    {
        var selectionsList = selections.ToList();

        var deviceKeyValue = selectionsList.FirstOrDefault(item => item.Key.Equals("SimaticNetSoftwareConfigurator.MainPage.ExistingIpc")).Value;

        selectionsList.RemoveAll(item => item.Key.Equals("SimaticNetSoftwareConfigurator.MainPage.ExistingIpc"));

        selectionsList.Add(!string.IsNullOrEmpty(deviceKeyValue) 
            ? new KeyValuePair<string, string>("SimaticNetSoftwareConfigurator.MainPage.ExistingIpc", deviceKeyValue) 
            : new KeyValuePair<string, string>("SimaticNetSoftwareConfigurator.MainPage.ExistingIpc", string.Empty));
        return selectionsList;
    }

    /// <summary>
    /// Matches when base rule is valid and a SimaticNetSoftware device is in the solution
    /// </summary>
    /// <returns>True if base rule is ok && a SimaticNetSoftware device is in the solution</returns>
    public override bool When()
    {
        return base.When() && IterateDevices(d => "SimaticNetSoftware" == d.DeviceTypeId);
    }
}
