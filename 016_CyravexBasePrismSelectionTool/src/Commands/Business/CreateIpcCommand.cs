/*
 * Creates an IPC device with one article. OnDeviceCreated adds the article, taking its MLFB from
 * Mlfb when that is non-empty and otherwise from the device type's "BasicMlfb" article property.
 * It copies the device's IsOrder flag, sets "MlfbChanged" to the string "False", and assigns
 * network interfaces and ports. After the transaction context action, the base step runs first,
 * and the created device is selected only when NavigateAfterCreation is set.
 */
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Modularity;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;
public class CreateIpcCommand : CreateDeviceCommand
{
    public string Mlfb { get; set; }

    protected override void ActionAfterTransactionContextAction()
    {
        base.ActionAfterTransactionContextAction();
        if (NavigateAfterCreation)
        {
            StateMachineClientBusiness.SelectDevice(CreatedDevice);
        }
    }

    private string GetMlfb()
    {
        if (!string.IsNullOrEmpty(Mlfb))
        {
            return Mlfb;
        }

        return ProductService.GetArticlePropertyValue(DeviceType, "BasicMlfb")
                             .AsString(null, false);
    }

    protected override void OnDeviceCreated(IDeviceFactory factory)
    {
        string mlfb = GetMlfb();
        var article = factory.AddArticle(mlfb);
        article.IsOrder = CreatedDevice.IsOrder;
        article.SetProperty("MlfbChanged", bool.FalseString, true);
        SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(article, SolutionGraph, ProductService);
    }
}
