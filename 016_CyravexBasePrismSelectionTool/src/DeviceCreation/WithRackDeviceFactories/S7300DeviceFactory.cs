/*
 * Builds S7-300 devices, with one rack and its slots from S7300Helper. When an Im365 article is
 * added while the device holds exactly one unplugged rack, another rack with slots is created
 * before the base adds the article.
 */
using System.Linq;
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.Controller.S7300;
using Cyravex.Collections;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.WithRackDeviceFactories;

internal class S7300DeviceFactory : WithRackDeviceFactory
{
    public S7300DeviceFactory(ITstServiceWrapper tstServiceWrapper, ISolutionGraph solutionGraph, bool modifyExistingDevice)
        : base(tstServiceWrapper, solutionGraph, modifyExistingDevice)
    {
    }

    protected override string DeviceType => "S7_300";

    public override Article AddArticle(string mlfb)
    {
        var isIm365Rack = ProductService.IsMemberOfArticleGroup(mlfb, "Im365");
        // A count of exactly 1 is the trigger. Once a second rack exists, further Im365 articles
        // do not add more racks; with zero racks none is added either.
        var shouldAddRackAndSlots = Device.GetArticlesUnplugged<Rack>(SolutionGraph).Count() == 1;

        if (isIm365Rack && shouldAddRackAndSlots)
        {
            AddRackWithSlotsInternal(Device);
        }

        return base.AddArticle(mlfb);
    }

    protected override void AddRackWithSlotsInternal(Device device)
    {
        S7300Helper.CreateRacks(SolutionGraph, device, 1)
              .ForEach(rackItem => S7300Helper.CreateSlots(ProductService, SolutionGraph, rackItem));
    }
}
