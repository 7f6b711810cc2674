/*
 * Translates between an MLFB string and the selection options of a decision graph.
 * GetConfiguredMlfb writes each selected option's value into the basic MLFB at that option's
 * 1-based position. GetConfiguredDecisionGraph goes the other way: it clears every selection, then
 * marks, for each character, the option whose position and value match. GetConfiguredIpcMlfbs
 * gathers the basic MLFBs of all Ipc device types.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using Cyravex.Text;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DeviceTypes = Cyravex.Business.SelectionTool.Model.DeviceTypes;
using ObjectHelper = Cyravex.ObjectHelper;

namespace Cyravex.Business.SelectionTool.Helper
{
    public static class MlfbConfigurationHelper
    {
        #region Methods

        /// <summary>
        ///     returns the mlfbs of all ipcs in native format (not the converter syntax)
        /// </summary>
        public static IEnumerable<ValueWithUnit> GetConfiguredIpcMlfbs(IProductService productService)
        {
            var ipcDeviceTypes = DeviceTypes.Ipc.GetAll();
            // Each Ipc device type contributes its BasicMlfb property values; Distinct drops
            // values shared by several types.
            var ipcBasicMlfbs = ipcDeviceTypes.SelectMany(ipcDeviceType => productService.GetArticlePropertyValues(ipcDeviceType, ArticleProperties.Keys.BasicMlfb));
            return ipcBasicMlfbs.Distinct();
        }

        /// <summary>
        ///     Returns the MLFB by considering the configured values
        /// </summary>
        public static string GetConfiguredMlfb(string basicMlfb, IDecisionGraph decisionGraph)
        {
            var configuredMlfb = basicMlfb;

            // Search all selection options with the Value property
            var selectedOptions = decisionGraph.GetSelectionOptions().Where(selectOpt => selectOpt.ContainsKey(GraphProperties.SelectionOption.Value)).ToList();
            // Options apply in graph order, each to the string the earlier ones produced; with no
            // qualifying option the basic MLFB comes back unchanged.
            foreach (var selectOpt in selectedOptions)
            {
                object mlfbPosition = null;
                object mlfbValue = null;

                // This selection option must have MlfbPosition and MlfbValue.
                if (selectOpt.TryGetValue(GraphProperties.SelectionOption.MlfbPosition, out mlfbPosition)
                 && selectOpt.TryGetValue(GraphProperties.SelectionOption.MlfbValue, out mlfbValue)
                 && !ObjectHelper.IsStringAndNullOrEmpty(mlfbPosition)
                 && !ObjectHelper.IsStringAndNullOrEmpty(mlfbValue))
                {
                    // The position is 1-based, the replacement index is zero-based
                    var position = System.Convert.ToInt32(mlfbPosition.ToString().Trim());
                    configuredMlfb = configuredMlfb.Replace(position - 1, mlfbValue.ToString().Trim());
                }
            }

            return configuredMlfb;
        }

        /// <summary>
        /// Returns an decision graph based on its original graph and initializes it by taking the configured mlfb information into account.
        /// </summary>
        public static IDecisionGraph GetConfiguredDecisionGraph(string configuredMlfb, IDecisionGraph decisionGraph)
        {
            var configuredMlfbArray = configuredMlfb.ToCharArray();
            var selectOptions = decisionGraph.GetSelectionOptions();
            // Clearing first keeps options selected in the incoming graph from staying selected
            // beside those derived from the MLFB; options change in place and the same graph
            // object is returned.
            SetAllOptionEmpty(selectOptions);
            for (var i = 0; i < configuredMlfbArray.Length; i++)
            {
                // Index i maps to position i + 1, compared as invariant text: for "6ES7", '6' at
                // index 0 matches the option with MlfbPosition "1" and MlfbValue "6".
                var position = i + 1;
                // When several options match both position and character, only the first is
                // marked.
                var selectionOption = selectOptions?
                                             .Where(selectOpt => selectOpt[GraphProperties.SelectionOption.MlfbPosition] as string == position.ToString(CultureInfo.InvariantCulture))
                                             .FirstOrDefault(selectOpt => selectOpt[GraphProperties.SelectionOption.MlfbValue] as string == configuredMlfbArray[i].ToString(CultureInfo.InvariantCulture))
                                      ?? null;
                if (selectionOption != null)
                {
                    selectionOption[GraphProperties.SelectionOption.Value] = bool.TrueString;
                }
            }

            return decisionGraph;
        }

        private static void SetAllOptionEmpty(IEnumerable<SelectionOption> selectionOptions)
        {
            if (selectionOptions == null || !selectionOptions.Any())
            {
                return;
            }

            // The Value key is removed rather than set to false, because GetConfiguredMlfb treats
            // any option holding that key as selected.
            foreach (var item in selectionOptions.Where(item => item.ContainsKey(GraphProperties.SelectionOption.Value)))
            {
                item.RemoveProperty(GraphProperties.SelectionOption.Value);
            }
        }

        #endregion
    }
}
