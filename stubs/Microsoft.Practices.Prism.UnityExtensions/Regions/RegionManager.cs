// Stand-in for Prism's Microsoft.Practices.Prism.Regions.IRegionManager/RegionManager, written from its callers:
// holds the named regions of the shell. A control marked with the attached RegionName becomes a region of the
// region manager found on it or an ancestor (the bootstrapper sets one on the shell); views registered for a
// region name are created through the service locator and shown once the region exists.
using System.Windows;
using System.Windows.Media;
using CommonServiceLocator;

namespace Microsoft.Practices.Prism.Regions
{
    public interface IRegionManager
    {
        IDictionary<string, IRegion> Regions { get; }

        IRegionManager AddToRegion(string regionName, object view);

        IRegionManager RegisterViewWithRegion(string regionName, Type viewType);
    }

    public class RegionManager : IRegionManager
    {
        public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached(
            "RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(null, OnRegionNameChanged));

        public static readonly DependencyProperty RegionManagerProperty = DependencyProperty.RegisterAttached(
            "RegionManager", typeof(IRegionManager), typeof(RegionManager), new PropertyMetadata(null));

        private static readonly List<DependencyObject> PendingHosts = new List<DependencyObject>();

        private readonly Dictionary<string, List<Type>> _registeredViews = new Dictionary<string, List<Type>>();

        public IDictionary<string, IRegion> Regions { get; } = new Dictionary<string, IRegion>();

        public static string GetRegionName(DependencyObject element) => (string)element.GetValue(RegionNameProperty);

        public static void SetRegionName(DependencyObject element, string value) => element.SetValue(RegionNameProperty, value);

        public static IRegionManager GetRegionManager(DependencyObject element) => (IRegionManager)element.GetValue(RegionManagerProperty);

        public static void SetRegionManager(DependencyObject element, IRegionManager value) => element.SetValue(RegionManagerProperty, value);

        /// <summary>Turns every marked control whose region manager can now be found into a region.</summary>
        public static void UpdateRegions()
        {
            foreach (var host in PendingHosts.ToList())
            {
                if (FindRegionManager(host) is RegionManager manager)
                {
                    PendingHosts.Remove(host);
                    manager.AddRegion(new Region(GetRegionName(host), host));
                }
            }
        }

        public IRegionManager AddToRegion(string regionName, object view)
        {
            if (!Regions.TryGetValue(regionName, out var region))
            {
                throw new ArgumentException($"The region manager does not contain the {regionName} region.", nameof(regionName));
            }
            region.Add(view);
            return this;
        }

        public IRegionManager RegisterViewWithRegion(string regionName, Type viewType)
        {
            if (!_registeredViews.TryGetValue(regionName, out var types))
            {
                _registeredViews[regionName] = types = new List<Type>();
            }
            types.Add(viewType);
            if (Regions.TryGetValue(regionName, out var region))
            {
                region.Add(ServiceLocator.Current.GetInstance(viewType));
            }
            return this;
        }

        private void AddRegion(IRegion region)
        {
            Regions.Add(region.Name, region);
            if (_registeredViews.TryGetValue(region.Name, out var types))
            {
                foreach (var type in types)
                {
                    region.Add(ServiceLocator.Current.GetInstance(type));
                }
            }
        }

        private static void OnRegionNameChanged(DependencyObject host, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is string && !PendingHosts.Contains(host))
            {
                PendingHosts.Add(host);
                if (host is FrameworkElement element)
                {
                    // A host inside a view that is not in the shell's tree yet becomes a region once it is loaded.
                    element.Loaded += (sender, args) => UpdateRegions();
                }
                UpdateRegions();
            }
        }

        private static IRegionManager FindRegionManager(DependencyObject element)
        {
            for (var current = element; current != null;
                 current = LogicalTreeHelper.GetParent(current) ?? (current is Visual or System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetParent(current) : null))
            {
                if (GetRegionManager(current) is { } manager)
                {
                    return manager;
                }
            }
            return null;
        }
    }
}
