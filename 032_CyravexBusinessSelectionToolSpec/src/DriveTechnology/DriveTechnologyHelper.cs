/*
 * Finds the project group linked to a sizer device by following its direct outgoing connection of
 * type "Sizer" in the solution graph.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.Specific.DriveTechnology;

public static class DriveTechnologyHelper
{
    public static Model.Project? GetGroupForSizerDevices(ISolutionGraph solutionGraph, Model.Device linkedSizerProjectDevice)
    {
        Connection? outgoingConnection = Model.Helper.ConnectionHelper.GetDirectOutgoingConnections(solutionGraph, linkedSizerProjectDevice, (conn) => conn.ConnectionType == "Sizer").FirstOrDefault();
        // Returns null when there is no such connection. When several match, only the first is
        // used.
        if (outgoingConnection is null) return null;
        
        return solutionGraph.GetIdentifiable<Model.Project>(outgoingConnection.Target.Id);
    }
}
