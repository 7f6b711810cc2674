/*
 * Lists the running modes an interface supports. "Slave" is always listed, and "Master" is added
 * when the interface's CanBeMaster key reads true, so the list has one or two entries.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model.Network;


namespace Cyravex.Business.SelectionTool.Specific.OtherDevice;

public static class OtherDeviceHelper
{
    public static IEnumerable<string> GetRunningModes(NetworkInterface networkInterface)
    {
        var canBeMaster = networkInterface.GetKeyValueAsBool("CanBeMaster");
        var runningModes = new List<string> { "Slave" };
        if (canBeMaster)
        {
            runningModes.Add("Master");
        }

        return runningModes;
    }
}
