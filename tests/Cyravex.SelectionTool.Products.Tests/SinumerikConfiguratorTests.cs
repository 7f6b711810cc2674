/*
 * Each save test builds a model and a solution graph whose device holds stored articles. It then
 * asks a save command whether it needs to run, either through public CanExecute or through its
 * private check method invoked by reflection. Stored builds the graph, one device, one article
 * container of the given type and one article per tuple. It tags each article with its item id
 * under the given key and can nest one accessory under it. The commands get null for their
 * remaining constructor arguments. The last test calls a private static predicate of the maximum
 * investigator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.CncSoftware.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.IPC;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Panels.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Periphery;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Rules;
using Cyravex.Talnedor.Product.Sinumerik.Rules.Investigators;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;
using Xunit;

namespace Cyravex.SelectionTool.Products.Tests;

/// <summary>
/// Sinumerik configurator: the CNC software count, the change checks of the IPC, panel and periphery saves and the
/// maximum messages of the rules.
/// </summary>
public class SinumerikConfiguratorTests
{
    [Fact]
    public void LoweringACncSoftwareCountToZeroDeselectsTheSoftware()
    {
        // Starting the count at 3 makes the later drop to zero a change away from a positive
        // count. The filter model is built with a null argument.
        var item = new CncSoftwareItem("6FC5800-0AS00-0YB0", new FilterSoftwareModel828D(null)) { Count = 3 };

        item.Count = 0;

        // Dropping to zero must clear the selection flag and also remove the software's entry from
        // the model's count list.
        Assert.False(item.IsSelected);
        Assert.Empty(item.Model.SelectedCncSoftwareWithCount);
    }

    [Fact]
    public void ItemsWithTheSameOrderNumberAreEachComparedWithTheirOwnAccessories()
    {
        // Both stored items hold accessory "A"; the user changed the second one's accessory to "B".
        Guid first = Guid.NewGuid(), second = Guid.NewGuid();
        // Both model items share the order number IPC and differ only in their id and accessory.
        var ipcs = new IpcModel { Ipcs = [new IpcHelper { Id = first, Mlfb = "IPC", Accessories = ["A"] },
                                          new IpcHelper { Id = second, Mlfb = "IPC", Accessories = ["B"] }] };
        // Both stored items hold accessory A. Matching by order number alone would find a stored A
        // for each model item and report no change. Only matching by id shows that the second
        // item's B differs from its stored A.
        var (ipcGraph, ipcDevice) = Stored("Ipc", "IpcItemId", (first, "IPC", "A"), (second, "IPC", "A"));
        // Both IPC save variants must detect the changed accessory from the same model and graph.
        Assert.True(new UpdateIpcCommand(ipcDevice, ipcs, ipcGraph, null, null, null).CanExecute(null));
        Assert.True(new Update828DIpcCommand(ipcDevice, ipcs, ipcGraph, null, null, null).CanExecute(null));

        var panels = new PanelsModel { Panels = [new Panel { Id = first, Mlfb = "OP", Accessories = ["A"] },
                                                 new Panel { Id = second, Mlfb = "OP", Accessories = ["B"] }] };
        var (panelGraph, panelDevice) = Stored("Panels", "ControlPanelItemId", (first, "OP", "A"), (second, "OP", "A"));
        // The panel save runs the same comparison through its private check, with the stored ids
        // under the panel item key.
        Assert.True(Check(new UpdatePanelsCommand(panelDevice, panels, panelGraph, null, null, null)));
    }

    [Fact]
    public void AnItemReplacedByOneWithTheSameOrderNumberNeedsAnUpdate()
    {
        // The model item gets a fresh id. The stored article gets a different fresh id with the
        // same order number MCP.
        var mcps = new ControlPanelModel { Items = [new ControlPanelModelItem { Id = Guid.NewGuid(), Mlfb = "MCP" }] };
        var (mcpGraph, mcpDevice) = Stored("ControlPanels", "ControlPanelItemId", (Guid.NewGuid(), "MCP", null));
        // The replaced item must still require a save, so an equal order number must not hide a
        // changed id.
        Assert.True(Check(new UpdateMcpCommand(mcpDevice, mcps, mcpGraph, null, null, null)));

        var periphery = new PeripheryModel { SelectedPeripheryAndAccessories = [new PeripheryItemModel { Id = Guid.NewGuid(), Mlfb = "PER" }] };
        var (peripheryGraph, peripheryDevice) = Stored("Periphery", "PeripheryItemId", (Guid.NewGuid(), "PER", null));
        // The periphery save must show the same behaviour, with its stored id under the periphery
        // key.
        Assert.True(Check(new UpdatePeripheryCommand(peripheryDevice, periphery, peripheryGraph, null, null, null)));
    }

    [Fact]
    public void TheAllAxesAndSpindlesMaximumIsReportedInsteadOfTheSingleAxisMaxima()
    {
        // Show is private and static, so it is fetched by reflection. If it is renamed, GetMethod
        // returns null and the test throws.
        var show = typeof(MaximumExceededInvestigator).GetMethod("Show", BindingFlags.NonPublic | BindingFlags.Static)!;
        var exceeded = new List<ConfigurationLimits> { ConfigurationLimits.AllAxesAndSpindles, ConfigurationLimits.NcAxesAndSpindles };

        // With both limits exceeded, Show returns true for the all-axes limit and false for the
        // narrower NC limit, so only one message appears.
        Assert.True((bool)show.Invoke(null, [ConfigurationLimits.AllAxesAndSpindles, exceeded])!);
        Assert.False((bool)show.Invoke(null, [ConfigurationLimits.NcAxesAndSpindles, exceeded])!);
    }

    /// <summary>A device whose container holds one stored article per entry, with its id and an optional accessory.</summary>
    private static (SolutionGraph, Device) Stored(string containerType, string idKey, params (Guid Id, string Mlfb, string Accessory)[] articles)
    {
        var graph = new SolutionGraph();
        var device = graph.CreateDevice(graph.CreateProject(graph.CreateSolution("S"), "P"), "CNC", "SinumerikOne");
        // The container is created on the device within the given graph, using the given type
        // name.
        var container = device.CreateArticleContainer(graph, containerType);
        foreach (var (id, mlfb, accessory) in articles)
        {
            var article = SolutionFactory.CreateAccessory(mlfb);
            // The article is added to the container before its id is set, and the id is then
            // written onto that same article object.
            ArticleContainerHelper.AddArticles(graph, container, [article]);
            // The id is stored as the Guid's string form. The key differs per command: IpcItemId,
            // ControlPanelItemId or PeripheryItemId.
            article.SetProperty(idKey, id.ToString());
            // A null accessory stores a bare article, as in the MCP and periphery cases.
            if (accessory != null)
                article.Add(SolutionFactory.CreateAccessory(accessory), graph);
        }
        return (graph, device);
    }

    /// <summary>The save's own check whether the stored articles differ from the model.</summary>
    private static bool Check(UpdateCommandBase command) =>
        (bool)command.GetType().GetMethod("CheckExecuteParameter", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(command, [null])!;
}
