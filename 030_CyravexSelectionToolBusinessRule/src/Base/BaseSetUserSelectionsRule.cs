/*
 * Helpers for rules that restore a device's user selections. They create typed connections between
 * graph objects, read a device's connections of one type, list the objects recorded by the change
 * tracking transaction and read the stored user selections. CheckSolutionLoading acts only while a
 * SolutionLoadingFact is present in this rule's context. It then adds a connection of the given
 * type only if the device has none of that type yet.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.ComponentModel;
using Cyravex.SelectionTool.Business.Rules.GeneralFinal;

namespace Cyravex.SelectionTool.Business.Rules.Base;

public class BaseSetUserSelectionsRule : PureBaseDeviceRule
{
    protected void AddConnection(Identifiable source, Identifiable? target, string connectionType)
    {
        // A null source or target adds nothing and raises no error.
        if (null != source && null != target)
        {
            var connection = CreateConnection(connectionType);
            if (null != connection)
            {
                ConnectionHelper.Add(SolutionGraph, connection, source, target);
            }
        }
    }
    
    protected void CheckSolutionLoading(Device? source, Identifiable? target, string connectionType)
    {
        if (!FactLocator.Resolve<SolutionLoadingFact>(this).Any()) return;
        
        if (null == source || null == target) return;

        var connections = GetDeviceConnections(source, connectionType).ToArray();

        //Add target only when it is not already a target
        if (!connections.Any())
        {
            // The existence check and the created connection both use the given connectionType.
            AddConnection(source, target, connectionType);
        }
    }
    
    private static Connection CreateConnection(string connectionType)
    {
        var connection = SolutionFactory.CreateConnection();
        connection.ConnectionType = connectionType;
        return connection;
    }
    
    protected IEnumerable<Connection> GetDeviceConnections(Device device, string connectionType)
    {
        return ConnectionHelper.GetConnections(SolutionGraph, device).Where(conn => conn.ConnectionType == connectionType);
    }

    protected IEnumerable<object> GetRecordedObjects()
    {
        var changeTrackingService = FactLocator.ResolveGlobal<IChangeTrackingService>();

        var manager = changeTrackingService.Manager;

        // Takes the first element of each recorded list; an empty inner list makes ToList()[0]
        // throw ArgumentOutOfRangeException.
        var recordedObjects = manager.Transaction.RecordingStrategy.RecordedObjects
            .ToList()
            .Select(list => list.ToList()[0]).ToList();
        return recordedObjects;
    }
    
    protected static List<KeyValuePair<string, string>> GetUserSelections(Device device)
    {
        // The fallback passed here yields no pairs for any device.
        return UserSelectionPersistenceHelper.GetUserSelections(
            device,
            d => Enumerable.Empty<KeyValuePair<string, string>>(),
            "UserSelections").ToList();
    }
}
