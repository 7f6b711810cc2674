namespace Cyravex.ServiceLocation
{
    /// <summary>
    /// Hands out a delegate that creates the current <see cref="IServiceLocator" />.
    /// </summary>
    public delegate IServiceLocator ServiceLocatorProvider();

    /// <summary>
    /// The application's global access to its service locator; the host sets the provider at start.
    /// </summary>
    public static class ServiceLocator
    {
        private static ServiceLocatorProvider _currentProvider;

        public static IServiceLocator Current
        {
            get
            {
                if (_currentProvider == null)
                {
                    throw new ServiceLocatorException("ServiceLocationProvider must be set.");
                }

                return _currentProvider();
            }
        }

        public static bool HasCurrent => _currentProvider != null;

        public static void SetLocatorProvider(ServiceLocatorProvider newProvider)
        {
            _currentProvider = newProvider;
        }

        /// <summary>
        /// Sets the provider from a delegate (the shell hands on its container's locator this way).
        /// </summary>
        public static void SetAction(Func<IServiceLocator> action)
        {
            SetLocatorProvider(() => action());
        }
    }
}
