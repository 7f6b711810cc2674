/*
 * Keeps an acknowledgement flag seeded by the constructor. Acknowledgement is always allowed, and
 * once Acknowledge runs, the flag stays true because nothing resets it.
 */
using Cyravex.Base.Prism.SelectionTool.Plugin.Popups.AcknowledgedHandlers;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.ViewModels
{
    internal class DeviceAcknowledgeHandler : IAcknowledgedHandler

    {
        private bool _isAcknowledged;

        public DeviceAcknowledgeHandler(bool isAcknowledged)
        {
            _isAcknowledged = isAcknowledged;
        }

        public bool CanAcknowledge()
        {
            return true;
        }

        public bool IsAcknowledged()
        {
            return _isAcknowledged;
        }

        public void Acknowledge()
        {
            _isAcknowledged = true;
        }
    }
}
