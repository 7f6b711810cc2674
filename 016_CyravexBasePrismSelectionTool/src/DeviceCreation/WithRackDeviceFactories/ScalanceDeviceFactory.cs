/*
 * Builds Scalance switch devices whose device type is supplied by the caller. It creates no racks
 * itself. An article is accepted only as the first one of a device and only if it is a Switch.
 * Modules go into any free slot. Racks become Central for Switch articles and Extension otherwise.
 */
using System.Linq;
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.WithRackDeviceFactories;

internal class ScalanceDeviceFactory : WithRackDeviceFactory
{
    public ScalanceDeviceFactory(
        ITstServiceWrapper tstServiceWrapper,
        ISolutionGraph solutionGraph,
        string deviceType,
        bool modifyExistingDevice)
        : base(tstServiceWrapper, solutionGraph, modifyExistingDevice)
    {
        DeviceType = deviceType;
    }

    protected override string DeviceType { get; }

    protected override void AddRackWithSlotsInternal(Device device)
    {
    }

    public override bool CanAddArticle(string articleMlfb)
    {
        return
            Device == null && ProductService.IsMemberOfArticleGroup(articleMlfb, "Switch");
    }

    protected override bool CanPlugInto(Device device, Slot slot, Module module)
    {
        return IsSlotFree(slot);
    }

    protected override void SetRackType(Rack rack)
    {
        rack.RackType = ProductService.IsMemberOfArticleGroup(rack.Mlfb, "Switch") ? "Central" : "Extension";
    }

    public override Article AddArticle(string mlfb)
    {
        var article = base.AddArticle(mlfb);

        AddMissingSwitch(article.Mlfb);

        return article;
    }

    private void AddMissingSwitch(string mlfb)
    {
        var racks = Device.GetArticlesUnplugged<Rack>(SolutionGraph).ToList();

        // For one fixed article on a ScalanceXCM300 device, a fixed switch article is added when
        // no unplugged rack has its MLFB yet. base.AddArticle is used so that this override and
        // its check do not run again.
        if (string.Equals(mlfb, "6GK5998-3GS00-2AC2") && DeviceType == "ScalanceXCM300")
        {
            if (racks.All(p => p.Mlfb != "6GK5332-0GA01-2AC2"))
            {
                base.AddArticle("6GK5332-0GA01-2AC2");
            }
        }
    }
}
