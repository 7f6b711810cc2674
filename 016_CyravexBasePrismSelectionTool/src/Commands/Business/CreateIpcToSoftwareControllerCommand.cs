using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Modularity;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

/// <summary>
/// Creates an IPC for an existing software controller and records it in the controller's saved
/// choices. CheckExecuteParameter requires SoftwareController before running the base checks. After
/// the base class adds the IPC's article, the controller's "UserSelections" are read and the
/// existing-IPC option is pointed at the new device's Id. The compatible-IPC option is cleared, and
/// the result is written back to the controller. GetAdditionalFacts reports the devices already
/// linked to the controller through "SoftwareControllerIpc" connections, followed by the controller
/// itself.
/// </summary>
public class CreateIpcToSoftwareControllerCommand : CreateIpcCommand
{
    /// <summary>
    /// Option keys inside the controller's user selections that Transform replaces.
    /// </summary>
    private const string ExistingIpcOptionName = "SoftwareControllerConfigurator.MainPage.ExistingIpc";
    private const string CompatibleIpcOptionName = "SoftwareControllerConfigurator.MainPage.CompatibleIpc";

    public Device SoftwareController { get; set; }

    protected override bool CheckExecuteParameter(object parameter)
    {
        if (SoftwareController == null)
        {
            throw new CommandException("Software Controller is not set");
        }

        return base.CheckExecuteParameter(parameter);
    }

    protected override IEnumerable<Identifiable> GetAdditionalFacts()
    {
        // Only connections of type "SoftwareControllerIpc" are followed, and each connection's
        // target is yielded cast to Device.
        IEnumerable<Connection> connections = ConnectionHelper.GetConnections(SolutionGraph, SoftwareController, false, null)
            .Where(conn => conn.ConnectionType == "SoftwareControllerIpc");
        foreach (Connection connection in connections)
        {
            yield return connection.Target as Device;
        }

        yield return SoftwareController;
    }

    protected override void OnDeviceCreated(IDeviceFactory factory)
    {
        // The base step runs first, so CreatedDevice and its article exist before its Id is stored
        // in the selections.
        base.OnDeviceCreated(factory);

        // The delegate passed here returns an empty sequence for any device.
        var userSelections = UserSelectionPersistenceHelper.GetUserSelections(SoftwareController,
            (Device device) => Enumerable.Empty<KeyValuePair<string, string>>(), "UserSelections");
        string preparedUserSelections = UserSelectionPersistenceHelper.GetFormattedUserSelections(Transform(userSelections));

        UserSelectionPersistenceHelper.SetUserSelectionsProperty(SoftwareController, preparedUserSelections);
    }

    /// <summary>
    /// Each key is removed wherever it occurs and then appended once, so duplicates collapse and
    /// both options end up last; for example, [X, ExistingIpc=old, Y] becomes [X, Y,
    /// ExistingIpc=&lt;new Id&gt;, CompatibleIpc=""].
    /// </summary>
    private IEnumerable<KeyValuePair<string, string>> Transform(IEnumerable<KeyValuePair<string, string>> selections)
    {
        var list = selections.ToList();

        list.RemoveAll(item => item.Key.Equals(ExistingIpcOptionName));
        list.Add(new KeyValuePair<string, string>(ExistingIpcOptionName, CreatedDevice.Id));

        list.RemoveAll(item => item.Key.Equals(CompatibleIpcOptionName));
        list.Add(new KeyValuePair<string, string>(CompatibleIpcOptionName, string.Empty));

        return list;
    }
}
