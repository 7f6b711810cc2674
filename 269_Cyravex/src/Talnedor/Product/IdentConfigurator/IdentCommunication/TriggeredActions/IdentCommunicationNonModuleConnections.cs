/*
 * Decides whether the non-module connection option is shown and which values it offers. Execute
 * reads the connection type and resolves the reader. It then gets connection types: all of them
 * when there is no reader or no connected device, otherwise those for the reader. Values ending in
 * "DirectOrSwitch" and the foreign IO-Link master value are dropped. The option is shown only for
 * the "Other" connection type with values left, and only then are its values set.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common;
using Cyravex.Talnedor.Base.UserSelection.Engine;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Cyravex.Talnedor.Product.IdentConfigurator.IdentCommunication.TriggeredActions;

internal class IdentCommunicationNonModuleConnections : IdentTriggeredActionBase
{
    private readonly ISolutionGraph _solutionGraph;
    private readonly Device _currentDevice;

    public IdentCommunicationNonModuleConnections(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice)
        : base(serviceWrapper, modelInitializer)
    {
        _solutionGraph = solutionGraph;
        _currentDevice = currentDevice;
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "CommunicationPage";
            yield return "ConnectionType";
        }
    }

    protected IEnumerable<string> GetAvailableValues(string readerMlfb)
    {
        // The suffix filter removes every direct-or-switch variant; a value ending in
        // "DirectOrSwitch" is never offered.
        return GetNonModuleConnectionTypes(readerMlfb).Where(ct => !ct.EndsWith("DirectOrSwitch"));
    }

    private IEnumerable<string> GetNonModuleConnectionTypes(string readerMlfb)
    {
        // With no reader resolved, every non-module connection type is a candidate.
        if (readerMlfb == null)
            return ServiceWrapper.GetAllNonModuleConnectionTypes();

        var connectedDevice = IdentCommunicationHelper.GetConnectedDevice(_solutionGraph, ServiceWrapper.ProductService, _currentDevice);

        // A reader with no connected device found also falls back to all types.
        if (connectedDevice == null)
            return ServiceWrapper.GetAllNonModuleConnectionTypes();

        // A connected device of type "RfidSystems" goes through the separate RFID lookup.
        if (connectedDevice.DeviceTypeId == "RfidSystems")
            return GetNonModuleConnectionTypesRfid(readerMlfb);

        return ServiceWrapper.GetNonModuleConnectionTypes(readerMlfb);
    }

    private IEnumerable<string> GetNonModuleConnectionTypesRfid(string readerMlfb)
    {
        return ServiceWrapper.GetNonModuleConnectionTypes(readerMlfb);
    }

    protected string GetReaderMlfb()
    {
        return IdentCommunicationHelper.GetReaderMlfb(_solutionGraph, ServiceWrapper.ProductService, _currentDevice);
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var option = CommonStructureHelper.GetConnectionTypeOption(model);
        var readerMlfb = GetReaderMlfb();
        // The foreign IO-Link master value is removed here, in addition to the suffix filter,
        // before visibility is decided.
        var availableValues = GetAvailableValues(readerMlfb).Except("RfidConfigurator.CommunicationPage.NonModuleConnection.ForeignIoLinkMaster".Yield()).ToList();
        var visible = option.ValueIsEqualTo("RfidConfigurator.CommunicationPage.ConnectionType.Other") && availableValues.Any();

        var connectionTypeOption = CommonStructureHelper.GetNonModuleConnectionOption(model);
        // Visibility is written on every run before the early return, so an option that was shown
        // earlier is hidden once the conditions fail.
        connectionTypeOption.Visible = visible;

        // A hidden option keeps its previous values and selection untouched.
        if (!visible)
            return;

        SetAvailableValuesAndSelectValue(connectionTypeOption, availableValues);
    }
}
