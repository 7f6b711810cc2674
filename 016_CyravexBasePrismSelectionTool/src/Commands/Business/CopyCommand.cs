using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Windows;
using Cyravex.Windows.Clipboard;
using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Base.Prism.SelectionTool.Plugin.ProjectView;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Graph;
using Cyravex.State;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

/// <summary>
/// Copies selected graph to clipboard for CopyPast.
/// </summary>
public class CopyCommand : BaseCommand
{
    private readonly bool _isCut;
    private IClipboard _clipboard;
    private ICommandService _commandService;
    private IInsertStrategy _insertStrategy;

    /// <summary>
    /// The parameterless constructor makes a copy; the bool constructor is used for cut.
    /// </summary>
    public CopyCommand()
        : this(false)
    {
    }

    public CopyCommand(bool isCut)
    {
        _isCut = isCut;
    }

    private IClipboard Clipboard => _clipboard ?? (_clipboard = ServiceLocator.GetInstance<IClipboard>());

    protected ICommandService CommandService =>
        _commandService ?? (_commandService = ServiceLocator.GetInstance<ICommandService>());

    protected IInsertStrategy InsertStrategy =>
        _insertStrategy ?? (_insertStrategy = ServiceLocator.GetInstance<IInsertStrategy>());

    protected IProjectTreeNotifier ProjectTreeNotifier => ServiceLocator.GetInstance<IProjectTreeNotifier>();
    private IProjectTreeItemConverter ProjectTreeItemConverter => ServiceLocator.GetInstance<IProjectTreeItemConverter>();

    public override bool CanExecute(object parameter)
    {
        // If the parameter is an Identifiable, the command source is ProjectTree and we can copy it.
        if (parameter is Identifiable)
            return true;

        // Outside a selection state there is nothing selected to copy.
        if (((IStateMachineClient)StateMachineClientBusiness).GetCurrentState() is not SelectionState selectionState)
            return false;

        if (!selectionState.SelectedObjects.Any())
            return false;

        // A slot selection can be copied only when the slot holds a module or accessory, because
        // an empty slot yields no subgraph.
        return selectionState is not SlotsSelectedState slotsSelectedState ||
               slotsSelectedState.Slot.HasModuleOrAccessory(SolutionGraph);
    }

    private static IGraph CloneGraph(IGraph graph)
    {
        // The clone is cast to ISolutionGraph, so a graph whose clone is not a solution graph
        // throws here.
        var clonedGraph = (ISolutionGraph)((ICloneable)graph).Clone();

        // We need to replace cloned Lists.
        ReplaceProjectSortLists(graph, clonedGraph);

        // We need to repair all Edges and GlobalSettings.
        CloneGraphHelper.RepairGraphAfterClone(clonedGraph);

        return clonedGraph;
    }

    public override void Execute(object parameter)
    {
        // Objects passed as the parameter win; the current selection is used only when the
        // parameter gives none.
        var selectedObjects = GetParameterObjects(parameter).ToList();
        if (!selectedObjects.Any())
        {
            selectedObjects = GetSelectedObjects().ToList();
        }

        var convertedCommandParameters = CommandHelper.ConvertProjectTreeItemsFromCommandParameter(selectedObjects, ProjectTreeItemConverter);

        // The tree is told about cut or copy first, because the returned states travel with every
        // clipboard entry.
        var states = _isCut
            ? ProjectTreeNotifier.NotifyCut(convertedCommandParameters)
            : ProjectTreeNotifier.NotifyCopy(convertedCommandParameters);

        var setData = GetClipboardData(selectedObjects, states.ToList());

        Clipboard.SetData(setData);
        // Raising the context change lets paste commands re-evaluate against the new clipboard
        // content.
        CommandService.RaiseContextChanged();
    }

    private IEnumerable<ClipboardGraphWrapper> GetClipboardData(
        IEnumerable<IIdentifiable<string>> selectedObjects,
        List<object> states
    )
    {
        var data = new List<ClipboardGraphWrapper>();

        foreach (var identifiable in selectedObjects)
        {
            var graph = GetSubGraph(identifiable);

            // Objects that cannot be inserted, such as networks, give no subgraph and are left out
            // silently, so the clipboard may be empty.
            if (graph == null)
            {
                continue;
            }

            var clonedGraph = CloneGraph(graph);
            data.Add(new ClipboardGraphWrapper(clonedGraph, states));

            // An selected object could be connected with a Sizer, which is after the copy process also not
            // connected with the objects because everything after the copied element is interpreted as
            // always belonging together. So we are getting the connected Sizer as well.
            var connectedSizerGraph = SizerGraphHelper.GetConnectedSizerSubGraph(SolutionGraph, graph);
            // Each sizer subgraph is its own clipboard entry, placed right after the entry of the
            // object it is connected to.
            if (connectedSizerGraph != null)
            {
                data.Add(new ClipboardGraphWrapper(CloneGraph(connectedSizerGraph), states));
            }
        }

        return data;
    }

    private IEnumerable<IIdentifiable<string>> GetParameterObjects(object parameter)
    {
        switch (parameter)
        {
            case null:
                return Array.Empty<IIdentifiable<string>>();
            // Enumerable parameters keep only items whose parent in the solution graph is the
            // Solution; the rest are dropped.
            case IEnumerable<IIdentifiable<string>> enumerable:
                // only return identifiables, which are inside the solution graph.
                return enumerable.Where(identifiable => SolutionGraph.GetParent<Identifiable>(identifiable) is Solution);
            case Identifiable identifiable:
                return Enumerable.Repeat(identifiable, 1);
            default:
                return Array.Empty<IIdentifiable<string>>();
        }
    }

    /// <summary>
    /// Returns all objects there are required to copy/cut them.
    /// If the focus is on a SlotsSelectedState an ordered List of consecutive slots is returned.
    /// This is necessary to fit modules into gaps that consists of 2 or more consecutive slots
    /// even if they are not connected. Otherwise the copy/cut command would fail.
    /// </summary>
    private IEnumerable<IIdentifiable<string>> GetSelectedObjects()
    {
        if (((IStateMachineClient)StateMachineClientBusiness).GetCurrentState() is not SelectionState selectionState)
            return Array.Empty<IIdentifiable<string>>();

        var selectedObjects = selectionState.SelectedObjects.ToList();
        // Slots are sorted by rack position, so for example a selection of slots 5, 2, 3 is handed
        // on as 2, 3, 5.
        var ordered = selectedObjects.OfType<Slot>().OrderBy(s => s.SlotPositionInRack).ToList();
        if (!ordered.Any())
            return selectedObjects;

        //Override every initial selected object with the ordered Slots. The loop ensures to skip non Slot values.

        for (int i = 0, j = 0; i < selectedObjects.Count && j < ordered.Count; i++)
        {
            if (selectedObjects[i] is not Slot)
                continue;
            selectedObjects[i] = ordered[j];
            j++;
        }

        return selectedObjects;
    }

    private IGraph GetSubGraph(IIdentifiable<string> selectedObject)
    {
        return selectedObject switch
        {
            Slot slot => GetSlotSubGraph(selectedObject, slot),
            Cyravex.Business.SelectionTool.Model.Network.Network => null,
            Module module => SolutionGraph.CreateSubGraphFromOutgoingEdges(module),
            Solution solution => SolutionGraph.CreateSubGraphFromOutgoingEdges(solution),
            Project project => SolutionGraph.CreateSubGraphFromOutgoingEdges(project),
            Identifiable identifiable => InsertStrategy.CanInsert(identifiable)
                ? SolutionGraph.CreateSubGraphFromOutgoingEdges(identifiable)
                : null,
            _ => null
        };
    }

    private IGraph GetSlotSubGraph(IIdentifiable<string> selectedObject, Slot slot)
    {
        // Only a slot holding an insertable article is copied, and then as the article's subgraph
        // rather than the slot.
        if (slot.Target is not Article article || !InsertStrategy.CanInsert(article))
        {
            return null;
        }

        var solutionGraphFactory = new SolutionGraphFactory();
        return solutionGraphFactory.CreateSubGraphFromOutgoingEdges(SolutionGraph, article);
    }

    private static void ReplaceProjectSortLists(IGraph oldGraph, IGraph newGraph)
    {
        if (oldGraph is not ISolutionGraph oldSolutionGraph || newGraph is not ISolutionGraph clonedSolutionGraph)
        {
            return;
        }

        // Indexes refer to the node order of the source graph, taken once before the projects are
        // walked.
        var oldNodeList = oldSolutionGraph.Nodes.ToList();

        foreach (var oldProject in clonedSolutionGraph.GetAllProjectsInGraph())
        {
            // Extensible groups keep their sort list as it is.
            if (oldProject is ExtensibleGroup group)
                continue;

            var replacedList = from id in oldProject.GetSortList() //
                select SortList(id);
            oldProject.SetSortList(replacedList, oldSolutionGraph);
            continue;

            // Each id in a sort list becomes its node index in the source graph, e.g. the id of
            // the third node becomes "2"; ids not found are kept.
            string SortList(string id)
            {
                var index = oldNodeList.FindIndex(n => n.Id == id);
                return index != -1 ? index.ToString() : id;
            }
        }
    }
}
