/*
 * Points the non-module connection at its USB value when the user changes the connection type or
 * reader article number and the chosen reader is in the "ReaderRf1000" article group. It returns
 * without changing anything if no reader is selected, the reader is outside that group, or USB is
 * not among the option's available values.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions;

internal class SetUsbAsDefaultForRf1000 : IdentTriggeredActionBase
{
    public override bool ExecuteOnlyOnUserChange { get; } = true;

    public SetUsbAsDefaultForRf1000(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(serviceWrapper, modelInitializer)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "ConnectionType";
            yield return "ReaderMlfb";
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var readerMlfb = model.GetReaderMlfbOption().GetValueOrDefault();
        if (readerMlfb == null)
            return;

        if (!ServiceWrapper.IsMemberOfArticleGroup(readerMlfb, "ReaderRf1000"))
            return;

        var option = model.GetNonModuleConnectionOption();
        // This must match exactly, so a differently spelled value name leaves the connection
        // unchanged.
        var usbValueName = option.AvailableValues.FirstOrDefault(v => v.Equals("RfidConfigurator.CommunicationPage.NonModuleConnection.Usb"));
        if (usbValueName == null)
            return;

        option.Value = usbValueName;
    }
}
