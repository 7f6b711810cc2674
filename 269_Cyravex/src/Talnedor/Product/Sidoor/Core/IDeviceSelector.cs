/*
 * Exposes the selected device and lets callers choose a slot by its identifier.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.Sidoor.Core
{
    internal interface IDeviceSelector
    {
        Device GetSelectedDevice();
        void SetSelectedSlot(string slotId);
    }
}
