/*
 * Fills the labels and available cable values in the connection cable table for RFID readers,
 * using RfidSystems as the device type. Like the visibility rule, it adds ReaderMlfb to the
 * inherited triggers and returns null for a hidden or unset reader. Its own logic picks the
 * information text id shown for a cable row.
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
/// Rules to set the content of the labels in the connection cable table
/// and the available values of connection cables.
/// </summary>
internal class ConnectionCables : ConnectionCablesBase
{
    public ConnectionCables(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice) : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
    {
    }

    protected override string DeviceType => "RfidSystems";

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "ReaderMlfb";

            foreach (string trigger in base.Triggers)
            {
                yield return trigger;
            }
        }
    }

    /// <summary>
    /// Returns an empty id unless the cable is preassembled and the reader belongs to the
    /// ReaderRf210M group. In that case the id depends on the communication module group: RF120C is
    /// checked first, then ASM475, with a generic text otherwise. For example, a preassembled cable
    /// with an RF210M reader and an RF120C module gives the Rf310MCableIncludedRf120C id, while the
    /// same setup with a cable that is not preassembled gives an empty string.
    /// </summary>
    protected override string GetInformationTextId(string readerMlfb, string? communicatonMlfb, bool preassembled)
    {
        if (!preassembled)
        {
            return string.Empty;
        }

        if (!ServiceWrapper.IsMemberOfArticleGroup(readerMlfb, "ReaderRf210M"))
        {
            return string.Empty;
        }

        if (ServiceWrapper.IsMemberOfArticleGroup(communicatonMlfb, "CommunicationModuleRf120C"))
        {
            return "RfidConfigurator.CableGroup.Rf310MCableIncludedRf120C";
        }

        if (ServiceWrapper.IsMemberOfArticleGroup(communicatonMlfb, "CommunicationModuleAsm475"))
        {
            return "RfidConfigurator.CableGroup.Rf310MCableIncludedAsm475";
        }

        return "RfidConfigurator.CableGroup.Rf310MCableIncluded";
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
