/*
 * Copies devices chosen in the network configurator to the clipboard as cloned sub-graphs.
 * CanExecute and Execute each refresh _devices from the command parameter through SetDevices.
 * Execute then builds one sub-graph per device, clones and repairs it, stores the list on the
 * clipboard and raises a context change. Services are resolved from ServiceLocator on first use
 * and cached in fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Windows;
using Cyravex.Windows.Clipboard;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

/// <summary>
///     Copies selected graph to clipboard for CopyPast. From NetworkConfigurator.
/// </summary>
public class CopyFromNetworkConfiguratorCommand : BaseCommand
{
    private IClipboard _clipboard;
    private ICommandService _commandService;
    /// <summary>
    /// Filled from the last non-null parameter; a null parameter keeps the previous value, so
    /// CanExecute can answer for devices seen earlier.
    /// </summary>
    private IEnumerable<Device> _devices;
    private IInsertStrategy _insertStrategy;

    private IClipboard Clipboard => _clipboard ?? (_clipboard = ServiceLocator.GetInstance<IClipboard>());

    private ICommandService CommandService =>
        _commandService ?? (_commandService = ServiceLocator.GetInstance<ICommandService>());

    private IInsertStrategy InsertStrategy =>
        _insertStrategy ?? (_insertStrategy = ServiceLocator.GetInstance<IInsertStrategy>());

    public override bool CanExecute(object parameter)
    {
        SetDevices(parameter);
        return _devices != null && _devices.Any();
    }

    /// <summary>
    /// Clone copies the graph, then RepairGraphAfterClone fixes its edges and global settings so
    /// the copy can stand on its own.
    /// </summary>
    private static IGraph CloneGraph(IGraph graph)
    {
        var clonedGraph = (ISolutionGraph)((ICloneable)graph).Clone();
        
        // We need to repair all Edges and GlobalSettings.
        Helper.CloneGraphHelper.RepairGraphAfterClone(clonedGraph);

        return clonedGraph;
    }

    public override void Execute(object parameter)
    {
        SetDevices(parameter);
        var setData = GetClipboardData(_devices);
        Clipboard.SetData(setData);
        CommandService.RaiseContextChanged();
    }

    private IEnumerable<ClipboardGraphWrapper> GetClipboardData(
        IEnumerable<IIdentifiable<string>> selectedObjects)
    {
        var data = new List<ClipboardGraphWrapper>();

        // Objects without an insertable sub-graph are skipped, so the clipboard list can be
        // shorter than the device list or even empty.
        foreach (var identifiable in selectedObjects)
        {
            var graph = GetSubGraph(identifiable);

            if (graph == null)
            {
                continue;
            }

            var clonedGraph = CloneGraph(graph);
            data.Add(new ClipboardGraphWrapper(clonedGraph));
        }

        return data;
    }

    private IGraph GetSubGraph(IIdentifiable<string> selectedObject)
    {
        // A slot is copied through the article it targets, and only when the insert strategy
        // accepts that article.
        if (selectedObject is Slot slot)
        {
            if (slot.Target is not Article article || !InsertStrategy.CanInsert(article))
            {
                return null;
            }

            var solutionGraphFactory = new SolutionGraphFactory();
            return solutionGraphFactory.CreateSubGraphFromOutgoingEdges(SolutionGraph, article);
        }

        // Networks are never copied.
        if (selectedObject is Cyravex.Business.SelectionTool.Model.Network.Network)
        {
            return null;
        }

        if (selectedObject is Identifiable)
        {
            // A Solution is copied even when the insert strategy would reject it.
            if (InsertStrategy.CanInsert(selectedObject) || selectedObject is Solution)
            {
                return SolutionGraph.CreateSubGraphFromOutgoingEdges(selectedObject as Identifiable);
            }
        }

        return null;
    }

    private void SetDevices(object parameter)
    {
        if (parameter == null)
        {
            return;
        }

        // A non-null parameter that is not an enumerable of objects resets the devices to an empty
        // list, so CanExecute returns false.
        _devices = new List<Device>();

        if (parameter is not IEnumerable<object> enumerable)
        {
            return;
        }

        // OfType is deferred, so the parameter collection is filtered again on every Any call and
        // every enumeration.
        _devices = enumerable.OfType<Device>();
    }
}
