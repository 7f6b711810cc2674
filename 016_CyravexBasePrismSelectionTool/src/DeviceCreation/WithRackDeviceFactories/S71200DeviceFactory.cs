/*
 * Builds S7-1200 devices. When a data decoupling module is added to a device that has no AsiMaster
 * module, it also adds a fixed AsiMaster article.
 */
using System.Linq;
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.WithRackDeviceFactories;

internal class S71200DeviceFactory : S71200BaseDeviceFactory
{
    public S71200DeviceFactory(ITstServiceWrapper tstServiceWrapper, ISolutionGraph solutionGraph, bool modifyExistingDevice)
        : base(tstServiceWrapper, solutionGraph, modifyExistingDevice)
    {
    }

    protected override string DeviceType => "S7_1200";

    public override Article AddArticle(string mlfb)
    {
        var addedArticle = base.AddArticle(mlfb);

        var addedArticleIsDataDecouplingModule = ProductService.IsMemberOfArticleGroup(addedArticle.Mlfb, "DataDecouplingModule");
        // Looks at every Module article on the device, including the one just added by the base
        // call.
        var deviceHasAsiMaster = Device.GetArticlesAllWithOrderOnly<Module>(SolutionGraph).Any(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "AsiMaster"));

        if (addedArticleIsDataDecouplingModule && !deviceHasAsiMaster)
        {
            // AddAsiMaster goes through this override again, so the check reruns for the added
            // article. The value returned here is still the article the caller asked for.
            AddAsiMaster();
        }

        return addedArticle;
    }

    private void AddAsiMaster()
    {
        AddArticle("3RK7243-2AA30-0XB0");
    }
}
