/*
 * Offers the antenna article numbers that fit the selected reader, in the catalog order of
 * RfidSystems. Both antenna options are hidden first, so at most one of them ends up visible. The
 * optional antenna option is shown when the reader reports an internal antenna, and the mandatory
 * one otherwise. Neither is shown when the reader is hidden, unset or has no antennas.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions;

/// <summary>
/// Rules to set available values for antenna mlfbs.
/// </summary>
internal class AntennaMlfbs : IdentTriggeredActionBase
{
    public AntennaMlfbs(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(serviceWrapper, modelInitializer)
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
        UserSelectionConfiguratorOptionalString readerMlfbOption = RfidStructureHelper.GetReaderMlfbOption(model);

        UserSelectionConfiguratorOptionalString antennaMlfbOption = RfidStructureHelper.GetAntennaMlfbOption(model);

        UserSelectionConfiguratorOptionalString optionalAntennaMlfbOption = RfidStructureHelper.GetOptionalAntennaMlfbOption(model);

        // Hiding both options up front means every early return below leaves neither antenna
        // option visible.
        antennaMlfbOption.Visible         = false;
        optionalAntennaMlfbOption.Visible = false;
        if (!readerMlfbOption.Visible || !readerMlfbOption.HasValue)
        {
            return;
        }

        IEnumerable<string> antennaMlfbs = ServiceWrapper.GetAntennasForReader(readerMlfbOption.Value);
        IList<string>       sortedMlfbs  = ServiceWrapper.OrderByCatalog(antennaMlfbs, "RfidSystems").ToList();

        if (!sortedMlfbs.Any())
        {
            return;
        }

        var hasInternalAntenna = ServiceWrapper.GetBoolPropertyValue(readerMlfbOption.Value, "InternalAntenna");

        // The two branches call different base helpers: the optional option goes through the
        // try-select variant, the mandatory one through the select variant.
        if (hasInternalAntenna)
        {
            optionalAntennaMlfbOption.Visible = true;
            SetAvailableValuesAndTrySelectValue(optionalAntennaMlfbOption, sortedMlfbs);
        }
        else
        {
            antennaMlfbOption.Visible = true;
            SetAvailableValuesAndSelectValue(antennaMlfbOption, sortedMlfbs);

        }
    }
}
