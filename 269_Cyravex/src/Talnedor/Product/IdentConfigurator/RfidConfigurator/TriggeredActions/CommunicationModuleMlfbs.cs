/*
 * Builds the list of communication modules offered for the selected RFID reader, re-evaluated when
 * the reader, connection type or module itself changes. The two overrides supply the reader and
 * the candidate list to the base class. Candidates are the modules the service lists for the
 * reader, followed by the modules found in the model context under CommunicationModule, then
 * ordered by the inherited sorting helper.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions;

/// <summary>
/// Rules to set available values for communication module mlfbs.
/// </summary>
internal class CommunicationModuleMlfbs : CommunicationModuleMlfbsBase
{
    public CommunicationModuleMlfbs(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(serviceWrapper, modelInitializer)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "ReaderMlfb";
            yield return "ConnectionType";
            yield return "CommunicationModuleMlfb";
        }
    }

    protected override IEnumerable<string> GetAvailableValues(IGraph model, string? readerMlfb)
    {
        if (readerMlfb is null)
        {
            return Enumerable.Empty<string>();
        }

        IEnumerable<string> defaultCommunicationMlfbs = ServiceWrapper.GetCommunicationModuleMlfbs(readerMlfb);
        IEnumerable<string> fallbackCommunicationMlfbs = GetMlfbsFromContext(model, "CommunicationModule");        
        // Concat keeps both lists in full, with service entries first and context entries after
        // them.
        var communicationMlfbs = defaultCommunicationMlfbs.Concat(fallbackCommunicationMlfbs).ToList();

        var orderedCommunicationMlfbs = GetSortedCommunicationMlfbs(communicationMlfbs);
        return orderedCommunicationMlfbs;
    }

    protected override string? GetReaderMlfb(IGraph model)
    {
        var readerMlfbOption = RfidStructureHelper.GetReaderMlfbOption(model);
        // A hidden reader counts as no reader even if it still holds a value, so
        // GetAvailableValues then yields an empty list.
        if (!readerMlfbOption.Visible || !readerMlfbOption.HasValue)
        {
            return null;
        }

        return readerMlfbOption.Value;
    }
}
