/*
 * Shows the DMC code point size and code quality options only while the identify-DMC option is
 * both visible and set to true, re-running whenever that option changes.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions;

internal class DmcOptionsVisibility : IdentTriggeredActionBase
{
    public DmcOptionsVisibility(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
        : base(serviceWrapper, modelInitializer)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "IdentifyDmc";
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var identifyDmcOption = CodeReaderStructureHelper.GetIdentifyDmcOption(model);

        // Because visibility is also required, hiding the identify-DMC option, for example when
        // mobile is chosen, hides both dependants even if its stored value is still true.
        var isVisible = identifyDmcOption.Visible && identifyDmcOption.ValueIsEqualTo(true);

        CodeReaderStructureHelper.GetCodePointSizeDmcOption(model).Visible = isVisible;
        CodeReaderStructureHelper.GetCodeQualityDmcOption(model).Visible = isVisible;
    }
}
