/*
 * Reads memory card MLFBs and presence flags for a controller and a software device, and returns
 * both devices.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.SoftwareConnections.ViewModel.Master;
public interface IMemoryCardAccessor
{
    bool ControllerHasMemoryCard();

    string GetSoftwareMemoryCardMlfb();

    string GetControllerMemoryCardMlfb();

    Device GetSoftwareDevice();

    Device GetController();

    bool SoftwareHasMemoryCard();
}
