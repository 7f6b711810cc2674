/*
 * Decides whether the connection cable table and its rows are shown for an RFID reader. The base
 * class does the work. This class adds ReaderMlfb ahead of the inherited triggers and supplies the
 * reader article number, or null when the reader option is hidden or has no value.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions;

/// <summary>
/// Rules to set the visibility of the connection cable table
/// and visibility of rows in connection cables table.
/// </summary>
internal class ConnectionCableVisibility : ConnectionCableVisibilityBase
{
    public ConnectionCableVisibility(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice) : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            // ReaderMlfb is yielded before the inherited triggers, so the table is re-evaluated on
            // a reader change as well as on whatever the base listens to.
            yield return "ReaderMlfb";

            foreach (string trigger in base.Triggers)
            {
                yield return trigger;
            }
        }
    }

    protected override string? GetReaderMlfb(IGraph model)
    {
        var readerMlfbOption = RfidStructureHelper.GetReaderMlfbOption(model);
        if (!readerMlfbOption.Visible || !readerMlfbOption.HasValue)
        {
            return null;
        }

        return readerMlfbOption.Value;
    }
}
