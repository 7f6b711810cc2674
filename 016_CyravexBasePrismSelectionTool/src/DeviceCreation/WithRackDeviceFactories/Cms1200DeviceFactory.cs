/*
 * Builds a CMS1200 device by replacing the S7-1200 factory's device creation. The device is
 * created, registered in the project, given its rack and slots and marked as ordered. It then
 * receives the article whose basic MLFB the product service stores for "CMS1200".
 */
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.Controller.S71200;
using Cyravex.Shared;

using ArticlePropertyNames = Cyravex.Business.SelectionTool.Model.ArticleProperties.Keys;
namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.WithRackDeviceFactories;

internal class Cms1200DeviceFactory(
    ITstServiceWrapper tstServiceWrapper,
    ISolutionGraph solutionGraph,
    bool modifyExistingDevice)
    : S71200DeviceFactory(tstServiceWrapper, solutionGraph, modifyExistingDevice)
{
    public override Device CreateDeviceInternal(Project project, string name)
    {
        Device = SolutionFactory.CreateDevice(name, DeviceType);

        ProjectHelper.AddDevice(SolutionGraph, project, Device);

        AddRackWithSlots();

        Device.IsOrder = true;

        var mlfb = GetMlfb();
        AddArticle(mlfb);

        return Device;
    }

    /// <summary>
    /// Reads the BasicMlfb property of the "CMS1200" catalog entry and returns it as a string.
    /// </summary>
    private string GetMlfb()
    {
        return ProductService.GetArticlePropertyValue("CMS1200", ArticlePropertyNames.BasicMlfb).AsString(null, false);
    }
}
