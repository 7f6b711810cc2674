/*
 * Offers the communication module order numbers that fit the currently selected code reader, and
 * is re-evaluated when the camera and lens page, either reader selection or the connection type
 * changes. GetReaderMlfb takes the reader from the mobile or the stationary choice, and
 * GetAvailableValues turns that reader into the sorted choices.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions;

internal class CommunicationModuleMlfbs : CommunicationModuleMlfbsBase
{
    public CommunicationModuleMlfbs(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
        : base(serviceWrapper, modelInitializer)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "CameraAndLensPage";
            yield return "CodeReaderMlfb";
            yield return "MobileCodeReaderMlfb";
            yield return "ConnectionType";
        }
    }

    protected override IEnumerable<string> GetAvailableValues(IGraph model, string readerMlfb)
    {
        // Only null skips the service; an empty string is still passed to
        // GetCommunicationModuleMlfbs, and the result is listed before sorting.
        return readerMlfb != null ? GetSortedCommunicationMlfbs(ServiceWrapper.GetCommunicationModuleMlfbs(readerMlfb).ToList()) : Enumerable.Empty<string>();
    }

    protected override string GetReaderMlfb(IGraph model)
    {
        return CodeReaderHelper.GetSelectedMobileOrStationaryReader(model);
    }
}
