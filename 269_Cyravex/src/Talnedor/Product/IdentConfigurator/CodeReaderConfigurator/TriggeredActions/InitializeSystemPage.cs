/*
 * Fills the system page of the code reader configurator with its allowed values when the element
 * named "CodeReaderConfigurator" triggers the action. Execute fetches five options from the model
 * through CodeReaderStructureHelper. Each option gets its list from CodeReaderConstantLists. The
 * stationary/mobile choice goes through the "Try" selecting helper, while the four code quality
 * options (DMC, barcode, text, verification) use the plain selecting helper. The five steps touch
 * separate options and don't depend on one another's results.
 */
#nullable enable
using System.Collections.Generic;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions
{
    internal class InitializeSystemPage : IdentTriggeredActionBase
    {
        public InitializeSystemPage(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
            : base(serviceWrapper, modelInitializer)
        {
        }

        /// <summary>
        /// Gets the elements which triggers this TriggeredAction.
        /// </summary>
        public override IEnumerable<string> Triggers { get; } = "CodeReaderConfigurator".Yield();

        /// <summary>
        /// Executes the triggered action.
        /// </summary>
        /// <param name="model">The current model.</param>
        /// <param name="changedOptions">The options that were changed by the user or other trigger actions.</param>
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var stationaryOrMobile = CodeReaderStructureHelper.GetStationaryOrMobileOption(model);
            // This is the only option here set with the "Try" variant of the helper; the quality
            // options below all use SetAvailableValuesAndSelectValue.
            SetAvailableValuesAndTrySelectValue(stationaryOrMobile, CodeReaderConstantLists.StationaryOrMobile);

            var dmcQuality = CodeReaderStructureHelper.GetCodeQualityDmcOption(model);
            // Each quality option is paired with its own constant list; giving an option another
            // option's list would offer the wrong values on the page.
            SetAvailableValuesAndSelectValue(dmcQuality, CodeReaderConstantLists.DmcQualities);

            var barcodeQuality = CodeReaderStructureHelper.GetCodeQualityBarcodeOption(model);
            SetAvailableValuesAndSelectValue(barcodeQuality, CodeReaderConstantLists.BarcodeQualities);

            var textQuality = CodeReaderStructureHelper.GetCodeQualityTextOption(model);
            SetAvailableValuesAndSelectValue(textQuality, CodeReaderConstantLists.TextQualities);

            var verificationQuality = CodeReaderStructureHelper.GetCodeQualityVerificationOption(model);
            SetAvailableValuesAndSelectValue(verificationQuality, CodeReaderConstantLists.VerificationQualities);
        }
    }
}
