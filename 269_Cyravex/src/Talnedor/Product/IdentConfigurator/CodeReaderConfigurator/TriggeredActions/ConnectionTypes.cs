/*
 * Determines which connection types a code reader can offer by asking the service whether the
 * selected reader has communication modules, non-module connections or an IO-Link master option.
 * The base class receives these answers through three overrides plus GetReaderMlfb, and each query
 * depends only on the reader order number.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions;

internal class ConnectionTypes : ConnectionTypesBase
{
    public ConnectionTypes(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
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
        }
    }
    protected override string GetReaderMlfb(IGraph model)
    {
        return CodeReaderHelper.GetSelectedMobileOrStationaryReader(model);
    }

    /// <summary>
    /// True as soon as the service lists at least one module for the reader; an empty list means no
    /// module-based connection.
    /// </summary>
    protected override bool HasCommunicationModules(IGraph model, string readerMlfb)
    {
        return ServiceWrapper.GetCommunicationModuleMlfbs(readerMlfb).Any();
    }

    protected override bool HasIoLink(IGraph model, string readerMlfb)
    {
        // The check is an exact string match against the non-module connection types the service
        // returns for this reader.
        var ioLinkMasterKey = "RfidConfigurator.CommunicationPage.NonModuleConnection.ForeignIoLinkMaster";
        return ServiceWrapper.GetNonModuleConnectionTypes(readerMlfb).Contains(ioLinkMasterKey);
    }

    protected override bool HasNonModuleConnections(IGraph model, string readerMlfb)
    {
        return ServiceWrapper.GetNonModuleConnectionTypes(readerMlfb).Any();
    }
}
