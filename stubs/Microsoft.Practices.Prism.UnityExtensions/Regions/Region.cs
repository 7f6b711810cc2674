// Stand-in for Prism's Microsoft.Practices.Prism.Regions.IRegion/Region, written from its callers: a named place
// in the shell that holds views and shows the active ones in its host control (a ContentControl shows the
// active view, an ItemsControl lists all views and a Selector selects the active one).
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Microsoft.Practices.Prism.Regions
{
    public interface IRegion
    {
        string Name { get; }

        IEnumerable<object> Views { get; }

        IEnumerable<object> ActiveViews { get; }

        void Add(object view);

        void Remove(object view);

        void Activate(object view);

        void Deactivate(object view);
    }

    public class Region : IRegion
    {
        private readonly ObservableCollection<object> _views = new ObservableCollection<object>();
        private readonly List<object> _activeViews = new List<object>();
        private readonly DependencyObject _host;

        public Region(string name, DependencyObject host = null)
        {
            Name = name;
            _host = host;
            if (host is ItemsControl itemsControl)
            {
                itemsControl.ItemsSource = _views;
            }
        }

        public string Name { get; }

        public IEnumerable<object> Views => _views;

        public IEnumerable<object> ActiveViews => _activeViews;

        public void Add(object view)
        {
            ArgumentNullException.ThrowIfNull(view);
            if (_views.Contains(view))
            {
                throw new InvalidOperationException("The view already exists in the region.");
            }
            _views.Add(view);
            if (_host is ContentControl && _activeViews.Count == 0)
            {
                Activate(view);
            }
        }

        public void Remove(object view)
        {
            // A view that is not in the region is ignored here, while Prism's Region.Remove throws
            // ArgumentException. Prism's ContentControl adapter also activates a remaining view
            // when the active one goes; this stub does not, so the content becomes null.
            Deactivate(view);
            _views.Remove(view);
        }

        public void Activate(object view)
        {
            if (!_views.Contains(view))
            {
                throw new ArgumentException("The view is not in the region.", nameof(view));
            }
            if (_host is ContentControl or Selector)
            {
                _activeViews.Clear();
            }
            if (!_activeViews.Contains(view))
            {
                _activeViews.Add(view);
            }
            Show();
        }

        public void Deactivate(object view)
        {
            if (_activeViews.Remove(view))
            {
                Show();
            }
        }

        private void Show()
        {
            var active = _activeViews.FirstOrDefault();
            if (_host is ContentControl contentControl)
            {
                contentControl.Content = active;
            }
            else if (_host is Selector selector)
            {
                selector.SelectedItem = active;
            }
        }
    }
}
