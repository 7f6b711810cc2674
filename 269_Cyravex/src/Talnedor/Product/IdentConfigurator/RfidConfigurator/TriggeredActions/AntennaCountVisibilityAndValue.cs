/*
 * Keeps the antenna count option in step with the selected reader, re-run whenever the reader
 * changes. With no reader, or a reader without an external antenna count property, the count is
 * hidden and reset to 1. Otherwise it is shown, its maximum is set from that property, and the
 * current value is only ever lowered to fit.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions;

/// <summary>
/// Rules to set antenna count maximum.
/// </summary>
internal class AntennaCountVisibilityAndValue : IdentTriggeredActionBase
{
    public AntennaCountVisibilityAndValue(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(serviceWrapper, modelInitializer)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "ReaderMlfb";
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        UserSelectionConfiguratorOptionalInt antennaCountOption = RfidStructureHelper.GetAntennaCountOption(model);

        UserSelectionConfiguratorOptionalString readerMlfbOption = RfidStructureHelper.GetReaderMlfbOption(model);

        if (!readerMlfbOption.HasValue)
        {
            antennaCountOption.Visible  = false;
            // MaxValue is not touched here, unlike the branch below, so it keeps whatever limit
            // the previous reader set.
            antennaCountOption.Value    = 1;
            return;
        }

        var optionalValue = ServiceWrapper.ProductService.GetArticlePropertyValue(readerMlfbOption.Value, "ExternalAntennasCount");
        if (optionalValue.IsNull)
        {
            antennaCountOption.Visible  = false;
            antennaCountOption.Value    = 1;
            antennaCountOption.MaxValue = 1;
            return;
        }

        var antennaCountValue = optionalValue.AsInt();
        
        antennaCountOption.Visible    = true;
        antennaCountOption.MaxValue   = antennaCountValue;
        // Clamps only downward: a value of 4 under a new maximum of 2 becomes 2, while a value of
        // 1 under a maximum of 4 stays 1.
        if (antennaCountOption.Value > antennaCountOption.MaxValue)
        {
            antennaCountOption.Value = antennaCountOption.MaxValue;
        }
    }
}
