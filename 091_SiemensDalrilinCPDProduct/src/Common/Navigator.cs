/*
 * Forwards navigation requests to the platform's navigation service. The object overloads ignore
 * null or anything that is not INavigable, while a string id is passed on unchecked.
 */
using Siemens.Dalrilin.CPD.Common;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Common
{
    public class Navigator : INavigator
    {
        /// <summary>
        /// Protected so that subclasses overriding the virtual Navigate methods can reach other
        /// services.
        /// </summary>
        protected readonly ICpdServiceContainer m_Services;

        public Navigator(ICpdServiceContainer services)
        {
            m_Services = services;
        }

        public virtual void Navigate(string id)
        {
            m_Services.Platform.NavigationService.Navigate(id);
        }

        public virtual void Navigate(INavigable device)
        {
            if (device is not null)
            {
                m_Services.Platform.NavigationService.Navigate(device);
            }
        }

        public virtual void Navigate(object device)
        {
            if (device is INavigable navigableDevice)
            {
                m_Services.Platform.NavigationService.Navigate(navigableDevice);
            }
        }
    }
}
