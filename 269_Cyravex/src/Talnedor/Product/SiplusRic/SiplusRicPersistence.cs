/*
 * Writes the memory card chosen in a master's configuration back through a MemoryCardUpdater. With
 * no linked controller, the card goes to the software memory card. With a controller, it goes to
 * the controller and the software card is cleared with null.
 */
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.SiplusRic;

internal class SiplusRicPersistence
{
    private readonly SiplusRicMaster _master;
    private readonly IMemoryCardUpdater _memoryCardUpdater;

    public SiplusRicPersistence(SiplusRicMaster master, Device selectedDevice, ITstServiceWrapper serviceWrapper)
    {
        _master = master;
        // _controller is read here from the master just assigned, so the updater gets the linked
        // controller as it is at construction time.
        _memoryCardUpdater = new MemoryCardUpdater(selectedDevice, _controller, serviceWrapper.SolutionGraph, serviceWrapper.ProductService);
    }

    private string _selectedMemoryCard => _master?.Configuration.GetSelectedMemoryCardMlfb();
    private Device _controller => _master?.Configuration.LinkedController;

    public void Persist()
    {
        // Nothing is written when there is no master or its configuration has no memory card
        // option.
        if (_master?.Configuration.MemoryCardSelectionOption == null)
        {
            return;
        }

        if (_controller == null)
        {
            _memoryCardUpdater.UpdateSoftwareMemoryCard(_selectedMemoryCard);
        }
        else
        {
            _memoryCardUpdater.UpdateControllerMemoryCard(_selectedMemoryCard);
            _memoryCardUpdater.UpdateSoftwareMemoryCard(null);
        }
    }
}
