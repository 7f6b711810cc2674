/*
 * Runs the same two-step MLFB selection as IpcQueries, base digits first and then Z codes, but on
 * the input exactly as given and with selection always on. It skips NormalizeMlfb, logging and
 * failure details, and returns only true or false. Because SelectListValuesForPlainMlfb compares
 * characters by index with the base MLFB, the input must already follow that layout. The method
 * hides the base overload with new static, so the variant used depends on the class named at the
 * call.
 */
using Cyravex.Business.ProductDefinition.Exceptions;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Collections;
using Cyravex.Logging;
using System;
using System.Linq;

namespace Cyravex.Business.ProductDefinition.Helper.Ipc
{
    public class IpcQueriesSubString : IpcQueries
    {
        public new static bool SelectListValuesForMlfbConfiguration(IProductDefinitionGraphService graphService, IProductDefinitionGraph graph, Group ipcTypeGroup, string mlfb)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                return false;
            }

            string baseMlfb = IpcHelper.GetBaseMlfb(graph, ipcTypeGroup);
            var configurableGroup = IpcHelper.GetConfigurableIpcComponents(graph, ipcTypeGroup).FirstOrDefault(IpcZOptionsHelper.IsZOptionsGroup);
            if (mlfb.Length > baseMlfb.Length && configurableGroup == null)
            {
                return false;
            }

            // A shorter input is matched only over its own length, so a prefix of the base MLFB
            // can succeed.
            string mlfbCounterpart = mlfb.Substring(0, Math.Min(baseMlfb.Length, mlfb.Length));
            if (SelectListValuesForPlainMlfb(graphService, graph, ipcTypeGroup, mlfbCounterpart, false, baseMlfb) != null)
            {
                return false;
            }

            if (configurableGroup != null)
            {
                var optionList = graphService.GetFirstVisibleOptionListForGroup(graph, configurableGroup) ?? throw new IpcException("No OptionList found for configurable IPC component");

                //reset olv of list before searching new ones
                graph.GetOptionListValuesFromOption(optionList).ForEach(olv => olv.Selected = false);

                SelectListValuesForZOptions(graph, optionList, mlfb, false);
            }

            return true;
        }
    }
}
