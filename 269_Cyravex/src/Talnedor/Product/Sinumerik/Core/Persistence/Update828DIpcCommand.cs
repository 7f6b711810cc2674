/*
 * Synchronises the device's Ipc container with the IPC entries of an IpcModel; each entry has an
 * Id, an Mlfb, an integrated-panel flag and a list of accessory Mlfbs. CheckExecuteParameter
 * reports a difference by comparing sorted Mlfb lists, then each graph IPC's accessories against
 * the matching model entry. ExecuteWithoutTransaction matches graph IPCs to model entries through
 * the stored IpcItemId property and accessories through their Mlfb. It removes what no longer
 * matches and creates what is missing.
 */
using System.Linq;
using Cyravex.Base.SelectionTool;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Messaging;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.IPC;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;

internal class Update828DIpcCommand : UpdateCommandBase
{
    private readonly IpcModel _model;

    public Update828DIpcCommand(Device device, IpcModel model, ISolutionGraph solutionGraph, ISolutionGraphAppComponent solutionGraphAppComponent, IProductService productService, IMessenger messenger) : base(device)
    {
        SolutionGraph = solutionGraph;
        SolutionGraphAppComponent = solutionGraphAppComponent;
        ProductService = productService;
        Messenger = messenger;
        _model = model;
    }

    protected override string CommandActionContext { get; } = "Sinumerik.UpdateIpcs";

    protected override bool CanExecuteInternal(object? parameter)
    {
        return CheckExecuteParameter(parameter);
    }

    /// <summary>
    /// Returns true when the container is missing or empty, even if the model lists no IPCs.
    /// </summary>
    protected override bool CheckExecuteParameter(object? parameter)
    {
        var ipcContainer = GetContainer("Ipc");
        if (ipcContainer == null)
        {
            return true;
        }

        var ipcs = SolutionGraph.GetDirectChildren<Article>(ipcContainer, false).ToList();
        if (!ipcs.Any())
        {
            return true;
        }

        var ipcMlfbs = _model.Ipcs
            .Select(x => x.Mlfb)
            .OrderBy(x => x)
            .ToList();
        var ipcContainerMlfbs = ipcs.Select(x => x.Mlfb)
            .OrderBy(x => x);

        // Sorting makes the comparison order-free while duplicates still count: model [B,A] equals
        // graph [A,B], but [A,A] differs from [A].
        if (!ipcMlfbs.SequenceEqual(ipcContainerMlfbs))
        {
            return true;
        }

        // Because the Mlfb lists matched above, every graph IPC has at least one model entry with
        // its Mlfb, so First below always finds one.
        foreach (var ipc in ipcs)
        {
            var mlfb = ipc.Mlfb;
            var ipcItemId = ipc.GetProperty("IpcItemId")?.ToString();
            var ipcAccessories = SolutionGraph.GetDirectChildren<Article>(ipc, false)
                .Select(x => x.Mlfb);

            // Prefers the model entry with this Mlfb whose Id matches the stored IpcItemId;
            // otherwise takes the first model entry with this Mlfb.
            if (!_model.Ipcs.Where(i => i.Mlfb == mlfb).OrderBy(i => i.Id.ToString() == ipcItemId ? 0 : 1).First().Accessories.OrderBy(k => k)
                    .SequenceEqual(ipcAccessories.OrderBy(k => k)))
            {
                return true;
            }
        }

        return false;
    }

    public override void ExecuteWithoutTransaction()
    {
        Device.SetProperty("ApplyDefaultSoftwareArticlesSelection", true, true);
        var ipcContainer = GetOrCreateContainer("Ipc");
        CreateOrChangeIpcs(ipcContainer);
    }

    private void CreateOrChangeIpcs(ArticleContainer container)
    {
        var oldIpcs = SolutionGraph.GetDirectChildren<Article>(container, false).ToList();
        // Graph IPCs are kept only when their stored IpcItemId equals some model entry's Id
        // string; all others, with their child accessories, leave the graph before any new IPC is
        // added.
        var oldIpcsToBeRemoved = oldIpcs.Where(a => _model.Ipcs.All(x => x.Id.ToString() != a.GetProperty("IpcItemId")?.ToString())).ToList();
        SolutionGraph.Remove(oldIpcsToBeRemoved);

        // Returns after the removal so that an empty model leaves the Ipc container empty.
        if (!_model.Ipcs.Any())
        {
            return;
        }

        foreach (var item in _model.Ipcs)
        {
            // Matching by Id rather than Mlfb lets two model entries with the same Mlfb map to
            // separate articles.
            var ipc = oldIpcs.FirstOrDefault(a => a.GetProperty("IpcItemId")?.ToString() == item.Id.ToString());

            if (ipc == null)
            {
                ipc = SolutionProductHelper.CreateArticle(item.Mlfb, ProductService, Device.DeviceTypeId);
                ipc.IsOrder = Device.IsOrder;
                ArticleContainerHelper.AddArticles(SolutionGraph, container, new[] { ipc }, true);
                SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(ipc, SolutionGraph, ProductService);
            }
            // Written for both new and reused IPCs, so the stored Id is what the next execution
            // and CheckExecuteParameter match on.
            ipc.SetProperty("IpcItemId", item.Id.ToString());
            ipc.SetProperty("IpcHastIntegratedPanel", item.HasIntegratedPanel);

            var oldIpcAccessories = SolutionGraph.GetDirectChildren<Article>(ipc, false)
                .ToList();
            // Accessories not in the entry's list are removed. Missing ones are created with an
            // order quantity of 1 and attached as children of the IPC through ipc.Add rather than
            // through a container.
            var oldIpcAccessoriesToBeRemoved = oldIpcAccessories.Where(a => item.Accessories.All(b => b != a.Mlfb)).ToList();
            SolutionGraph.Remove(oldIpcAccessoriesToBeRemoved);

            foreach (var accessory in item.Accessories)
            {
                var oldIpcAccessory = oldIpcAccessories.FirstOrDefault(a => a.Mlfb == accessory);

                if (oldIpcAccessory == null)
                {
                    oldIpcAccessory = SolutionProductHelper.CreateArticle(accessory, ProductService, Device.DeviceTypeId);
                    oldIpcAccessory.IsOrder = Device.IsOrder;
                    oldIpcAccessory.ProposedOrderQuantity = 1;
                    ipc.Add(oldIpcAccessory, SolutionGraph);
                    SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(oldIpcAccessory, SolutionGraph, ProductService);
                }
            }
        }
    }
}
