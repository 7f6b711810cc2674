/*
 * Builds "IoLink" devices on a single rack with numbered slots. If no rack exists, one is created
 * on first use. Articles are created through SolutionProductHelper and placed into the slot whose
 * position matches the slot name; articles that are not modules go onto the device directly. Their
 * network interfaces are set up afterwards. The first IoLink interface of each article is switched
 * to the "IoLinkDevice" running mode. When every slot is occupied, a plain module is added to the
 * device without a slot.
 */
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Constants;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.WithRackDeviceFactories;

internal class IoLinkDeviceFactory : WithRackDeviceFactory
{
    public IoLinkDeviceFactory(ITstServiceWrapper tstServiceWrapper, ISolutionGraph solutionGraph, bool modifyExistingDevice) :
        base(tstServiceWrapper, solutionGraph, modifyExistingDevice)
    {
    }
    #region Overrides of WithRackDeviceFactory
    protected override string DeviceType => "IoLink";

    /// <summary>
    /// Uses the first unplugged rack, which GetRacks creates when none exists. The new article then
    /// goes into the first slot without a module.
    /// </summary>
    public override Article AddArticle(string mlfb)
    {
        var rack = GetRacks().FirstOrDefault();
        if (null == rack)
        {
            throw new InvalidOperationException("No rack found.");
        }

        // choose first free slot
        Slot? slot = rack.GetSlot(SolutionGraph, rackSlot => !rackSlot.HasModule(SolutionGraph));
        // With no free slot, a bare Module is attached to the device. This skips
        // SolutionProductHelper and the network interface setup.
        if (null == slot)
        {
            var module = new Module(mlfb)
            {
                IsOrder = Device.IsOrder
            };
            Device.Add(module, SolutionGraph);
            return module;
        }

        return AddArticle(rack, slot.Name, mlfb);
    }

    /// <summary>
    /// After creating a rack, the method calls itself once more to read the rack back from the
    /// graph.
    /// </summary>
    private IEnumerable<Rack> GetRacks()
    {
        var racks = Device.GetArticlesUnplugged<Rack>(SolutionGraph).ToList();
        if (!racks.Any())
        {
            CreateNewRack(Device);
            racks = GetRacks().ToList();
        }

        return racks;
    }

    /// <summary>
    /// slotName must be a numeric slot position, because GetPlugableSlot converts it with
    /// Convert.ToInt32.
    /// </summary>
    public override Article AddArticle(Rack rack, string slotName, string mlfb)
    {
        var article = SolutionProductHelper.CreateArticle(mlfb, ProductService, "IoLink");
        article.IsOrder = Device.IsOrder;
        AddArticleToDevice(SolutionGraph, article, slotName);
        SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(article, SolutionGraph, ProductService);
        NetworkInterface? networkInterface = article.GetNetworkInterfaces(SolutionGraph).FirstOrDefault(nInterface => nInterface.NetworkType == "IoLink");
        if (networkInterface != null)
        {
            networkInterface.RunningMode = "IoLinkDevice";
        }

        return article;
    }

    /// <summary>
    /// A rack with at most one slot first gets slots "1" to "4". A rack holding only slot 0
    /// therefore ends up with positions 0 to 4.
    /// </summary>
    private void AddArticleToDevice(ISolutionGraph graph, Article article, string slotName)
    {
        Rack rack = Device.GetArticlesUnplugged<Rack>(graph).First();
        if (rack.GetSlots(graph).Count() <= 1)
        {
            AddMissingSlots(graph, rack);
        }

        // Throws if slotName is not numeric or if no slot has that position, because
        // GetPlugableSlot uses Convert.ToInt32 and First.
        Slot? plugableSlot = GetPlugableSlot(graph, rack, slotName);
        if (article is Module && plugableSlot != null)
        {
            plugableSlot.Add(article, graph);
        }
        else
        {
            Device.Add(article, graph);
        }
    }

    private static void AddMissingSlots(ISolutionGraph graph, Rack rack)
    {
        graph.CreateSlots(rack, CreateSlotNames(true));
    }

    protected override void AddRackWithSlotsInternal(Device device)
    {
        var racks = SolutionGraph.GetRacks(device).ToList();
        if (!racks.Any())
        {
            CreateNewRack(device);
        }
    }

    protected override bool CanPlugInto(Device device, Slot slot, Module module)
    {
        // for ioLink modules all empty slots are suitable because there is no other module
        // all other rules have no influence on ioLink modules
        return true;
    }

    /// <summary>
    /// Marks the new device as ordered but creates no rack. Racks appear later through GetRacks or
    /// AddRackWithSlotsInternal.
    /// </summary>
    public override Device CreateDeviceInternal(Project project, string name)
    {
        Device device = SolutionFactory.CreateDevice(name, DeviceType);
        ProjectHelper.AddDevice(SolutionGraph, project, device);
        device.IsOrder = true;
        return device;
    }


    private void CreateNewRack(Device device)
    {
        // Takes the first rack article id listed for the device type. FirstOrDefault yields null
        // when none is listed.
        string articleId = Mlfbs.GetRacksForDeviceType(device.DeviceTypeId, ProductService).FirstOrDefault();
        var newRack = SolutionGraph.CreateRack(device, articleId);
        newRack.ProposedOrderQuantity = 0;
        newRack.IsOrder = false;
        newRack.AddProperty("RackLength", "Auto");
        CreateSlots(SolutionGraph, newRack);
    }

    /// <summary>
    /// By default the names are "0" to "3". With missing set, they are "1" to "4".
    /// </summary>
    private static IEnumerable<string> CreateSlotNames(bool missing = false)
    {
        return !missing ? Enumerable.Range(0, 4).Select(slotPosition => $"{slotPosition:d}") : Enumerable.Range(1, 4).Select(slotPosition => $"{slotPosition:d}");
    }

    private static void CreateSlots(ISolutionGraph solutionGraph, Rack newRack)
    {
        // A rack that already has slots is left unchanged, so slots are never created twice.
        if (newRack.GetSlots(solutionGraph).Any())
        {
            return;
        }

        IEnumerable<string> slotNames = CreateSlotNames();
        solutionGraph.CreateSlots(newRack, slotNames);
    }

    private static Slot GetPlugableSlot(ISolutionGraph graph, Rack rack, string slotName)
    {
        var firstThatMatchesSlotName = rack.GetSlots(graph).First(item => item.SlotPositionInRack == Convert.ToInt32(slotName));

        return firstThatMatchesSlotName;
    }
    #endregion
}
