/*
 * Builds SITOP PSU8600 devices and makes sure each device has a main module. After every added
 * article it looks for a module plugged in a rack that belongs to either main module group. If it
 * finds none, it adds the first main module article the product service lists for this device
 * type.
 */
using System.Linq;
using Cyravex.Base.SelectionEngine;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.SitopPsu8600;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.WithRackDeviceFactories;

internal class SitopPsu8600DeviceFactory : WithRackDeviceFactory
{
    public SitopPsu8600DeviceFactory(ITstServiceWrapper tstServiceWrapper, ISolutionGraph solutionGraph, bool modifyExistingDevice)
        : base(tstServiceWrapper, solutionGraph, modifyExistingDevice)
    {
    }

    protected override string DeviceType => "SitopPsu8600";

    public override Article AddArticle(string mlfb)
    {
        var article = base.AddArticle(mlfb);

        var mainModuleIsMissing = !Device
            .GetArticlesPluggedInRacks<Module>(SolutionGraph)
            .Any(module => IsMainModule(module.Mlfb));

        if (mainModuleIsMissing)
        {
            // AddMainModule calls back into AddArticle, so this check runs again for the module it
            // adds.
            AddMainModule();
        }

        return article;
    }

    private bool IsMainModule(string mlfb)
    {
        return ProductService.IsMemberOfArticleGroup(mlfb, "SitopPsu8600MainModule20A")
            || ProductService.IsMemberOfArticleGroup(mlfb, "SitopPsu8600MainModule40A");
    }

    private void AddMainModule()
    {
        // The arguments fix the catalog query: editions filtering is on, and the two flags are
        // false.
        var articles = ProductService.GetArticlesForDeviceType(DeviceType, false, EditionsFilterMode.Use, false);
        var availableMainModule = articles.Where(IsMainModule).FirstOrDefault();

        // If the catalog lists no main module, the device is left without one and the method
        // returns without error.
        if (availableMainModule == null)
        {
            return;
        }

        AddArticle(availableMainModule);
    }

    protected override void AddRackWithSlotsInternal(Device device)
    {
        Psu8600Helper.CreateRackAndSlots(SolutionGraph, device);
    }
}
