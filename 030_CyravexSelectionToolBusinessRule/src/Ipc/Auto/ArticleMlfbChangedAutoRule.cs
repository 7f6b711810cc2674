/*
 * For each configurable IPC device, compares the catalogue's BasicMlfb for its type with the MLFB
 * of the device's first ordered module, and flags the module when they differ. OnDeviceSelected
 * records the device as a constraint. Then walks those recorded devices against the global
 * solution graph. MarkAsDone at the end lets dependent auto rules see the work as finished.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Ipc.Auto
{
    /// <summary>
    ///     Sets helper property "MlfbChanged" if MLFB of a module was modified.
    /// </summary>
    public class ArticleMlfbChangedAutoRule : BaseDeviceAutoRule
    {
        public ArticleMlfbChangedAutoRule()
        {
            RuleType = "Auto";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            if (null == device)
                return;

            WhenResults.Add(new RuleConstraint
            {
                Object = device,
                Rule = this
            });
        }


        public override void Then()
        {
            base.Then();

            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            // Then cannot run without the global graph, so a missing graph raises a RuleException
            // instead of skipping.
            if (solutionGraph == null)
                throw new RuleException(this, "missing solution graph");

            // WhenResults entries whose Object is not a Device are dropped by the as-cast and the
            // null filter.
            var allDevices = from item in WhenResults
                             let device = ((IWhenResult<object>)item).Object as Device
                             where device != null
                             select device;

            foreach (var device in allDevices)
            {
                var mlfb = ProductService.GetArticlePropertyValue(device.DeviceTypeId, "BasicMlfb");

                if (mlfb.IsNull) continue;

                var ipcArticle = device.GetArticlesAllWithOrderOnly<Module>(solutionGraph, false).FirstOrDefault();

                if (null == ipcArticle) continue;

                // Matching values leave the module untouched. Only a mismatch writes MlfbChanged
                // as "True", and nothing here clears a flag set earlier.
                if (mlfb.AsString() == ipcArticle.Mlfb) continue;

                ipcArticle.SetProperty("MlfbChanged", bool.TrueString);
            }

            this.MarkAsDone<ArticleMlfbChangedAutoRule>();
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d => ProductService.IsConfigurableIpcDeviceType(d.DeviceTypeId));
        }
    }
}
