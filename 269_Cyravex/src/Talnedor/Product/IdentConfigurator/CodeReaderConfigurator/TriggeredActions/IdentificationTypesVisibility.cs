/*
 * Shows the five identification type options (DMC, barcode, text, code and pattern) only while the
 * stationary reader choice is in effect, re-running whenever the stationary-or-mobile selection
 * changes.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions;

internal class IdentificationTypesVisibility : IdentTriggeredActionBase
{
    public IdentificationTypesVisibility(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
        : base(serviceWrapper, modelInitializer)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "StationaryOrMobile";
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var isStationarySelected = IsStationarySelected(model);

        // All five options share one flag, so choosing mobile or hiding the selector hides them
        // together.
        CodeReaderStructureHelper.GetIdentifyDmcOption(model).Visible = isStationarySelected;
        CodeReaderStructureHelper.GetIdentifyBarcodeOption(model).Visible = isStationarySelected;
        CodeReaderStructureHelper.GetIdentifyTextOption(model).Visible = isStationarySelected;
        CodeReaderStructureHelper.GetIdentifyCodeOption(model).Visible = isStationarySelected;
        CodeReaderStructureHelper.GetIdentifyPatternOption(model).Visible = isStationarySelected;
    }

    private static bool IsStationarySelected(IGraph model)
    {
        var isStationarySelectedOption = CodeReaderStructureHelper.GetStationaryOrMobileOption(model);

        // The selector must itself be visible; a hidden selector counts as not stationary even if
        // its stored value is the stationary key.
        return isStationarySelectedOption.Visible && isStationarySelectedOption.ValueIsEqualTo("CodeReaderConfigurator.System.StationaryOrMobile.Stationary");
    }
}
