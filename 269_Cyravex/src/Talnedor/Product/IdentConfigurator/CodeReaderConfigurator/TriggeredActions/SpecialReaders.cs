/*
 * Decides whether the selected reader gets the special power cable handling. UseSpecialReaderLogic
 * returns true only when the reader is in one of three article groups and a direct-or-switch
 * connection is found. It looks for that connection in the selected non-module connection type,
 * then in the visible non-module connection option, then in the visible connection type option.
 * Any other case returns false.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using static Cyravex.Talnedor.Product.IdentConfigurator.Helper.CommonStructureHelper;
using static Cyravex.Talnedor.Product.IdentConfigurator.Helper.CodeReaderHelper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions;

internal class SpecialReaders
{
    private readonly ServiceWrapper _serviceWrapper;

    public SpecialReaders(ServiceWrapper serviceWrapper)
    {
        _serviceWrapper = serviceWrapper;
    }

    private string GetReaderMlfb(IGraph model) => GetSelectedMobileOrStationaryReader(model);

    public bool UseSpecialReaderLogic (IGraph model)
    {
        var readerMlfb = GetReaderMlfb(model);
        bool isReaderMv420 = _serviceWrapper.IsMemberOfArticleGroup(readerMlfb, "ReaderMv420");
        bool isReaderMv440 = _serviceWrapper.IsMemberOfArticleGroup(readerMlfb, "ReaderMv440");
        bool isReaderMv500 = _serviceWrapper.IsMemberOfArticleGroup(readerMlfb, "ReaderMv500");

        // A reader outside all three groups returns false without reading any connection option.
        if (isReaderMv420 || isReaderMv440 || isReaderMv500)
        {
            if (GetSelectedNonModuleConnectionType(model) == "RfidConfigurator.CommunicationPage.NonModuleConnection.DirectOrSwitch")
            {
                return true;
            }

            // Both option checks require Visible, so a hidden option that still holds the matching
            // value does not count.
            var nonModuleConnectionOption = model.GetNonModuleConnectionOption();
            if (nonModuleConnectionOption.Visible && nonModuleConnectionOption.ValueIsEqualTo("RfidConfigurator.CommunicationPage.NonModuleConnection.DirectOrSwitch"))
            {
                return true;
            }

            var connectionTypeOption = GetConnectionTypeOption(model);
            if (connectionTypeOption.Visible && connectionTypeOption.ValueIsEqualTo("RfidConfigurator.CommunicationPage.NonModuleConnection.DirectOrSwitch"))
            {
                return true;
            }
        }
        return false;
    }
}
