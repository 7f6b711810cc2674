/*
 * Keeps the "Ipc" article container of a device in step with an IpcModel. Each IPC article is
 * linked to a model item by its "IpcItemId" property, which holds the item's Id as a string. The
 * IPC's accessories are child articles under that IPC article. CheckExecuteParameter returns true
 * whenever the IPC MLFBs or any accessory list differ, and CanExecuteInternal returns the same
 * answer. ExecuteWithoutTransaction flags the device, gets or creates the container, deletes IPCs
 * with no matching model item, creates the missing ones, rewrites their properties and then syncs
 * their accessories.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Cyravex.Base.SelectionTool;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Messaging;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.IPC;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence
{
    internal class UpdateIpcCommand : UpdateCommandBase
    {
        public UpdateIpcCommand(Device device, IpcModel model, ISolutionGraph solutionGraph, ISolutionGraphAppComponent solutionGraphAppComponent, IProductService productService, IMessenger messenger)
            : base(device)
        {
            _model = model;

            SolutionGraph = solutionGraph;
            SolutionGraphAppComponent = solutionGraphAppComponent;
            ProductService = productService;
            Messenger = messenger;
        }

        protected override string CommandActionContext => "Sinumerik.UpdateIpcs";

        protected override bool CanExecuteInternal(object parameter)
        {
            // The command is executable exactly when the graph differs from the model.
            return CheckExecuteParameter(parameter);
        }

        protected override bool CheckExecuteParameter(object parameter)
        {
            var ipcContainer = GetContainer("Ipc");
            if (ipcContainer == null) return true;

            var ipcs = SolutionGraph.GetDirectChildren<Article>(ipcContainer).ToList();
            if (!ipcs.Any()) return true;

            // The MLFBs are compared after sorting, so order is ignored but duplicates count: two
            // model IPCs with the same MLFB against a single article count as a difference.
            var modelIpcMlfbs = _model.Ipcs.Select(x => x.Mlfb).OrderBy(x => x).ToList();
            var ipcMlfbs = ipcs.Select(x => x.Mlfb).OrderBy(x => x);

            if (!modelIpcMlfbs.SequenceEqual(ipcMlfbs)) return true;

            foreach (var ipc in ipcs)
            {
                var ipcMlfb = ipc.Mlfb;
                // An article with no IpcItemId property yields null, so only the MLFB fallback can
                // match it.
                var ipcItemId = ipc.GetProperty("IpcItemId")?.ToString();
                var ipcAccessories = SolutionGraph.GetDirectChildren<Article>(ipc).Select(x => x.Mlfb);

                // Prefers the model IPC with this MLFB whose Id matches the stored IpcItemId;
                // otherwise takes the first model IPC with this MLFB.
                var modelIpcAccessories = _model.Ipcs.Where(i => i.Mlfb == ipcMlfb).OrderBy(i => i.Id.ToString() == ipcItemId ? 0 : 1).First().Accessories;
                // First() above always finds an item, because the sorted MLFB lists already
                // matched. Accessories are compared as sorted MLFB lists.
                if (!modelIpcAccessories.OrderBy(k => k).SequenceEqual(ipcAccessories.OrderBy(k => k))) return true;
            }

            // False means every IPC and its accessories already match the model.
            return false;
        }

        public override void ExecuteWithoutTransaction()
        {
            // The device property is set before any container work.
            Device.SetProperty("ApplyDefaultSoftwareArticlesSelection", true, true);

            var container = GetOrCreateContainer("Ipc");

            CreateOrChangeIpcs(container);
        }

        private void CreateOrChangeIpcs(ArticleContainer container)
        {
            var currentIpcs = SolutionGraph.GetDirectChildren<Article>(container).ToList();
            // Matching is by item Id, not MLFB, so an article without IpcItemId is always deleted,
            // and an empty model deletes every IPC.
            var toDelete = currentIpcs.Where(a => _model.Ipcs.All(x => x.Id.ToString() != a.GetProperty("IpcItemId")?.ToString()));
            SolutionGraph.Remove(toDelete);

            if (!_model.Ipcs.Any()) return;

            foreach (var ipc in _model.Ipcs)
            {
                // The lookup uses the list read before deletion; an IPC whose Id has no article
                // gets a new one.
                var article = currentIpcs.FirstOrDefault(a => a.GetProperty("IpcItemId")?.ToString() == ipc.Id.ToString());

                if (article == null)
                {
                    article = SolutionProductHelper.CreateArticle(ipc.Mlfb, ProductService, Device.DeviceTypeId);

                    article.IsOrder = Device.IsOrder;

                    ArticleContainerHelper.AddArticles(SolutionGraph, container, new[] { article }, true);

                    SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(article, SolutionGraph, ProductService);
                }

                // Both properties are rewritten on every run, for new and existing articles, so
                // the next check and execution can match the article to its model item by Id.
                article.SetProperty("IpcItemId", ipc.Id.ToString(), true);
                article.SetProperty("IpcHastIntegratedPanel", ipc.HasIntegratedPanel, true);

                var accessories = SolutionGraph.GetDirectChildren<Article>(article).ToList();
                // Accessories are matched by MLFB, and any child article whose MLFB the IPC no
                // longer lists is removed.
                var toDeleteA = accessories.Where(a => ipc.Accessories.All(b => b != a.Mlfb));
                SolutionGraph.Remove(toDeleteA);

                foreach (var accessory in ipc.Accessories)
                {
                    var existingArticle = accessories.FirstOrDefault(a => a.Mlfb == accessory);

                    if (existingArticle == null)
                    {
                        existingArticle = SolutionProductHelper.CreateArticle(accessory, ProductService, Device.DeviceTypeId);

                        existingArticle.IsOrder = Device.IsOrder;
                        existingArticle.ProposedOrderQuantity = 1;

                        // New accessories are added as children of the IPC article rather than the
                        // container, which is where CheckExecuteParameter looks for them.
                        article.Add(existingArticle, SolutionGraph);

                        SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(existingArticle, SolutionGraph, ProductService);
                    }
                }
            }
        }

        private readonly IpcModel _model;
    }
}
