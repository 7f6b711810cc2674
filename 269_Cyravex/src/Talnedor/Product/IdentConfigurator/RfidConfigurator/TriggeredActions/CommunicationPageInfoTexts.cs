/*
 * Refreshes the information texts on the communication page for RFID readers. It re-runs when the
 * reader, communication module, connection type, non-module connection or transponder device
 * changes. The text logic lives in the base class; this class only supplies the trigger list and
 * the reader article number.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions;

/// <summary>
/// Rules to update the content of the text information on first page.
/// </summary>
internal class CommunicationPageInfoTexts : CommunicationPageInfoTextsBase
{
    public CommunicationPageInfoTexts(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(serviceWrapper, modelInitializer)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "ReaderMlfb";
            yield return "CommunicationModuleMlfb";
            yield return "ConnectionType";
            yield return "NonModuleConnection";
            yield return "IdentTransponderDevice";
        }
    }

    protected override string? GetReaderMlfb(IGraph model)
    {
        var readerMlfbOption = RfidStructureHelper.GetReaderMlfbOption(model);
        // Null covers both a hidden reader and a visible one with no value.
        if (!readerMlfbOption.Visible || !readerMlfbOption.HasValue)
        {
            return null;
        }

        return readerMlfbOption.Value;
    }
}
