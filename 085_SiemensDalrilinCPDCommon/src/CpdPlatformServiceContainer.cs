// Missing type of this part, written from its callers (089's CpdDesktopPlugin): the designer's view of the host's platform services.
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// Hands on the platform services (navigation, popups, messages) of the host container that it is given.
    /// </summary>
    public class CpdPlatformServiceContainer : ICpdPlatformServiceContainer
    {
        private IPlatformServiceContainer m_Inner;

        public CpdPlatformServiceContainer(IPlatformServiceContainer platformServiceContainer)
        {
            Init(platformServiceContainer);
        }

        public void Init(IPlatformServiceContainer platformServiceContainer)
        {
            m_Inner = platformServiceContainer;
        }

        public INavigationService NavigationService => m_Inner.NavigationService;

        public IPluginPopupService PopupService => m_Inner.PopupService;

        public IMessageViewer MessageViewer => m_Inner.MessageViewer;
    }
}
