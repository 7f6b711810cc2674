/*
 * Updates the software memory card and the controller memory card, each by MLFB.
 */
namespace Cyravex.Talnedor.Product.SiplusRic;
public interface IMemoryCardUpdater
{
    void UpdateSoftwareMemoryCard(string memoryCardMlfb);

    void UpdateControllerMemoryCard(string memoryCardToAdd);
}
