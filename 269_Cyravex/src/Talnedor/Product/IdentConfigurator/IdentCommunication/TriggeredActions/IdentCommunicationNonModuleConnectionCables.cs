/*
 * Extends the base non-module cable action for Ident communication devices. When an RF200-group
 * reader is attached through a foreign IO-Link master, the list of foreign unassembled cables also
 * gets the IO-Link master cable. It runs again when the connection type, the non-module connection
 * or the preassembled-cable choice changes. The reader is resolved from the solution graph and the
 * current device.
 */
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Talnedor.Product.IdentConfigurator.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common;
using Cyravex.Talnedor.Base.UserSelection.Engine;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.IdentConfigurator.IdentCommunication.TriggeredActions;

internal class IdentCommunicationNonModuleConnectionCables : NonModuleConnectionCablesBase
{
    /// <summary>
    /// The base class also receives these, and this class keeps its own copies for GetReaderMlfb.
    /// </summary>
    private readonly ISolutionGraph _solutionGraph;
    private readonly Device _currentDevice;

    public IdentCommunicationNonModuleConnectionCables(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice)
        : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
    {
        _solutionGraph = solutionGraph;
        _currentDevice = currentDevice;
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "ConnectionType";
            yield return "NonModuleConnection";
            yield return "UsePreassembledCable";
        }
    }

    protected override IEnumerable<ForeignArticleData> GetForeignUnassembledCables(string nonModuleConnectionType, string readerMlfb,
        IGraph model)
    {
        // The base entries come first, so any extra cable is always appended after them.
        foreach (var item in base.GetForeignUnassembledCables(nonModuleConnectionType, readerMlfb, model))
            yield return item;

        // Both conditions must hold. For a foreign IO-Link master with a reader in "ReaderRf200",
        // exactly one entry is added; in every other case the list equals the base list.
        if (nonModuleConnectionType == "RfidConfigurator.CommunicationPage.NonModuleConnection.ForeignIoLinkMaster" &&
            ServiceWrapper.IsMemberOfArticleGroup(readerMlfb, "ReaderRf200"))
        {
            yield return CommonConstants.ForeignArticleDatas.UnassembledCableIoLinkMaster;
        }
    }

    protected override string GetReaderMlfb(IGraph model)
    {
        return IdentCommunicationHelper.GetReaderMlfb(_solutionGraph, ServiceWrapper.ProductService, _currentDevice);
    }
}
