/*
 * Recomputes the buffer module page whenever the buffer load or buffer time changes. With no load
 * value, the page is reset: the module list is emptied and hidden, and the sum text and cost
 * disclaimer are hidden. Otherwise the load is parsed to an integer. It goes with the requested
 * time and the selected power supply to BufferModuleCalculationService. That call returns one
 * article number, its count, a disclaimer flag and the maximum reachable buffer time. These
 * results then clamp the time option, fill a list of at most one element, toggle the disclaimer
 * and write the formatted maximum time into the sum option.
 */
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.SelectionTool.Business.Calculation.PowerSupplies;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.PowerSupplies
{
    internal class ShowBufferModuleConfigurationPage : TriggeredAction
    {
        /// <summary>
        /// Resource key for the sentence that shows the maximum buffer time; it is formatted with
        /// maxBufferTimeInSeconds as its argument.
        /// </summary>
        private const string MaxBufferTimeInSecondsTextKey = "PsuAssistant.BufferModulesPage.MaxBufferTimeInSeconds.Description";

        private readonly IProductService _productService;
        private readonly IModelInitializer _modelInitializer;
        private readonly ITextAppComponent _textAppComponent;

        public ShowBufferModuleConfigurationPage(
            ServiceWrapper serviceWrapper,
            IProductService productService,
            IModelInitializer modelInitializer) : base(serviceWrapper)
        {
            _productService = productService;
            _modelInitializer = modelInitializer;
            _textAppComponent = serviceWrapper.TextAppComponent;
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "BufferLoad";
                yield return "BufferTimeInSeconds";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var bufferModulesOption = StructureHelper.GetBufferLoadOption(model);
            var bufferTimeInSecondsOption = StructureHelper.GetBufferTimeInSecondsOption(model);
            var bufferModulesListOption = StructureHelper.GetBufferModulesListOption(model);
            var disclaimerOption = StructureHelper.GetHighCostDisclaimerOption(model);
            var bufferSumOption = StructureHelper.GetBufferSumOption(model);

            // A missing load resets everything that a previous calculation may have filled, so no
            // stale modules or texts stay visible.
            if (!bufferModulesOption.HasValue)
            {
                bufferModulesListOption.Visible = false;
                UserSelectionConfiguratorListHelper.UpdateCount(model, bufferModulesListOption, 0, _modelInitializer);
                bufferSumOption.ClearValue();
                bufferSumOption.Visible = false;
                SetDisclaimerVisibility(false, disclaimerOption);
                return;
            }

            // The unit letter is stripped before parsing, e.g. "20 A" becomes "20" and then 20. A
            // value that is not an integer, such as "2.5A", makes int.Parse throw.
            var bufferLoadText = bufferModulesOption.Value.Replace("A", "").Trim();
            var bufferLoad = int.Parse(bufferLoadText);

            var bufferTimeInSeconds = bufferTimeInSecondsOption.Value;

            var selectedPowerSupply = StructureHelper.GetSelectedPowerSupply(model);

            // The calculation receives the requested time before any clamping; the returned
            // maximum only limits the option afterwards.
            var (mlfbResult, articleCount, showDisclaimer, maxBufferTimeInSeconds) = BufferModuleCalculationService.GetCalculatedBufferModules(bufferLoad,
                                                                                                                                               bufferTimeInSeconds,
                                                                                                                                               selectedPowerSupply,
                                                                                                                                               _productService);

            SetMaxBufferTimeInSeconds(bufferTimeInSecondsOption, bufferTimeInSeconds, maxBufferTimeInSeconds);

            // Every module found goes into one list row that carries the article count. With no
            // modules the list has zero rows.
            var listElementCount = articleCount > 0 ? 1 : 0;
            UpdateBufferModuleList(model, bufferModulesListOption, listElementCount, mlfbResult, articleCount);

            SetDisclaimerVisibility(showDisclaimer, disclaimerOption);

            // The sum text always shows the maximum reachable buffer time, not the time the user
            // entered.
            var maxBufferTimeText = string.Format(_textAppComponent.GetText(MaxBufferTimeInSecondsTextKey), maxBufferTimeInSeconds);
            SetBufferSum(maxBufferTimeText, bufferSumOption);
        }

        private static void SetMaxBufferTimeInSeconds(
            UserSelectionConfiguratorOptionalDouble bufferTimeInSecondsOption,
            double bufferTimeInSeconds,
            double maxBufferTimeInSeconds)
        {
            // MaxValue is updated on every run. The value is lowered only when it exceeds the new
            // maximum, e.g. 30 s requested with a 20 s maximum leaves the option at 20 s.
            bufferTimeInSecondsOption.MaxValue = maxBufferTimeInSeconds;
            if (bufferTimeInSeconds > maxBufferTimeInSeconds)
            {
                bufferTimeInSecondsOption.Value = maxBufferTimeInSeconds;
            }
        }

        private static void SetDisclaimerVisibility(
            bool showDisclaimer,
            UserSelectionConfiguratorBusinessObject disclaimerOption)
        {
            // A model without a disclaimer option is tolerated and simply not changed.
            if (disclaimerOption != null)
            {
                disclaimerOption.Visible = showDisclaimer;
            }
        }

        private static void SetBufferSum(string bufferSumText, UserSelectionConfiguratorOptionalString bufferSumOption)
        {
            if (bufferSumOption != null)
            {
                // An empty text hides the sum instead of showing a blank value; a null option is
                // ignored entirely.
                if (string.IsNullOrEmpty(bufferSumText))
                {
                    bufferSumOption.Visible = false;
                    return;
                }

                bufferSumOption.Visible = true;
                bufferSumOption.Value = bufferSumText;
            }
        }

        private void UpdateBufferModuleList(
            IGraph model,
            UserSelectionConfiguratorList bufferModulesListOption,
            int amountOfListElements,
            string mlfb,
            int articleCount)
        {
            // The count is set first, because SetListEntries fills the child compositions that
            // UpdateCount creates or removes.
            UserSelectionConfiguratorListHelper.UpdateCount(model, bufferModulesListOption, amountOfListElements, _modelInitializer);
            SetListEntries(bufferModulesListOption, mlfb, articleCount, model);

            // The list is shown only when the calculation returned an article number.
            bufferModulesListOption.Visible = !string.IsNullOrEmpty(mlfb);
        }

        private static void SetListEntries(
            UserSelectionConfiguratorList bufferModulesListOption,
            string mlfb,
            int articleCount,
            IGraph model)
        {
            var unitChildren = StructureHelper.GetBufferModuleListOptionChildren(model, bufferModulesListOption);

            // Every child row receives the same article number and count. In practice there is at
            // most one row.
            for (int index = 0; index < unitChildren.Count(); index++)
            {
                var unit = unitChildren[index];
                SetArticleNumber(model, unit, mlfb);
                SetArticleCount(model, unit, articleCount);
            }
        }

        private static void SetArticleNumber(IGraph model, UserSelectionConfiguratorComposition unit, string articleNumber)
        {
            var articleNumberOption = StructureHelper.GetBufferModuleMlfbOption(model, unit);
            articleNumberOption.Value = articleNumber;
        }

        private static void SetArticleCount(IGraph model, UserSelectionConfiguratorComposition unit, int articleCount)
        {
            // This reads the count option of the unit, although the variable name suggests the
            // article number option.
            var articleNumberOption = StructureHelper.GetBufferModuleCountOption(model, unit);
            articleNumberOption.Value = articleCount;
        }
    }
}
